namespace RalraNor.Gear.SpiralGear.Lib
{
	/// <summary>
	/// The screen that opened the cylindrical gear parameter dialog, as its int field
	/// nCallingDlg holds it (set by the FormMain, FormNew and FormCYGEval constructors).
	/// </summary>
	public class SCGCallingDialog
	{
		public const int MainForm = 0;
		public const int NewDataCollection = 1;
		public const int IndependentAnalysis = 2;
	}
}
