using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// A button with a - at the bottom.
	/// </summary>
	public class MinButton : TitleButton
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
			// Offset centres the icon; e.g. width 15 gives r = 2.
			int r = (Width-1)/2-5;
			Pen p = new Pen(ForeColor);

			g.TranslateTransform(r, r);
			// Two lines make a 2-pixel bar at the bottom of the icon area.
			g.DrawLine(p, 0, 8, 8, 8);
			g.DrawLine(p, 0, 9, 8, 9);
			g.TranslateTransform(-r, -r);

			p.Dispose();
		}
	}
}
