namespace RalraNor.Gear
{
	/// <summary>
	/// FormCYGEval: the evaluation pages are sent to the plot server one command line at a time.
	/// </summary>
	public partial class FormCYGEval : System.Windows.Forms.Form
	{
		/// <summary>Sends one command line to the plot server of the main window's report.</summary>
		private void WriteToPlotterServer(string inString)
		{
			GetMainWindow().svrBevelReport.plotServer.WriteToPlotterServer(inString);
		}
	}
}
