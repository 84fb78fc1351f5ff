/*
 * Label that paints its text twice: first in ShadowColor, shifted right and down by ShadowOffset
 * pixels, then in ForeColor at the normal spot, producing a drop shadow. The text position is
 * computed from TextAlign and the measured text size. Transparent back colours are enabled so the
 * shadow can sit over the parent's background.
 */
using System.Drawing;
using WinForms = System.Windows.Forms;

namespace Drareno.Controls
{
    public class ShadowLabel : WinForms.Label
    {
		private Color _shadow = Color.LightGray;
		private int _offset = 2;

		public ShadowLabel ()
		{
			// The style must be set before the transparent BackColor is assigned; otherwise that
			// assignment throws.
			SetStyle (WinForms.ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}

		public Color ShadowColor
		{
			get { return _shadow; }
			set { _shadow = value; }
		}
		
		public int ShadowOffset
		{
			get { return _offset; }
			set { _offset = value; }
		}
		
		/// <summary>
		/// Nothing custom is drawn when Font is null.
		/// </summary>
		protected override void OnPaint (WinForms.PaintEventArgs args)
		{
			Graphics g = args.Graphics;
			if (Font != null) {
				StringFormat f = new StringFormat ();
				// Sets horizontal alignment only; vertical placement comes from y below.
				switch (TextAlign) {
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.TopLeft:
					case ContentAlignment.BottomLeft:
						f.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.TopCenter:
					case ContentAlignment.BottomCenter:
						f.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.MiddleRight:
					case ContentAlignment.TopRight:
					case ContentAlignment.BottomRight:
						f.Alignment = StringAlignment.Far;
						break;
				}
				SizeF size = g.MeasureString (Text, Font, new SizeF (Width, Height), f);
				float x = 0.0f; switch (TextAlign) {
					case ContentAlignment.BottomCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.TopCenter:
						// Example: a Width of 100 and a measured text width of 60 give x = 20, so
						// the shadow is drawn at 22 with the default offset.
						x = (Width - size.Width) /2;
						break;
					case ContentAlignment.BottomRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.TopRight:
						x = Width - size.Width;
						break;
				}
				float y = 0.0f; switch (TextAlign) {
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						y = (Height - size.Height) /2;
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						y = Height - size.Height;
						break;
				}
				RectangleF r = new RectangleF (x, y, size.Width, size.Height);
				// The shadow is drawn first so the foreground text lands over it; a negative
				// offset moves the shadow up and left.
				r.X += _offset; r.Y += _offset;
				g.DrawString (Text, Font, new SolidBrush (_shadow), r, f);
				r.X -= _offset; r.Y -= _offset;
				g.DrawString (Text, Font, new SolidBrush (ForeColor), r, f);
			}
			base.OnPaint (args);
		}
    }
}
