/*
 * Interpolation, curve and fill enums for 3D plots; CurveStyle3D repeats the 2D CurveStyle bits 1
 * to 16 and adds tolerance, hull, axes and origin flags.
 */
using System;
using System.Drawing.Design;

using Drareno.Serial;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Plotting.Design;

namespace Drareno.Plotting3D
{
	public enum InterpolationMode
	{ 
		Linear, Radial 
	}
	
	 /// <summary>
	/// Curve drawing modes.
	/// </summary>
	/// 

	[Flags]
	public enum CurveStyle3D
	{
		Empty        = 0,

		DrawCurve    = 1,
		DrawDevCurve = 2,
		DrawPeaks    = 4,

		FillNegative = 8,
		FillPositive = 16,

		FillDev = FillNegative | FillPositive,
		
		DrawTolerance = 32,

		DrawCrvHull   = 64,
		DrawDevHull   = 128,

		DrawHull     = DrawCrvHull | DrawDevHull,

		DrawCoordAxes = 256,
		DrawCrvOrigins = 512,
		
		/// <summary>
		/// Any sets all ten distinct bits, 1 through 512, giving 1023; DrawHull alone is 64 + 128 =
		/// 192.
		/// </summary>
		Any = (DrawCurve | DrawDevCurve | DrawPeaks |
			FillNegative | FillPositive | DrawTolerance |
			DrawHull | DrawCoordAxes | DrawCrvOrigins)

	};
	
	
	/// <summary>
	/// Members take implicit values 0 through 4, WireFrame being 0.
	/// </summary>
	[Flags]
	public enum FillStyle3D
	{
		WireFrame,
		Solid,
		Shaded,
		ShadedDeviations,
		OnlyVertEdges
	}
	
}
