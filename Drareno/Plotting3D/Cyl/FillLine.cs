/*
 * Draws a polyline point by point, where the segment from point i-1 to point i uses the pen stored
 * at index i-1. Points and pens fill parallel arrays up to _index.
 */
using Drareno.Util;
using Drareno.Services;
using System.Drawing;

namespace Drareno.Plotting3D.Cyl
{
	internal class FillLine : FillShape
	{
		public Pen[] Pens;
		private int _index;	
		
		internal FillLine(PointF a, PointF b, Pen p) : base(new PointF[2])
		{
			Points[0] = a;
			Points[1] = b;
			_index = 2;
			Pens = new Pen[1] {p};
		}
		
		internal FillLine(int length) : base(new PointF[length])
		{
			Pens = new Pen[length];
			_index = 0;
		}
		public void Add(PointF pt, Pen pen)
		{
			Points[_index] = pt;
			Pens[_index] = pen;
			_index++;
		}
	
		public void Draw(Graphics g)
		{
			PointF p0 = Points[0];
	
			for (int i=1 ; i<_index ; i++)
			{
				PointF p1 = Points[i];
				// The pen given with the last point is never used, because it would start a
				// segment that does not exist.
				Pen pen = Pens[i-1];
				if (pen!=null)
					g.DrawLine(pen, p0, p1);
				else
					Logger.LogError(this, "Draw", "Pen = null! i=" + i + ", index=" + _index, null);
				p0 = p1;
			}
		}
	}
}
