/*
 * Builds an exclamation mark centred on the origin, sized by the smaller of w and h. It is a bar
 * that narrows from half-width r/6 at the top to r/18 at y = r/6, plus a dot of diameter r/6 below
 * it.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class ExclamationMarkerItem : MarkerItem {
		
		public ExclamationMarkerItem () : base (MarkerId.Exclamation) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2, r2 = r / 6;
			float r4 = r2 / 3, r3 = r2 / 2;
			float r5 = r3 / 2;
			
			g.AddLine (- r2, r5 - r1, r2, r5 - r1);
			g.AddLine (r2, r5 - r1, r4, r2);
			g.AddLine (r4, r2, - r4, r2);
			g.AddLine (- r4, r2, - r2, r5 - r1);
			g.CloseFigure ();
			// Takes r=36 as an example: the dot spans y 10.5 to 16.5, leaving the same r5 = 1.5
			// margin as the bar's top at -16.5.
			g.AddEllipse (- r3, - r5 + r1 - r2, r2, r2);
			
			return g;
		}
	}
}
