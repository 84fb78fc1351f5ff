/*
 * Button painted entirely by its own code, so that Checked can show it as pushed in. The state
 * comes from the enabled state of the button and all its ancestors, with disabled taking
 * precedence over checked. Then the button face, a centered image, the aligned text and a focus
 * rectangle are drawn in that order, with image and text drawn greyed when the button is disabled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// Summary description for CheckButton.
	/// </summary>
	public class CheckButton : Button
	{
		private bool	_checked = false;

		public CheckButton() : base()
		{
			// UserPaint together with AllPaintingInWmPaint makes OnPaint draw the whole button,
			// including its background.
			SetStyle (ControlStyles.UserPaint, true);
			SetStyle (ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// Indicates whether the control is in a checked state or fake 'pushed in' state.
		/// </summary>
		public bool Checked
		{
			get { return _checked; }
			// Setting this does not repaint the button. The new state appears at the next paint.
			set { _checked = value; }
		}

		/// <summary>
		/// Paint the control
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// What state the button is in
			ButtonState		bstate = ButtonState.Normal;
			Image					image;
			bool					enabled = Enabled;

			// A button counts as enabled only if it and every ancestor are enabled. The loop stops
			// at the first disabled ancestor.
			for (Control parent = Parent; enabled && parent != null; parent = parent.Parent)
				enabled = parent.Enabled;
			if (!enabled)
				bstate = ButtonState.Inactive;
			else if (_checked)
				bstate = ButtonState.Pushed;

			// Draw the button
			ControlPaint.DrawButton (e.Graphics, 0, 0, Width, Height, bstate);

			// Draw the image
			image = Image;
			if (image != null)
			{
				int	x, y;
				// Centers the image: a 75-pixel-wide button with a 16-pixel image gives x =
				// (75-16)/2 = 29.
				x = (Width - image.Width)/2;
				y = (Height - image.Height)/2;
				if (enabled)
					e.Graphics.DrawImage (Image, x,y);
				else
					ControlPaint.DrawImageDisabled (e.Graphics, image, x, y, BackColor);
			}

			// Draw the text
			string	text = Text;
			Font		font = Font;
			if (text != null && text.Length > 0 && font != null)
			{
				StringFormat	sf;

				sf = new StringFormat();
				// Converts the nine ContentAlignment values into horizontal (Alignment) and
				// vertical (LineAlignment) Near/Center/Far pairs. The text is then aligned within
				// the full client rectangle.
				switch (TextAlign)
				{
					case ContentAlignment.BottomLeft:
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Far;
						break;

					case ContentAlignment.BottomCenter:
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Far;
						break;

					case ContentAlignment.BottomRight:
						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Far;
						break;

					case ContentAlignment.MiddleLeft:
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Center;
						break;

					case ContentAlignment.MiddleCenter:
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						break;

					case ContentAlignment.MiddleRight:
						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Center;
						break;

					case ContentAlignment.TopLeft:
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Near;
						break;

					case ContentAlignment.TopCenter:
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Near;
						break;

					case ContentAlignment.TopRight:
						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Near;
						break;
				}

				SolidBrush	brush;
				RectangleF	r;

				brush = new SolidBrush (ForeColor);
				r = new RectangleF (0f,0f, (float)Width, (float)Height);
				if (enabled)
					e.Graphics.DrawString (text, font, brush, r, sf);
				else
					ControlPaint.DrawStringDisabled (e.Graphics, text, font, ForeColor, r, sf);
				brush.Dispose();
			}

			// Check to see if it got the focus
			if (Focused == true)
			{
				// Drawn 4 pixels inside the edges, so a 75×23 button gets a focus rectangle of
				// 67×15 at (4,4).
				ControlPaint.DrawFocusRectangle (e.Graphics, new Rectangle (4, 4, Width-8, Height-8));
			}
		}
	}
}
