using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// A button with a small style paperclip.
	/// </summary>
	public class DockButton : TitleButton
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
			// Offset 4 instead of 5 centres this icon.
			int r = (Width-1)/2-4;
			Pen p = new Pen(ForeColor);

			g.TranslateTransform(r, r);
			// Released shows the clip lying sideways; pressed shows it upright.
			if (!State)
			{
				g.DrawLine(p, 0, 4, 2, 4);
				g.DrawLine(p, 3, 0, 3, 8);
				g.DrawLine(p, 3, 2, 9, 2);
				g.DrawLine(p, 3, 5, 9, 5);
				g.DrawLine(p, 3, 6, 9, 6);
				g.DrawLine(p, 9, 2, 9, 6);
			}
			else
			{
				g.DrawLine(p, 4, 7, 4, 9);
				g.DrawLine(p, 0, 6, 8, 6);
				g.DrawLine(p, 2, 0, 2, 6);
				g.DrawLine(p, 5, 0, 5, 6);
				g.DrawLine(p, 6, 0, 6, 6);
				g.DrawLine(p, 2, 0, 6, 0);
			}
			g.TranslateTransform(-r, -r);

			p.Dispose();
		}
	}
}
