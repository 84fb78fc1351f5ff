/*
 * Radio button painted like BorderCheckBox: the standard glyph and text are shifted 4 pixels
 * right, the gap is filled with the back color, and a 3D border of the chosen style is drawn
 * around the whole control.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// Summary description for BorderRadioButton.
	/// </summary>
	public class BorderRadioButton : RadioButton
	{
		private Border3DStyle	_bstyle;

		public BorderRadioButton()
		{
			_bstyle = Border3DStyle.Etched;
		}

		public Border3DStyle BorderStyle
		{
			get { return _bstyle; }
			set
			{
				_bstyle = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics gr = e.Graphics;
			Matrix mx = gr.Transform;

			// The translation is undone immediately after base painting so the later drawing is
			// not offset.
			gr.TranslateTransform (4,0);
			base.OnPaint (e);
			gr.Transform = mx;

			Brush br = new SolidBrush(BackColor);
			// Covers the 4-pixel left strip that the shifted base paint did not reach.
			gr.FillRectangle (br, 0,0, 4, this.Height);
			br.Dispose();

			ControlPaint.DrawBorder3D (gr, ClientRectangle, _bstyle);
		}
	}
}
