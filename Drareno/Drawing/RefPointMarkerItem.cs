/*
 * Builds a reference-point marker centred on the origin. Horizontal and vertical lines of length r
 * cross there, each closed as its own figure, around a circle of diameter r/2.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class RefPointMarkerItem : MarkerItem {
		
		public RefPointMarkerItem () : base (MarkerId.RefPoint) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2;
			float r2 = r / 4;
			g.AddLine (- r1, 0, r1, 0);
			g.CloseFigure ();
			g.AddLine (0, - r1, 0, r1);
			g.CloseFigure ();
			g.AddEllipse (- r2, - r2, r1, r1);
			
			return g;
		}
	}
}
