/*
 * Curve drawing flags; Any is the five low bits, 1 + 2 + 4 + 8 + 16 = 31, and leaves out the chart
 * bits from 256 up, while FillDev is 8 | 16 = 24.
 */
using System;
using System.Drawing.Design;

using Drareno.Serial;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Plotting.Design;

namespace Drareno.Plotting
{
	/// <summary>
	/// Curve drawing modes.
	/// </summary>
	/// 

	[Flags]
	public enum CurveStyle
	{
		Empty        = 0,

		DrawCurve    = 1,
		DrawDevCurve = 2,
		DrawPeaks    = 4,

		FillNegative = 8,
		FillPositive = 16,

		FillDev = FillNegative | FillPositive,

		Any = (DrawCurve | DrawDevCurve | DrawPeaks |
			FillNegative | FillPositive),


		BarChart     = 256,
		StepCurve    = 512,
		DrawOpenChart= 1024,
		DrawVertChart= 2048,
		FillChart    = 4096
	};

}
