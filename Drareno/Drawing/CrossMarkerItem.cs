/*
 * Builds the cross marker by passing half the smaller of w and h, 4 and 45 to the base GetAsterisk
 * on a new path.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class CrossMarkerItem : MarkerItem {
		
		public CrossMarkerItem () : base (MarkerId.Cross) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			GetAsterisk (g, r2, 4, 45);
			
			return g;
		}
	}
}
