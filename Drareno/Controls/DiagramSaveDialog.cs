/*
 * Lets the user save pages either as a page file or as a diagram file, using two radio buttons in
 * a group box, and keeps the extension of the typed file name in step with that choice. The base
 * class reads TypeBox, SaveToFileBox and SaveFilterIndex. SaveFilterIndex goes through SaveAsPage,
 * which reads _asPage, so TypeBox must be built before either is used. When saving to an archive,
 * the visible file box gets the archive extension while FileName gets the chosen format's
 * extension. When saving several files without an archive, no name is changed.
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
	public class DiagramSaveDialog : PageSaveDialog
	{
		/// <summary>
		/// Stays null until TypeBox is first read; the two radio buttons are created at the same
		/// time.
		/// </summary>
		GroupBox _extBox;
		RadioButton _asDiagram, _asPage;

		public DiagramSaveDialog (Form owner) : base (owner)
		{
		}

		override protected MessageBoxInfo SaveToFileBox
		{
			get
			{
				return new MessageBoxInfo (this, "SaveFileDialog", 
					"Xml File (*.xml)|*.xml|Diagram (*.xdg)|*.xdg|All Files (*.*)|*.*", 
					"Save Page(s) to File System...", 
					 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		override protected Control TypeBox
		{
			get
			{
				// Built once and then reused. Both radio buttons share this container, so checking
				// one unchecks the other.
				if (_extBox == null)
				{
					_extBox = new GroupBox ();
					Label l = new Label ();
					_asDiagram = new RadioButton ();
					_asPage = new RadioButton();

					_extBox.Location = new Point (56, 35);
					_extBox.Size = new Size (402, 36);
					_extBox.Name = "extBox";
					
					_extBox.Controls.Add (l);
					_extBox.Controls.Add (_asPage);
					_extBox.Controls.Add (_asDiagram);

					l.Location = new Point (8, 9);
					l.Size = new Size (128, 24);
					l.Name = "extLabel";
					l.Text = "File Format:";
					l.TextAlign = ContentAlignment.MiddleLeft;

					_asPage.Location = new Point (140, 9);
					_asPage.Size = new Size (120, 24);
					_asPage.Name = "_asPage";
					_asPage.Text = "Page";
					// Page is the default format, and it is checked before the handler is
					// attached, so building the box renames nothing.
					_asPage.Checked = true;
					_asPage.CheckedChanged += new EventHandler (OnFileFormatChanged);

					_asDiagram.Location = new Point (276, 9);
					_asDiagram.Size = new Size (120, 24);
					_asDiagram.Name = "_asDiagram";
					_asDiagram.Text = "Diagram";
					// Both buttons use the same handler, so one switch fires it twice, once for
					// each button. The second call does no harm because changing an extension to
					// the same value again leaves the name as it is.
					_asDiagram.CheckedChanged += new EventHandler (OnFileFormatChanged);
				}
				return _extBox;
			}
		}

		override protected int SaveFilterIndex
		{
			// Page is index 0 and Diagram is index 1; the setter treats any non-zero index as
			// Diagram, so 2 also selects Diagram.
			get { return SaveAsPage ? 0 : 1; }
			set { SaveAsPage = (value == 0); }
		}

		public bool SaveAsPage
		{
			get { return _asPage.Checked; }
			set
			{
				// Both buttons are set explicitly, so the pair stays exclusive even before the
				// group box is shown.
				_asPage.Checked = value;
				_asDiagram.Checked = !value;
			}
		}

		void OnFileFormatChanged (Object sender, EventArgs e)
		{
			string ext = _asPage.Checked ? FileUtil.PAGE_EXT : FileUtil.DIAG_EXT;
			if (Archive)
			{
				// In archive mode the box shows the archive name while FileName keeps the
				// per-format extension; for example, switching to Diagram changes only FileName's
				// extension to DIAG_EXT.
				FileBoxText = Path.ChangeExtension (FileBoxText, FileUtil.ARCHIVE_EXT);
				FileName = Path.ChangeExtension (FileName, ext);
			}
			else if (! _multiple)
			{
				FileBoxText = Path.ChangeExtension (FileBoxText, ext);
			}
		}

		override protected bool CheckFileValid (string text)
		{
			// Validity depends only on whether the extension matches the selected radio button.
			return _asPage.Checked ? FileUtil.HasPageExt (text) : FileUtil.HasDiagramExt  (text);
		}
	} // end class DiagramSaveDialog
} // end namespace Drareno.Controls
