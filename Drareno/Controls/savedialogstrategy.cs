/*
 * Runs a save dialog and writes one or several pages either into a PageArchive or to plain files,
 * leaving every dialog, message and save step to subclasses through abstract hooks. ApplySingle
 * and ApplyMulti call them in a fixed order: OnInit*, OnShowDialog, then, only on OK, OnConfirm*,
 * the save branch chosen by Dialog.Archive, and OnInvalidate. Each successful save is reported to
 * OnAddRecentFile, and failures pass the matching MessageBoxInfo to ShowMessageBox.
 */
using System.Collections;
using System.Windows.Forms;

using Drareno.Drawing;
using Drareno.Util;
using Drareno.Services.Pages;
using Drareno.Serial;

namespace Drareno.Controls
{
	public abstract class SaveDialogStrategy
	{
		protected abstract SaveDialog Dialog { get; }
		
		protected abstract MessageBoxInfo CreateArchiveError { get; }
		protected abstract MessageBoxInfo SaveToArchiveError { get; }
		protected abstract MessageBoxInfo SaveToFileError { get; }

		protected abstract IPageRef PageRef { get; }
		protected abstract ICollection PageRefs { get; }
		protected abstract string FileExtension { get; }
		
		protected abstract void OnInitSingle();
		protected abstract void OnInitMulti();
		protected abstract DialogResult OnShowDialog();
		protected abstract void OnConfirmSingle();
		protected abstract void OnConfirmMulti();
		protected abstract bool OnSaveToArchive(PageArchive archive, string fileName, IPageRef pref);
		protected abstract bool OnSaveToFile(string fileName, IPageRef pref);
		protected abstract void OnAddRecentFile(string fileName);
		protected abstract void OnInvalidate();

		/// <summary>
		/// Appends the detail to the box text only for the one Show call and then restores it, so a
		/// shared MessageBoxInfo keeps its base text; e.g. "Save failed" with "lib@p1" shows "Save
		/// failed: lib@p1".
		/// </summary>
		protected void ShowMessageBox(MessageBoxInfo info, string text)
		{
			string old = info.Text;

			info.Text = info.Text + ": " + text;
			info.Show();
			info.Text = old;
		}

		public void ApplySingle()
		{
			OnInitSingle();
			DialogResult result = OnShowDialog();
			if (result == DialogResult.OK)
			{
				string itemName;
				string archiveItemName;
				string archiveName;

				OnConfirmSingle();

				if (Dialog.Archive)
				{
					archiveName     = Dialog.ArchiveName;
					itemName        = PageArchive.ExtractFileName(Dialog.FileName, FileExtension);
					// Archive entries are named archive@item, e.g. archive "lib" and item "p1"
					// give "lib@p1", used for messages and the recent-file list.
					archiveItemName = archiveName + "@" + itemName;
					
					PageArchive archive = new PageArchive(archiveName);
					bool status = archive.IsValid;
					
					if (status)
					{
						status = OnSaveToArchive(archive, itemName, PageRef);
						if (!status)
						{
							ShowMessageBox(SaveToArchiveError, archiveItemName);
						}
						else
						{
							OnAddRecentFile(archiveItemName);
						}
					}

					// Close runs first, so the archive is closed even when it was invalid or the
					// save failed; a failed save then shows both the archive error and this create
					// error.
					status = archive.Close() && status;
					if (!status)
					{
						ShowMessageBox(CreateArchiveError, archiveItemName);
					}
				}
				else
				{
					string fileName = Dialog.FileName;
					bool status     = OnSaveToFile(fileName, PageRef);
					if (!status)
					{
						ShowMessageBox(SaveToFileError, fileName);
					}
					else
					{
						OnAddRecentFile(fileName);
					}
				}
				OnInvalidate();
			}
		}

		public void ApplyMulti()
		{
			OnInitMulti();
			DialogResult result = OnShowDialog();
			if (result == DialogResult.OK)
			{
				OnConfirmMulti(); 
				
				if (Dialog.Archive)
				{
					string archiveName  = Dialog.ArchiveName;
					PageArchive archive = new PageArchive(archiveName);
					bool status = archive.IsValid;

					if (status)
					{
						foreach (IPageRef pr in PageRefs) 
						{
							IPage p         = pr.Page;
							string itemName = PageArchive.ExtractFileName(p.DefaultFileName, FileExtension);
							string path     = archiveName + "@" + itemName;
							
							// Yes saves this page, Cancel stops the loop, and any other answer
							// skips just this page; IsContained tells the dialog whether the entry
							// already exists.
							DialogResult re = Dialog.ConfirmOverwrite(itemName, archive.IsContained(itemName));
							
							if (re == DialogResult.Yes) 
							{
								status = OnSaveToArchive(archive, itemName, pr);
								if (!status)
								{
									ShowMessageBox(SaveToArchiveError, path);
								}
								else
								{
									OnAddRecentFile(path);
								}
							}
							if (re == DialogResult.Cancel) 
							{
								break;
							}
						}
						
						// Status now reflects only Close, so per-page save failures, already
						// reported above, don't trigger the create error.
						status = archive.Close();
					}
						
					if (!status)
					{
						ShowMessageBox(CreateArchiveError, archiveName);
					}
				}
				else
				{
					string fileName   = Dialog.FileName;
					// In multi mode the chosen file name is used as a directory: each page is
					// written to name + separator + its default file name, after ConfirmCreate
					// allows it.
					DialogResult retV = Dialog.ConfirmCreate(fileName);

					if (retV == DialogResult.Yes)
					{
						foreach (IPageRef pref in PageRefs)
						{
							IPage p     = pref.Page;
							string path = PageArchive.ExtractFileName(p.DefaultFileName, FileExtension);

							path = fileName + System.IO.Path.DirectorySeparatorChar + path;
							
							retV = Dialog.ConfirmOverwrite(path, false);

							if (retV == DialogResult.Yes) 
							{
								bool status = this.OnSaveToFile(path, pref);
								if (!status)
								{
									ShowMessageBox(SaveToFileError, path);
								}
								else
								{
									OnAddRecentFile(path);
								}
							}
							if (retV == DialogResult.Cancel) 
							{
								break;
							}
						}
					}
				}
				OnInvalidate();
			}
		}
	}
}
