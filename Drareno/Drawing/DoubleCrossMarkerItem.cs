/*
 * Builds the double-cross marker by passing half the smaller of w and h and 8 to the base
 * GetAsterisk on a new path.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class DoubleCrossMarkerItem : MarkerItem {
		
		public DoubleCrossMarkerItem () : base (MarkerId.DoubleCross) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			GetAsterisk (g, r2, 8);
			
			return g;
		}
	}
}
