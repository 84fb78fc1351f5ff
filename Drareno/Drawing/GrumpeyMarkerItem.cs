/*
 * Builds a frowning face centred on the origin: a circle of diameter r, two eyes of diameter r/8,
 * and a mouth band.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class GrumpeyMarkerItem : MarkerItem {
		
		public GrumpeyMarkerItem () : base (MarkerId.Grumpey) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2;
			float r2 = r / 4;
			float r3 = r / 8;
			float r4 = r / 5;
			float r5 = r / 10;
			float r6 = 2 * r4;
			float r7 = 3 * r4;
			float r8 = 3 * r5;
			g.AddEllipse (- r1, - r1, r, r);
			g.CloseFigure ();
			g.AddEllipse (- r2, - r2, r3, r3);
			g.AddEllipse (r2 - r3, - r2, r3, r3);
			g.CloseFigure ();
			// Both mouth arcs are centred on (0, 0.4r), with radii 0.2r and 0.3r. They sweep
			// between 202.5 and 337.5 degrees, which is the upper side since y grows downward, so
			// the band humps up into a frown.
			g.AddArc (- r4, - r4 + r8 + r5, r6, r6, 9 * 360f / 16, 6 * 360f / 16);
			g.AddArc (- r8, - r8 + r8 + r5, r7, r7, 15 * 360f / 16, -6 * 360f / 16);
			g.CloseFigure ();
			
			return g;
		}
	}
}
