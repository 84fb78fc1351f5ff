using System;
using System.IO;
using System.Threading;
using Drareno.Logging;

namespace Drareno.Resources
{
	/// <summary>
	/// The dialog of the automatic install (RscUtil.AutoInstall): no window, it answers Merge for
	/// every file that is installed already, so the user's texts are kept (the install backs the
	/// file up first). When the install has ended the archive is copied to the backup name, the
	/// archive last installed.
	/// </summary>
	internal class DummyRscDialog : IRscDialog
	{
		private string _archive;
		private string _backup;
		private string _fileName;
		private bool _applyToAll;
		private bool _ended;

		public event ButtonPressedHandler ButtonPressed;

		public DummyRscDialog(string archive, string backup)
		{
			_archive = archive;
			_backup = backup;
			_fileName = "";
			_applyToAll = false;
			_ended = false;
		}

		public string FileName
		{
			set { _fileName = value; }
		}

		public bool EnableButtons
		{
			set
			{
				// The install sets this while it holds the lock it then waits on, so the answer
				// comes from another thread, once the install is waiting.
				if (value)
					ThreadPool.QueueUserWorkItem(new WaitCallback(Answer), _fileName);
			}
		}

		public bool ApplyToAll
		{
			get { return _applyToAll; }
			set { _applyToAll = value; }
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void Cancel()
		{
			lock (this)
			{
				if (_ended)
					return;
				_ended = true;
			}

			try
			{
				File.Copy(_archive, _backup, true);
				LogService.LogInfo(this, "Cancel", "ResourceFile copied to '" + _backup + "'");
			}
			catch (Exception ex)
			{
				LogService.LogWarning(this, "Cancel", "Unable to copy the ResourceFile to '" + _backup + "': " + ex.Message);
			}
		}

		private void Answer(object fileName)
		{
			LogService.LogInfo(this, "Answer", "Merge existing file '" + fileName + "'");
			ButtonPressedHandler handler = ButtonPressed;
			if (handler != null)
				handler(ButtonState.Merge);
		}
	}
}
