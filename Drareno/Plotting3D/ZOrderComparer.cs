/*
 * Orders curves by the ascending Z offset of their transforms, treats equal offsets as equal, and
 * throws ArgumentException for anything that is not a PlotCurve3D.
 */
using System;
using System.Collections;

namespace Drareno.Plotting3D
{
	internal class ZOrderComparer : IComparer
	{
		public int Compare(Object x, Object y)
		{
			PlotCurve3D curveX = x as PlotCurve3D;
			PlotCurve3D curveY = y as PlotCurve3D;
			
			if (curveX == null || curveY == null)
			    throw new ArgumentException("Unable to compare invalid types");
				
			if (curveX.Transform.ZOffset < curveY.Transform.ZOffset)
				return -1;
			if (curveX.Transform.ZOffset > curveY.Transform.ZOffset)
				return 1;
			
			return 0;
		}
	}
}
