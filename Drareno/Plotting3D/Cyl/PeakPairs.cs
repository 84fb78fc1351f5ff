/*
 * Collects point pairs with a signed deviation, in order, and turns each run of same-sign pairs
 * into one FillPoly. Each polygon goes out along the first points and back along the second
 * points. Where the sign flips, the crossing of the two neighbouring segments closes one polygon
 * and opens the next.
 */
using System;
using Drareno.Util;
using Drareno.Drawing;
using System.Drawing;
using System.Collections;
using Math = Drareno.Util.Math;

namespace Drareno.Plotting3D.Cyl
{

	internal class PeakPairs
	{
		private class Pair
		{
			public PointF[] PointPair;
			public float Deviation;
			
			internal Pair(PointF[] pair, float dev)
			{		
				PointPair = pair;
				Deviation = dev;
			}
		}

		private ArrayList _list = new ArrayList();
		
		internal PeakPairs()
		{
		}

		private Pair this[int index]
		{
			get
			{
				return _list[index] as Pair;
			}
		}
		
		public void Add(PointF[] pts, float dev)
		{
			_list.Add(new Pair(pts, dev));
		}

		public void ConvertToPolygons(ArrayList polygons)
		{
			int count = _list.Count;
			PointF pt=new PointF();
			for (int i=0 ; i<count ; )
			{
				float dev = this[i].Deviation;
				int j = i+1;
				// A zero deviation makes the product zero, so such a pair ends the run and forms
				// its own polygon with Pos false.
				for (; j<count && this[j].Deviation*dev > 0 ; j++)
				{}
				ArrayList pts = new ArrayList();
				if (i > 0)
				{
					pts.Add(pt);
				}
				for (int k=i ; k<j ;k++)
				{
					pts.Add(this[k].PointPair[0]);
				}
				if (j < count)
				{
					Pair p1 = this[j-1];
					Pair p2 = this[j];
					try
					{
						pt = Math.Intersect(p1.PointPair[0], p2.PointPair[0], p1.PointPair[1], p2.PointPair[1]);
						pts.Add(pt);
					}
					catch(Exception)
					{
						// If no intersection is found, this polygon ends at its last outer point
						// and the next one starts at the other pair's second point.
						pts.Add(p1.PointPair[0]);
						pt = p2.PointPair[1];
					}
				}
				for (int k=j-1 ; k>=i ; k--)
				{
					pts.Add(this[k].PointPair[1]);
				}
				PointF[] ptArray = new PointF[pts.Count];
				pts.CopyTo(ptArray);
				polygons.Add(new FillPoly(ptArray, (dev>0)));
				i=j;
			}
		}	
	}
	// PeakPairs
}
