/*
 * Sets module-wide numeric fields, one assignment per parameterless method, and gives small
 * pointer-based accessors over records with fixed native layouts. Some setters derive one field
 * from another, either as a reciprocal or by narrowing to float, so the setter that fills the
 * source field has to run first. The ed, eq and ar array helpers share one layout: length at
 * offset 4, capacity at offset 8, and a 32-bit element base at offset 16, with indices starting at
 * 1. The au list helpers treat offset 4 as the head of a chain whose nodes link through their
 * offset 8. The remaining methods forward to other Module routines or read and write single fields
 * at fixed offsets.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module {
    public static void jfr() {
        dad = 1.7453292519943295e-02;
    }
    public static void jfs() {
        czs = 5.729577951308232e+01;
    }
    public static void jft() {
        dam = 4.76837158e-07f;
    }
    public static void jfu() {
        dbb = 9.99999881e-01f;
    }
    public static void jfv() {
        dax = 9.99999975e-07f;
    }
    public static void jfw() {
        // Narrowing the double to float rounds it to the nearest representable float, so the float
        // copy can differ slightly from the double.
        dau = (float)czr;
    }
    public static void jfx() {
        // Reads dad, so run this after jfr has set dad, or czz gets whatever dad held before.
        czz = (float)dad;
    }
    public static void jfy() {
        // Reads czs, which jfs assigns, so jfs has to run first.
        dbd = (float)czs;
    }
    public static void jfz() {
        czy = 3.1415927e+00f;
    }
    public static void jga() {
        // Narrows dbm to float in the same way as the other float copies in this group.
        czv = (float)dbm;
    }
    public static float jgl(float first, float second) {
        // Returns the smaller argument. On a tie the comparison fails and second is returned.
        // Because any comparison with NaN is false, jgl(NaN, 1) gives 1 while jgl(1, NaN) gives
        // NaN. Example: jgl(2, 5) takes the first branch and returns 2.
        float result;
        if (first < second) {
            result = first;
        } else {
            result = second;
        }
        return result;
    }
    public static float jgm(float first, float second) {
        // Returns the larger argument, with the same tie and NaN rule as jgl: when first > second
        // is false, second wins. So jgm(3, 3) returns second, and jgm(NaN, 4) returns 4.
        float result;
        if (first > second) {
            result = first;
        } else {
            result = second;
        }
        return result;
    }
    public static void jgn() {
        // The value is computed at run time through sqrt, not written as a literal like its
        // neighbours.
        dcy = sqrt(2.0000000000000000e+00);
    }
    public static void jgo() {
        dcz = sqrt(3.0000000000000000e+00);
    }
    public static void jgp() {
        // Depends on dcy, so jgn must run before this. With dcy about 1.41421356, the result is
        // about 0.70710678.
        dct = 1.0000000000000000e+00 / dcy;
    }
    public static void jgq() {
        dch = 5.3290705182007514e-15;
    }
    public static void jgr() {
        dca = 7.2759576141834259e-12;
    }
    public static void jgs() {
        dcm = 9.9999999999999978e-01;
    }
    public static void jgt() {
        dbx = 1.0000010000000000e+00;
    }
    public static void jgu() {
        dds = 6.2831853071795862e+00;
    }
    public static void jgv() {
        ddp = 1.5707963267948966e+00;
    }
    public static void jgw() {
        dcj = 1.7453292519943295e-02;
    }
    public static void jgx() {
        dby = 5.729577951308232e+01;
    }
    public static void jgy() {
        dcs = 4.76837158e-07f;
    }
    public static void jgz() {
        ddh = 9.99999881e-01f;
    }
    public static void jha() {
        ddd = 9.99999975e-07f;
    }
    public static void jhb() {
        // Narrows dbx, so jgt must have run first.
        dda = (float)dbx;
    }
    public static void jhc() {
        // Reads dcj, which jgw sets.
        dcf = (float)dcj;
    }
    public static void jhd() {
        // Reads dby, which jgx sets.
        ddj = (float)dby;
    }
    public static void jhe() {
        dce = 3.1415927e+00f;
    }
    public static void jhf() {
        // Reads dds, which jgu sets.
        dcb = (float)dds;
    }
    public static void jhj() {
        dfe = sqrt(2.0000000000000000e+00);
    }
    public static void jhk() {
        dff = sqrt(3.0000000000000000e+00);
    }
    public static void jhl() {
        // Divides by dfe, so jhj has to run first to fill it.
        dez = 1.0000000000000000e+00 / dfe;
    }
    public static void jhm() {
        den = 5.3290705182007514e-15;
    }
    public static void jhn() {
        deg = 7.2759576141834259e-12;
    }
    public static void jho() {
        des = 9.9999999999999978e-01;
    }
    public static void jhp() {
        ded = 1.0000010000000000e+00;
    }
    public static void jhq() {
        dfy = 6.2831853071795862e+00;
    }
    public static void jhr() {
        dfv = 1.5707963267948966e+00;
    }
    public static void jhs() {
        dep = 1.7453292519943295e-02;
    }
    public static void jht() {
        dee = 5.729577951308232e+01;
    }
    public static void jhu() {
        dey = 4.76837158e-07f;
    }
    public static void jhv() {
        dfn = 9.99999881e-01f;
    }
    public static void jhw() {
        dfj = 9.99999975e-07f;
    }
    public static void jhx() {
        // Reads ded, set by jhp.
        dfg = (float)ded;
    }
    public static void jhy() {
        // Reads dep, set by jhs.
        del = (float)dep;
    }
    public static void jhz() {
        // Reads dee, set by jht.
        dfp = (float)dee;
    }
    public static void jia() {
        dek = 3.1415927e+00f;
    }
    public static void jib() {
        // Reads dfy, set by jhq.
        deh = (float)dfy;
    }
    public static void jid() {
        dhk = sqrt(2.0000000000000000e+00);
    }
    public static void jie() {
        dhl = sqrt(3.0000000000000000e+00);
    }
    public static void jif() {
        // Requires jid to have filled dhk.
        dhf = 1.0000000000000000e+00 / dhk;
    }
    public static void jig() {
        dgt = 5.3290705182007514e-15;
    }
    public static void jih() {
        dgm = 7.2759576141834259e-12;
    }
    public static void jii() {
        dgy = 9.9999999999999978e-01;
    }
    public static void jij() {
        dgj = 1.0000010000000000e+00;
    }
    public static void jik() {
        die = 6.2831853071795862e+00;
    }
    public static void jil() {
        dib = 1.5707963267948966e+00;
    }
    public static void jim() {
        dgv = 1.7453292519943295e-02;
    }
    public static void jin() {
        dgk = 5.729577951308232e+01;
    }
    public static void jio() {
        dhe = 4.76837158e-07f;
    }
    public static void jip() {
        dht = 9.99999881e-01f;
    }
    public static void jiq() {
        dhp = 9.99999975e-07f;
    }
    public static void jir() {
        // Narrows dgj, which jij sets.
        dhm = (float)dgj;
    }
    public static void jis() {
        dgr = (float)dgv;
    }
    public static void jit() {
        dhv = (float)dgk;
    }
    public static void jiu() {
        dgq = 3.1415927e+00f;
    }
    public static void jiv() {
        // Narrows die, which jik sets.
        dgn = (float)die;
    }
    public static void jja() {
        djr = sqrt(2.0000000000000000e+00);
    }
    public static void jjb() {
        djs = sqrt(3.0000000000000000e+00);
    }
    public static void jjc() {
        // Requires jja to have filled djr before the division.
        djm = 1.0000000000000000e+00 / djr;
    }
    public static void jjd() {
        dja = 5.3290705182007514e-15;
    }
    public static void jje() {
        dit = 7.2759576141834259e-12;
    }
    public static void jjf() {
        djf = 9.9999999999999978e-01;
    }
    public static void jjg() {
        diq = 1.0000010000000000e+00;
    }
    public static void jjh() {
        dkl = 6.2831853071795862e+00;
    }
    public static void jji() {
        dki = 1.5707963267948966e+00;
    }
    public static void jjj() {
        djc = 1.7453292519943295e-02;
    }
    public static void jjk() {
        dir = 5.729577951308232e+01;
    }
    public static void jjl() {
        djl = 4.76837158e-07f;
    }
    public static void jjm() {
        dka = 9.99999881e-01f;
    }
    public static void jjn() {
        djw = 9.99999975e-07f;
    }
    public static void jjo() {
        // Narrows diq, set by jjg.
        djt = (float)diq;
    }
    public static void jjp() {
        diy = (float)djc;
    }
    public static void jjq() {
        dkc = (float)dir;
    }
    public static void jjr() {
        dix = 3.1415927e+00f;
    }
    public static void jjs() {
        // Narrows dkl, set by jjh.
        diu = (float)dkl;
    }
    public static int jjz(int first, int second) {
        // Integer minimum with the same tie rule as jgl: equal arguments return second. Example:
        // jjz(-4, 7) returns -4.
        int result;
        if (first < second) {
            result = first;
        } else {
            result = second;
        }
        return result;
    }
    public static void jka() {
        dly = sqrt(2.0000000000000000e+00);
    }
    public static void jkb() {
        dlz = sqrt(3.0000000000000000e+00);
    }
    public static void jkc() {
        // Requires jka to have set dly.
        dlt = 1.0000000000000000e+00 / dly;
    }
    public static void jkd() {
        dlh = 5.3290705182007514e-15;
    }
    public static void jke() {
        dla = 7.2759576141834259e-12;
    }
    public static void jkf() {
        dlm = 9.9999999999999978e-01;
    }
    public static void jkg() {
        dkx = 1.0000010000000000e+00;
    }
    public static void jkh() {
        dms = 6.2831853071795862e+00;
    }
    public static void jki() {
        dmp = 1.5707963267948966e+00;
    }
    public static void jkj() {
        dlj = 1.7453292519943295e-02;
    }
    public static void jkk() {
        dky = 5.729577951308232e+01;
    }
    public static void jkl() {
        dls = 4.76837158e-07f;
    }
    public static void jkm() {
        dmh = 9.99999881e-01f;
    }
    public static void jkn() {
        dmd = 9.99999975e-07f;
    }
    public static void jko() {
        // Narrows dkx, set by jkg.
        dma = (float)dkx;
    }
    public static void jkp() {
        dlf = (float)dlj;
    }
    public static void jkq() {
        dmj = (float)dky;
    }
    public static void jkr() {
        dle = 3.1415927e+00f;
    }
    public static void jks() {
        // Narrows dms, set by jkh.
        dlb = (float)dms;
    }
    public static void jku() {
        doe = sqrt(2.0000000000000000e+00);
    }
    public static void jkv() {
        dof = sqrt(3.0000000000000000e+00);
    }
    public static void jkw() {
        // Requires jku to have set doe.
        dnz = 1.0000000000000000e+00 / doe;
    }
    public static void jkx() {
        dnn = 5.3290705182007514e-15;
    }
    public static void jky() {
        dng = 7.2759576141834259e-12;
    }
    public static void jkz() {
        dns = 9.9999999999999978e-01;
    }
    public static void jla() {
        dnd = 1.0000010000000000e+00;
    }
    public static void jlb() {
        doy = 6.2831853071795862e+00;
    }
    public static void jlc() {
        dov = 1.5707963267948966e+00;
    }
    public static void jld() {
        dnp = 1.7453292519943295e-02;
    }
    public static void jle() {
        dne = 5.729577951308232e+01;
    }
    public static void jlf() {
        dny = 4.76837158e-07f;
    }
    public static void jlg() {
        don = 9.99999881e-01f;
    }
    public static void jlh() {
        doj = 9.99999975e-07f;
    }
    public static void jli() {
        // Narrows dnd, set by jla.
        dog = (float)dnd;
    }
    public static void jlj() {
        dnl = (float)dnp;
    }
    public static void jlk() {
        dop = (float)dne;
    }
    public static void jll() {
        dnk = 3.1415927e+00f;
    }
    public static void jlm() {
        // Narrows doy, set by jlb.
        dnh = (float)doy;
    }
    public static void jlo() {
        dqk = sqrt(2.0000000000000000e+00);
    }
    public static void jlp() {
        dql = sqrt(3.0000000000000000e+00);
    }
    public static void jlq() {
        // Requires jlo to have set dqk.
        dqf = 1.0000000000000000e+00 / dqk;
    }
    public static void jlr() {
        dpt = 5.3290705182007514e-15;
    }
    public static void jls() {
        dpm = 7.2759576141834259e-12;
    }
    public static void jlt() {
        dpy = 9.9999999999999978e-01;
    }
    public static void jlu() {
        dpj = 1.0000010000000000e+00;
    }
    public static void jlv() {
        dre = 6.2831853071795862e+00;
    }
    public static void jlw() {
        drb = 1.5707963267948966e+00;
    }
    public static void jlx() {
        dpv = 1.7453292519943295e-02;
    }
    public static void jly() {
        dpk = 5.729577951308232e+01;
    }
    public static void jlz() {
        dqe = 4.76837158e-07f;
    }
    public static void jma() {
        dqt = 9.99999881e-01f;
    }
    public static void jmb() {
        dqp = 9.99999975e-07f;
    }
    public static void jmc() {
        // Narrows dpj, set by jlu.
        dqm = (float)dpj;
    }
    public static void jmd() {
        dpr = (float)dpv;
    }
    public static void jme() {
        dqv = (float)dpk;
    }
    public static void jmf() {
        dpq = 3.1415927e+00f;
    }
    public static void jmg() {
        // Narrows dre, set by jlv.
        dpn = (float)dre;
    }
    public static void jmi(KSetFocus* focus) {
        // The nf flag makes the ServiceRegistry.GetInstance call happen only on the first call to
        // jmi. Later calls skip straight to the focus request.
        if (!nf) {
            Drareno.Services.ServiceRegistry.GetInstance();
            nf = true;
        }
        // Runs on every call, after the one-time registry call.
        Drareno.Plotting.Model.PlotService.Instance.RequestFocus();
    }
    public static void jmj() {
        duf = sqrt(2.0000000000000000e+00);
    }
    public static void jmk() {
        duj = sqrt(3.0000000000000000e+00);
    }
    public static void jml() {
        // Requires jmj to have set duf.
        dtu = 1.0000000000000000e+00 / duf;
    }
    public static void jmm() {
        dsu = 5.3290705182007514e-15;
    }
    public static void jmn() {
        dsh = 7.2759576141834259e-12;
    }
    public static void jmo() {
        dtj = 9.9999999999999978e-01;
    }
    public static void jmp() {
        dsb = 1.0000010000000000e+00;
    }
    public static void jmq() {
        dvt = 6.2831853071795862e+00;
    }
    public static void jmr() {
        dvm = 1.5707963267948966e+00;
    }
    public static void jms() {
        dsy = 1.7453292519943295e-02;
    }
    public static void jmt() {
        dsc = 5.729577951308232e+01;
    }
    public static void jmu() {
        dtt = 4.76837158e-07f;
    }
    public static void jmv() {
        duw = 9.99999881e-01f;
    }
    public static void jmw() {
        dun = 9.99999975e-07f;
    }
    public static void jmx() {
        // Narrows dsb, set by jmp.
        duk = (float)dsb;
    }
    public static void jmy() {
        dsq = (float)dsy;
    }
    public static void jmz() {
        dva = (float)dsc;
    }
    public static void jna() {
        dsp = 3.1415927e+00f;
    }
    public static void jnb() {
        // Narrows dvt, set by jmq.
        dsi = (float)dvt;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jne(KSimpleRegKey* regKey) {
        // Reports whether the 32-bit field at offset 4 is nonzero. jnh and jss clear that field,
        // so this returns false straight after either of them.
        int hasValue;
        if (*(uint*)((nint)regKey + 4) != 0) {
            hasValue = 1;
        } else {
            hasValue = 0;
        }
        return hasValue != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jnf(KSimpleRegKey* regKey, KString* ValNam, KString* s) {
        // Passes all three arguments unchanged to lem and returns its result.
        return lem(regKey, ValNam, s);
    }
    /// <summary>
    /// Behaves exactly like jnf: both forward the same arguments to lem.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jng(KSimpleRegKey* regKey, KString* ValNam, KString* s) {
        return lem(regKey, ValNam, s);
    }
    /// <summary>
    /// Puts the record into a reset state: the field at offset 4 becomes 0, so jne then reports
    /// false; the int at 28 becomes 2; the byte at 32 becomes 1.
    /// </summary>
    public static void jnh(KSimpleRegKey* regKey) {
        *(uint*)((nint)regKey + 4) = 0;
        *(int*)((nint)regKey + 28) = 2;
        *(sbyte*)((nint)regKey + 32) = 1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jnl(KCURegKey* regKey, KString* ValNam, KString* s) {
        // The cast reinterprets the same memory as a KSimpleRegKey. jss writes offsets 4, 28 and
        // 32 of a KCURegKey exactly as jnh does for a KSimpleRegKey.
        return lem((KSimpleRegKey*)regKey, ValNam, s);
    }
    /// <summary>
    /// Copies only the two 32-bit words at offsets 4 and 8. The word at offset 0 is left as it was.
    /// Returns target, so calls can be chained.
    /// </summary>
    public static KSortItem* jnt(KSortItem* target, KSortItem* source) {
        *(uint*)((nint)target + 4) = *(uint*)((nint)source + 4);
        *(uint*)((nint)target + 8) = *(uint*)((nint)source + 8);
        return target;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool joj(KEnv* env, KString* port) {
        // joi runs first and its result is what this method returns. The position search runs
        // whether or not joi succeeds.
        uint position;
        bool restored = joi(env, port);
        position = leu(port, 32, 1);
        // lea is called only when both joi succeeded and leu returned a nonzero position, so a
        // zero position means the port text is left unchanged.
        if (restored && position != 0) {
            lea(port, 1, position);
        }
        return restored;
    }
    /// <summary>
    /// Reads the length at offset 4 as a signed int, then reinterprets it as uint.
    /// </summary>
    public static uint jop(ed* array) {
        return (uint)(*(int*)((nint)array + 4));
    }
    public static KSortItem* joq(ed* array, uint i) {
        // Elements are 12 bytes and indices start at 1. For i = 1 the address is the base read
        // from offset 16; for i = 3 it is base + 24. joq and jor compute the same address.
        return (KSortItem*)(*(int*)((nint)array + 16) + (int)(i * 12) - 12);
    }
    public static KSortItem* jor(ed* array, uint i) {
        return (KSortItem*)(*(int*)((nint)array + 16) + (int)(i * 12) - 12);
    }
    public static uint jos(ed* array, uint len) {
        // Grows through jpa only when len exceeds the capacity at offset 8. Shrinking, or staying
        // within capacity, just rewrites the length.
        if (len > *(uint*)((nint)array + 8)) {
            jpa(array, len);
        }
        *(uint*)((nint)array + 4) = len;
        // Returns the capacity read after any growth, not the new length.
        return *(uint*)((nint)array + 8);
    }
    public static uint jow(an* array, uint len) {
        // Only makes sure the capacity at offset 8 reaches len. Unlike jos, it leaves the length
        // unchanged, and it returns the capacity.
        if (len > *(uint*)((nint)array + 8)) {
            hvv(array, len);
        }
        return *(uint*)((nint)array + 8);
    }
    public static uint jox(ed* array, uint len) {
        // Same capacity check as jow, but for the ed layout and using jpa. The length is not
        // touched.
        if (len > *(uint*)((nint)array + 8)) {
            jpa(array, len);
        }
        return *(uint*)((nint)array + 8);
    }
    public static void jpc() {
        dxn = sqrt(2.0000000000000000e+00);
    }
    public static void jpd() {
        dxo = sqrt(3.0000000000000000e+00);
    }
    public static void jpe() {
        // Requires jpc to have set dxn.
        dxj = 1.0000000000000000e+00 / dxn;
    }
    public static void jpf() {
        dwx = 5.3290705182007514e-15;
    }
    public static void jpg() {
        dwp = 7.2759576141834259e-12;
    }
    public static void jph() {
        dxc = 9.9999999999999978e-01;
    }
    public static void jpi() {
        dwm = 1.0000010000000000e+00;
    }
    public static void jpj() {
        dyh = 6.2831853071795862e+00;
    }
    public static void jpk() {
        dye = 1.5707963267948966e+00;
    }
    public static void jpl() {
        dwz = 1.7453292519943295e-02;
    }
    public static void jpm() {
        dwn = 5.729577951308232e+01;
    }
    public static void jpn() {
        dxi = 4.76837158e-07f;
    }
    public static void jpo() {
        dxw = 9.99999881e-01f;
    }
    public static void jpp() {
        dxs = 9.99999975e-07f;
    }
    public static void jpq() {
        // Narrows dwm, set by jpi.
        dxp = (float)dwm;
    }
    public static void jpr() {
        dwv = (float)dwz;
    }
    public static void jps() {
        dxy = (float)dwn;
    }
    public static void jpt() {
        dwu = 3.1415927e+00f;
    }
    public static void jpu() {
        // Narrows dyh, set by jpj.
        dwq = (float)dyh;
    }
    public static void jpw() {
        eag = sqrt(2.0000000000000000e+00);
    }
    public static void jpx() {
        eah = sqrt(3.0000000000000000e+00);
    }
    public static void jpy() {
        // Requires jpw to have set eag.
        eac = 1.0000000000000000e+00 / eag;
    }
    public static void jpz() {
        dzq = 5.3290705182007514e-15;
    }
    public static void jqa() {
        dzk = 7.2759576141834259e-12;
    }
    public static void jqb() {
        dzv = 9.9999999999999978e-01;
    }
    public static void jqc() {
        dzh = 1.0000010000000000e+00;
    }
    public static void jqd() {
        eba = 6.2831853071795862e+00;
    }
    public static void jqe() {
        eax = 1.5707963267948966e+00;
    }
    public static void jqf() {
        dzs = 1.7453292519943295e-02;
    }
    public static void jqg() {
        dzi = 5.729577951308232e+01;
    }
    public static void jqh() {
        eab = 4.76837158e-07f;
    }
    public static void jqi() {
        eap = 9.99999881e-01f;
    }
    public static void jqj() {
        eal = 9.99999975e-07f;
    }
    public static void jqk() {
        // Narrows dzh, set by jqc.
        eai = (float)dzh;
    }
    public static void jql() {
        dzo = (float)dzs;
    }
    public static void jqm() {
        ear = (float)dzi;
    }
    public static void jqn() {
        dzn = 3.1415927e+00f;
    }
    public static void jqo() {
        // Narrows eba, set by jqd.
        dzl = (float)eba;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jqq(KString* text) {
        int result;
        // The code returned by lez, called with arguments 32 and 1, decides the result.
        uint firstChar = lez(text, 32, 1);
        // Only the two codes 89 and 121 give true; every other code gives false.
        switch (firstChar) {
            case 89:
                result = 1;
                break;
            case 121:
                result = 1;
                break;
            default:
                result = 0;
                break;
        }
        return result != 0;
    }
    public static void CloseConsole() {
        FreeConsole();
    }
    public static void jqr() {
        efe = sqrt(2.0000000000000000e+00);
    }
    public static void jqs() {
        efl = sqrt(3.0000000000000000e+00);
    }
    public static void jqt() {
        // Requires jqr to have set efe.
        ees = 1.0000000000000000e+00 / efe;
    }
    public static void jqu() {
        ede = 5.3290705182007514e-15;
    }
    public static void jqv() {
        ecm = 7.2759576141834259e-12;
    }
    public static void jqw() {
        edt = 9.9999999999999978e-01;
    }
    public static void jqx() {
        ech = 1.0000010000000000e+00;
    }
    public static void jqy() {
        ehu = 6.2831853071795862e+00;
    }
    public static void jqz() {
        eho = 1.5707963267948966e+00;
    }
    public static void jra() {
        edj = 1.7453292519943295e-02;
    }
    public static void jrb() {
        eci = 5.729577951308232e+01;
    }
    public static void jrc() {
        eef = 4.76837158e-07f;
    }
    public static void jrd() {
        egn = 9.99999881e-01f;
    }
    public static void jre() {
        efx = 9.99999975e-07f;
    }
    public static void jrf() {
        // Narrows ech, set by jqx.
        eft = (float)ech;
    }
    public static void jrg() {
        ecz = (float)edj;
    }
    public static void jrh() {
        egw = (float)eci;
    }
    public static void jri() {
        ecy = 3.1415927e+00f;
    }
    public static void jrj() {
        // Narrows ehu, set by jqy.
        eco = (float)ehu;
    }
    public static uint jrm(KString* text) {
        // Forwards to lfc with the fixed second argument 32, the same value jqq passes to lez.
        return lfc(text, 32);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static KSioDevTbl* jsb(KSioDevTbl* table) {
        // Sets up the table through jtp with fixed arguments, then returns the same pointer so it
        // can be used in an expression.
        jtp((em*)table, 16, 8, true, true);
        return table;
    }
    public static void jsg(KFileName* fileName, uint ep) {
        // A nonzero field at offset 24 triggers a call to hvk on the sub-object at offset 4, and
        // the field is then cleared so the same cleanup is not repeated.
        if (*(uint*)((nint)fileName + 24) != 0) {
            hvk((ag*)((nint)fileName + 4), 0);
            *(uint*)((nint)fileName + 24) = 0;
        }
        // The last Win32 error code is read after the cleanup step and passed, together with ep
        // and the fixed codes, to hnv on the same record viewed as a KState.
        int errorCode = GetLastW32Error();
        hnv((KState*)fileName, errorCode, ep, 3, 57401, 61440);
    }
    /// <summary>
    /// Writes s directly into the bool at offset 100.
    /// </summary>
    public static void jso(KSys* sys, [MarshalAs(UnmanagedType.U1)] bool s) {
        *(bool*)((nint)sys + 100) = s;
    }
    /// <summary>
    /// Applies the same three-field reset as jnh before lfd opens or creates the key, so lfd always
    /// starts from offset 4 cleared, 28 set to 2 and byte 32 set to 1.
    /// </summary>
    public static void jss(KCURegKey* regKey, KString* key, [MarshalAs(UnmanagedType.U1)] bool create) {
        *(uint*)((nint)regKey + 4) = 0;
        *(int*)((nint)regKey + 28) = 2;
        *(sbyte*)((nint)regKey + 32) = 1;
        lfd(regKey, key, create);
    }
    public static void jsv(KBaseEnv* env, KString* s) {
        // The string at offset 28 is embedded in env. The pointer is typed KBaseEnv but is used as
        // a KString.
        KBaseEnv* path = (KBaseEnv*)((nint)env + 28);
        // The identity check matters because the field at offset 4 is zeroed before copying. If s
        // were the embedded string itself, that write would change the source before hyl reads it;
        // with the check, self-assignment does nothing.
        if ((nint)path != (nint)s) {
            *(uint*)((nint)path + 4) = 0;
            hyl((KString*)path, s);
        }
    }
    public static uint GetBranchValue() {
        return 0;
    }
    public static void DisplayError(KErro* e, KString* msg) {
    }
    public static KVarTable* VarTable() {
        return null;
    }
    public static void SetSioLinkName(KString* lnknam, KString* poname) {
    }
    public static void TraceFatalError(byte* s) {
        lfe(s);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool TraceOn() {
        return _TraceOn;
    }
    public static void jtv(au* list, KCmd** s) {
    }
    public static uint jua(eq* array, uint len) {
        // Grows the eq array through juf only when len exceeds the capacity at offset 8, and
        // returns the capacity. The length is not changed.
        if (len > *(uint*)((nint)array + 8)) {
            juf(array, len);
        }
        return *(uint*)((nint)array + 8);
    }
    public static void jub(au* list) {
        // Runs only while the head at offset 4 is nonzero, so an empty list returns at once. Each
        // round calls jui, copies the current head into offset 12, then calls juh.
        if (*(uint*)((nint)list + 4) != 0) {
            au* counter = (au*)((nint)list + 12);
            do {
                // The loop ends only when jui and juh together bring the head at offset 4 to zero.
                // This method does not change the head itself.
                jui(list);
                *(uint*)counter = *(uint*)((nint)list + 4);
                juh(list);
            } while (*(uint*)((nint)list + 4) != 0);
        }
    }
    public static uint juc(eq* array, uint len) {
        // Same as jua: grows through juf when needed and returns the capacity.
        if (len > *(uint*)((nint)array + 8)) {
            juf(array, len);
        }
        return *(uint*)((nint)array + 8);
    }
    /// <summary>
    /// One step of the loop in jub, without the jui call: the head at offset 4 is copied into
    /// offset 12 before juh runs.
    /// </summary>
    public static void jud(au* list) {
        *(uint*)((nint)list + 12) = *(uint*)((nint)list + 4);
        juh(list);
    }
    /// <summary>
    /// Copies the two 32-bit words at offsets 4 and 8, like jnt, and returns target.
    /// </summary>
    public static KSioDevTbl.TblItm* juj(KSioDevTbl.TblItm* target, KSioDevTbl.TblItm* source) {
        *(uint*)((nint)target + 4) = *(uint*)((nint)source + 4);
        *(uint*)((nint)target + 8) = *(uint*)((nint)source + 8);
        return target;
    }
    /// <summary>
    /// Reads the eq length at offset 4, the same field jwm increments.
    /// </summary>
    public static uint juk(eq* array) {
        return (uint)(*(int*)((nint)array + 4));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jul(au* list) {
        // The list counts as empty exactly when the head at offset 4 is zero. jun makes this true.
        return *(uint*)((nint)list + 4) == 0;
    }
    public static uint jum(au* list) {
        uint count;
        au.KLPtr* item;
        count = 0;
        // The head at offset 4 and each link at node offset 8 are stored as 32-bit ints. An empty
        // list returns 0, and a chain of three nodes returns 3.
        item = (au.KLPtr*)*(int*)((nint)list + 4);
        if (item != null) {
            do {
                count = count + 1;
                // Follows the next link at offset 8 until it is zero.
                item = (au.KLPtr*)*(int*)((nint)item + 8);
            } while (item != null);
        }
        return count;
    }
    /// <summary>
    /// Zeroes the head and the other list fields without visiting any node, so whatever the old
    /// head reached is not touched here.
    /// </summary>
    public static void jun(au* list) {
        *(uint*)((nint)list + 32) = 0;
        *(uint*)((nint)list + 4) = 0;
        *(uint*)((nint)list + 8) = 0;
        *(uint*)((nint)list + 12) = 0;
        *(uint*)((nint)list + 16) = 0;
        *(uint*)((nint)list + 20) = 0;
    }
    public static uint juo(au* list) {
        uint count;
        au.KLPtr* item;
        count = 0;
        // Counts the nodes in the same way as jum.
        item = (au.KLPtr*)*(int*)((nint)list + 4);
        if (item != null) {
            do {
                count = count + 1;
                item = (au.KLPtr*)*(int*)((nint)item + 8);
            } while (item != null);
        }
        return count;
    }
    public static void jup() {
        ekv = sqrt(2.0000000000000000e+00);
    }
    public static void jus() {
        ekf = 5.3290705182007514e-15;
    }
    public static void jur() {
        // Divides by ekv, so jup must run before this, even though jus is declared between them.
        ekr = 1.0000000000000000e+00 / ekv;
    }
    public static void juq() {
        ekw = sqrt(3.0000000000000000e+00);
    }
    public static void jut() {
        ejx = 7.2759576141834259e-12;
    }
    public static void juu() {
        ekk = 9.9999999999999978e-01;
    }
    public static void juv() {
        eju = 1.0000010000000000e+00;
    }
    public static void juw() {
        elp = 6.2831853071795862e+00;
    }
    public static void jux() {
        elm = 1.5707963267948966e+00;
    }
    public static void juy() {
        ekh = 1.7453292519943295e-02;
    }
    public static void juz() {
        ejv = 5.729577951308232e+01;
    }
    public static void jva() {
        ekq = 4.76837158e-07f;
    }
    public static void jvb() {
        ele = 9.99999881e-01f;
    }
    public static void jvc() {
        ela = 9.99999975e-07f;
    }
    public static void jvd() {
        // Narrows eju, set by juv.
        ekx = (float)eju;
    }
    public static void jve() {
        ekd = (float)ekh;
    }
    public static void jvf() {
        elg = (float)ejv;
    }
    public static void jvg() {
        ekc = 3.1415927e+00f;
    }
    public static void jvh() {
        // Narrows elp, set by juw.
        ejy = (float)elp;
    }
    /// <summary>
    /// Writes y directly into the bool at offset 92.
    /// </summary>
    public static void jvj(KSioRBuf* buffer, [MarshalAs(UnmanagedType.U1)] bool y) {
        *(bool*)((nint)buffer + 92) = y;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jvk(KThread* thread) {
        // Any nonzero byte at offset 56 counts as true.
        return *(byte*)((nint)thread + 56) != 0;
    }
    /// <summary>
    /// Clears offset 28 and stores rsp at offset 40. The flag at 48 is true only for rsp equal to
    /// 10; for example rsp = 10 sets it and rsp = 9 clears it.
    /// </summary>
    public static void jvl(KSioR* receiver, int rsp) {
        *(uint*)((nint)receiver + 28) = 0;
        *(int*)((nint)receiver + 40) = rsp;
        *(bool*)((nint)receiver + 48) = rsp == 10;
    }
    /// <summary>
    /// Writes y into the bool at offset 144.
    /// </summary>
    public static void jvm(KSioR* receiver, [MarshalAs(UnmanagedType.U1)] bool y) {
        *(bool*)((nint)receiver + 144) = y;
    }
    /// <summary>
    /// Clears offset 28 and resets the count at offset 40, then appends up to two bytes starting at
    /// offset 44.
    /// </summary>
    public static void jvo(KSioW* sender, int wt1, int wt2) {
        *(uint*)((nint)sender + 28) = 0;
        *(uint*)((nint)sender + 40) = 0;
        // Only positive values are stored, and the cast keeps the low byte. So wt1 = 3 and wt2 = 7
        // give bytes 3 and 7 at offsets 44 and 45 with count 2.
        if (wt1 > 0) {
            *(sbyte*)((nint)sender + 44) = (sbyte)wt1;
            *(uint*)((nint)sender + 40) = *(uint*)((nint)sender + 40) + 1;
        }
        // The byte goes to 44 plus the current count. With wt1 = 0 and wt2 = 5, the 5 lands at
        // offset 44 and the count becomes 1.
        if (wt2 > 0) {
            *(sbyte*)((nint)sender + *(uint*)((nint)sender + 40) + 44) = (sbyte)wt2;
            *(uint*)((nint)sender + 40) = *(uint*)((nint)sender + 40) + 1;
        }
    }
    public static void jwa(KSio* tt) {
        // Stores the pointer as given in the module-wide field fah.
        fah = tt;
    }
    public static void jwb(KSio* tr) {
        // Stores the pointer as given in the module-wide field ezs.
        ezs = tr;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jwd(em* table, KSioDevTbl.TblItm* key) {
        int found;
        // Turns the result of jwg into a bool: zero gives false and any other value gives true.
        if (jwg(table, key) == 0) {
            found = 0;
            return found != 0;
        } else {
            found = 1;
            return found != 0;
        }
    }
    public static KSioDevTbl.TblItm* jwe(eq* array, uint i) {
        // Uses the same 1-based, 12-byte addressing as joq, but for the eq layout. jwj and jwl
        // compute the same address.
        return (KSioDevTbl.TblItm*)(*(int*)((nint)array + 16) + (int)(i * 12) - 12);
    }
    public static KSioDevTbl.TblItm* jwj(eq* array, uint i) {
        return (KSioDevTbl.TblItm*)(*(int*)((nint)array + 16) + (int)(i * 12) - 12);
    }
    public static KSioDevTbl.TblItm* jwl(eq* array, uint i) {
        return (KSioDevTbl.TblItm*)(*(int*)((nint)array + 16) + (int)(i * 12) - 12);
    }
    public static uint jwm(eq* array) {
        // The new length is the old length plus one. Growth through juf happens only when that
        // exceeds the capacity at offset 8.
        uint newLength = *(uint*)((nint)array + 4) + 1;
        if (newLength > *(uint*)((nint)array + 8)) {
            juf(array, newLength);
        }
        *(uint*)((nint)array + 4) = newLength;
        // The returned value is the 1-based index of the new last slot, ready to pass to jwe.
        // Example: a length of 4 becomes 5, and 5 is returned.
        return newLength;
    }
    public static void jwn() {
        enb = sqrt(2.0000000000000000e+00);
    }
    public static void jwr() {
        emb = 7.2759576141834259e-12;
    }
    public static void jwo() {
        enc = sqrt(3.0000000000000000e+00);
    }
    public static void jwp() {
        // Requires jwn to have set enb.
        emx = 1.0000000000000000e+00 / enb;
    }
    public static void jwq() {
        emi = 5.3290705182007514e-15;
    }
    public static void jws() {
        emp = 9.9999999999999978e-01;
    }
    public static void jwt() {
        ely = 1.0000010000000000e+00;
    }
    public static void jwu() {
        eob = 6.2831853071795862e+00;
    }
    public static void jwv() {
        eny = 1.5707963267948966e+00;
    }
    public static void jww() {
        eml = 1.7453292519943295e-02;
    }
    public static void jwx() {
        elz = 5.729577951308232e+01;
    }
    public static void jwy() {
        emv = 4.76837158e-07f;
    }
    public static void jwz() {
        enn = 9.99999881e-01f;
    }
    public static void jxa() {
        enh = 9.99999975e-07f;
    }
    public static void jxb() {
        // Narrows ely, set by jwt.
        ene = (float)ely;
    }
    public static void jxc() {
        emg = (float)eml;
    }
    public static void jxd() {
        enq = (float)elz;
    }
    public static void jxe() {
        emf = 3.1415927e+00f;
    }
    public static void jyu() {
        // evu is read later by jza, so this setter must run before jza even though it is declared
        // among another group.
        evu = 5.729577951308232e+01;
    }
    public static void jxf() {
        // Narrows eob, set by jwu.
        emc = (float)eob;
    }
    /// <summary>
    /// Increments the counter at offset 24 before how runs, so how sees the incremented value.
    /// </summary>
    public static uint jxi(KStr* str) {
        *(uint*)((nint)str + 24) = *(uint*)((nint)str + 24) + 1;
        // Returns how's result unchanged.
        return how(str);
    }
    public static void jxm(KName* name) {
        hqz(name);
    }
    public static void jxn(KNameAry* names) {
        // Calls jxw with a zero second argument and discards its return value. jxu makes the same
        // call and returns the value.
        jxw((aq*)names, 0);
    }
    /// <summary>
    /// Stores w at offset 28 and sets the four bytes at 32 to 35 to 0, 0, 0 and 1.
    /// </summary>
    public static void hrs(KNStr* str, uint w) {
        *(uint*)((nint)str + 28) = w;
        *(sbyte*)((nint)str + 32) = 0;
        *(sbyte*)((nint)str + 33) = 0;
        *(sbyte*)((nint)str + 34) = 0;
        *(sbyte*)((nint)str + 35) = 1;
    }
    public static void jxr(KIStr* stream) {
        // The inner stream is embedded at offset 40 of the outer one.
        KIStr* inner = (KIStr*)((nint)stream + 40);
        // jxs runs on the inner stream before hnp runs on it as a KState.
        jxs(inner);
        hnp((KState*)inner);
    }
    public static uint jxu(aq* names) {
        return jxw(names, 0);
    }
    public static uint jxz(ar* names) {
        // Returns the field at offset 8, which jyj treats as the capacity limit when growing.
        return (uint)(*(int*)((nint)names + 8));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jya(aq* names, KName* key) {
        int found;
        // Turns the result of jyb into a bool: zero gives false and any other value gives true.
        if (jyb(names, key) == 0) {
            found = 0;
            return found != 0;
        } else {
            found = 1;
            return found != 0;
        }
    }
    public static KName** jyg(ar* names, uint i) {
        // Slots are 4-byte KName pointers and indices start at 1. i = 1 gives the base read from
        // offset 16, and i = 2 gives base + 4. jyh computes the same address.
        return (KName**)((int)(i * 4) + *(int*)((nint)names + 16) - 4);
    }
    public static KName** jyh(ar* names, uint i) {
        return (KName**)((int)(i * 4) + *(int*)((nint)names + 16) - 4);
    }
    /// <summary>
    /// Lowers the length at offset 4 by l and returns the new length. The capacity is not changed,
    /// and the caller must keep l no larger than the current length.
    /// </summary>
    public static uint jyi(ar* names, uint l) {
        *(uint*)((nint)names + 4) = *(uint*)((nint)names + 4) - l;
        return *(uint*)((nint)names + 4);
    }
    public static uint jyj(ar* names) {
        uint newLength;
        // Same append pattern as jwm: add one to the length, grow through ibq only when the new
        // length passes the capacity at offset 8, then store the new length.
        newLength = *(uint*)((nint)names + 4) + 1;
        if (newLength > *(uint*)((nint)names + 8)) {
            ibq(names, newLength);
        }
        *(uint*)((nint)names + 4) = newLength;
        // The returned length is the 1-based index that jyg takes to reach the new slot.
        return newLength;
    }
    public static void jyk() {
        exd = sqrt(2.0000000000000000e+00);
    }
    public static void jyl() {
        exe = sqrt(3.0000000000000000e+00);
    }
    public static void jym() {
        // Requires jyk to have set exd.
        ewy = 1.0000000000000000e+00 / exd;
    }
    public static void jyn() {
        ewg = 5.3290705182007514e-15;
    }
    public static void jyo() {
        evx = 7.2759576141834259e-12;
    }
    public static void jyp() {
        ewm = 9.9999999999999978e-01;
    }
    public static void jyq() {
        evt = 1.0000010000000000e+00;
    }
    public static void jyr() {
        eyh = 6.2831853071795862e+00;
    }
    public static void jys() {
        eyb = 1.5707963267948966e+00;
    }
    public static void jyt() {
        ewi = 1.7453292519943295e-02;
    }
    public static void jyv() {
        eww = 4.76837158e-07f;
    }
    public static void jyw() {
        exq = 9.99999881e-01f;
    }
    public static void jyx() {
        exk = 9.99999975e-07f;
    }
    public static void jyy() {
        // Narrows evt, set by jyq.
        exh = (float)evt;
    }
    public static void jyz() {
        ewe = (float)ewi;
    }
    public static void jza() {
        // Reads evu, which jyu sets, so jyu must run before this.
        ext = (float)evu;
    }
    public static void jzb() {
        ewd = 3.1415927e+00f;
    }
    public static void jzc() {
        // Narrows eyh, set by jyr.
        evy = (float)eyh;
    }
    public static int jzf(KCommandTable.TblItm* item) {
        // Reads the int at offset 8 of the table item.
        return *(int*)((nint)item + 8);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool jzg(KCommandTable.TblItm* item) {
        // Any nonzero byte at offset 12 counts as true.
        return *(byte*)((nint)item + 12) != 0;
    }
    public static uint jzs(af* library, KCommandTable.TblItm* key) {
        // Forwards both arguments to kad and returns its result unchanged.
        return kad(library, key);
    }
}
