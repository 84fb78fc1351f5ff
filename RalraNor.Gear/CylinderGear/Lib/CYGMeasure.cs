namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	// 圆柱齿轮测量
	/// <summary>
	/// Measurement of one cylinder gear: the gear, the measuring parameters, the measured
	/// features (pitch, profile, helix, tip/root with their data) and what has been measured.
	/// </summary>
	[Serializable]
	public class CYGMeasure
	{
		public CylGear			cylGear;
		public CYGMeasParams	measParams		= new CYGMeasParams();
		public CYGMeasFeature	measFeatures	= new CYGMeasFeature();

		#region Private members
		bool	isProfileMeasured;
		bool	isHelixMeasured;
		bool	isPitchMeasured;
		bool	isTipRootMeasured;
		/// <summary>
		/// Text of the time of measurement, shown in the plot header.
		/// </summary>
		string	measDataTime		= "";
		#endregion

		public CYGMeasure(CylGear cylGear)
		{
			this.cylGear = cylGear;
		}

		#region Properties
		public bool IsProfileMeasured	{ get{ return isProfileMeasured; } set{ isProfileMeasured = value; } }
		public bool IsHelixMeasured		{ get{ return isHelixMeasured; } set{ isHelixMeasured = value; } }
		public bool IsPitchMeasured		{ get{ return isPitchMeasured; } set{ isPitchMeasured = value; } }
		public bool IsTipRootMeasured	{ get{ return isTipRootMeasured; } set{ isTipRootMeasured = value; } }
		public string MeasDataTime		{ get{ return measDataTime; } set{ measDataTime = value; } }
		#endregion
	}
}
