/*
 * Builds the tripod marker by passing half the smaller of w and h and 3 to the base GetAsterisk on
 * a new path.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class TripodMarkerItem : MarkerItem {
		
		public TripodMarkerItem () : base (MarkerId.Tripod) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			GetAsterisk (g, r2, 3);
			
			return g;
		}
	}
}
