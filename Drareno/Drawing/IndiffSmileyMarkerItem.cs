/*
 * Builds a neutral face centred on the origin, sized by the smaller of w and h. It has a circle,
 * two eyes of diameter r/8, and a flat rectangular mouth spanning x from -r/4 to r/4 and y from
 * r/10 to r/5.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	
	internal class IndiffSmileyMarkerItem : MarkerItem {
		
		public IndiffSmileyMarkerItem () : base (MarkerId.IndiffSmiley) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2;
			float r2 = r / 4;
			float r3 = r / 8;
			float r5 = r / 10;
			g.AddEllipse (- r1, - r1, r, r);
			g.CloseFigure ();
			g.AddEllipse (- r2, - r2, r3, r3);
			g.AddEllipse (r2 - r3, - r2, r3, r3);
			g.CloseFigure ();
			g.AddRectangle (new RectangleF (- r2, r5, r1, r5));
			g.CloseFigure ();
			
			return g;
		}
	}
}
