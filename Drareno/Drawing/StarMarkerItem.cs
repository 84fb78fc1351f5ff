/*
 * Builds the star marker by passing half the smaller of w and h, 5 and true to the base GetStar on
 * a new path.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class StarMarkerItem : MarkerItem {
		
		public StarMarkerItem () : base (MarkerId.Star) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			GetStar (g, r2, 5, true);
			
			return g;
		}
	}
}
