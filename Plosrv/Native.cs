// The native structs of the plot server runtime that class Module works on. Module reads them
// through 32-bit offsets (the layout of the 32-bit build it came from), so every layout below is
// explicit and every pointer a struct keeps is stored in a 32-bit int: the memory behind it comes
// from Module.@new, which allocates below 2 GB (see Module.Runtime.cs). Type and field names are
// the module's own; only the fields the module reads by name or offset are declared.
using System.Runtime.InteropServices;

/// <summary>A dynamic array: count at +4, capacity at +8, growth step at +12, data at +16.
/// The typed forms (ah, ai, ak, al, an) differ only in the element type of the data.</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct ag { [FieldOffset(4)] public int nb; [FieldOffset(8)] public int mz; [FieldOffset(12)] public int step; [FieldOffset(16)] public int data; }

/// <summary>Array of error pointers (the error list of a KState).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct ah { [FieldOffset(4)] public int nb; [FieldOffset(8)] public int mz; [FieldOffset(12)] public int step; [FieldOffset(16)] int data;
	public KErro** rz { get { return (KErro**)data; } set { data = (int)value; } } }

/// <summary>Byte array (text buffers).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct ai { [FieldOffset(4)] public int nb; [FieldOffset(8)] public int mz; [FieldOffset(12)] public int step; [FieldOffset(16)] int data;
	public byte* zy { get { return (byte*)data; } set { data = (int)value; } } }

/// <summary>Array of doubles (real vectors).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct ak { [FieldOffset(4)] public int nb; [FieldOffset(8)] public int mz; [FieldOffset(12)] public int step; [FieldOffset(16)] int data;
	public double* pz { get { return (double*)data; } set { data = (int)value; } } }

/// <summary>Array of ints (integer vectors).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct al { [FieldOffset(4)] public int nb; [FieldOffset(8)] public int mz; [FieldOffset(12)] public int step; [FieldOffset(16)] int data;
	public int* qz { get { return (int*)data; } set { data = (int)value; } } }

/// <summary>Array of string pointers.</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct an { [FieldOffset(4)] public int nb; [FieldOffset(8)] public int mz; [FieldOffset(12)] public int step; [FieldOffset(16)] int data;
	public KString** rz { get { return (KString**)data; } set { data = (int)value; } } }

/// <summary>The other arrays and tables, read by offset only: am (strings), ap (16-byte command
/// table items), aq/ar (names), dc (ushort), ed (12-byte sort items), eq (12-byte device table
/// items), t (doubles), z (ints), af/em (keyed tables), at (command input).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct am { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct ap { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct aq { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct ar { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct dc { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct ed { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct eq { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 44)] public struct t { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 44)] public struct z { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct af { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct em { [FieldOffset(4)] public int nb; }
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct at { [FieldOffset(4)] public int nb; }

/// <summary>A list: count at +4, position at +12, error code at +32.</summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
public struct au { [FieldOffset(4)] public int nb;
	/// <summary>A list node: the next node at +8.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 12)] public struct KLPtr { [FieldOffset(4)] public int data; [FieldOffset(8)] public int next; } }

/// <summary>An error: code, id, severity, class and flags at +4..+20 (hnm).</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct KErro { [FieldOffset(4)] public int ec; [FieldOffset(8)] public int eid; [FieldOffset(12)] public int sv; [FieldOffset(16)] public int cl; [FieldOffset(20)] public int f; }

/// <summary>Error state: the list of errors b at +4 and the worst severity xc at +24 (hnq, hnt,
/// the KState Assign and jsg read it so).</summary>
[StructLayout(LayoutKind.Explicit, Size = 28)]
public struct KState { [FieldOffset(4)] public ag b; [FieldOffset(24)] public int xc; }

/// <summary>Error state raised from Windows error codes: the KState layout.</summary>
[StructLayout(LayoutKind.Explicit, Size = 28)]
public struct KWinState { [FieldOffset(4)] public ag b; [FieldOffset(24)] public int xc; }

/// <summary>A file name: a KState first (jsg).</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
public struct KFileName { [FieldOffset(0)] public KState s; [FieldOffset(28)] public KString name; }

/// <summary>A string: length nb at +4, capacity at +8, step at +12, the text at +16 (iyr).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct KString { [FieldOffset(4)] public int nb; [FieldOffset(8)] public int mz; [FieldOffset(12)] public int step; [FieldOffset(16)] int data;
	public byte* zy { get { return (byte*)data; } set { data = (int)value; } } }

/// <summary>A string array (am).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct KStringAry { [FieldOffset(4)] public int nb; }
/// <summary>A name array (aq).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct KNameAry { [FieldOffset(4)] public int nb; }

/// <summary>A command: the common head of every command struct. Its command table index at +0,
/// the subaction kl at +4, the argument strings at +8 and its error state at +28.</summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
public struct KCmd { [FieldOffset(0)] public int id; [FieldOffset(4)] public int kl; [FieldOffset(8)] public an arg; [FieldOffset(28)] public KState st; }

/// <summary>A text parser: the text at +4, its length jk at +20, the position gm at +24 and a
/// state at +28 (hpc).</summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
public struct KStr { [FieldOffset(4)] public KString s; [FieldOffset(20)] public int jk; [FieldOffset(24)] public int gm; [FieldOffset(28)] public KState st; }

/// <summary>A number format: width cv at +28 and four flags at +32..+35 (hrs), a state at +36.</summary>
[StructLayout(LayoutKind.Explicit, Size = 64)]
public struct KNStr { [FieldOffset(28)] public uint cv; [FieldOffset(32)] public sbyte ccy; [FieldOffset(33)] public sbyte cu; [FieldOffset(34)] public sbyte ct; [FieldOffset(35)] public sbyte csz; [FieldOffset(36)] public KState st; }

/// <summary>A decimal string reader: a state at +60 (hry).</summary>
[StructLayout(LayoutKind.Explicit, Size = 88)] public struct KDStr { [FieldOffset(60)] public KState st; }
/// <summary>An input stream: a state at +40 (jxr).</summary>
[StructLayout(LayoutKind.Explicit, Size = 68)] public struct KIStr { [FieldOffset(4)] public KString s; [FieldOffset(24)] public int pos; [FieldOffset(40)] public KState st; }
/// <summary>A field path: a state at +40 (ial).</summary>
[StructLayout(LayoutKind.Explicit, Size = 68)] public struct KFieldPath { [FieldOffset(4)] public KString s; [FieldOffset(40)] public KState st; }

/// <summary>A name: its major and minor index (compared by leb as CompareNameIdx does), a state at +32.</summary>
[StructLayout(LayoutKind.Explicit, Size = 60)]
public struct KName { [FieldOffset(4)] public KString s; [FieldOffset(24)] public int gct; [FieldOffset(28)] public int jbz; [FieldOffset(32)] public KState st; }

/// <summary>A real value gj, a state at +16 (hsf).</summary>
[StructLayout(LayoutKind.Explicit, Size = 44)]
public struct KReal { [FieldOffset(8)] public double gj; [FieldOffset(16)] public KState st; }
/// <summary>A real expression read by ldy (its value at the KReal place).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)] public struct KR8Xpr { [FieldOffset(8)] public double gj; }

/// <summary>A real vector (ak at +4) and an integer vector (al at +4), each with a state at +28.</summary>
[StructLayout(LayoutKind.Explicit, Size = 56)] public struct KVec { [FieldOffset(4)] public ak v; [FieldOffset(28)] public KState st; }
[StructLayout(LayoutKind.Explicit, Size = 56)] public struct KIVec { [FieldOffset(4)] public al v; [FieldOffset(28)] public KState st; }

/// <summary>Five floats: origin, size and precision (hql zeroes them at +0..+16).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct KSimpleBox { [FieldOffset(0)] public float x0; [FieldOffset(4)] public float y0; [FieldOffset(8)] public float w; [FieldOffset(12)] public float h; [FieldOffset(16)] public float p; }

/// <summary>An event: its handle h and the ok flag (hqe).</summary>
[StructLayout(LayoutKind.Explicit, Size = 8)] public struct KEvent { [FieldOffset(0)] public int h; [FieldOffset(4)] public int ok; }
/// <summary>A lock: its event at +4 (Wait).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)] public struct KLock { [FieldOffset(4)] public KEvent e; [FieldOffset(12)] public int n; }
/// <summary>A counter guarded by a lock (ldt).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct KLockedCounter { [FieldOffset(0)] public KLock l; [FieldOffset(16)] public int n; }
/// <summary>A thread: its handle hjn and the running flag at +56 (jvk).</summary>
[StructLayout(LayoutKind.Explicit, Size = 60)] public struct KThread { [FieldOffset(4)] public int hjn; [FieldOffset(56)] public byte run; }

/// <summary>An SIO device: the handle ed at +32 (ReleaseSio, hqk).</summary>
[StructLayout(LayoutKind.Explicit, Size = 36)] public struct KSio { [FieldOffset(32)] public int ed; }
[StructLayout(LayoutKind.Explicit, Size = 148)] public struct KSioR { [FieldOffset(32)] public int ed; }
[StructLayout(LayoutKind.Explicit, Size = 96)] public struct KSioRBuf { [FieldOffset(32)] public int ed; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public struct KSioW { [FieldOffset(32)] public int ed; }
/// <summary>The SIO device table: 12-byte items.</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct KSioDevTbl { [FieldOffset(4)] public int nb;
	[StructLayout(LayoutKind.Explicit, Size = 12)] public struct TblItm { [FieldOffset(4)] public int key; [FieldOffset(8)] public int val; } }
/// <summary>A sort item: 12 bytes, key and value at +4 and +8.</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)] public struct KSortItem { [FieldOffset(4)] public int key; [FieldOffset(8)] public int val; }

/// <summary>Registry keys: the open key at +4, the root at +28, the access flag at +32 (jnh).</summary>
[StructLayout(LayoutKind.Explicit, Size = 36)] public struct KSimpleRegKey { [FieldOffset(4)] public int key; [FieldOffset(28)] public int root; [FieldOffset(32)] public sbyte acc; }
[StructLayout(LayoutKind.Explicit, Size = 36)] public struct KCURegKey { [FieldOffset(4)] public int key; [FieldOffset(28)] public int root; [FieldOffset(32)] public sbyte acc; }

/// <summary>Environments: the path string at +28 (jsv).</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)] public struct KBaseEnv { [FieldOffset(4)] public KString name; [FieldOffset(28)] public KString path; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public struct KEnv { [FieldOffset(4)] public KString name; [FieldOffset(28)] public KString path; }
/// <summary>The system block: the flag at +100 (jso).</summary>
[StructLayout(LayoutKind.Explicit, Size = 104)] public struct KSys { [FieldOffset(100)] public bool s; }
/// <summary>Key-in states and phase 5 of the key-in processing.</summary>
[StructLayout(LayoutKind.Explicit, Size = 8)] public struct KIpState { [FieldOffset(4)] public int phase; }
[StructLayout(LayoutKind.Explicit, Size = 8)] public struct KIpPhase5 { [FieldOffset(4)] public int phase; }
/// <summary>The variable table (VarTable).</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)] public struct KVarTable { [FieldOffset(4)] public int nb; }

namespace KCommandTable
{
	/// <summary>A command table item: 16 bytes, the int at +4, the uint at +8 and the flag at +12 (Assign, jzf, jzg).</summary>
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public struct TblItm { [FieldOffset(4)] public int id; [FieldOffset(8)] public uint val; [FieldOffset(12)] public byte flag; }
}

/// <summary>The command structs: each begins with its KCmd.</summary>
public struct KAddBString { public KCmd b; }
public struct KAddColToTbl { public KCmd b; }
public struct KAddContainer { public KCmd b; }
public struct KAddCurve { public KCmd b; }
public struct KAddCylPlot { public KCmd b; }
public struct KAddCylPlotCurve { public KCmd b; }
public struct KAddFillItm { public KCmd b; }
public struct KAddHpglPage { public KCmd b; }
public struct KAddImage { public KCmd b; }
public struct KAddLegend { public KCmd b; }
public struct KAddLinPlot { public KCmd b; }
public struct KAddLinToTbl { public KCmd b; }
public struct KAddMarker { public KCmd b; }
public struct KAddNumber { public KCmd b; }
public struct KAddPage { public KCmd b; }
public struct KAddPoints { public KCmd b; }
public struct KAddPolPlot { public KCmd b; }
public struct KAddSCircle { public KCmd b; }
public struct KAddSLine { public KCmd b; }
public struct KAddSNumber { public KCmd b; }
public struct KAddSText { public KCmd b; }
public struct KAddShfCrv { public KCmd b; }
public struct KAddString { public KCmd b; }
public struct KAddWString { public KCmd b; }
public struct KAdjustFontHpgl { public KCmd b; }
public struct KAdjustPScaleHpgl { public KCmd b; }
public struct KClearImagePath { public KCmd b; }
public struct KCopyFrame { public KCmd b; }
public struct KDelAllPages { public KCmd b; }
public struct KDelPage { public KCmd b; }
public struct KDfnBadPointAtt { public KCmd b; }
public struct KDfnBrush { public KCmd b; }
public struct KDfnColor { public KCmd b; }
public struct KDfnCylPlotFld { public KCmd b; }
public struct KDfnFillBrush { public KCmd b; }
public struct KDfnFont { public KCmd b; }
public struct KDfnFrame { public KCmd b; }
public struct KDfnGradientBrush { public KCmd b; }
public struct KDfnHatchBrush { public KCmd b; }
public struct KDfnImage { public KCmd b; }
public struct KDfnImagePath { public KCmd b; }
public struct KDfnImgFld { public KCmd b; }
public struct KDfnImgTbl { public KCmd b; }
public struct KDfnMarker { public KCmd b; }
public struct KDfnNumFld { public KCmd b; }
public struct KDfnPen { public KCmd b; }
public struct KDfnPenFromBrush { public KCmd b; }
public struct KDfnPloFld { public KCmd b; }
public struct KDfnPloTbl { public KCmd b; }
public struct KDfnPoPFld { public KCmd b; }
public struct KDfnPoPTbl { public KCmd b; }
public struct KDfnPointAtt { public KCmd b; }
public struct KDfnStrFld { public KCmd b; }
public struct KDfnStrTbl { public KCmd b; }
public struct KDfnTbl { public KCmd b; }
public struct KDfnTextFld { public KCmd b; }
public struct KDfnTextureBrush { public KCmd b; }
public struct KDrawArc { public KCmd b; }
public struct KDrawBString { public KCmd b; }
public struct KDrawBord { public KCmd b; }
public struct KDrawBordLin { public KCmd b; }
public struct KDrawBox { public KCmd b; }
public struct KDrawImage { public KCmd b; }
public struct KDrawLine { public KCmd b; }
public struct KDrawMarker { public KCmd b; }
public struct KDrawMrk { public KCmd b; }
public struct KDrawNumber { public KCmd b; }
public struct KDrawString { public KCmd b; }
public struct KDrawWString { public KCmd b; }
public struct KEnableBackground { public KCmd b; }
public struct KExportAliasEntries { public KCmd b; }
public struct KExportAllPages { public KCmd b; }
public struct KExportFrame { public KCmd b; }
public struct KIgnoreColorsHpgl { public KCmd b; }
public struct KImportAliasEntries { public KCmd b; }
public struct KInsertAliasEntries { public KCmd b; }
public struct KInsertHpglCmds { public KCmd b; }
public struct KInsertPage { public KCmd b; }
public struct KInsertPageFile { public KCmd b; }
public struct KLoadFrame { public KCmd b; }
public struct KLogDebug { public KCmd b; }
public struct KMoveFrame { public KCmd b; }
public struct KPrintAllPages { public KCmd b; }
public struct KPrintPage { public KCmd b; }
public struct KResetContextAtt { public KCmd b; }
public struct KSaveAllPages { public KCmd b; }
public struct KSaveFrame { public KCmd b; }
public struct KSelPage { public KCmd b; }
public struct KSetAliasImageEntry { public KCmd b; }
public struct KSetAliasMarkerEntry { public KCmd b; }
public struct KSetAliasNumEntry { public KCmd b; }
public struct KSetAliasTextEntry { public KCmd b; }
public struct KSetAlign { public KCmd b; }
public struct KSetAxisAtt { public KCmd b; }
public struct KSetAxisMarker { public KCmd b; }
public struct KSetAxisPen { public KCmd b; }
public struct KSetAxisPos { public KCmd b; }
public struct KSetAxisRevMode { public KCmd b; }
public struct KSetAxisScale { public KCmd b; }
public struct KSetAxisShrink { public KCmd b; }
public struct KSetAxisUnits { public KCmd b; }
public struct KSetBackground { public KCmd b; }
public struct KSetBorder { public KCmd b; }
public struct KSetBox { public KCmd b; }
public struct KSetClip { public KCmd b; }
public struct KSetContainerProps { public KCmd b; }
public struct KSetCurveAtt { public KCmd b; }
public struct KSetCurveOfs { public KCmd b; }
public struct KSetCurvePtAtt { public KCmd b; }
public struct KSetCylPlotAutoLayout { public KCmd b; }
public struct KSetCylPlotCurveAtt { public KCmd b; }
public struct KSetCylPlotProjection { public KCmd b; }
public struct KSetCylPlotSortOrder { public KCmd b; }
public struct KSetCylPlotViewArrowAtt { public KCmd b; }
public struct KSetCylPlotViewAxisAtt { public KCmd b; }
public struct KSetCylPlotViewBar { public KCmd b; }
public struct KSetCylPlotViewDrawAtt { public KCmd b; }
public struct KSetCylPlotViewExcAtt { public KCmd b; }
public struct KSetCylPlotViewFactor { public KCmd b; }
public struct KSetCylPlotViewLabelAtt { public KCmd b; }
public struct KSetCylPlotViewProjAtt { public KCmd b; }
public struct KSetCylPlotViewTextAtt { public KCmd b; }
public struct KSetCylPlotViewUnit { public KCmd b; }
public struct KSetDesignMode { public KCmd b; }
public struct KSetFocus { public KCmd b; }
public struct KSetFramePScale { public KCmd b; }
public struct KSetFrameSecMark { public KCmd b; }
public struct KSetImgFldProp { public KCmd b; }
public struct KSetMargins { public KCmd b; }
public struct KSetNumFldProp { public KCmd b; }
public struct KSetOneAxisAtt { public KCmd b; }
public struct KSetPScale { public KCmd b; }
public struct KSetPadd { public KCmd b; }
public struct KSetPageFormat { public KCmd b; }
public struct KSetPageGrid { public KCmd b; }
public struct KSetPaperOffset { public KCmd b; }
public struct KSetPenAttr { public KCmd b; }
public struct KSetPlotViewBorder { public KCmd b; }
public struct KSetPlotViewBounds { public KCmd b; }
public struct KSetPlotViewClip { public KCmd b; }
public struct KSetPlotViewSpacing { public KCmd b; }
public struct KSetScale { public KCmd b; }
public struct KSetScaleBar { public KCmd b; }
public struct KSetSecMark { public KCmd b; }
public struct KSetShadowBrush { public KCmd b; }
public struct KSetShapeBack { public KCmd b; }
public struct KSetShapeBorder { public KCmd b; }
public struct KSetShapeShadow { public KCmd b; }
public struct KSetShfCrvAtt { public KCmd b; }
public struct KSetSpace { public KCmd b; }
public struct KSetStrAtt { public KCmd b; }
public struct KSetStrTblProp { public KCmd b; }
public struct KSetTblAlign { public KCmd b; }
public struct KSetTblBack { public KCmd b; }
public struct KSetTblBorder { public KCmd b; }
public struct KSetTblCellSize { public KCmd b; }
public struct KSetTblColWidth { public KCmd b; }
public struct KSetTblColors { public KCmd b; }
public struct KSetTblDim { public KCmd b; }
public struct KSetTblImgProp { public KCmd b; }
public struct KSetTblLayout { public KCmd b; }
public struct KSetTblLinHeight { public KCmd b; }
public struct KSetTblNumProp { public KCmd b; }
public struct KSetTblOrient { public KCmd b; }
public struct KSetTblProp { public KCmd b; }
public struct KSetTblTextProp { public KCmd b; }
public struct KSetTextFldProp { public KCmd b; }
public struct KSetTextStyleAtt { public KCmd b; }
public struct KSetTicAtt { public KCmd b; }
public struct KSetTicGrid { public KCmd b; }
public struct KSetTicLab { public KCmd b; }
public struct KSetTicLabAtt { public KCmd b; }
public struct KSetTitle { public KCmd b; }
public struct KSetWatermark { public KCmd b; }
public struct KSetWindow { public KCmd b; }
public struct KSync { public KCmd b; }
public struct KUnifyScale { public KCmd b; }
public struct KUseFrame { public KCmd b; }
public struct KUsePrinter { public KCmd b; }
