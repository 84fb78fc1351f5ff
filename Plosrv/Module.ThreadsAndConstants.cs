using System;

partial class Module
{
    public static void lcp()
    {
        hik = 3.1415927f;
    }
    public static void lcq()
    {
        hih = (unchecked(((float)(hjy))));
    }
    public static unsafe void lcr(KThread* a)
    {
        // -1 is the Win32 below-normal priority level.
        Module.SetThreadPriority((a->hjn), (-1));
    }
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
        lcw(TPar);
        return 0;
    }
    public static void lcx()
    {
        hlm = sqrt(2.0);
    }
    public static void lcy()
    {
        hln = sqrt(3.0);
    }
    public static void lcz()
    {
        // Reads hlm, so lcx must run first or this yields infinity from 1/0; with it set, hlh is
        // 1/sqrt(2), about 0.70711.
        hlh = 1.0 / hlm;
    }
    public static void lda()
    {
        hkq = 5.329070518200751e-15;
    }
    public static void ldb()
    {
        hkh = 7.275957614183426e-12;
    }
    public static void ldc()
    {
        hkz = 0.9999999999999998;
    }
    public static void ldd()
    {
        hkd = 1.000001;
    }
    public static void lde()
    {
        hmj = 6.283185307179586;
    }
    public static void ldf()
    {
        hmf = 1.5707963267948966;
    }
    public static void ldg()
    {
        // This is pi/180, the degrees-to-radians factor: 90 degrees times this gives 1.5708.
        hks = 0.017453292519943295;
    }
    public static void ldh()
    {
        // This is 180/pi, the radians-to-degrees factor and the inverse of hks.
        hke = 57.29577951308232;
    }
    public static void ldi()
    {
        hlg = 4.7683716e-07f;
    }
    public static void ldj()
    {
        hlv = 0.9999999f;
    }
    public static void ldk()
    {
        hlr = 1e-06f;
    }
    public static void ldl()
    {
        // Float copies read their double sources, so ldd, ldg, ldh and lde must run before ldl,
        // ldm, ldn and ldp, or they copy zero.
        hlo = (unchecked(((float)(hkd))));
    }
    public static void ldm()
    {
        hko = (unchecked(((float)(hks))));
    }
    public static void ldn()
    {
        hlz = (unchecked(((float)(hke))));
    }
    public static void ldo()
    {
        hkn = 3.1415927f;
    }
    public static void ldp()
    {
        hki = (unchecked(((float)(hmj))));
    }
    public static unsafe void ldt(KLockedCounter* a)
    {
        jrr((KLock*)a);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static Boolean IpErrorFlagIsSet()
    {
        return hkf;
    }
}
