namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	using System;
	using System.Collections;

	/// <summary>
	/// Pitch and runout measurement: one point per flank and tooth, taken at the given row and
	/// column (1-based) of the master grid.
	/// </summary>
	[Serializable]
	public class Pitch
	{
		public PitchRunoutEvalParams EvaParams = new PitchRunoutEvalParams();

		private bool measureNow = true;
		public bool MeasureNow
		{
			get { return measureNow; }
			set { measureNow = value; }
		}

		private int rowInMasterGridConvex = 5;
		public int RowInMasterGridConvex
		{
			get { return rowInMasterGridConvex; }
			set { rowInMasterGridConvex = value; }
		}

		private int colInMasterGridConvex = 3;
		public int ColInMasterGridConvex
		{
			get { return colInMasterGridConvex; }
			set { colInMasterGridConvex = value; }
		}

		private int rowInMasterGridConcave = 5;
		public int RowInMasterGridConcave
		{
			get { return rowInMasterGridConcave; }
			set { rowInMasterGridConcave = value; }
		}

		private int colInMasterGridConcave = 3;
		public int ColInMasterGridConcave
		{
			get { return colInMasterGridConcave; }
			set { colInMasterGridConcave = value; }
		}

		// PointsMatrix per tooth, one point per flank at [0, 0].
		private ArrayList measuredData = new ArrayList();
		public ArrayList MeasuredData
		{
			get { return measuredData; }
			set { measuredData = value; }
		}

		private ArrayList nominalData = new ArrayList();
		public ArrayList NominalData
		{
			get { return nominalData; }
			set { nominalData = value; }
		}

		private PitchDevInfo deviationData = new PitchDevInfo();
		public PitchDevInfo DeviationData
		{
			get { return deviationData; }
			set { deviationData = value; }
		}
	}
}
