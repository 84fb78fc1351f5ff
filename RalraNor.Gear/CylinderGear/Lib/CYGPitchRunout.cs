/*
 * Two plain data holders for cylindrical gear evaluation. One holds pitch and runout tolerances,
 * plot magnifications, over-ball limits and thickness limits. The other holds the helix evaluation
 * range, magnifications, tolerances and crown limits. Both use default field serialization, so
 * renaming or retyping a field breaks the reading of saved data.
 */
namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	// 齿距参数
	[Serializable]
	public class CYGPitchRunoutEvalParams
	{
		public long PlotMagnPitch;
		public long PlotMagnRunout;

		public double TolCumPitchError;		// 累积齿距
		public double TolIndPitchError;		// 周节偏差
		public double TolAdjPitchError;		// 相邻周节差
		public double TolRunout;			// 径向跳动

		public double BallSize;
		public double MaxOverBall;
		public double MinOverBall;

		public double ThickNom;
		public double ThickMin;
		public double ThickMax;
	}

	// helix evaluation parameters
	[Serializable]
	public class CYGHelixEvalParams
	{
		public double StartEvalRange;
		public double EndEvalRange;
		public double MagnRange;
		public double MagnDev;

		public double TolTotalDev;
		public double TolAngleDev;
		public double TolFormDev;
		public double TolHelixError;

		public bool EvalCrown;
		public double MaxCrown;
		public double MinCrown;
	}
}
