using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// A button with a window in it.
	/// </summary>
	public class MaxButton : TitleButton
	{
		/// <summary>
		/// Override. Called to re-paint.
		/// </summary>
		/// <param name="e">2D paint arguments.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// standard 3D paint operation
			base.OnPaint(e);

			// style the dock icon
			Graphics g = e.Graphics;
			int r = (Width-1)/2-5;
			Pen p = new Pen(ForeColor);
			Brush b = new SolidBrush(BackColor);

			g.TranslateTransform(r, r);
			// Released draws one window; pressed draws two overlapping windows.
			if (!State)
			{
				g.DrawRectangle(p, 0, 0, 9, 9);
				g.DrawLine(p, 0, 1, 8, 1);
			}
			else
			{
				g.DrawRectangle(p, 3, 0, 7, 6);
				// Background fill hides the back window's lines behind the front window.
				g.FillRectangle(b, 0, 4, 7, 6);
				g.DrawRectangle(p, 0, 4, 7, 6);
				g.DrawLine(p, 3, 1, 9, 1);
				g.DrawLine(p, 0, 5, 7, 5);
			}
			g.TranslateTransform(-r, -r);

			b.Dispose();
			p.Dispose();
		}
	}
}
