/*
 * Builds a ring marker centred on the origin: an outer circle of diameter r and an inner one of
 * 0.75r in the same figure. The default alternate fill mode therefore fills only the band between
 * them.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class RingMarkerItem : MarkerItem {
		
		public RingMarkerItem () : base (MarkerId.Ring) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2;
			float r2 = 0.75f * r;
			float r3 = r2 / 2;
			g.AddEllipse (- r1, - r1, r, r);
			g.AddEllipse (- r3, - r3, r2, r2);
			g.CloseFigure ();
			
			return g;
		}
	}
}
