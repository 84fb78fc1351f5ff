/*
 * Builds the pentagram marker by passing half the smaller of w and h, 5 and false to the base
 * GetStar; the star marker passes true instead.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class PentagramMarkerItem : MarkerItem {
		
		public PentagramMarkerItem () : base (MarkerId.Pentagram) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r1 = r / 2;
			
			GetStar (g, r1, 5, false);
			
			return g;
		}
	}
}
