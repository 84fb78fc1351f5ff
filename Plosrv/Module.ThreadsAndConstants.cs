/*
 * Fills shared static fields with numeric constants in double and float form: pi, two pi, half pi,
 * square roots, tolerances, near-one bounds and degree/radian factors. Each Init method assigns
 * one field, and several derive their value from a field set by another Init method. The same file
 * holds small helpers for thread entry, thread priority, commands, locked counters and reading the
 * hkf flag.
 */
using System;

partial class Module
{
    public static void InitFltPiE()
    {
        FltPiE = 3.1415927f;
    }
    public static void InitFltTwoPiE()
    {
        // This reads TwoPiE, so TwoPiE must be assigned first or this stores zero; the cast rounds
        // the double to the nearest float.
        FltTwoPiE = (float)TwoPiE;
    }
    public static unsafe void lcr(KThread* a)
    {
        // This passes the thread's hjn field to Module.SetThreadPriority with a priority of -1.
        Module.SetThreadPriority((a->hjn), (-1));
    }
    /// <summary>
    /// U1 marshals the Boolean as one byte; the method ignores its argument and always returns
    /// false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe Boolean lct(KCmd* a)
    {
        return false;
    }
    public static unsafe void lcu(KCmd* a)
    {
    }
    public static unsafe uint IpPhase5Thread(void* TPar)
    {
        // This takes the untyped thread parameter, hands it on to lcw and returns 0 once lcw
        // returns.
        lcw(TPar);
        return 0;
    }
    public static void InitSqrt2F()
    {
        Sqrt2F = sqrt(2.0);
    }
    public static void InitSqrt3F()
    {
        Sqrt3F = sqrt(3.0);
    }
    public static void InitInvSqrt2F()
    {
        // Reads Sqrt2F, so InitSqrt2F must run first or this yields infinity from 1/0; with it set, InvSqrt2F is
        // 1/sqrt(2), about 0.70711.
        InvSqrt2F = 1.0 / Sqrt2F;
    }
    public static void InitDblToleranceF()
    {
        DblToleranceF = 5.329070518200751e-15;
    }
    public static void InitDblSmallF()
    {
        DblSmallF = 7.275957614183426e-12;
    }
    public static void InitDblOneMinusF()
    {
        DblOneMinusF = 0.9999999999999998;
    }
    public static void InitDblOnePlusF()
    {
        DblOnePlusF = 1.000001;
    }
    public static void InitTwoPiF()
    {
        TwoPiF = 6.283185307179586;
    }
    public static void InitHalfPiF()
    {
        HalfPiF = 1.5707963267948966;
    }
    public static void InitDegToRadF()
    {
        DegToRadF = 0.017453292519943295;
    }
    public static void InitRadToDegF()
    {
        // This is 180/pi, the radians-to-degrees factor and the inverse of DegToRadF.
        RadToDegF = 57.29577951308232;
    }
    public static void InitFltEpsF()
    {
        FltEpsF = 4.7683716e-07f;
    }
    public static void InitFltOneMinusF()
    {
        FltOneMinusF = 0.9999999f;
    }
    public static void InitFltSmallF()
    {
        FltSmallF = 1e-06f;
    }
    public static void InitFltOnePlusF()
    {
        // Float copies read their double sources, so InitDblOnePlusF, InitDegToRadF, InitRadToDegF and InitTwoPiF must run before InitFltOnePlusF,
        // InitFltDegToRadF, InitFltRadToDegF and InitFltTwoPiF, or they copy zero.
        FltOnePlusF = (float)DblOnePlusF;
    }
    public static void InitFltDegToRadF()
    {
        FltDegToRadF = (float)DegToRadF;
    }
    public static void InitFltRadToDegF()
    {
        FltRadToDegF = (float)RadToDegF;
    }
    public static void InitFltPiF()
    {
        // This is the same float literal that InitFltPiE assigns to FltPiE.
        FltPiF = 3.1415927f;
    }
    public static void InitFltTwoPiF()
    {
        FltTwoPiF = (float)TwoPiF;
    }
    public static unsafe void ldt(KLockedCounter* a)
    {
        // This reinterprets the counter pointer as a KLock pointer before passing it to jrr.
        jrr((KLock*)a);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static Boolean IpErrorFlagIsSet()
    {
        return hkf;
    }
}
