/*
 * Builds a question mark centred on the origin from four arcs forming one closed hook outline,
 * plus a dot of diameter r/6 at the bottom.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class QuestionmarkMarkerItem : MarkerItem {
		
		public QuestionmarkMarkerItem () : base (MarkerId.Questionmark) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2, r2 = r / 3;
			float r4 = r2 / 2, r3 = r4 / 2;
			float r5 = r3 / 2;
			
			// Takes r=48 as an example: the first and fourth arcs (radii 8 and 4) circle (0,-14)
			// to form the top bow. The second and third arcs (radii 4 and 8) circle (0,2) to form
			// the lower curl.
			g.AddArc (- r4, r5 - r1, r2, r2, 180, 225);
			g.AddArc (- r3, r5 - r3, r4, r4, 225, -225);
			g.AddArc (- r4, r5 - r4, r2, r2, 0, 225);
			g.AddArc (- r3, r5 - r2 - r3, r4, r4, 45, -225);
			g.CloseFigure ();
			g.AddEllipse (- r3, - r5 + r1 - r4, r4, r4);
			
			return g;
		}
	}
}
