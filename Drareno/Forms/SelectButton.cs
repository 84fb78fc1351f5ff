using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Forms
{
	/// <summary>
	/// A button that has single arrowheads pointing both left and right.
	/// Cool!
	/// </summary>
	public class SelectButton : TitleButton
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			// standard 3D paint operation
			base.OnPaint(e);

			// style the dock icon
			Graphics g = e.Graphics;
			// Offset roughly centres the 10-pixel icon; e.g. width 15 gives r = 2.
			int r = (Width-1)/2-5;
			Brush b = new SolidBrush(ForeColor);

			g.TranslateTransform(r, r);
			// Pressed points left, released points right.
			g.FillPolygon(b, (State ? _toLeft : _toRight));
			g.TranslateTransform(-r, -r);

			b.Dispose();
		}

		static SelectButton()
		{
			Point[] pts;
			pts = new Point[3];
			pts[0] = new Point(0, 5);
			pts[1] = new Point(9, 1);
			pts[2] = new Point(9, 9);
			_toLeft = pts;
			pts = new Point[3];
			pts[0] = new Point(9, 5);
			pts[1] = new Point(0, 1);
			pts[2] = new Point(0, 9);
			_toRight = pts;
		}
		static Point[] _toRight;
		static Point[] _toLeft;
	}
}
