/*
 * Builds the minus marker by passing half the smaller of w and h, 2 and 90 to the base GetAsterisk
 * on a new path.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class MinusMarkerItem : MarkerItem {
		
		public MinusMarkerItem () : base (MarkerId.Minus) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			GetAsterisk (g, r2, 2, 90);
			
			return g;
		}
	}
}
