/*
 * Builds a clock-face marker centred on the origin, sized by the smaller of w and h. It has a rim
 * ring, eleven wedge-shaped ticks, an L-shaped pair of hands pointing up and right, and a small
 * centre dot.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class ClockMarkerItem : MarkerItem {
		
		public ClockMarkerItem () : base (MarkerId.Clock) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			// Outer diameter r and inner diameter 0.94r share one figure. Under the path's default
			// alternate fill mode, only the thin rim between them is filled.
			float r1 = r /2;
			float r2 = r * 0.94f;
			float r3 = r2 / 2;
			g.AddEllipse (- r1, - r1, r, r);
			g.AddEllipse (- r3, - r3, r2, r2);
			g.CloseFigure ();
			
			// Angle a starts at -90 degrees, so i=3 points right (0) and i=6 points down (+90),
			// since y grows downward. Only positions 1 to 11 get ticks.
			for (int i = 1; i < 12; i++) {
				double h1 = i % 3 == 0 ? Math.PI / 60 : Math.PI / 120,
					a = i * Math.PI / 6 - Math.PI / 2,
					a1 = a - h1,
					a2 = a + h1;
				// Each third tick runs from 0.65 r1 to 0.9 r1 over ±3 degrees. The others run from
				// 0.75 r1 to 0.9 r1 over ±1.5 degrees.
				float b1 = r1 * (i % 3 == 0 ? 0.65f : 0.75f),
					b2 = r1 * (i % 3 == 0 ? 0.25f : 0.15f);
				float x1 = (float) (b1 * Math.Cos (a1)),
					y1 = (float) (b1 * Math.Sin (a1)),
					x2 = (float) (b2 * Math.Cos (a)),
					y2 = (float) (b2 * Math.Sin (a)),
					x3 = (float) (b1 * Math.Cos (a2)),
					y3 = (float) (b1 * Math.Sin (a2));
				g.AddLine (x1, y1, x1 + x2, y1 + y2);
				g.AddLine (x1 + x2, y1 + y2, x3 + x2, y3 + y2);
				g.AddLine (x3 + x2, y3 + y2, x3, y3);
				g.CloseFigure ();
			}
			
			float w1 = r1 / 15,
				hi = r1 * 0.9f,
				wi = r1 * 0.55f;
			g.AddLine (- w1, w1, - w1, - hi);
			g.AddLine (- w1, - hi, w1, - hi);
			g.AddLine (w1, - hi, w1, - w1);
			g.AddLine (w1, - w1, wi, - w1);
			g.AddLine (wi, - w1, wi, w1);
			g.AddLine (wi, w1, - w1, w1);
			g.CloseFigure ();
			g.AddLine (w1, - w1, w1, w1);
			g.CloseFigure ();
			g.AddEllipse (- w1 / 2, - w1 / 2, w1, w1);
			
			return g;
		}
	}
}
