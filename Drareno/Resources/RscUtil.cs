/*
 * Installs text resources at startup: if resources.zip sits beside the executable, it goes to
 * InstallArchive with a DummyRscDialog and the common application data folder, ending in a
 * separator, as the target; otherwise only an info message is logged.
 */
namespace Drareno.Resources
{ 
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Resources;
	using ICSharpCode.SharpZipLib.Zip;
	using Drareno.Serial;
	using Drareno.Logging;

	public partial class RscUtil
	{
		public static void AutoInstall()
		{
			string dir  = Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar;
			string zip  = dir + "resources.zip";
			string backup = dir + "resources_backup.zip";

			if (File.Exists(zip))
			{
				LogService.LogInfo(null, "RscInstaller.AutoInstall", "Install TextResources from ResourceFile '" + zip + "'");
				
				IRscDialog box = new DummyRscDialog(zip, backup);
				string common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar;
				InstallArchive(box, common, zip);
			}
			else
				LogService.LogInfo(null, "RscInstaller.AutoInstall", "ResourceFile not found");
		}
	}
}
