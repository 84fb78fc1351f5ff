/*
 * Builds a line from the origin along x to w, so its length follows w alone. TransX is overridden
 * to return 0.
 */
using System.Drawing.Drawing2D;

namespace Drareno.Drawing {
	internal class HorLineMarkerItem : MarkerItem {
		
		public HorLineMarkerItem () : base (MarkerId.HorLine) {}
		
		public override float TransX { get { return 0; } }
		
		public override GraphicsPath GetPath (float w, float h, float penWidth, bool filled)
		{
			GraphicsPath g = new GraphicsPath ();
			
			g.AddLine (0, 0, w, 0);
			
			return g;
		}
	}
}
