/*
 * Builds a smiling face centred on the origin: a circle of diameter r, two eyes of diameter r/8,
 * and a mouth band.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class SmileyMarkerItem : MarkerItem {
		
		public SmileyMarkerItem () : base (MarkerId.Smiley) {}
		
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
			// Both mouth arcs are centred on the origin, with radii 0.2r and 0.3r. They sweep 22.5
			// to 157.5 degrees, which is the lower side since y grows downward, giving a smile.
			g.AddArc (- r4, - r4, r6, r6, 360f / 16, 6 * 360f / 16);
			g.AddArc (- r8, - r8, r7, r7, 7 * 360f / 16, -6 * 360f / 16);
			g.CloseFigure ();
			
			return g;
		}
	}
}
