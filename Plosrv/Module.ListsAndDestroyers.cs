/*
 * Pointer helpers that read and write raw structs at fixed byte offsets. The buffer-like structs
 * keep a count at offset 4, a limit at offset 8 and a buffer address at offset 16. kab, hvn, hvq
 * and hvt are called only when a requested length exceeds the value at offset 8, and each caller
 * then re-reads that offset and returns it. Every Destroy method hands its typed command pointer
 * to kdj as a KCmd, and each IpPhase*Thread method passes its parameter to a worker and returns 0.
 * Five parallel sets of initializers fill static constants, and their float and inverse values
 * read double fields set by other initializers, so call order within a set matters.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;
using KCommandTable;



unsafe partial class Module{
    /// <summary>
    /// Indices are 1-based. The address is the int read from offset 16, plus (i-1)*16, so i=1 gives
    /// the buffer start and i=3 gives 32 bytes past it. Keep i between 1 and the count at offset 4,
    /// because nothing here compares them.
    /// </summary>
    public static TblItm* TblItmAt ([In] ap*a,[In] uint i){ return (TblItm*)((*(int*)((long)a+16))+(int)(i*16)-16);}
    /// <summary>
    /// kab runs only when len is greater than the uint at offset 8. The value returned is that uint
    /// read again afterwards, so it reflects whatever kab left there. With len at or below it,
    /// nothing is changed. Grow below has the same body.
    /// </summary>
    public static uint Reserve ([In] ap*a,uint len){
        if (len>(*(uint*)((long)a+8)))kab(a,len);
        return (*(uint*)((long)a+8));}
    public static uint Grow ([In] ap*a,uint len){
        if (len>(*(uint*)((long)a+8)))kab(a,len);
        return (*(uint*)((long)a+8));}
    /// <summary>
    /// Copies only three fields of the 16-byte item: the int at offset 4, the uint at offset 8 and
    /// the single byte at offset 12. Bytes 0 to 3 and 13 to 15 of a keep their old contents.
    /// Returns a, so calls can be chained.
    /// </summary>
    public static TblItm* Assign ([In,Out] TblItm*a,[In] TblItm*b){
        (*(int*)((long)a+1*4))=(*(int*)((long)b+1*4));
        (*(uint*)((long)a+2*4))=(*(uint*)((long)b+2*4));
        (*(byte*)((long)a+3*4))=(*(byte*)((long)b+3*4));
        return a;}
    /// <summary>
    /// True for any nonzero value from kad, including negative ones. The U1 marshalling returns the
    /// bool as a single byte.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool Contains ([In] af*a,[In] TblItm*key){
        return kad(a,key)!=0;}
    /// <summary>
    /// Reads the same offset-4 field that AppendSlot increments. Valid indices for TblItmAt
    /// therefore run from 1 up to this value, and a count of 0 leaves no valid index.
    /// </summary>
    public static uint Count ([In,Out] ap*a){ return (*(uint*)((long)a+4));}
    /// <summary>
    /// Same address arithmetic as TblItmAt. TblItmAtRo and TblItmAtRw differ only in name, and both
    /// return a writable pointer.
    /// </summary>
    public static TblItm* TblItmAtRo ([In] ap*a,[In] uint i){ return (TblItm*)((*(int*)((long)a+16))+(int)(i*16)-16);}
    public static TblItm* TblItmAtRw ([In] ap*a,[In] uint i){ return (TblItm*)((*(int*)((long)a+16))+(int)(i*16)-16);}
    /// <summary>
    /// Returns the new count, which is also the 1-based index of the added slot. Example: with
    /// count 4 and limit 4, count becomes 5, and since 5 &gt; 4, kab(a,5) runs before 5 is stored.
    /// TblItmAt(a,5) then points 64 bytes into the buffer. The new slot's bytes are not set here.
    /// </summary>
    public static uint AppendSlot ([In,Out] ap*a){
        uint count=*(uint*)((long)a+4)+1;
        // The growth call comes before the count is written. This ensures the count never exceeds
        // the limit kab was asked for.
        if (count> *(uint*)((long)a+8*1))kab(a,count);
        (*(uint*)((long)a+4))=count;
        return count;}
    /// <summary>
    /// Stores sqrt(2), which InitInvSqrt2A later reads, so this must run first in the A set.
    /// </summary>
    public static void InitSqrt2A (){ Sqrt2A=sqrt(2); }
    public static void InitSqrt3A (){ Sqrt3A=sqrt(3); }
    /// <summary>
    /// Reads Sqrt2A, so InitSqrt2A must run first or this divides by an unset value.
    /// </summary>
    public static void InitInvSqrt2A (){ InvSqrt2A=1/Sqrt2A; }
    /// <summary>
    /// This initializer and the ones down to InitFltSmallA store literals and read no other field,
    /// so they can run in any order among themselves.
    /// </summary>
    public static void InitDblToleranceA (){ DblToleranceA=5.329070518200751E-15; }
    public static void InitDblSmallA (){ DblSmallA=7.2759576141834259E-12; }
    public static void InitDblOneMinusA (){ DblOneMinusA=0.99999999999999978; }
    public static void InitDblOnePlusA (){ DblOnePlusA=1.000001; }
    public static void InitTwoPiA (){ TwoPiA=6.283185307179586; }
    public static void InitHalfPiA (){ HalfPiA=1.5707963267948966; }
    public static void InitDegToRadA (){ DegToRadA=0.017453292519943295; }
    public static void InitRadToDegA (){ RadToDegA=57.295779513082323; }
    /// <summary>
    /// The f suffix makes this a float literal directly. The neighbouring float fields instead cast
    /// a double literal, which rounds it to the nearest float.
    /// </summary>
    public static void InitFltEpsA (){ FltEpsA=4.7683716e-07f; }
    /// <summary>
    /// The cast rounds the double literal to the nearest float, so the stored value need not equal
    /// the written digits exactly.
    /// </summary>
    public static void InitFltOneMinusA (){ FltOneMinusA=(float)0.9999999000; }
    public static void InitFltSmallA (){ FltSmallA=(float)0.00000100; }
    /// <summary>
    /// Rounds DblOnePlusA to float precision, so InitDblOnePlusA has to run before it.
    /// </summary>
    public static void InitFltOnePlusA (){ FltOnePlusA=(float)DblOnePlusA; }
    /// <summary>
    /// Reads DegToRadA, so InitDegToRadA has to run first.
    /// </summary>
    public static void InitFltDegToRadA (){ FltDegToRadA=(float)DegToRadA; }
    /// <summary>
    /// Reads RadToDegA, so InitRadToDegA has to run first.
    /// </summary>
    public static void InitFltRadToDegA (){ FltRadToDegA=(float)RadToDegA; }
    /// <summary>
    /// The literal carries more digits than a float can hold. The cast keeps only the nearest float
    /// value, so the extra digits have no effect on the stored field.
    /// </summary>
    public static void InitFltPiA (){ FltPiA=(float)3.141592741; }
    /// <summary>
    /// Reads TwoPiA, so InitTwoPiA has to run first.
    /// </summary>
    public static void InitFltTwoPiA (){ FltTwoPiA=(float)TwoPiA; }
    /// <summary>
    /// The B set repeats the A literals but writes separate B fields. Editing a value in one set
    /// leaves the same-named values in the other sets unchanged.
    /// </summary>
    public static void InitSqrt2B (){ Sqrt2B=sqrt(2); }
    public static void InitSqrt3B (){ Sqrt3B=sqrt(3); }
    /// <summary>
    /// Reads Sqrt2B, so InitSqrt2B has to run before this.
    /// </summary>
    public static void InitInvSqrt2B (){ InvSqrt2B=1/Sqrt2B; }
    public static void InitDblToleranceB (){ DblToleranceB=5.329070518200751E-15; }
    public static void InitDblSmallB (){ DblSmallB=7.2759576141834259E-12; }
    public static void InitDblOneMinusB (){ DblOneMinusB=0.99999999999999978; }
    public static void InitDblOnePlusB (){ DblOnePlusB=1.000001; }
    public static void InitTwoPiB (){ TwoPiB=6.283185307179586; }
    public static void InitHalfPiB (){ HalfPiB=1.5707963267948966; }
    public static void InitDegToRadB (){ DegToRadB=0.017453292519943295; }
    public static void InitRadToDegB (){ RadToDegB=57.295779513082323; }
    public static void InitFltEpsB (){ FltEpsB=4.7683716e-07f; }
    public static void InitFltOneMinusB (){ FltOneMinusB=(float)0.9999999000; }
    public static void InitFltSmallB (){ FltSmallB=(float)0.00000100; }
    /// <summary>
    /// Reads DblOnePlusB, so InitDblOnePlusB has to run first. A later change to DblOnePlusB is not
    /// reflected here until this runs again.
    /// </summary>
    public static void InitFltOnePlusB (){ FltOnePlusB=(float)DblOnePlusB; }
    /// <summary>
    /// Reads DegToRadB, so InitDegToRadB has to run before it.
    /// </summary>
    public static void InitFltDegToRadB (){ FltDegToRadB=(float)DegToRadB; }
    /// <summary>
    /// Reads RadToDegB, so InitRadToDegB must run first.
    /// </summary>
    public static void InitFltRadToDegB (){ FltRadToDegB=(float)RadToDegB; }
    public static void InitFltPiB (){ FltPiB=(float)3.141592741; }
    /// <summary>
    /// Narrows TwoPiB to float, so InitTwoPiB must already have run.
    /// </summary>
    public static void InitFltTwoPiB (){ FltTwoPiB=(float)TwoPiB; }
    /// <summary>
    /// Passes the address 4 bytes into the lock, viewed as a KEvent, to hqf, along with tmo
    /// unchanged. It returns hqf's result directly, so the lock's layout must place that event at
    /// offset 4.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool Wait ([In] KLock*a,int tmo){
        return hqf((KEvent*)((long)a+4),tmo);}
    /// <summary>
    /// Returns c with no conversion or check, so a null pointer comes back as null. It only changes
    /// nothing about the pointed-to data.
    /// </summary>
    [SpecialName]
    public static KIpState* AsIpState ([In] KIpState*c){
        return c;}
    /// <summary>
    /// Reads the int at offset 32 of the KSio and passes it to kde. The KSio itself is not written,
    /// so that field keeps its value afterwards.
    /// </summary>
    public static void ReleaseSio ([In] KSio*a){ kde(*(int*)((long)a+32)); }
    /// <summary>
    /// Forwards both pointers to hrf unchanged. Any null handling is whatever hrf does.
    /// </summary>
    public static void CmdToString ([In] KCmd*a,[In] KStr*b){ hrf(a,b); }
    /// <summary>
    /// Both no-op bodies do nothing, so calling them has no effect on the command.
    /// </summary>
    public static void CmdNoOp ([In] KCmd*a){}
    public static void CmdNoOp2 ([In] KCmd*a){}
    /// <summary>
    /// Each Destroy method reinterprets its typed pointer as a KCmd at the same address and calls
    /// kdj. This is valid only if every command struct can be read as a KCmd from its first byte. A
    /// new command type needs one more line of this same form.
    /// </summary>
    public static void DestroyAddPage ([In] KAddPage*a){ kdj((KCmd*)a); }
    public static void DestroySaveAllPages ([In] KSaveAllPages*a){ kdj((KCmd*)a); }
    public static void DestroyExportAllPages ([In] KExportAllPages*a){ kdj((KCmd*)a); }
    public static void DestroySaveFrame ([In] KSaveFrame*a){ kdj((KCmd*)a); }
    public static void DestroyLoadFrame ([In] KLoadFrame*a){ kdj((KCmd*)a); }
    public static void DestroyCopyFrame ([In] KCopyFrame*a){ kdj((KCmd*)a); }
    public static void DestroyMoveFrame ([In] KMoveFrame*a){ kdj((KCmd*)a); }
    public static void DestroySetPageFormat ([In] KSetPageFormat*a){ kdj((KCmd*)a); }
    public static void DestroySetMargins ([In] KSetMargins*a){ kdj((KCmd*)a); }
    public static void DestroyExportAliasEntries ([In] KExportAliasEntries*a){ kdj((KCmd*)a); }
    public static void DestroyImportAliasEntries ([In] KImportAliasEntries*a){ kdj((KCmd*)a); }
    public static void DestroyInsertAliasEntries ([In] KInsertAliasEntries*a){ kdj((KCmd*)a); }
    public static void DestroySetAliasTextEntry ([In] KSetAliasTextEntry*a){ kdj((KCmd*)a); }
    public static void DestroySetAliasNumEntry ([In] KSetAliasNumEntry*a){ kdj((KCmd*)a); }
    public static void DestroySetAliasImageEntry ([In] KSetAliasImageEntry*a){ kdj((KCmd*)a); }
    public static void DestroySetAliasMarkerEntry ([In] KSetAliasMarkerEntry*a){ kdj((KCmd*)a); }
    public static void DestroyAddContainer ([In] KAddContainer*a){ kdj((KCmd*)a); }
    public static void DestroyInsertPage ([In] KInsertPage*a){ kdj((KCmd*)a); }
    public static void DestroyInsertPageFile ([In] KInsertPageFile*a){ kdj((KCmd*)a); }
    public static void DestroySetContainerProps ([In] KSetContainerProps*a){ kdj((KCmd*)a); }
    public static void DestroyAddHpglPage ([In] KAddHpglPage*a){ kdj((KCmd*)a); }
    public static void DestroyInsertHpglCmds ([In] KInsertHpglCmds*a){ kdj((KCmd*)a); }
    public static void DestroySelPage ([In] KSelPage*a){ kdj((KCmd*)a); }
    public static void DestroyDelPage ([In] KDelPage*a){ kdj((KCmd*)a); }
    public static void DestroyDelAllPages ([In] KDelAllPages*a){ kdj((KCmd*)a); }
    public static void DestroyPrintPage ([In] KPrintPage*a){ kdj((KCmd*)a); }
    public static void DestroyPrintAllPages ([In] KPrintAllPages*a){ kdj((KCmd*)a); }
    public static void DestroyExportFrame ([In] KExportFrame*a){ kdj((KCmd*)a); }
    public static void DestroyUsePrinter ([In] KUsePrinter*a){ kdj((KCmd*)a); }
    public static void DestroyUseFrame ([In] KUseFrame*a){ kdj((KCmd*)a); }
    public static void DestroyDfnFont ([In] KDfnFont*a){ kdj((KCmd*)a); }
    public static void DestroyDfnFrame ([In] KDfnFrame*a){ kdj((KCmd*)a); }
    public static void DestroyDfnCylPlotFld ([In] KDfnCylPlotFld*a){ kdj((KCmd*)a); }
    public static void DestroySetBox ([In] KSetBox*a){ kdj((KCmd*)a); }
    public static void DestroySetAlign ([In] KSetAlign*a){ kdj((KCmd*)a); }
    public static void DestroySetClip ([In] KSetClip*a){ kdj((KCmd*)a); }
    public static void DestroySetBackground ([In] KSetBackground*a){ kdj((KCmd*)a); }
    public static void DestroySetShapeBack ([In] KSetShapeBack*a){ kdj((KCmd*)a); }
    public static void DestroySetStrAtt ([In] KSetStrAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetTblAlign ([In] KSetTblAlign*a){ kdj((KCmd*)a); }
    public static void DestroySetTblOrient ([In] KSetTblOrient*a){ kdj((KCmd*)a); }
    public static void DestroyDfnStrFld ([In] KDfnStrFld*a){ kdj((KCmd*)a); }
    public static void DestroyDfnTextFld ([In] KDfnTextFld*a){ kdj((KCmd*)a); }
    public static void DestroyDfnNumFld ([In] KDfnNumFld*a){ kdj((KCmd*)a); }
    public static void DestroySetTextFldProp ([In] KSetTextFldProp*a){ kdj((KCmd*)a); }
    public static void DestroySetNumFldProp ([In] KSetNumFldProp*a){ kdj((KCmd*)a); }
    public static void DestroySetImgFldProp ([In] KSetImgFldProp*a){ kdj((KCmd*)a); }
    public static void DestroySetTblCellSize ([In] KSetTblCellSize*a){ kdj((KCmd*)a); }
    /// <summary>
    /// The plain, B and W string variants share the same teardown. Nothing here tells them apart,
    /// so what each receives is exactly what kdj does for a KCmd.
    /// </summary>
    public static void DestroyDrawString ([In] KDrawString*a){ kdj((KCmd*)a); }
    public static void DestroyDrawBString ([In] KDrawBString*a){ kdj((KCmd*)a); }
    public static void DestroyDrawWString ([In] KDrawWString*a){ kdj((KCmd*)a); }
    public static void DestroyDrawNumber ([In] KDrawNumber*a){ kdj((KCmd*)a); }
    public static void DestroyAddString ([In] KAddString*a){ kdj((KCmd*)a); }
    public static void DestroyAddBString ([In] KAddBString*a){ kdj((KCmd*)a); }
    public static void DestroyAddWString ([In] KAddWString*a){ kdj((KCmd*)a); }
    public static void DestroyAddNumber ([In] KAddNumber*a){ kdj((KCmd*)a); }
    public static void DestroyDrawBord ([In] KDrawBord*a){ kdj((KCmd*)a); }
    public static void DestroySetBorder ([In] KSetBorder*a){ kdj((KCmd*)a); }
    public static void DestroySetShapeBorder ([In] KSetShapeBorder*a){ kdj((KCmd*)a); }
    public static void DestroySetShapeShadow ([In] KSetShapeShadow*a){ kdj((KCmd*)a); }
    public static void DestroyDrawBordLin ([In] KDrawBordLin*a){ kdj((KCmd*)a); }
    public static void DestroySetTblBorder ([In] KSetTblBorder*a){ kdj((KCmd*)a); }
    public static void DestroySync ([In] KSync*a){ kdj((KCmd*)a); }
    public static void DestroyLogDebug ([In] KLogDebug*a){ kdj((KCmd*)a); }
    public static void DestroyResetContextAtt ([In] KResetContextAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetDesignMode ([In] KSetDesignMode*a){ kdj((KCmd*)a); }
    public static void DestroyEnableBackground ([In] KEnableBackground*a){ kdj((KCmd*)a); }
    public static void DestroySetPaperOffset ([In] KSetPaperOffset*a){ kdj((KCmd*)a); }
    public static void DestroySetTitle ([In] KSetTitle*a){ kdj((KCmd*)a); }
    public static void DestroySetWatermark ([In] KSetWatermark*a){ kdj((KCmd*)a); }
    public static void DestroySetShadowBrush ([In] KSetShadowBrush*a){ kdj((KCmd*)a); }
    public static void DestroySetTextStyleAtt ([In] KSetTextStyleAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetPageGrid ([In] KSetPageGrid*a){ kdj((KCmd*)a); }
    public static void DestroyIgnoreColorsHpgl ([In] KIgnoreColorsHpgl*a){ kdj((KCmd*)a); }
    public static void DestroyAdjustFontHpgl ([In] KAdjustFontHpgl*a){ kdj((KCmd*)a); }
    public static void DestroyAdjustPScaleHpgl ([In] KAdjustPScaleHpgl*a){ kdj((KCmd*)a); }
    /// <summary>
    /// Image, brush, pen and table commands below get no extra cleanup in this method; any resource
    /// a command holds is released only as far as kdj does it.
    /// </summary>
    public static void DestroyDfnImage ([In] KDfnImage*a){ kdj((KCmd*)a); }
    public static void DestroyDfnImagePath ([In] KDfnImagePath*a){ kdj((KCmd*)a); }
    public static void DestroyClearImagePath ([In] KClearImagePath*a){ kdj((KCmd*)a); }
    public static void DestroyDfnImgFld ([In] KDfnImgFld*a){ kdj((KCmd*)a); }
    public static void DestroyDfnImgTbl ([In] KDfnImgTbl*a){ kdj((KCmd*)a); }
    public static void DestroyDrawImage ([In] KDrawImage*a){ kdj((KCmd*)a); }
    public static void DestroyAddImage ([In] KAddImage*a){ kdj((KCmd*)a); }
    public static void DestroyAddMarker ([In] KAddMarker*a){ kdj((KCmd*)a); }
    public static void DestroyDfnMarker ([In] KDfnMarker*a){ kdj((KCmd*)a); }
    public static void DestroySetSecMark ([In] KSetSecMark*a){ kdj((KCmd*)a); }
    public static void DestroySetFrameSecMark ([In] KSetFrameSecMark*a){ kdj((KCmd*)a); }
    public static void DestroyDfnPloFld ([In] KDfnPloFld*a){ kdj((KCmd*)a); }
    public static void DestroyDfnPloTbl ([In] KDfnPloTbl*a){ kdj((KCmd*)a); }
    public static void DestroyDfnPoPTbl ([In] KDfnPoPTbl*a){ kdj((KCmd*)a); }
    public static void DestroyDfnPoPFld ([In] KDfnPoPFld*a){ kdj((KCmd*)a); }
    public static void DestroyAddSCircle ([In] KAddSCircle*a){ kdj((KCmd*)a); }
    public static void DestroyDrawArc ([In] KDrawArc*a){ kdj((KCmd*)a); }
    public static void DestroyDrawMarker ([In] KDrawMarker*a){ kdj((KCmd*)a); }
    public static void DestroyDrawMrk ([In] KDrawMrk*a){ kdj((KCmd*)a); }
    public static void DestroyAddSLine ([In] KAddSLine*a){ kdj((KCmd*)a); }
    public static void DestroyAddSText ([In] KAddSText*a){ kdj((KCmd*)a); }
    public static void DestroyAddSNumber ([In] KAddSNumber*a){ kdj((KCmd*)a); }
    public static void DestroyAddLinPlot ([In] KAddLinPlot*a){ kdj((KCmd*)a); }
    public static void DestroyAddPolPlot ([In] KAddPolPlot*a){ kdj((KCmd*)a); }
    public static void DestroyAddCylPlot ([In] KAddCylPlot*a){ kdj((KCmd*)a); }
    public static void DestroyAddCylPlotCurve ([In] KAddCylPlotCurve*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotCurveAtt ([In] KSetCylPlotCurveAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotSortOrder ([In] KSetCylPlotSortOrder*a){ kdj((KCmd*)a); }
    public static void DestroySetPlotViewBounds ([In] KSetPlotViewBounds*a){ kdj((KCmd*)a); }
    public static void DestroySetPlotViewSpacing ([In] KSetPlotViewSpacing*a){ kdj((KCmd*)a); }
    public static void DestroySetPlotViewClip ([In] KSetPlotViewClip*a){ kdj((KCmd*)a); }
    public static void DestroySetPlotViewBorder ([In] KSetPlotViewBorder*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotAutoLayout ([In] KSetCylPlotAutoLayout*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotProjection ([In] KSetCylPlotProjection*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewBar ([In] KSetCylPlotViewBar*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewUnit ([In] KSetCylPlotViewUnit*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewFactor ([In] KSetCylPlotViewFactor*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewTextAtt ([In] KSetCylPlotViewTextAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewAxisAtt ([In] KSetCylPlotViewAxisAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewArrowAtt ([In] KSetCylPlotViewArrowAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewLabelAtt ([In] KSetCylPlotViewLabelAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewExcAtt ([In] KSetCylPlotViewExcAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewProjAtt ([In] KSetCylPlotViewProjAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCylPlotViewDrawAtt ([In] KSetCylPlotViewDrawAtt*a){ kdj((KCmd*)a); }
    /// <summary>
    /// The point, curve and axis commands follow the same single-call pattern. Changing how one of
    /// them is destroyed means replacing its kdj call here.
    /// </summary>
    public static void DestroyAddPoints ([In] KAddPoints*a){ kdj((KCmd*)a); }
    public static void DestroyAddCurve ([In] KAddCurve*a){ kdj((KCmd*)a); }
    public static void DestroyAddShfCrv ([In] KAddShfCrv*a){ kdj((KCmd*)a); }
    public static void DestroyAddLegend ([In] KAddLegend*a){ kdj((KCmd*)a); }
    public static void DestroySetScale ([In] KSetScale*a){ kdj((KCmd*)a); }
    public static void DestroySetPScale ([In] KSetPScale*a){ kdj((KCmd*)a); }
    public static void DestroySetFramePScale ([In] KSetFramePScale*a){ kdj((KCmd*)a); }
    public static void DestroyUnifyScale ([In] KUnifyScale*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisPos ([In] KSetAxisPos*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisAtt ([In] KSetAxisAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisPen ([In] KSetAxisPen*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisRevMode ([In] KSetAxisRevMode*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisScale ([In] KSetAxisScale*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisShrink ([In] KSetAxisShrink*a){ kdj((KCmd*)a); }
    public static void DestroySetOneAxisAtt ([In] KSetOneAxisAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisUnits ([In] KSetAxisUnits*a){ kdj((KCmd*)a); }
    public static void DestroySetAxisMarker ([In] KSetAxisMarker*a){ kdj((KCmd*)a); }
    public static void DestroySetScaleBar ([In] KSetScaleBar*a){ kdj((KCmd*)a); }
    public static void DestroySetTicAtt ([In] KSetTicAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetTicLab ([In] KSetTicLab*a){ kdj((KCmd*)a); }
    public static void DestroySetTicGrid ([In] KSetTicGrid*a){ kdj((KCmd*)a); }
    public static void DestroySetTicLabAtt ([In] KSetTicLabAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCurveAtt ([In] KSetCurveAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetShfCrvAtt ([In] KSetShfCrvAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCurveOfs ([In] KSetCurveOfs*a){ kdj((KCmd*)a); }
    public static void DestroyDfnPointAtt ([In] KDfnPointAtt*a){ kdj((KCmd*)a); }
    public static void DestroyDfnBadPointAtt ([In] KDfnBadPointAtt*a){ kdj((KCmd*)a); }
    public static void DestroySetCurvePtAtt ([In] KSetCurvePtAtt*a){ kdj((KCmd*)a); }
    public static void DestroyDrawLine ([In] KDrawLine*a){ kdj((KCmd*)a); }
    public static void DestroyDrawBox ([In] KDrawBox*a){ kdj((KCmd*)a); }
    public static void DestroyDfnColor ([In] KDfnColor*a){ kdj((KCmd*)a); }
    public static void DestroySetPenAttr ([In] KSetPenAttr*a){ kdj((KCmd*)a); }
    public static void DestroyDfnPen ([In] KDfnPen*a){ kdj((KCmd*)a); }
    public static void DestroyDfnPenFromBrush ([In] KDfnPenFromBrush*a){ kdj((KCmd*)a); }
    public static void DestroyDfnBrush ([In] KDfnBrush*a){ kdj((KCmd*)a); }
    public static void DestroyDfnFillBrush ([In] KDfnFillBrush*a){ kdj((KCmd*)a); }
    public static void DestroyDfnHatchBrush ([In] KDfnHatchBrush*a){ kdj((KCmd*)a); }
    public static void DestroyDfnGradientBrush ([In] KDfnGradientBrush*a){ kdj((KCmd*)a); }
    public static void DestroyDfnTextureBrush ([In] KDfnTextureBrush*a){ kdj((KCmd*)a); }
    public static void DestroyDfnTbl ([In] KDfnTbl*a){ kdj((KCmd*)a); }
    public static void DestroyDfnStrTbl ([In] KDfnStrTbl*a){ kdj((KCmd*)a); }
    public static void DestroySetTblDim ([In] KSetTblDim*a){ kdj((KCmd*)a); }
    public static void DestroySetTblLinHeight ([In] KSetTblLinHeight*a){ kdj((KCmd*)a); }
    public static void DestroySetTblColWidth ([In] KSetTblColWidth*a){ kdj((KCmd*)a); }
    public static void DestroySetTblLayout ([In] KSetTblLayout*a){ kdj((KCmd*)a); }
    public static void DestroySetTblColors ([In] KSetTblColors*a){ kdj((KCmd*)a); }
    public static void DestroySetTblBack ([In] KSetTblBack*a){ kdj((KCmd*)a); }
    public static void DestroySetTblProp ([In] KSetTblProp*a){ kdj((KCmd*)a); }
    public static void DestroySetStrTblProp ([In] KSetStrTblProp*a){ kdj((KCmd*)a); }
    public static void DestroySetTblTextProp ([In] KSetTblTextProp*a){ kdj((KCmd*)a); }
    public static void DestroySetTblNumProp ([In] KSetTblNumProp*a){ kdj((KCmd*)a); }
    public static void DestroySetTblImgProp ([In] KSetTblImgProp*a){ kdj((KCmd*)a); }
    public static void DestroyAddLinToTbl ([In] KAddLinToTbl*a){ kdj((KCmd*)a); }
    public static void DestroyAddColToTbl ([In] KAddColToTbl*a){ kdj((KCmd*)a); }
    public static void DestroyAddFillItm ([In] KAddFillItm*a){ kdj((KCmd*)a); }
    public static void DestroySetSpace ([In] KSetSpace*a){ kdj((KCmd*)a); }
    public static void DestroySetPadd ([In] KSetPadd*a){ kdj((KCmd*)a); }
    public static void DestroySetWindow ([In] KSetWindow*a){ kdj((KCmd*)a); }
    public static void DestroySetFocus ([In] KSetFocus*a){ kdj((KCmd*)a); }
    /// <summary>
    /// Passes TPar straight to kyy and returns 0 whatever kyy does, so the return value carries no
    /// status from the work.
    /// </summary>
    public static uint IpPhase1Thread ([In] void*TPar){ kyy(TPar); return 0; }
    /// <summary>
    /// Copies five uints at offsets 8 to 24. The first 8 bytes of a are left as they were, and a is
    /// returned for chaining.
    /// </summary>
    public static KState* Assign ([In] KState*a,[In] KState*b){
        (*(uint*)((long)a+2*4))=(*(uint*)((long)b+2*4));
        (*(uint*)((long)a+3*4))=(*(uint*)((long)b+3*4));
        (*(uint*)((long)a+4*4))=(*(uint*)((long)b+4*4));
        (*(uint*)((long)a+5*4))=(*(uint*)((long)b+5*4));
        (*(uint*)((long)a+6*4))=(*(uint*)((long)b+6*4));
        return a;}
    /// <summary>
    /// Copies four ints at offsets 4 to 16, leaving the int at offset 0 of a untouched. The ah
    /// overload below uses the same layout.
    /// </summary>
    public static ag* Assign ([In] ag*a,[In] ag*b){
        (*(int*)((long)a+1*4))=(*(int*)((long)b+1*4));
        (*(int*)((long)a+2*4))=(*(int*)((long)b+2*4));
        (*(int*)((long)a+3*4))=(*(int*)((long)b+3*4));
        (*(int*)((long)a+4*4))=(*(int*)((long)b+4*4));
        return a;}
    /// <summary>
    /// Same four-field copy as the ag overload, with offset 0 again left alone.
    /// </summary>
    public static ah* Assign ([In] ah*a,[In] ah*b){
        (*(int*)((long)a+1*4))=(*(int*)((long)b+1*4));
        (*(int*)((long)a+2*4))=(*(int*)((long)b+2*4));
        (*(int*)((long)a+3*4))=(*(int*)((long)b+3*4));
        (*(int*)((long)a+4*4))=(*(int*)((long)b+4*4));
        return a;}
    /// <summary>
    /// Clamps the step stored at offset 12 to at least 1. For example, x=0 stores 1 and x=5 stores
    /// 5, so the field is never left at 0 by this method.
    /// </summary>
    public static void SetGrowStep ([In,Out] ai*a,[In] uint x){
        if (1>x)(*(uint*)((long)a+3*4))=(1);
        else { (*(uint*)((long)a+3*4))=(x); }
    }
    /// <summary>
    /// hvn runs only when len exceeds the uint at offset 8. The result is that uint re-read, so it
    /// may differ from len.
    /// </summary>
    public static uint Reserve ([In] ai*a,uint len){
        if (len>(*(uint*)((long)a+8)))hvn(a,len);
        return (*(uint*)((long)a+8));}
    /// <summary>
    /// Grows when needed, then always writes len into offset 4, even when shrinking. Example: with
    /// limit 8, len 10 calls hvn(a,10) and sets the count to 10, while len 3 sets the count to 3
    /// without calling hvn. Slots past the old count are not cleared here.
    /// </summary>
    public static uint Resize ([In,Out] ai*a,uint len){
        if (len>(*(uint*)((long)a+8)))hvn(a,len);
        (*(uint*)((long)a+1*4))=(len);
        return (*(uint*)((long)a+8));}
    /// <summary>
    /// Zeroes each double in the buffer from index 0 up to count-1, stepping 8 bytes. The count
    /// itself stays as it was, so the list keeps its length with all values set to 0.
    /// </summary>
    public static t* Clear ([In,Out] t*a){
        uint ix,count=(*(uint*)((long)a+4));
        // The do-while would write at least once, so this guard is what keeps a count of 0 from
        // touching the buffer.
        if (count>0){
            double* values=(double*)(*(int*)((long)a+16));
            ix=0;
            do { (*(double*)(ix*8+(long)values))=(0);
                ix=ix+1; } while (ix<count); }
        return a;}
    /// <summary>
    /// Same clamp to a minimum of 1 at offset 12 as the ai overload.
    /// </summary>
    public static void SetGrowStep ([In,Out] ak*a,[In] uint x){
        if (1>x)(*(uint*)((long)a+3*4))=(1);
        else { (*(uint*)((long)a+3*4))=(x); }
    }
    /// <summary>
    /// Grows through hvq, only when len exceeds the uint at offset 8, and returns that uint
    /// afterwards.
    /// </summary>
    public static uint Reserve ([In] ak*a,uint len){
        if (len>(*(uint*)((long)a+8)))hvq(a,len);
        return (*(uint*)((long)a+8));}
    /// <summary>
    /// Zeroes count ints starting at the buffer address read from offset 16, stepping 4 bytes. The
    /// count at offset 4 is kept, and a count of 0 skips the loop.
    /// </summary>
    public static z* Clear ([In,Out] z*a){
        uint ix,count=(*(uint*)((long)a+4));
        if (count>0){
            int* values=(int*)(*(int*)((long)a+16));
            ix=0;
            do { (*(int*)(ix*4+(long)values))=(0);
                ix=ix+1; } while (ix<count); }
        return a;}
    /// <summary>
    /// Stores x at offset 12, raising 0 to 1.
    /// </summary>
    public static void SetGrowStep ([In,Out] al*a,[In] uint x){
        if (1>x)(*(uint*)((long)a+3*4))=(1);
        else { (*(uint*)((long)a+3*4))=(x); }
    }
    /// <summary>
    /// Grows through hvt on the same condition as the other Reserve overloads.
    /// </summary>
    public static uint Reserve ([In] al*a,uint len){
        if (len>(*(uint*)((long)a+8)))hvt(a,len);
        return (*(uint*)((long)a+8));}
    /// <summary>
    /// Identical to Reserve for ai: growth through hvn, then returns the uint at offset 8.
    /// </summary>
    public static uint Grow ([In] ai*a,uint len){
        if (len>(*(uint*)((long)a+8)))hvn(a,len);
        return (*(uint*)((long)a+8));}
    /// <summary>
    /// Sets the position at offset 12 to 0. SeekEnd instead copies the uint at offset 4 into it, so
    /// between these two calls the position is either 0 or that value.
    /// </summary>
    public static void ResetPos ([In,Out] au*a){ (*(uint*)((long)a+3*4))=(0); }
    public static void SeekEnd ([In,Out] au*a){ (*(uint*)((long)a+3*4))=(*(uint*)((long)a+1*4)); }
    /// <summary>
    /// The C set mirrors the A and B literals in its own fields and has the same ordering needs.
    /// </summary>
    public static void InitSqrt2C (){ Sqrt2C=sqrt(2); }
    public static void InitSqrt3C (){ Sqrt3C=sqrt(3); }
    /// <summary>
    /// Reads Sqrt2C, so InitSqrt2C has to run first.
    /// </summary>
    public static void InitInvSqrt2C (){ InvSqrt2C=1/Sqrt2C; }
    public static void InitDblToleranceC (){ DblToleranceC=5.329070518200751E-15; }
    public static void InitDblSmallC (){ DblSmallC=7.2759576141834259E-12; }
    public static void InitDblOneMinusC (){ DblOneMinusC=0.99999999999999978; }
    public static void InitDblOnePlusC (){ DblOnePlusC=1.000001; }
    public static void InitTwoPiC (){ TwoPiC=6.283185307179586; }
    public static void InitHalfPiC (){ HalfPiC=1.5707963267948966; }
    public static void InitDegToRadC (){ DegToRadC=0.017453292519943295; }
    public static void InitRadToDegC (){ RadToDegC=57.295779513082323; }
    public static void InitFltEpsC (){ FltEpsC=4.7683716e-07f; }
    public static void InitFltOneMinusC (){ FltOneMinusC=(float)0.9999999000; }
    public static void InitFltSmallC (){ FltSmallC=(float)0.00000100; }
    /// <summary>
    /// These five float initializers read DblOnePlusC, DegToRadC, RadToDegC and TwoPiC. Their
    /// double initializers must therefore run earlier.
    /// </summary>
    public static void InitFltOnePlusC (){ FltOnePlusC=(float)DblOnePlusC; }
    public static void InitFltDegToRadC (){ FltDegToRadC=(float)DegToRadC; }
    public static void InitFltRadToDegC (){ FltRadToDegC=(float)RadToDegC; }
    public static void InitFltPiC (){ FltPiC=(float)3.141592741; }
    public static void InitFltTwoPiC (){ FltTwoPiC=(float)TwoPiC; }
    /// <summary>
    /// Passes TPar to lau and returns 0 regardless of lau's outcome.
    /// </summary>
    public static uint IpPhase2Thread ([In] void*TPar){ lau(TPar); return 0; }
    /// <summary>
    /// True only when lav returns exactly 0, and any other result counts as false. s and vfy pass
    /// through unchanged, while the third argument is fixed at -1, so callers cannot supply another
    /// value through this method.
    /// </summary>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool ReadCmd ([In] at*a,[Out] KCmd**s,[In,MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool vfy){
        return lav(a,s,-1,vfy)==0;}
    /// <summary>
    /// The int at offset 32 is the error slot read by this group. ClearError zeroes it, and
    /// SetError(a,0) has the same effect.
    /// </summary>
    public static void ClearError ([In,Out] au*a){ (*(uint*)((long)a+8*4))=(0); }
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool NoError ([In] au*a){ return (*(uint*)((long)a+8*4))==0;}
    public static void SetError ([In,Out] au*a,[In] int err){
        (*(int*)((long)a+8*4))=err;}
    /// <summary>
    /// The D set repeats the same literals in its own fields.
    /// </summary>
    public static void InitSqrt2D (){ Sqrt2D=sqrt(2); }
    public static void InitSqrt3D (){ Sqrt3D=sqrt(3); }
    /// <summary>
    /// Reads Sqrt2D, so InitSqrt2D must run earlier.
    /// </summary>
    public static void InitInvSqrt2D (){ InvSqrt2D=1/Sqrt2D; }
    public static void InitDblToleranceD (){ DblToleranceD=5.329070518200751E-15; }
    public static void InitDblSmallD (){ DblSmallD=7.2759576141834259E-12; }
    public static void InitDblOneMinusD (){ DblOneMinusD=0.99999999999999978; }
    public static void InitDblOnePlusD (){ DblOnePlusD=1.000001; }
    public static void InitTwoPiD (){ TwoPiD=6.283185307179586; }
    public static void InitHalfPiD (){ HalfPiD=1.5707963267948966; }
    public static void InitDegToRadD (){ DegToRadD=0.017453292519943295; }
    public static void InitRadToDegD (){ RadToDegD=57.295779513082323; }
    public static void InitFltEpsD (){ FltEpsD=4.7683716e-07f; }
    public static void InitFltOneMinusD (){ FltOneMinusD=(float)0.9999999000; }
    public static void InitFltSmallD (){ FltSmallD=(float)0.00000100; }
    /// <summary>
    /// This initializer and the next four read DblOnePlusD, DegToRadD, RadToDegD and TwoPiD, so
    /// those have to be set before them.
    /// </summary>
    public static void InitFltOnePlusD (){ FltOnePlusD=(float)DblOnePlusD; }
    public static void InitFltDegToRadD (){ FltDegToRadD=(float)DegToRadD; }
    public static void InitFltRadToDegD (){ FltRadToDegD=(float)RadToDegD; }
    public static void InitFltPiD (){ FltPiD=(float)3.141592741; }
    public static void InitFltTwoPiD (){ FltTwoPiD=(float)TwoPiD; }
    /// <summary>
    /// Passes TPar to lbx and returns 0 whatever lbx does.
    /// </summary>
    public static uint IpPhase4Thread ([In] void*TPar){ lbx(TPar); return 0; }
    /// <summary>
    /// The E set writes its own E fields with the same literals as the other sets.
    /// </summary>
    public static void InitSqrt2E (){ Sqrt2E=sqrt(2); }
    public static void InitSqrt3E (){ Sqrt3E=sqrt(3); }
    /// <summary>
    /// Reads Sqrt2E, so InitSqrt2E must run first.
    /// </summary>
    public static void InitInvSqrt2E (){ InvSqrt2E=1/Sqrt2E; }
    public static void InitDblToleranceE (){ DblToleranceE=5.329070518200751E-15; }
    public static void InitDblSmallE (){ DblSmallE=7.2759576141834259E-12; }
    public static void InitDblOneMinusE (){ DblOneMinusE=0.99999999999999978; }
    public static void InitDblOnePlusE (){ DblOnePlusE=1.000001; }
    public static void InitTwoPiE (){ TwoPiE=6.283185307179586; }
    public static void InitHalfPiE (){ HalfPiE=1.5707963267948966; }
    public static void InitDegToRadE (){ DegToRadE=0.017453292519943295; }
    public static void InitRadToDegE (){ RadToDegE=57.295779513082323; }
    public static void InitFltEpsE (){ FltEpsE=4.7683716e-07f; }
    public static void InitFltOneMinusE (){ FltOneMinusE=(float)0.9999999000; }
    public static void InitFltSmallE (){ FltSmallE=(float)0.00000100; }
    /// <summary>
    /// This initializer and the next two narrow DblOnePlusE, DegToRadE and RadToDegE to float, so
    /// those must be set first.
    /// </summary>
    public static void InitFltOnePlusE (){ FltOnePlusE=(float)DblOnePlusE; }
    public static void InitFltDegToRadE (){ FltDegToRadE=(float)DegToRadE; }
    public static void InitFltRadToDegE (){ FltRadToDegE=(float)RadToDegE; }
}
