/*
 * Packs resource files into a zip archive and installs such an archive into a target folder.
 * InstallArchive hands the archive to a Loader, which unpacks entries on a worker thread while the
 * dialog is shown. When a target file already exists, the worker blocks on the Loader's monitor
 * until OnButtonPressed stores the user's choice and pulses it. Paths are built by plain
 * concatenation, so the folder argument must end with a directory separator.
 */
namespace Drareno.Resources
{ 
	using System;
	using System.IO;
	using System.Xml;
	using System.Windows.Forms;
	using System.Resources;
	using ICSharpCode.SharpZipLib.Zip;
	using Drareno.Serial;
	using Drareno.Logging;

	public partial class RscUtil
	{
		// Singleton pattern: class should have one instance
		private static Loader _loader = null;
		/// <summary>
		/// Serves as the source object passed to the log calls; the private constructor keeps other
		/// code from creating instances.
		/// </summary>
		private static RscUtil _instance = new RscUtil();

		private RscUtil() {}

		public static bool InstallArchive(IRscDialog box, string common, string archive)
		{
			// Serializes installs; the new Loader replaces any earlier one in _loader, which keeps
			// it reachable while its worker runs.
			lock(typeof(RscUtil))
			{
				LogService.LogDebug(_instance, "InstallArchive", "CommonDir=" + common + ", Archive=" + archive);
				if (File.Exists(archive))
				{
					// Returns once the worker is started and the dialog shown, so true means the
					// install began, not that it succeeded.
					_loader = new Loader(box, common, archive);
					return true;
				}
				else
					LogService.LogWarning(_instance, "InstallArchive", "Archive not found: " + archive);
				return false;
			}
		}

		/// <summary>
		/// Each entry is named by the relative path as given. Missing files and per-file copy
		/// errors are logged and skipped, and the result stays true; it is false only when creating
		/// or writing the archive itself throws.
		/// </summary>
		public static bool CreateArchive(string archive, string common, string[] files)
		{
			ZipOutputStream outStr = null;
			
			try
			{
				LogService.LogDebug(_instance, "CreateArchive", "Creating Archive '" + archive + "'");
				outStr = new ZipOutputStream(new FileStream(archive, FileMode.Create, FileAccess.ReadWrite));
				outStr.SetLevel(5);
				byte[] buffer = new byte[0x8000];

				foreach(string file in files)
				{
					string full = common + file;
					LogService.LogDebug(_instance, "CreateArchive", "File=" + full);
					if (File.Exists(full))
					{
						ZipEntry entry = new ZipEntry(file);
						outStr.PutNextEntry(entry);
					
						FileStream inStr = null;
						try
						{
							inStr = new FileStream(full, FileMode.Open, FileAccess.Read);

							int length;
							while ((length = inStr.Read(buffer, 0, buffer.Length)) > 0)
								outStr.Write(buffer, 0, length);
						}
						catch (Exception ex)
						{
							LogService.LogError(_instance, "CreateArchive", "Unable to copy File '" + file + "' to Archive '" + archive + "'", ex);
						}
						finally
						{
							if (inStr != null)
								inStr.Close();
						}
					}
					else
						LogService.LogWarning(_instance, "CreateArchive", "File not found: " + full);
				}
			}
			catch (Exception ex)
			{
				LogService.LogError(_instance, "CreateArchive", "Creation of Archive '" + archive + "' failed", ex);
				outStr = null;
			}
			finally
			{
				if (outStr != null)
					outStr.Close();
			}

			return (outStr != null);
		}

		/// <summary>
		/// Holds one install run; _state, the latest button choice, is written by the dialog's
		/// handler and read by the worker.
		/// </summary>
		private class Loader
		{
			public Loader(IRscDialog box, string common, string archive)
			{
				_common = common;
				_archive = archive;
				
				_box = box;
				_box.EnableButtons = false;
				_box.FileName = "";
				_box.ButtonPressed += new ButtonPressedHandler(OnButtonPressed);

				_thread = new System.Threading.Thread(new System.Threading.ThreadStart(LoadFiles));
				_thread.Start();
				_box.ApplyToAll = false;
				_box.Show();
			}

			private void LoadFiles()
			{
				ZipFile zip = new ZipFile(new FileStream(_archive, FileMode.Open, FileAccess.Read));
				bool canceled = false;
				try
				{

				foreach(ZipEntry entry in zip)
				{
					LogService.LogDebug(this, "LoadFiles", "Entry=" + entry.Name);
					_box.FileName = entry.Name;

					string full = _common + entry.Name;
					// Example: with _common 'C:\Data\', an entry '..\x.xml' resolves to 'C:\x.xml'
					// and is skipped.
					if (!IsInsideCommon(full))
					{
						LogService.LogWarning(this, "LoadFiles", "Entry outside of target folder skipped: " + entry.Name);
						continue;
					}
					byte[] buffer = new byte[0x8000];
					if (File.Exists(full))
					{
						// With ApplyToAll set, the previous choice in _state is reused without
						// asking again.
						if (!_box.ApplyToAll)
						{
							lock(this)
							{
								_box.EnableButtons = true;
								LogService.LogDebug(this, "ButtonPressed", "Waiting for confirmation...");
								// Releases the lock and blocks until OnButtonPressed pulses after
								// storing the choice.
								System.Threading.Monitor.Wait(this);
								_box.EnableButtons = false;
							}
						}
		
						switch (_state)
						{
							case ButtonState.Overwrite:
								CreateBackup(full);
								LogService.LogDebug(this, "ButtonPressed", "Overwrite: " + full);
								OverwriteFile(zip.GetInputStream(entry), full, buffer);
								break;
							case ButtonState.Merge:
								CreateBackup(full);
								LogService.LogDebug(this, "ButtonPressed", "Merge: " + full);
								MergeFiles(zip.GetInputStream(entry), full);
								break;
							case ButtonState.Skip:
								LogService.LogDebug(this, "ButtonPressed", "Skip: " + full);
								break;
							case ButtonState.Cancel:	
								LogService.LogDebug(this, "ButtonPressed", "Cancel...");
								canceled = true;
								break;
						}
					}
					else
					{
						string dir = Path.GetDirectoryName(full);
						LogService.LogDebug(this, "ButtonPressed", "Create file: " + full);

						if (!Directory.Exists(dir))
							Directory.CreateDirectory(dir);

						OverwriteFile(zip.GetInputStream(entry), full, buffer);
					}
					// Cancel stops after the current entry; files already written stay in place.
					if (canceled)
						break;
				}
				}
				catch (Exception ex)
				{
					LogService.LogError(this, "LoadFiles", "Installation of Archive '" + _archive + "' failed", ex);
				}
				finally
				{
					zip.Close();
					// Runs on completion, cancel and failure alike.
					_box.Cancel();
				}
			}

			/// <summary>
			/// True only when the resolved path lies strictly below the resolved root, compared
			/// case-insensitively. An empty _common means the current directory, and any path error
			/// counts as outside.
			/// </summary>
			private bool IsInsideCommon(string full)
			{
				try
				{
					string root = Path.GetFullPath(_common.Length > 0 ? _common : ".");
					if (_common.Length == 0 && !root.EndsWith(Path.DirectorySeparatorChar.ToString()))
						root += Path.DirectorySeparatorChar;
					string target = Path.GetFullPath(full);
					return target.Length > root.Length && target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
				}
				catch (Exception)
				{
					return false;
				}
			}

			/// <summary>
			/// Copies the file to a name with its last write time inserted before the extension.
			/// When there is no dot after the last separator, '.xml' is appended first; for
			/// 'C:\v1.2\strings', the copy is 'C:\v1.2\strings' plus the stamp plus '.xml'.
			/// </summary>
			private void CreateBackup(string full)
			{
				DateTime time = File.GetLastWriteTime(full);
				string stamp = time.ToString("_yyyyMMdd_HHmmss");
				string name = full;
				int index = name.LastIndexOf('.');
				if (index < 0 || index < name.LastIndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }))
				{
					name += ".xml";
					index = name.Length - 4;
				}
				string backup = name.Substring(0, index) + stamp + name.Substring(index); 
					
				LogService.LogDebug(this, "CreateBackup", "Move '" + full + "' to '" + backup + "'");
				File.Copy(full, backup, true);
			}

			private void OverwriteFile(Stream inStr, string full, byte[] buffer)
			{
				FileStream strm = null;
				try
				{
					strm = new FileStream(full, FileMode.Create, FileAccess.ReadWrite);

					int length;
					while ((length = inStr.Read(buffer, 0, buffer.Length)) > 0)
						strm.Write(buffer, 0, length);
				}
				catch (Exception ex)
				{
					LogService.LogError(_instance, "OverwriteFile", "Unable to write to File '" + full + "'", ex);
				}
				finally
				{
					if (strm != null)
						strm.Close();
				}
			}

			/// <summary>
			/// Merges the archive entry's text resources into the existing XML and saves it back;
			/// on failure, the error is logged and the loop goes on.
			/// </summary>
			private void MergeFiles(Stream inStr, string full)
			{
				try
				{
					XmlDocument o = new XmlDocument();
					o.Load(full);
					XmlDocument n = new XmlDocument();
					n.Load(inStr);

					_serializer.MergeTextResources(o, n);
					o.Save(full);
				}
				catch (Exception ex)
				{
					LogService.LogError(_instance, "MergeFiles", "Merging of File '" + full + "' failed", ex);
				}
			}
		
			/// <summary>
			/// Cancel also detaches the dialog and drops the static _loader reference; the pulse is
			/// still sent so that a waiting worker wakes and sees Cancel.
			/// </summary>
			private void OnButtonPressed(ButtonState state)
			{
				_state = state;
				if (state == ButtonState.Cancel)
				{
					_box.Hide();
					_box.ButtonPressed -= new ButtonPressedHandler(OnButtonPressed);
					_box.FileName = "";
					_loader = null;
				}

				lock (this)
				{
					System.Threading.Monitor.Pulse(this);
				}
			}

			private static ControlSerializer _serializer = new ControlSerializer();

			private IRscDialog					_box;
			private string						_common;
			private string						_archive;
			private System.Threading.Thread		_thread;
			private ButtonState					_state;
		}
	}
}
