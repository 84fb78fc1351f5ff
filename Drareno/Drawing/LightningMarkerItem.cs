/*
 * Builds one closed lightning-bolt outline centred on the origin from straight segments and two
 * Bézier bends. All coordinates are multiples of r2 = r/10, where r is the smaller of w and h. The
 * bolt runs from (r/10, -r/2) at the top to its lower tip at (-r/20, r/2).
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class LightningMarkerItem : MarkerItem {
		
		public LightningMarkerItem () : base (MarkerId.Lightning) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2;
			float r2 = r / 10;
			g.AddLine (r2, - r1, - r2, - r2);
			g.AddBezier (- r2, - r2, - 3 * r2 / 2, 0, - r2, r2 / 2, 0, 0);
			g.AddLine (0, 0, 2 * r2, - r2);
			g.AddLine (2 * r2, - r2, 0, 3 * r2);
			g.AddLine (- r2, 3 * r2, - r2 / 2, r1);
			g.AddLine (- r2 / 2, r1, 2 * r2, 3 * r2);
			g.AddLine (r2, 3 * r2, 3 * r2, - r2);
			g.AddBezier (3 * r2, - r2, 3 * r2 + r2 / 2, - 2 * r2, 3 * r2, - 5 * r2 / 2, 2 * r2, - 2 * r2);
			g.AddLine (2 * r2, - 2 * r2, 0, - r2);
			g.AddLine (0, - r2, 2 * r2, - r1);
			g.CloseFigure ();
			
			return g;
		}
	}
}
