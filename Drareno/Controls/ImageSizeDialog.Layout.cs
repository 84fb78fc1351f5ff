/*
 * Builds the image-size dialog entirely in code, at a fixed 270 by 160 client size with no
 * maximize, minimize or taskbar button. Box adds a label and a text box per row and hooks each box
 * to its own change handler. The check box and the OK and Cancel buttons are added after the rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// The dialog's controls: the X and Y scale boxes, the width and height boxes, the aspect-ratio
	/// switch and OK/Cancel, each box wired to its handler.
	/// </summary>
	public partial class ImageSizeDialog
	{
		public ImageSizeDialog ()
		{
			Text = "Image Size";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size (270, 160);
			// Rows are 30 pixels apart, and Box sets each label 3 pixels below its box so the two
			// texts line up.
			boxX = Box ("Scale X", 10, OnXScaleChanged);
			boxY = Box ("Scale Y", 40, OnYScaleChanged);
			boxWidth = Box ("Width", 70, OnWidthChanged);
			boxHeight = Box ("Height", 100, OnHeightChanged);
			aspectRatio = new CheckBox ();
			aspectRatio.Text = "Keep aspect ratio";
			aspectRatio.SetBounds (10, 130, 150, 22);
			aspectRatio.CheckedChanged += new EventHandler (OnAspectRatioChanged);
			ok = new Button ();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds (185, 10, 75, 24);
			Button cancel = new Button ();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds (185, 40, 75, 24);
			Controls.AddRange (new Control[] { aspectRatio, ok, cancel });
			// Enter presses OK and Esc presses Cancel; the DialogResult set on each button becomes
			// the dialog's result when it is shown modally.
			AcceptButton = ok;
			CancelButton = cancel;
		}

		TextBox Box (string label, int y, EventHandler changed)
		{
			Label l = new Label ();
			l.Text = label;
			l.SetBounds (10, y + 3, 70, 20);
			TextBox box = new TextBox ();
			box.SetBounds (85, y, 90, 22);
			box.TextChanged += changed;
			Controls.Add (l);
			Controls.Add (box);
			return box;
		}
	}
}
