using System;

namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	#region Definition of Enumerations

	//=============================================================
	//=														      
	//=	Evalualtion related enumerations 
	//=
	
	//=
	/// <summary> Units used in the program. </summary>
	//=
	public enum BevelUnit				{inch, mm, INCH = inch, Inch = inch, English = inch, MM = mm, Metric = mm};

	//=
	/// <summary>FeatureType is the enumeration that indicates various measurement items.</summary>
	//=
	public enum FeatType				{ MasterFlank, Topography, Pitch, Runout, RefPoints, None,		// For type of evluation
																/// <summary>
																/// One enum serves two purposes: the members up to
																/// None are evaluation items, and the members after
																/// None are probe shapes. Code that switches on it
																/// must treat the two ranges separately.
																/// </summary>
																Plane, Cylinder, Circle, Point, Cone, Line, Sphere,	// For measuring probe shape.
																Masterflank = MasterFlank, Unknown = None};
	/// <summary>Evaluation standards specify the standard method of evaluation results for sprical bevel and hypoid gears.</summary>
	public enum EvaluationStandards		{AGMA_2009, AGMA_390_03A, DIN_3965,
										AGMA2009 = AGMA_2009, ANSI_AGMA_2009 = AGMA_2009, AGMA390 = AGMA_390_03A, AGMA290 = AGMA_390_03A, AGMA_290 = AGMA_390_03A,
										DIN3965 = DIN_3965, ISO_1328_2 = DIN_3965};

	//=
	/// <summary>EvalType is the enumeration that indicates evaluation method for pitch results. </summary>
	//=
	public enum PitchRunoutEvaluationType
	{
		/// <summary>
		/// Both asks for results with and without eccentricity together. Because it comes last, its
		/// stored value is 2.
		/// </summary>
		WithEccentricity, EliminatedEccentricity, Both
	}

	/// <summary>PointType is the enumeration that indicates measurement method of probing.</summary>
	public enum PointType				{ TouchPoint, MovePoint, Topography = TouchPoint, Clearance = MovePoint };

	//=
	/// <summary>MeasureMode indicates the measuring method, scanning or step by step.</summary>
	//=
	public enum MeasureMode				{ Scanning, StepByStep };

	//=
	/// <summary>TipAssignmentType indicates how the probe tips are assigned for measuring.</summary>
	//=
	public enum TipAssignmentType		{ OneTip, StarTips, AutoAlign,
										AssignBySigleTip = OneTip, AssignTipByMinimalDistance = StarTips, AssignTipByAbsenceError = AutoAlign };

	//=============================================================
	//=
	//=	General data structures and enumerations common to all gear classes.
	//=

	//=
	/// <summary> GearType is the enumeration that indicates the type of gear.</summary>
	//=
	public enum GearType				{ BevelGear, CylinderGear,
										Bevel = BevelGear, bevel = BevelGear, SpiralBevelGear = BevelGear, spiralBevel = BevelGear,
										// FormMain.FileAndMeasureMenus closes the cylindrical dialogs under the name Spiral.
										Cylindrical = CylinderGear, CylindricalGear = CylinderGear, CylGear = CylinderGear, cylinder = CylinderGear, Spiral = CylinderGear};


	//=
	/// <summary> RollDirection is the enumeration that indicates the moving direction of rollingtype. </summary>
	//=
	public enum Rotation				{ Clockwise, AntiClockwise};

	//=
	/// <summary>HelixOrientation is the enumeration for indicating helix direction of gear. </summary>
	//=
	public enum HelixOrientation		{ Left, Right, None};
	//=
	/// <summary>OrientType is the enumeration for indicating the external and internal orientation of gear. </summary>
	//=
	public enum GearOrientation			{ External, Internal, external = External, Right = External, Left = Internal};

	//=============================================================
	//=
	//=	Bevel gear realted data structures and enumerations.
	//=

	//=
	/// <summary> BevelGearType specifies the type of single bevel gear. </summary>
	//=
	public enum SpiralBevelType			{Gear, Pinion, ringGear = Gear, pinion = Pinion,
										// The gear type combo lists Spiral/pinion at index 0 and Hypoid/ring gear at index 1.
										Spiral = Pinion, Hypoid = Gear, Bevel = Spiral};

	//=
	/// <summary>FlankMode is the enumeration for indicating the measurint flank of concave or convex. </summary>
	//=
	public enum FlankMode				{ ConvexFlank, ConcaveFlank, BothFlanks,
										Convex = ConvexFlank, Concave = ConcaveFlank, Both = BothFlanks, ConvexAndConcave = BothFlanks, Convex_Concave = BothFlanks };

	//=
	/// <summary> TopographEvalParams defines the tolerances for calculation of topography results. </summary>
	//=
	[Serializable()]
	public class TopographEvalParams
	{
		#region Public data members

		/// <summary>
		/// This is a value type, so a new instance starts with every tolerance at 0.0 until they
		/// are set.
		/// </summary>
		public TopographTolerance	Tolerance;

		#endregion

		#region Privda data members

		/// <summary>
		/// Defaults to 100. The setter accepts any long, including zero or negative values.
		/// </summary>
		long						plotMagnication		= 100;	// Magnification rate of plots.

		#endregion

		#region Properties
		public long	PlotMagnication
		{
			get{ return plotMagnication; }
			set{ plotMagnication = value; }
		}
		#endregion
	}

	//=
	/// <summary>Structure for defining tolerance for topography for spiral bevel gear in inch.</summary>
	//=
	[Serializable()]
	public struct TopographTolerance
	{
		// Topography tolerance for left flank
		public double	totalDeviationCV;
		/// <summary>
		/// Each tolerance comes as a CV/CC pair, one for the convex flank and one for the concave
		/// flank. Keep the pairs together when adding fields.
		/// </summary>
		public double	totalDeviationCC;
		public double	lineAtFaceCV;
		public double	lineAtFaceCC;
		public double	lineAtRootCV;
		public double	lineAtRootCC;
		public double	profileAtToeCV;
		public double	profileAtToeCC;
		public double	profileAtHeelCV;
		public double	profileAtHeelCC;
	}

	//=
	/// <summary>Structure for defining tolerance for pitch results for spiral bevel gear.</summary>
	//=
	[Serializable()]
	public struct PitchTolerance
	{
		// Pitch tolerance
		public double		totalIndexVariationCV;
		/// <summary>
		/// The fields follow the same CV/CC pairing as the topography tolerances and default to
		/// 0.0.
		/// </summary>
		public double		totalIndexVariationCC;
		public double		pitchVariationCV;
		public double		pitchVariationCC;
		public double		adjacentPitchVariationCV;
		public double		adjacentPitchVariationCC;
		public double		spacingVariationCV;
		public double		spacingVariationCC;
	}

	//=
	/// <summary>RunoutTolerance defines all the tolerances for runout evaluation.</summary>
	//=
	[Serializable()]
	public struct RunoutTolerance
	{
		/// <summary>
		/// A single total value with no per-flank split, unlike the pitch and topography
		/// tolerances.
		/// </summary>
		public double		totalRunoutErr;
	}

	//=
	/// <summary>ManualDCCMode indicates the measuring location is manual or DCC.</summary>
	//=
	public enum ManualDCCMode			{Manual, DCC, ManualMode = Manual, DCCMode = DCC, CYL_MAN_MODE = Manual, CYL_DCC_MODE = DCC, ManualFullDCC = DCC,
										// Neither mode: the mode command is inserted without text.
										MANUALDCCMODE_INIT};

	//=
	/// <summary>GenerateMode indicates the method of data generation of tool surface points.</summary>
	//=
	public enum GenerateMode			{ NoGenerate, Calculate, Measure };
	//=
	/// <summary>TipType indicates shape of tip surface to be measuring and edge to be evaluated.</summary>
	//=
	public enum TipType					{ SingleTip, MultiTips };

	//=
	/// <summary>PitchPointDefMode indicates how the pitch point is defined.</summary>
	//=
	public enum PitchPointDefMode		{PosInMasterGrid,RadAndZCoordOnPitchPoint};

	//=============================================================

	//=
	/// <summary> MasterFlankStep defines the measuring step to indicate the characteristic of gear flank. </summary>
	//=
	public enum MasterFlankStep			{NoPoints, Manual9Points, DCCRefPoints, DCCFinalPoints, Completed};
	
	//=
	/// <summary> MasterFlankType defines the surface type of MasterFlank. </summary>
	//=
	public enum MasterFlankType			{FromGleason, ByMeasurement};

	#endregion
}
