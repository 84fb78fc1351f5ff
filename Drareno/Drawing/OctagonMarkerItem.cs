/*
 * Builds the octagon marker with two GetPolygon calls using 8 sides. The first uses half the
 * smaller of w and h, and the second uses 0.8 of that value.
 */
using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class OctagonMarkerItem : MarkerItem {
		
		public OctagonMarkerItem () : base (MarkerId.Octagon) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			GetPolygon (g, r2, 8);
			GetPolygon (g, r2 * 8 / 10, 8);
			
			return g;
		}
	}
}
