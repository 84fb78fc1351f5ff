/*
 * Check box that draws its standard content shifted 4 pixels to the right and then draws a 3D
 * border of the chosen style around the whole control.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// Summary description for BorderCheckBox.
	/// </summary>
	public class BorderCheckBox : CheckBox
	{
		private Border3DStyle	_bstyle;

		public BorderCheckBox()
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

			// The translation is restored right after base painting, so the strip fill and the
			// border use untranslated coordinates.
			gr.TranslateTransform (4,0);
			base.OnPaint (e);
			gr.Transform = mx;

			Brush br = new SolidBrush(BackColor);
			// Paints the 4-pixel strip on the left that the shifted base drawing left uncovered.
			gr.FillRectangle (br, 0,0, 4, this.Height);
			br.Dispose();

			// Drawn last, so the border sits on top of everything else.
			ControlPaint.DrawBorder3D (gr, ClientRectangle, _bstyle);
		}
	}
}
