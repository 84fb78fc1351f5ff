/*
 * Builds the plus marker by passing half the smaller of w and h and 4 to the base GetAsterisk on a
 * new path.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class PlusMarkerItem : MarkerItem {
		
		public PlusMarkerItem () : base (MarkerId.Plus) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			GetAsterisk (g, r2, 4);
			
			return g;
		}
	}
}
