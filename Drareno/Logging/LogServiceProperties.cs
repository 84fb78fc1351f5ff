/*
 * Settings for the log service. They cover display colours and font, buffer thresholds, which
 * levels and fields are logged, file and console output, and a list of view descriptions. By
 * default that list holds one file view and one online list view with no filters.
 */
using System.Collections;

using Drareno.Applic;
using Drareno.Services;
using Drareno.Xml;
using Drareno.Logging.Xml;

namespace Drareno.Logging
{
	internal class LogServiceProperties : ViewProperties
	{
		public System.Drawing.Color ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		public System.Drawing.Color BackColor = System.Drawing.SystemColors.Window;
		public System.Drawing.Font Font = new System.Drawing.Font("Courier New", 9F);
		/// <summary>
		/// These defaults match the 1000/500 defaults in SettingsDialog.
		/// </summary>
		public int MaxLines = 1000;
		public int MinLines = 500;
		public int MaxRetries = 10;
		public bool LogErrors = true;
		public bool LogWarnings = true;
		public bool LogInfo = true;
		public bool LogDebug = true;
		public bool LogStackTrace = true;
		public bool LogTimeStamp = false;
		public bool LogContext = false;
		public bool LogAssembly = false;
		public bool LogNamespace = false;
		public string LogFile = "LogFile.log";
		public bool LogToFile = true;
		public bool LogToConsole = false;
		public bool ClearFile = true;			
		public int[] ToolBarStatus = new int[0];
		public System.Windows.Forms.DockStyle ToolBarDock = System.Windows.Forms.DockStyle.Top;

		public ArrayList ViewData = new ArrayList();

		public LogServiceProperties() 
		{
			TextResourceFile = "LogViewer.Text.xml";
			ViewData.Add(new FileViewData());
			ViewData.Add(new ListViewData("List View", LStatus.Online, null));
		}
	}
	
	/// <summary>
	/// The shared base type lets ViewData hold file and list views in one list.
	/// </summary>
	internal abstract class ViewData : ServiceProperties
	{
		protected ViewData() {}
	}

	internal class ListViewData : ViewData
	{
		public string Name = "";		
		public LStatus Status = LStatus.Online;
		/// <summary>
		/// The default list view built in the LogServiceProperties constructor passes null here.
		/// </summary>
		public ArrayList Filters = null;

		public ListViewData() {}
		public ListViewData(string name, LStatus status, ArrayList filters) 
		{
			Name = name;
			Status = status;
			Filters = filters;
		}
	}

	internal class FileViewData : ViewData
	{
		public FileViewData() {}
	}
}
