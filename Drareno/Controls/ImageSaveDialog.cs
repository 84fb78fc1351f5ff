/*
 * Exports pages as images. The user picks an image format from a drop-down list in a group box
 * that is built when first needed, and can open a size dialog with the "Size..." button. The combo
 * box's selected index serves as the filter index for the base class. The same index picks an
 * entry from ImageTypes.ImageExtensions, which sets the extension applied to the file name
 * whenever the selection changes or FilterIndex is set. InitImageSize works out a pixel size from
 * a page's dimensions and orientation and passes it to the size dialog. This form creates that
 * dialog and disposes it with itself.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Drareno.Util;
using Drareno.Serial;
using Drareno.Drawing;

namespace Drareno.Controls
{
	public class ImageSaveDialog : SaveDialog
	{
		Button _optionButton;
		GroupBox _extBox;
		ComboBox _typeSelect;
		/// <summary>
		/// Created in the constructor, exposed through ScaleDialog, and disposed in Dispose.
		/// </summary>
		ImageSizeDialog _scaleBox;
		
		public ImageSaveDialog (Form owner) : base (owner)
		{
			_scaleBox = new ImageSizeDialog ();

			Name = "ExportDialog";
			Text = "Export Page(s)...";
		}

		override protected string DefaultArchiveName
		{
			get { return "Images.zip"; }
		}

		override protected MessageBoxInfo SaveToFileBox
		{
			get
			{
				return new MessageBoxInfo (this, "ExportFileDialog", ImageTypes.FilterString, "Export Page...", 
					 MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		override protected Control TypeBox
		{
			get
			{
				if (_extBox == null)
				{
					_extBox = new GroupBox ();
					Label l = new Label ();
					_typeSelect = new ComboBox ();

					_extBox.Location = new Point (56, 35);
					_extBox.Size = new Size (402, 36);
					_extBox.Name = "extBox";
					
					_extBox.Controls.Add (l);
					_extBox.Controls.Add (_typeSelect);

					l.Location = new Point (8, 9);
					l.Size = new Size (128, 24);
					l.Name = "extLabel";
					l.Text = "Image Format:";
					l.TextAlign = ContentAlignment.MiddleLeft;

					_typeSelect.Location = new Point (136, 9);
					_typeSelect.Size = new Size (264, 24);
					_typeSelect.DropDownStyle = ComboBoxStyle.DropDownList;

					// The selected index is used directly as an index into
					// ImageTypes.ImageExtensions, so the two lists are read in parallel by
					// position.
					foreach (string s in ImageTypes.ImageFormats)
						_typeSelect.Items.Add (s);

					// The first format is selected before the handler is attached, so
					// CheckExtension does not run while the box is being built.
					_typeSelect.SelectedIndex = 0;
					_typeSelect.SelectedIndexChanged += new EventHandler (OnSelectedTypeChanged);
				}
				return _extBox;
			}
		}
		
		override protected Button OptionsButton
		{
			get
			{
				if (_optionButton == null)
				{
					_optionButton = new Button ();
					_optionButton.Size = new Size (104, 28);
					_optionButton.BackColor = Color.Gainsboro;
					_optionButton.Name = "optionButton";
					_optionButton.Text = "Size...";
					_optionButton.Click += new EventHandler (OnClickOptions);
				}
				return _optionButton;	
			}
		}

		override protected int SaveFilterIndex
		{
			get { return FilterIndex; }
			set { FilterIndex = value; }
		}

		public ImageSizeDialog ScaleDialog
		{
			get { return _scaleBox; }
		}

		/// <summary>
		/// Reads _typeSelect, so TypeBox must have been built first. The setter calls
		/// CheckExtension even when the index does not change, which the SelectedIndexChanged
		/// handler alone would not do.
		/// </summary>
		public int FilterIndex	// 0-based
		{
			get { return _typeSelect.SelectedIndex;	}
			set
			{
				_typeSelect.SelectedIndex = value;
				CheckExtension ();
			}
		}

		public string FileExtension
		{
			get { return ImageTypes.ImageExtensions [FilterIndex]; }
		}

		override protected void Dispose (bool disposing)
		{
			// Disposes the owned size dialog and sets the field to null, so a second Dispose call
			// skips it.
			if (_scaleBox != null)
			{
				_scaleBox.Dispose ();
				_scaleBox = null;
			}
			base.Dispose (disposing);
		}

		override protected bool CheckFileValid (string text)
		{
			// Any name is accepted for images; the extension is set by CheckExtension rather than
			// checked here.
			return true;
		}

		void OnClickOptions (object sender, EventArgs e)
		{
			_scaleBox.StartPosition = FormStartPosition.CenterParent;
			_scaleBox.ShowDialog (this);
		}

		void OnSelectedTypeChanged (object sender, EventArgs e)
		{
			CheckExtension ();
		}

		void CheckExtension ()
		{
			// Same renaming rules as the diagram dialog: in archive mode the file box gets the
			// archive extension and FileName gets the image extension; with several files and no
			// archive, nothing is renamed.
			string ext = ImageTypes.ImageExtensions [_typeSelect.SelectedIndex];
			if (Archive)
			{
				FileBoxText = Path.ChangeExtension (FileBoxText, FileUtil.ARCHIVE_EXT);
				FileName = Path.ChangeExtension (FileName, ext);
			}
			else if (! _multiple)
			{
				FileBoxText = Path.ChangeExtension (FileBoxText, ext);
			}
		}
		
		override protected string ExtractFileNameInArchive (string file)
		{
			// The entry name is extracted with ".gif" and then given the extension of the selected
			// format.
			file = PageArchive.ExtractFileName (file, ".gif");
			file = Path.ChangeExtension (file, FileExtension);
			return file;
		}
		
		/// <summary>
		/// size sets the width in portrait and the height in landscape, and the other side follows
		/// the page's proportions, rounded by adding 0.5 and truncating. For example, a portrait
		/// page of 210 by 297 with size 800 gives 800 by 1131.
		/// </summary>
		public void InitImageSize (IPage page, int size)
		{
			int x, y;
			if (page.PaperInfo.Portrait)
			{
				x = size;
				y = (int) ((size * page.Height) / page.Width + 0.5);
			}
			else
			{
				x = (int) ((size * page.Width) / page.Height + 0.5);
				y = size;
			}
			_scaleBox.Resolution = new System.Drawing.Size (x, y);
		}
	} // end class ImageSaveDialog
} // end namespace Drareno.Controls
