namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	// 齿顶圆/齿根圆
	/// <summary>
	/// Tip and root circle measurement: the settings of each circle (teeth, diameter, Z height,
	/// tolerances) and the results read back from the part program's DIMMAJ and DIMMIN
	/// dimensions.
	/// </summary>
	[Serializable]
	public class CYGTipRoot
	{
		#region Private members
		bool	measNow			= true;
		int		tipTeethNumber;
		string	tipTeethList	= "";
		double	tipDiamCircle;
		double	tipMeasZCoord;
		double	tipUpperTol;
		double	tipLowerTol;
		int		rootTeethNumber;
		string	rootTeethList	= "";
		double	rootDiamCircle;
		double	rootMeasZCoord;
		double	rootUpperTol;
		double	rootLowerTol;
		#endregion

		#region Results
		// major (tip) circle: measured diameter, dimension max and min
		public double	majDiam;
		public double	actRoundness;
		public double	actRunout;
		// minor (root) circle: measured diameter, dimension max and min
		public double	minDiam;
		public double	actRCirX;
		public double	actRCirY;
		#endregion

		public CYGTipRoot()
		{
		}

		#region Properties
		public bool MeasureNow			{ get{ return measNow; } set{ measNow = value; } }
		public int TipTeethNumber		{ get{ return tipTeethNumber; } set{ tipTeethNumber = value; } }
		public string TipTeethList		{ get{ return tipTeethList; } set{ tipTeethList = value; } }
		public double TipDiamCircle		{ get{ return tipDiamCircle; } set{ tipDiamCircle = value; } }
		public double TipMeasZCoord		{ get{ return tipMeasZCoord; } set{ tipMeasZCoord = value; } }
		public double TipUpperTol		{ get{ return tipUpperTol; } set{ tipUpperTol = value; } }
		public double TipLowerTol		{ get{ return tipLowerTol; } set{ tipLowerTol = value; } }
		public int RootTeethNumber		{ get{ return rootTeethNumber; } set{ rootTeethNumber = value; } }
		public string RootTeethList		{ get{ return rootTeethList; } set{ rootTeethList = value; } }
		public double RootDiamCircle	{ get{ return rootDiamCircle; } set{ rootDiamCircle = value; } }
		public double RootMeasZCoord	{ get{ return rootMeasZCoord; } set{ rootMeasZCoord = value; } }
		public double RootUpperTol		{ get{ return rootUpperTol; } set{ rootUpperTol = value; } }
		public double RootLowerTol		{ get{ return rootLowerTol; } set{ rootLowerTol = value; } }
		#endregion
	}
}
