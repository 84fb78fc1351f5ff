/*
 * Builds a line from the origin down to (0, h), so its length follows h alone. TransY is
 * overridden to return 0.
 */
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class VertLineMarkerItem : MarkerItem {
		
		public VertLineMarkerItem () : base (MarkerId.VertLine) {}
		
		public override float TransY { get { return 0; } }
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			g.AddLine (0, 0, 0, h);
			
			return g;
		}
	}
}
