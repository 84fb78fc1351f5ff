namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;
	using RalraNor.Gear.SpiralBevelGear.Lib;

	// 圆柱齿轮分析
	/// <summary>
	/// Analysis of a cylinder gear: the measurement it evaluates and the plot header
	/// information. This is the object a .pdg file holds for a cylinder gear.
	/// </summary>
	[Serializable]
	public class CYGAnalysis
	{
		public CYGMeasure		cylMeasure;
		public PlotInformation	plotInfo	= new PlotInformation();

		public CYGAnalysis(CYGMeasure cylMeasure)
		{
			this.cylMeasure = cylMeasure;
		}
	}
}
