/*
 * Builds a fixed-size confirmation dialog with a warning icon, a question and OK and Cancel
 * buttons. Because each button has a DialogResult, clicking it closes the form when it is shown
 * modally and sets the result the caller reads; the form itself acts on neither answer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Icons;

namespace Drareno.RegEditor
{
    /// <summary>
    /// Asks whether the service registry and all its services shall be shut down; OK confirms.
    /// </summary>
    internal class ShutdownBox : Form
    {
        Label _text;
        PictureBox _picture;
        Button _ok;
        Button _cancel;

        internal ShutdownBox()
        {
            _picture = new PictureBox();
            _picture.Name = "picture";
            _picture.Location = new Point(16, 16);
            _picture.Size = new Size(32, 32);
            _picture.SizeMode = PictureBoxSizeMode.StretchImage;
            // The system warning icon is converted to a bitmap and stretched to 32 by 32 pixels.
            _picture.Image = SystemIcons.Warning.ToBitmap();

            _text = new Label();
            _text.Name = "text";
            _text.Location = new Point(64, 16);
            _text.Size = new Size(240, 48);
            _text.Text = "Shut down the Service Registry and all registered Services?";

            _ok = new Button();
            _ok.Name = "ok";
            _ok.Text = "OK";
            // Setting DialogResult on the button is enough to close a modal form with OK, so no
            // click handler is needed.
            _ok.DialogResult = DialogResult.OK;
            _ok.Location = new Point(120, 76);
            _ok.Size = new Size(88, 26);

            _cancel = new Button();
            _cancel.Name = "cancel";
            _cancel.Text = "Cancel";
            _cancel.DialogResult = DialogResult.Cancel;
            _cancel.Location = new Point(216, 76);
            _cancel.Size = new Size(88, 26);

            this.Controls.Add(_picture);
            this.Controls.Add(_text);
            this.Controls.Add(_ok);
            this.Controls.Add(_cancel);
            // Enter presses OK and Escape presses Cancel.
            this.AcceptButton = _ok;
            this.CancelButton = _cancel;
            // 320 by 112 fits the layout: Cancel ends at 216 + 88 = 304, leaving 16 pixels on the
            // right like the picture's left margin, and the buttons end at 76 + 26 = 102.
            this.ClientSize = new Size(320, 112);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Icon = IconLoader.LoadIcon("Exit.ico");
            this.Name = "ShutdownBox";
            this.Text = "Shutdown";
        }
    }
}
