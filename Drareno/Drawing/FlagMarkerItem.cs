/*
 * Builds a flag marker that uses w and h separately rather than their minimum. A pole one tenth of
 * w wide runs the full height on the left, and a wavy cloth fills roughly the upper half to the
 * right.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class FlagMarkerItem : MarkerItem {
		
		public FlagMarkerItem () : base (MarkerId.Flag) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float w1 = w / 2, h1 = h / 2;
			
			float w2 = w1 / 5, h2 = h1 / 10;
			
			g.AddLine (- w1, - h1, - w1 + w2, - h1);
			g.AddLine (- w1 + w2, - h1, - w1 + w2, h1);
			g.AddLine (- w1 + w2, h1, - w1, h1);
			g.AddLine (- w1, h1, - w1, - h1);
			g.CloseFigure ();
			
			// The cloth's top edge is a cardinal spline from the pole to the top-right corner. The
			// right edge then drops to -h/20, and a second spline returns to the pole at y = 0.
			g.AddCurve (new PointF[] {
				new PointF (- w1 + w2, - h1 + h2),
				new PointF (- w1 / 3, - h1),
				new PointF (w1 / 3, - h1 + h2),
				new PointF (w1, - h1),
			});
			g.AddLine (w1, - h1, w1, -h2);
			g.AddCurve (new PointF[] {
				new PointF (w1, - h2),
				new PointF (w1 / 3, 0),
				new PointF (- w1 / 3, - h2),
				new PointF (- w1 + w2, 0),
			});
			g.CloseFigure ();
			
			return g;
		}
	}
}
