using System;
using System.Runtime.InteropServices;


internal unsafe partial class Module
{

    #region define statements

    // cs code from cpp macros
    public static double abs(double _X) { return fabs(_X); }

    #endregion define statements

    #region c global variable initialisation

    public static void hms()
    {
        lv = sqrt(2.0);
    }

    public static void hmt()
    {
        mn = sqrt(3.0);
    }

    public static void hmu()
    {
        le = 1.0 / (double)lv;
    }

    public static void hmv()
    {
        jf = 5.329070518200751E-15;
    }

    public static void hmw()
    {
        ht = 7.275957614183426E-12;
    }

    public static void hmx()
    {
        kb = 9.999999999999998E-1;
    }

    public static void hmy()
    {
        ho = 1.000001;
    }

    public static void hmz()
    {
        pn = 6.283185307179586;
    }

    public static void hna()
    {
        os = 1.5707963267948966;
    }

    public static void hnb()
    {
        jl = 0.01745329251994329577;
    }

    public static void hnc()
    {
        hq = 57.29577951308232;
    }

    public static void hnd()
    {
        kq = (float)(4.76837158E-7);
    }

    public static void hne()
    {
        nq = (float)(0.9999999);
    }

    public static void hnf()
    {
        na = (float)(1.0e-6);
    }

    public static void hng()
    {
        mw = (float)(ho);
    }

    public static void hnh()
    {
        ik = (float)(jl);
    }

    public static void hni()
    {
        ny = (float)(hq);
    }

    public static void hnj()
    {
        ij = (float)(3.1415926535);
    }

    public static void hnk()
    {
        hv = (float)(pn);
    }

    #endregion c global variable initialisation

    #region functions

    #region global functions

    public static unsafe void TraceFatalError([MarshalAs(UnmanagedType.U1)] bool ok, byte *s){
        if (!(ok)){
            TraceFatalError(s);
        }
    }

    public static void Bnds([MarshalAs(UnmanagedType.U1)] bool ok){

    }

    /// <summary>1 shl bp or bits</summary>
    public static uint BSet(uint bits, uint bp){
        // bp must be below 32; C# masks the shift count to 5 bits, so bp 32 sets bit 0.
        return ((uint)(1) << (int)(bp)) | bits;
    }

    /// <summary>Clip x to range -maxint .. maxint</summary>
    public static unsafe double ribnds(double *x){
        double ribnds;
        ribnds = *x;
        // Clamps to ±(2^31−1) so a later conversion to a 32-bit int cannot overflow; NaN fails the
        // comparison and passes through unchanged.
        if (fabs(*x) > 2.147483647E9){
            ribnds = (*x > 0.0) ? 2147483647.0 : -2147483647.0;
        }
        return ribnds;
    }

    /// <summary>String length</summary>
    public static unsafe uint StrLen(byte *st){

        // A null pointer counts as an empty string instead of reaching strlen.
        if (st != null){
            return strlen(st);
        }
        return 0;
    }

    public static unsafe uint lgh(byte *st){
        return StrLen(st);
    }

    /// <summary>Wide string length</summary>
    public static unsafe uint WStrLen(ushort *st){

        // Null counts as length 0, as in StrLen.
        if (st != null){
            return wcslen(st);
        }
        return 0;
    }

    /// <summary>Make up 32 bit number from low and high 16 bits</summary>
    public static uint MakeLong(uint low, uint high){
        // XOR acts like OR here because low is masked to 16 bits and the shifted high has zeros in
        // those bits. The high bits above 16 are dropped by the shift. Example: low 0x1234, high
        // 0xAB gives 0x00AB1234.
        return ((high << 16) ^ (low & 65535));
    }

    /// <summary>Extract 16 bit low part from 32 bit number</summary>
    public static uint LowFromLong(uint l){
        return ((uint)(l & 65535));
    }

    /// <summary>Extract 16 bit high part from 32 bit number</summary>
    public static uint HighFromLong(uint h){
        return (uint)(h >> 16);
    }

    /// <summary>Convert 8 bit number into a 16 bit intel style number</summary>
    public static uint MakeHighWord(int h){
        // Only the low byte of h is kept. Example: 0x1FF gives 0xFF00.
        return (uint)((h & 255) << 8);
    }

    /// <summary>make up 32 bit number in hilo-hilo order</summary>
    public static uint MakeHighWord1(int h){
        return (uint)((h & 255) << 16);
    }

    /// <summary>make 32 bit number in hi-lo-lolo-lolo order</summary>
    public static uint MakeHighWord2(int h){
        // No mask here: only the low 8 bits of h survive the shift to bit 24, and a negative h is
        // reinterpreted as unsigned.
        return (uint)(h << 24);
    }

    /// <summary>Test for error</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Bad(int ierr){
        // Only negative codes count as bad; a positive code is neither Bad nor isOk.
        return (ierr < 0);
    }

    /// <summary>Test for success</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool isOk(int ierr){
        return ierr == 0;
    }

    /// <summary>Test for failure</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool notOk(int ierr){
        return ierr != 0;
    }

    /// <summary>Return address plus offset</summary>
    public static unsafe byte* AddAdr(void *a, uint i){

        byte *adr1 = (byte *) a;
        return adr1 + i;
    }

    /// <summary>Return byte address pointed to by next item (variable length record)</summary>
    public static unsafe byte* NxtAdr(void *a){

        int *ofs = (int *) a;
        // The first int of each record is its byte length from the record start, so a zero length
        // returns the same address and a loop would not advance.
        return (byte *) ((byte *) ofs + (*ofs));
    }

    /// <summary>Return byte address of next item accessed as 32 bit</summary>
    public static unsafe byte* NxtDW(void *a){
        return (byte *) ((byte *) a + 4);
    }

    /// <summary>Return byte address of next item accessed as 64 bit</summary>
    public static unsafe byte* NxtQW(void *a){
        return (byte *) ((byte *) a + 8);
    }

    /// <summary>Make odd</summary>
    public static uint Odd(uint i){
        return i | 1;
    }

    /// <summary>Round up to even number of items</summary>
    public static uint Align_W(uint i){
        uint Align_W;
        // Example: 5 gives 6, and 6 stays 6. An odd value near uint.MaxValue wraps to 0.
        if ((i & 1) != 0){
            Align_W = ((i >> 1) << 1) + 2;
        }
        else{
            Align_W = i;
        }
        return Align_W;
    }

    /// <summary>Round up to multiple of 4</summary>
    public static uint AlignDW(uint i){

        uint AlignDW;
        // Example: 5 gives 8, and 8 stays 8.
        if ((i & 3) != 0){
            AlignDW = ((i >> 2) << 2) + 4;
        }
        else{
            AlignDW = i;
        }
        return AlignDW;
    }

    /// <summary>Round up to multiple of 8</summary>
    public static uint AlignQW(uint i){
        uint AlignQW;
        // Example: 9 gives 16, and 16 stays 16.
        if ((i & 7) != 0){
            AlignQW = ((i >> 3) << 3) + 8;
        }
        else{
            AlignQW = i;
        }
        return AlignQW;
    }

    /// <summary>ZERO VECTOR</summary>
    public static unsafe double *MemV3Zero(double *pr){
        uint i;

        // Each MemV initialiser returns the address just past what it wrote, so calls can be
        // chained to fill consecutive vectors.
        for(i = 3; i > 0; i -= 1){
            pr[0] = 0.0;
            pr += 1;
        }

        return pr;
    }

    /// <summary>X DIR</summary>
    public static unsafe double *MemV3XDir(double *pr){
        pr[0] = 1.0;
        pr += 1;
        uint i;
        for(i = 2; i > 0; i -= 1){
            pr[0] = 0.0;
            pr += 1;
        }
        return pr;
    }

    /// <summary>Z DIR</summary>
    public static unsafe double *MemV3ZDir(double *pr){
        uint i;
        for(i = 2; i > 0; i -= 1){
            pr[0] = 0.0;
            pr += 1;
        }
        pr[0] = 1.0;
        return pr + 1;
    }

    /// <summary>ZERO VECTOR</summary>
    public static unsafe double *MemV6Zero(double *pr){
        uint i;
        for(i = 6; i > 0; i -= 1){
            pr[0] = 0.0;
            pr += 1;
        }
        return pr;
    }

    /// <summary>X DIR</summary>
    public static unsafe double *MemV6XDir(double *pr){
        double *pra = pr;
        uint i;

        // Six values: three zeros, then direction (1,0,0).
        for(i = 3; i > 0; i -= 1){
            pra[0] = 0.0;
            pra += 1;
        }
        pra[0] = 1.0;
        pra += 1;
        for(i = 2; i > 0; i -= 1){
            pra[0] = 0.0;
            pra += 1;
        }
        return pra;
    }

    /// <summary>Z DIR</summary>
    public static unsafe double *MemV6ZDir(double *pr){
        double *pra;
        double *prAng = pr;
        uint i;

        // Six values: three zeros, then direction (0,0,1).
        for(i = 3; i > 0; i -= 1){
            prAng[0] = 0.0;
            prAng += 1;
        }
        pra = prAng;
        for(i = 2; i > 0; i -= 1){
            pra[0] = 0.0;
            pra += 1;
        }
        pra[0] = 1.0;
        return pra + 1;
    }

    /// <summary>ZERO VECTOR</summary>
    public static unsafe double *MemV9Zero(double *pr){
        uint i;
        for(i = 9; i > 0; i -= 1){
            pr[0] = 0.0;
            pr += 1;
        }
        return pr;
    }

    /// <summary>Z AND X DIR</summary>
    public static unsafe double *MemV9ZXDir(double *pr){
        double *prwc;
        double *pra = pr;
        uint i;

        // Nine values: three zeros, direction (0,0,1), then direction (1,0,0).
        for(i = 3; i > 0; i -= 1){
            pra[0] = 0.0;
            pra += 1;
        }
        prwc = pra;
        uint j;

        for(j = 2; j > 0; j -= 1){
            prwc[0] = 0.0;
            prwc += 1;
        }
        prwc[0] = 1.0;
        double *prAng = prwc + 1;
        prAng[0] = 1.0;
        prAng += 1;
        uint k;

        for(k = 2; k > 0; k -= 1){
            prAng[0] = 0.0;
            prAng += 1;
        }
        return prAng;
    }

    /// <summary>Function code from a single code</summary>
    public static uint FCode(uint ic){
        // Example: single code 1 gives 9217.
        return ic + 9216;
    }

    /// <summary>Function code from a pair of codes</summary>
    public static uint FCode(uint ic1, uint ic2){
        // ic2 must be below 256 or it overlaps into ic1's byte. Example: (3, 7) gives 775.
        return ic1 * 256 + ic2;
    }

    /// <summary>Wait 0.1 s</summary>
    public static void Wait_01(){
        Wait(100);
    }

    /// <summary>Wait 0.2 s</summary>
    public static void Wait_02(){
        Wait(200);
    }

    /// <summary>Wait 0.5 s</summary>
    public static void Wait_05(){
        Wait(500);
    }

    /// <summary>Wait 1 s</summary>
    public static void Wait_1(){
        Wait(1000);
    }

    /// <summary>Wait 2 s</summary>
    public static void Wait_2(){
        Wait(2000);
    }

    /// <summary>Wait 3 s</summary>
    public static void Wait_3(){
        Wait(3000);
    }

    /// <summary>Wait 5 s</summary>
    public static void Wait_5(){
        Wait(5000);
    }

    /// <summary>Wait 10 s</summary>
    public static void Wait_10(){
        Wait(10000);
    }

    /// <summary>Compare two name indices (major, minor), returns -1, 0 or 1</summary>
    public static int CompareNameIdx(int i1, int i2, int ii1, int ii2){
        // Orders by major index first, then by minor index.
        if (i1 < ii1){
            return -1;
        }
        if (i1 > ii1){
            return 1;
        }
        if (i2 < ii2){
            return -1;
        }
        return (i2 != ii2) ? 1 : 0;
    }

    #endregion global functions

    #region methods

    // KError

    /// <summary>Make up common header part of TKError</summary>
    public static unsafe void hnm(KErro *a, int ec, uint eid, int sv, int cl, int f){
        *(int *)((byte *)a + 4) = ec;
        *(int *)((byte *)a + 8) = (int)(eid);
        *(int *)((byte *)a + 12) = sv;
        *(int *)((byte *)a + 16) = cl;
        *(int *)((byte *)a + 20) = f;
    }

    // KState

    /// <summary>Reset state to RX_IsOk</summary>
    public static unsafe void hnq(KState *a){
        // The call on the b member and the reset of xc happen only when an error is recorded, so a
        // clean state is not touched.
        if (a->xc != ((int)(0))){
            hvk((ag *)& a->b, (uint)0);
            a->xc = 0;
        }
    }

    /// <summary>Test for reset state</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hnr(KState *a){
        return a->xc == 0;
    }

    /// <summary>Set host error</summary>
    public static unsafe void hns(KState *a, int ec, uint eid, int sv, int cl){
        hnv(a, ec, eid, sv, cl, 0);
    }

    /// <summary>Propagate a state to a state</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hnt(KState *a, KState *child){
        int r;
        bool hnt;
        r = child->xc;
        // Returns true when the child holds no error; otherwise the worst severity is kept and the
        // child's list is passed to the parent through hvl.
        hnt = r == ((int)(0));
        if ( ! hnt){
            // The severity only rises, so a milder child error never downgrades the parent.
            if (r > a->xc){
                a->xc = r;
            }
            hvl((ag *)& a->b, (ag *)& child->b, 1u, 0u);
        }
        return hnt;
    }

    /// <summary>Reset error state in KState, used for start of new command</summary>
    public static unsafe void hnw(KState *a){
        a->xc = 0;
    }

    /// <summary>Test worst error state in KState</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hnx(KState *a){
        return a->xc != ((int)(0));
    }

    /// <summary>Update worst error found so far</summary>
    public static unsafe void hny(KState *a, int sv){
        // Keeps the maximum severity seen; a lower sv is ignored.
        if (sv > a->xc){
            a->xc = sv;
        }
    }

    /// <summary>Copy constructor</summary>
    public static unsafe KString *hof(KString *a, KString *b){
        // Self-copy is skipped, because clearing nb first would erase the source.
        if (a != b){
            a->nb = 0;
            hyl(a, b);
        }
        return a;
    }

    // KStr

    /// <summary>get max config string length</summary>
    public static unsafe uint hos(KStr *a){
        a->gm = 1;
        return how(a);
    }

    /// <summary>test for possible field</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hot(KStr *a){
        // Unsigned comparison, so a negative value in either field counts as large.
        return (uint)(a->gm) > (uint)(a->jk);
    }

    /// <summary>Test for list and attempt to advance, Advancing also sets gm</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hox(KStr *a){
        // 44 is the code for a comma, which marks a further list item.
        return how(a) == 44;
    }

    /// <summary>Point to first string item</summary>
    public static unsafe void hpc(KStr *a){
        KStr *xc = (KStr *)((byte *)a + 28);
        hpd(xc);
        hnp((KState *)xc);
    }

    /// <summary>Get item/pair from real vector</summary>
    public static unsafe void hpk(KVec *a, uint i, uint j){
        hts((ak *)((byte *)a + 4), i, j);
    }

    /// <summary>Clear</summary>
    public static unsafe void hpn(KVec *a){
        hpj(a);
        hnp((KState *)((byte *)a + 28));
    }

    /// <summary>Get item/pair from integer vector</summary>
    public static unsafe void hpq(KIVec *a, uint i, uint j){
        hua((al *)((byte *)a + 4), i, j);
    }

    /// <summary>Clear</summary>
    public static unsafe void hpt(KIVec *a){
        hpp(a);
        hnp((KState *)((byte *)a + 28));
    }

    /// <summary>Append pointer to string</summary>
    public static unsafe void hpv(KStringAry *a, KString *s){
        hvw((am *)a, s);
    }

    // KWinState

    /// <summary>Raise Windows error to state - always returns error code</summary>
    public static unsafe int hpy(KWinState *a){
        // Any prior state is cleared before the last Win32 error is read. GetLastW32Error should
        // be read before other API calls can overwrite it.
        if (a->xc != ((int)(0))){
            hvk((ag *)& a->b, (uint)0);
            a->xc = 0;
        }
        return GetLastW32Error();
    }

    /// <summary>Produce an error state for host errors</summary>
    public static unsafe void hpz(KWinState *a, int ec, uint ep, int sv, int cl){
        hnv((KState *)a, ec, ep, sv, cl, 0);
    }

    /// <summary>Produce an error state from last Windows error code</summary>
    public static unsafe void hqa(KWinState *a, uint ep){
        // The error code must be captured by hpy before hnv records it.
        int ec = hpy(a);
        hnv((KState *)a, ec, ep, (int)(3), 57346, 61440);
    }

    /// <summary>Event test</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hqe(KEvent *a){
        return a->ok != 0;
    }

    /// <summary>Post a string to framework stdout</summary>
    public static unsafe int hqk(KSio *a, KString *s, int n){
        int hqk;
        hqk = ldx(a->ed, s, n);
        return hqk;
    }

    /// <summary>Copy constructor</summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe KSimpleBox *hql(KSimpleBox *a, KSimpleBox *b){
        a->x0 = b->x0;
        a->y0 = b->y0;
        a->w = b->w;
        a->h = b->h;
        a->p = b->p;
        return a;
    }

    /// <summary>Make up box from x,y,w, h</summary>
    public static unsafe void hqm(KSimpleBox *a, float x0, float y0, float w, float h){
        a->x0 = x0;
        a->y0 = y0;
        a->w = w;
        a->h = h;
    }

    /// <summary>Set precision</summary>
    public static unsafe void hqn(KSimpleBox *a, float p){
        a->p = p;
    }

    /// <summary>Copy</summary>
    public static unsafe void hqo(KSimpleBox *a, KSimpleBox *b){
        a->x0 = b->x0;
        a->y0 = b->y0;
        a->w = b->w;
        a->h = b->h;
        a->p = b->p;
    }

    // KString

    /// <summary>Destructor</summary>
    public static unsafe void *hqr(KString *a, uint b){
        hop(a);
        // Bit 0 of b marks a delete of the object itself; without it only hop runs.
        if ((b & 1u) != 0){
            delete(a);
        }
        return a;
    }

    /// <summary>get our SIO device pointer</summary>
    public static unsafe KSio *hqs(){
        return fah;
    }

    /// <summary>Less than or equal to</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hqu(KName *a, KName *b){
        return leb(a, b) <= 0;
    }

    /// <summary>Greater or equal</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hqv(KName *a, KName *b){
        return leb(a, b) >= 0;
    }

    /// <summary>Less than</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hqw(KName *a, KName *b){
        return leb(a, b) < 0;
    }

    /// <summary>Greater than</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hqx(KName *a, KName *b){
        return leb(a, b) > 0;
    }

    /// <summary>Copy constructor</summary>
    public static unsafe KName *hra(KName *a, KName *b){
        a->gct = b->gct;
        a->jbz = b->jbz;
        return a;
    }

    /// <summary>Point to first string</summary>
    public static unsafe void hrc(KName *a){
        KName *xc = (KName *)((byte *)a + 32);
        hrd(xc);
        hnp((KState *)xc);
    }

    // KCmd

    /// <summary>Get command subaction</summary>
    public static unsafe uint hrg(KCmd *a){
        return (uint)(a->kl);
    }

    /// <summary>Display string on line 0 of console</summary>
    public static unsafe int hrl(KCmd *a, KString *str){
        int hrl;
        hrl = ldx(fah->ed, str, -1);
        return hrl;
    }

    /// <summary>Copy constructor</summary>
    public static unsafe void hrs(KNStr *a, KNStr *b){
        a->cv = b->cv;
        a->ccy = b->ccy;
        a->cu = b->cu;
        a->ct = b->ct;
        a->csz = b->csz;
    }

    /// <summary>Point to first</summary>
    public static unsafe void hru(KNStr *a){
        KNStr *xc = (KNStr *)((byte *)a + 36);
        hrv(xc);
        hnp((KState *)xc);
    }

    /// <summary>Point to first item</summary>
    public static unsafe void hry(KDStr *a){
        KDStr *xc = (KDStr *)((byte *)a + 60);
        hrz(xc);
        hnp((KState *)xc);
    }

    // KReal

    /// <summary>Get value</summary>
    public static unsafe double hsc(KReal *a){
        return a->gj;
    }

    /// <summary>Set value from a string of acceptable format</summary>
    public static unsafe KReal *hsd(KReal *a, KStr *b){

        a->gj = (double)ldy((KR8Xpr *)a, b);
        return a;
    }

    /// <summary>Point to first real value</summary>
    public static unsafe void hsf(KReal *a){
        KReal *xc = (KReal *)((byte *)a + 16);
        hsb(xc);
        hnp((KState *)xc);
    }

    /// <summary>Set to indicate &quot;first error found&quot;</summary>
    public static void hsg(){
        hmg = true;
    }

    /// <summary>Test if the current error state is to be displayed</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool hsh(){
        return ! hmg;
    }

    /// <summary>Check status of first time FALSE indicates a new command is to start processing</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool hsi(){
        return hkf;
    }

    /// <summary>Execute the first time at phase 5</summary>
    public static void hsj(){
        hkf = true;
        hmg = false;
    }

    /// <summary>Execute once each phase 5</summary>
    public static void hsk(){

        // The first call after hkf is cleared starts a new command and re-arms the display flag
        // hmg.
        if ( ! hkf){
            hkf = true;
            hmg = false;
        }
    }

    /// <summary>Get a single scalar in a simple box parameter</summary>
    public static unsafe uint hsp(KCmd *a, KFieldPath *name, KSimpleBox *box){
        hrk(a, 1u, name, true);
        return hsl(a, 1u, box);
    }

    /// <summary>Called at KeyInPhase5, to execute once at workspace start</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool hsq(KCmd *a, KIpPhase5 *ph5){

        if ( ! hkf){
            hkf = true;
            hmg = false;
        }
        return true;
    }

    /// <summary>Called at KeyInPhase5, to execute repeatedly once at workspace start</summary>
    public static unsafe void hsr(KCmd *a, KIpPhase5 *ph5, KString *msg){

        // The message is shown only once per command: later calls return while hmg stays set.
        if ( ! hkf){
            hkf = true;
            hmg = false;
        }
        else if (hmg){
            return ;
        }
        hrl(a, msg);
        // Marks the message as shown, so hsh now reports false.
        hmg = true;
    }

    #endregion methods

    #region node methods

    /// <summary>Get length</summary>
    public static unsafe uint hta(ag *a){
        return hvk(a, 0);
    }

    /// <summary>Get length</summary>
    public static unsafe uint htb(ah *a){
        return (uint)(a->nb);
    }

    /// <summary>Get filled length (Pos field)</summary>
    public static unsafe uint htf(ai *a){
        return (uint)(a->nb);
    }

    /// <summary>Point at string at pos i</summary>
    public static unsafe byte *htg(ai *a, uint i){
        // Positions are 1-based: i = 1 gives the base address, and i = 0 points one byte before
        // the buffer.
        return (int)(i) + a->zy - 1;
    }

    /// <summary>Point to base address</summary>
    public static unsafe byte *hth(ai *a){
        return a->zy;
    }

    /// <summary>Empty length (sets to zero)</summary>
    public static unsafe void hti(ai *a){
        a->nb = 0;
    }

    /// <summary>Reset length for version II dynamic arrays</summary>
    public static unsafe uint htj(ai *a, uint l){
        // Subtracts l from the count with no lower bound; l larger than nb makes the count
        // negative, and the uint cast then returns a huge value.
        a->nb -= (int)(l);
        return (uint)(a->nb);
    }

    /// <summary>Compare if A == B</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool htl(ai *a, ai *b){
        // Compares the two pointers only, not the contents.
        return a == b;
    }

    /// <summary>Get length</summary>
    public static unsafe uint htp(ak *a){
        return (uint)(a->nb);
    }

    /// <summary>Point to item i</summary>
    public static unsafe double *htq(ak *a, uint i){
        // 1-based index: item 1 is pz[0]. No bounds check against nb or mz.
        return a->pz + (int)(i) - 1;
    }

    /// <summary>Point to first item</summary>
    public static unsafe double *htr(ak *a){
        return a->pz;
    }

    /// <summary>Get length</summary>
    public static unsafe uint htx(al *a){
        return (uint)(a->nb);
    }

    /// <summary>Point to item i</summary>
    public static unsafe int *hty(al *a, uint i){
        // 1-based index with no bounds check, as for the real vector.
        return a->qz + (int)(i) - 1;
    }

    /// <summary>Point to first item</summary>
    public static unsafe int *htz(al *a){
        return a->qz;
    }

    /// <summary>Get length</summary>
    public static unsafe uint huc(am *a){
        return hvx(a, 0);
    }

    /// <summary>Get length</summary>
    public static unsafe uint hud(an *a){
        return (uint)(a->nb);
    }

    /// <summary>Point to item i</summary>
    public static unsafe KString **hue(an *a, uint i){
        // 1-based slot address; the caller reads or writes the pointer stored there.
        return a->rz + (int)(i) - 1;
    }

    /// <summary>Release dynamic data device</summary>
    public static unsafe void huh(t *a){
        t *css = (t *)((byte *)a + 24);
        hpm(css);
        hnp((KState *)css);
    }

    /// <summary>Release dynamic data device</summary>
    public static unsafe void hui(z *a){
        z *czz = (z *)((byte *)a + 24);
        hps(czz);
        hnp((KState *)czz);
    }

    /// <summary>Point to item i</summary>
    public static unsafe KErro **hum(ah *a, uint i){
        return a->rz + (int)(i) - 1;
    }

    /// <summary>Set total available length. Append entries with Init upwards if len &gt; available length</summary>
    public static unsafe uint hun(ah *a, uint len){
        // Grows only; a smaller len leaves capacity unchanged, and the count is never touched.
        if (len > (uint)(a->mz)){
            hvi(a, len);
        }
        return (uint)(a->mz);
    }

    /// <summary>Point to item i</summary>
    public static unsafe double *huq(ak *a, uint i){
        return a->pz + (int)(i) - 1;
    }

    /// <summary>Set total available length. Append entries with Init upwards if len &gt; available length</summary>
    public static unsafe uint hus(ak *a, uint len){
        // Unlike hut this also sets the count to len, so after growth the items past the old count
        // are whatever the allocator left there.
        if (len > (uint)(a->mz)){
            hvq(a, len);
        }
        // Sets the count even when len is below capacity, which truncates the vector without
        // freeing memory.
        a->nb = (int)(len);
        return (uint)(a->mz);
    }

    /// <summary>Set available length. Append entries with Init upwards if len &gt; available length</summary>
    public static unsafe uint hut(ak *a, uint len){

        // Capacity-only variant of hus: nb is left as it was.
        if (len > (uint)(a->mz)){
            hvq(a, len);
        }
        return (uint)(a->mz);
    }

    /// <summary>Point to item i</summary>
    public static unsafe int *huw(al *a, uint i){
        return a->qz + (int)(i) - 1;
    }

    /// <summary>Set total available length. Append entries with Init upwards if len &gt; available length</summary>
    public static unsafe uint huy(al *a, uint len){
        // Integer counterpart of hus: grows if needed and always sets the count to len.
        if (len > (uint)(a->mz)){
            hvt(a, len);
        }
        a->nb = (int)(len);
        return (uint)(a->mz);
    }

    /// <summary>Set available length. Append entries with Init upwards if len &gt; available length</summary>
    public static unsafe uint huz(al *a, uint len){
        if (len > (uint)(a->mz)){
            hvt(a, len);
        }
        return (uint)(a->mz);
    }

    /// <summary>Point to item i</summary>
    public static unsafe KErro **hvb(ah *a, uint i){
        return a->rz + (int)(i) - 1;
    }

    /// <summary>Set total available length. Append entries with Init upwards if len &gt; available length</summary>
    public static unsafe uint hvc(ah *a, uint len){
        // Same as hun: grows only and leaves the count unchanged.
        if (len > (uint)(a->mz)){
            hvi(a, len);
        }
        return (uint)(a->mz);
    }

    /// <summary>Increment top position &quot;NB&quot;</summary>
    public static unsafe uint hvd(ak *a){
        // Grows by one item, reallocating only when nb+1 passes capacity; returns the new 1-based
        // top index, which is also the new count.
        uint hvd = (uint)(a->nb + 1);
        if (hvd > (uint)(a->mz)){
            hvq(a, hvd);
        }
        a->nb = (int)(hvd);
        return hvd;
    }

    /// <summary>SET TOP POSITION &quot;NB&quot;</summary>
    public static unsafe uint hve(al *a){
        // Integer counterpart of hvd: nb+1 becomes both the count and the 1-based index of the
        // fresh slot.
        uint hve = (uint)(a->nb + 1);
        if (hve > (uint)(a->mz)){
            hvt(a, hve);
        }
        a->nb = (int)(hve);
        return hve;
    }

    /// <summary>Point to item i</summary>
    public static unsafe KString **hvf(an *a, uint i){
        return a->rz + (int)(i) - 1;
    }

    /// <summary>Set total available length. Append entries with Init upwards if len &gt; available length, return real available length</summary>
    public static unsafe uint hvg(an *a, uint len){
        // Grows only; the returned capacity may exceed len because of step rounding.
        if (len > (uint)(a->mz)){
            hvv(a, len);
        }
        return (uint)(a->mz);
    }

    /// <summary>Create more place in the generic address space</summary>
    public static unsafe void hvi(ah *a, uint len){
        // Growth policy shared by the four reallocators: a request below capacity shrinks to
        // exactly len (len zero frees the buffer and leaves it null), otherwise capacity becomes
        // len rounded up to a multiple of the step int at byte offset 12, never less than one
        // step. Example: step 16, len 17 gives 32; len 3 gives 16.
        KErro **arr_ = a->rz;
        KErro **arr__0 = null;
        uint num2 = 0;
        // Shrink path: only min(nb, len) items survive, so nb can be left above the new capacity
        // and the caller must lower it.
        if (len < (uint)(a->mz)){
            if (len > 0){
                num2 = len;
                uint num5 = (uint)(a->nb);
                if (len < num5){
                    num5 = len;
                }
                arr__0 = (KErro **)@new(len << 2);
                uint i;
                for(i = 0; i < num5; i += 1){
                    arr__0[i] = arr_[i];
                }
            }
            delete(arr_);
        }
        else{
            // A zero step would make the modulo below divide by zero, so the block at offset 12
            // must hold a positive value before any growth.
            uint num3 = (uint)(*(int *)((byte *)a + 12));
            uint num4;
            if ((len % num3) != 0){
                num4 = ((len / num3) + 1) * num3;
            }
            else{
                num4 = len;
            }
            if (num3 > num4){
                num2 = num3;
            }
            else{
                num2 = num4;
            }
            arr__0 = (KErro **)@new(num2 << 2);
            // Only the first nb items are copied; slots between nb and the new capacity hold
            // whatever the allocator returned.
            uint count = (uint)(a->nb);
            uint i;
            for(i = 0; i < count; i += 1){
                arr__0[i] = arr_[i];
            }
            delete(arr_);
        }
        // The old buffer is already deleted here, so any pointer taken earlier from hum, hvb or
        // similar now dangles.
        a->rz = arr__0;
        a->mz = (int)(num2);
    }

    /// <summary>Create more place in the generic address space</summary>
    public static unsafe void hvn(ai *a, uint len){
        // Same policy as hvi with one byte per item, so the allocation size is num2 itself with no
        // shift.
        byte *arr_ = a->zy;
        byte *arr__0 = null;
        uint num2 = 0;
        if (len < (uint)(a->mz)){
            if (len > 0){
                num2 = len;
                uint num5 = (uint)(a->nb);
                if (len < num5){
                    num5 = len;
                }
                arr__0 = (byte *)@new(len);
                uint i;
                for(i = 0; i < num5; i += 1){
                    arr__0[i] = arr_[i];
                }
            }
            delete(arr_);
        }
        else{
            uint num3 = (uint)(*(int *)((byte *)a + 12));
            uint num4;
            if ((len % num3) != 0){
                num4 = ((len / num3) + 1) * num3;
            }
            else{
                num4 = len;
            }
            if (num3 > num4){
                num2 = num3;
            }
            else{
                num2 = num4;
            }
            arr__0 = (byte *)@new(num2);
            uint count = (uint)(a->nb);
            uint i;
            for(i = 0; i < count; i += 1){
                arr__0[i] = arr_[i];
            }
            delete(arr_);
        }
        a->zy = arr__0;
        a->mz = (int)(num2);
    }

    /// <summary>Minimum of a and b</summary>
    public static uint hvo(uint a, uint b){
        uint hvo;
        if (a < b){
            hvo = a;
        }
        else{
            hvo = b;
        }
        return hvo;
    }

    /// <summary>Reallocate memory for vector to hold len items, keeping the filled items</summary>
    public static unsafe void hvq(ak *a, uint len){
        // Same policy as hvi with 8-byte items, hence the shift by 3. Example: step 10, len 25
        // allocates 30 doubles, 240 bytes.
        double *arr_ = a->pz;
        double *arr__0 = null;
        uint num2 = 0;
        if (len < (uint)(a->mz)){
            if (len > 0){
                num2 = len;
                uint num5 = (uint)(a->nb);
                if (len < num5){
                    num5 = len;
                }
                arr__0 = (double *)@new(len << 3);
                uint i;
                for(i = 0; i < num5; i += 1){
                    arr__0[i] = arr_[i];
                }
            }
            delete(arr_);
        }
        else{
            uint num3 = (uint)(*(int *)((byte *)a + 12));
            uint num4;
            if ((len % num3) != 0){
                num4 = ((len / num3) + 1) * num3;
            }
            else{
                num4 = len;
            }
            if (num3 > num4){
                num2 = num3;
            }
            else{
                num2 = num4;
            }
            arr__0 = (double *)@new(num2 << 3);
            uint count = (uint)(a->nb);
            uint i;
            for(i = 0; i < count; i += 1){
                arr__0[i] = arr_[i];
            }
            delete(arr_);
        }
        a->pz = arr__0;
        a->mz = (int)(num2);
    }

    /// <summary>Create more place in the generic address space</summary>
    public static unsafe void hvt(al *a, uint len){
        // Same policy as hvi with 4-byte integers, hence the shift by 2.
        int *arr_ = a->qz;
        int *arr__0 = null;
        uint num2 = 0;
        if (len < (uint)(a->mz)){
            if (len > 0){
                num2 = len;
                uint num5 = (uint)(a->nb);
                if (len < num5){
                    num5 = len;
                }
                arr__0 = (int *)@new(len << 2);
                uint i;
                for(i = 0; i < num5; i += 1){
                    arr__0[i] = arr_[i];
                }
            }
            delete(arr_);
        }
        else{
            uint num3 = (uint)(*(int *)((byte *)a + 12));
            uint num4;
            if ((len % num3) != 0){
                num4 = ((len / num3) + 1) * num3;
            }
            else{
                num4 = len;
            }
            if (num3 > num4){
                num2 = num3;
            }
            else{
                num2 = num4;
            }
            arr__0 = (int *)@new(num2 << 2);
            uint count = (uint)(a->nb);
            uint i;
            for(i = 0; i < count; i += 1){
                arr__0[i] = arr_[i];
            }
            delete(arr_);
        }
        a->qz = arr__0;
        a->mz = (int)(num2);
    }

    #endregion node methods

    #endregion functions
}
