/*
 * Holds a polygon's vertices and a flag telling whether its deviation sign is positive.
 */
using Drareno.Util;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drareno.Plotting3D.Cyl
{
	internal class FillPoly : FillShape
	{
		public bool Pos;
		
		internal FillPoly(PointF[] pts, bool pos) : base(pts)
		{
			Pos = pos;
		}
	}
}
