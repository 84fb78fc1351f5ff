using System;
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class CompassMarkerItem : MarkerItem {
		
		public CompassMarkerItem () : base (MarkerId.Compass) {}
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			float r = Math.Min (w, h);
			
			float r2 = r / 2;
			
			// A four-point star on half the smaller side.
			GetStar (g, r2, 4, true);
			
			return g;
		}
	}
}
