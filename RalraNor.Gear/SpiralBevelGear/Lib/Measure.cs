/*
 * Ties one gear, passed in at construction, to a parameter object and a feature object that each
 * instance creates for itself. The topography and pitch flags start false and the time text starts
 * empty; only a caller's later setting changes them.
 */
namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;

	/// <summary>
	/// Measurement of one bevel gear: the gear, the measuring parameters and the measured
	/// features.
	/// </summary>
	[Serializable]
	public class Measure
	{
		public BevelGear bvGear;
		public MeasParams measParams = new MeasParams();
		public MeasFeature measFeatures = new MeasFeature();

		private bool isTopographyMeasured = false;
		public bool IsTopographyMeasured
		{
			get { return isTopographyMeasured; }
			set { isTopographyMeasured = value; }
		}

		private bool isPitchMeasured = false;
		public bool IsPitchMeasured
		{
			get { return isPitchMeasured; }
			set { isPitchMeasured = value; }
		}

		private string measDataTime = "";
		public string MeasDataTime
		{
			get { return measDataTime; }
			set { measDataTime = value; }
		}

		/// <summary>
		/// A null gear is accepted and stored as is.
		/// </summary>
		public Measure(BevelGear gear)
		{
			bvGear = gear;
		}
	}
}
