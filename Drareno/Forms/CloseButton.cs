using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// A button with a X in the center.
	/// </summary>
	public class CloseButton : TitleButton
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			// standard 3D paint operation
			base.OnPaint(e);

			// style the close icon
			Graphics g = e.Graphics;
			// Offset centres the 10-pixel cross; e.g. width 15 gives r = 2.
			int r = (Width-1)/2-5;
			Pen p = new Pen(ForeColor);

			g.TranslateTransform(r, r);
			// Three parallel lines per diagonal make the X three pixels thick.
			g.DrawLine(p, 1, 1, 9, 9);
			g.DrawLine(p, 2, 1, 9, 8);
			g.DrawLine(p, 1, 2, 8, 9);
			g.DrawLine(p, 1, 9, 9, 1);
			g.DrawLine(p, 2, 9, 9, 2);
			g.DrawLine(p, 1, 8, 8, 1);
			g.TranslateTransform(-r, -r);

			p.Dispose();
		}
	}
}
