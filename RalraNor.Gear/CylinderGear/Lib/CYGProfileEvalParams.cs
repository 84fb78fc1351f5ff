/*
 * Profile evaluation settings kept as public fields with no checks; every value starts at zero and
 * EvalCrown starts false.
 */
namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	// profile evaluation parameters
	[Serializable]
	public class CYGProfileEvalParams
	{
		public double StartEvalRange;
		public double EndEvalRange;
		public double MagnRange;
		public double MagnDev;

		public double TolTotalDev;
		public double TolAngleDev;
		public double TolFormDev;
		public double TolProfError;

		public bool EvalCrown;
		public double MaxCrown;
		public double MinCrown;
	}
}
