/*
 * Holds the settings of one cylinder gear measurement and of its alignment, with no logic of its
 * own. Private fields are read and written through pass-through properties that check nothing,
 * while the alignment feature fields are public and have no properties. The field initializers set
 * the state of a new object, and any field without one starts at the language default of zero,
 * false or the enum's zero value. Because the class is Serializable, a serialized copy records the
 * private field names and types, so renaming or retyping a field changes that stored form.
 */
namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	// 圆柱齿轮测量参数
	/// <summary>
	/// Measuring parameters of a cylinder gear: the part program, probe and motion settings of
	/// the measurement, the scan settings, and the Align* group with the alignment dialog's
	/// settings and its plane, circle and cylinder features.
	/// </summary>
	[Serializable]
	public class CYGMeasParams
	{
		#region Measurement
		/// <summary>
		/// Path fields start as empty strings rather than null, so reading a new object's paths
		/// gives a string.
		/// </summary>
		string			partProgramFile		= "";
		/// <summary>
		/// Creating a new part program, measuring now and auto evaluation start on; auto saving and
		/// offline mode start off by default.
		/// </summary>
		bool			createNewPartProgram	= true;
		bool			measureNow			= true;
		bool			autoEvaluate		= true;
		bool			autoSaveMeasData;
		bool			isPCDOffline;
		string			probeFile			= "";
		/// <summary>
		/// This flag and probeFile4ProfNLead are stored independently, so a path can be kept while
		/// the flag is off.
		/// </summary>
		bool			useDiffPrb4ProfNLead;
		/// <summary>
		/// Probe file loaded for profile and helix when UseDiffPrb4ProfNLead is set.
		/// </summary>
		string			probeFile4ProfNLead	= "";
		bool			probeHasWrist;
		bool			userSingleOneTip;
		double			aAngle;
		bool			useAnalogProbe;
		bool			isAnalogScan;
		/// <summary>
		/// Distances, speeds and the A angle start at 0 until set, and any value, including a
		/// negative one, is stored as given.
		/// </summary>
		double			prehitDist;
		double			retractDist;
		double			touchSpeed;
		double			moveSpeed;
		/// <summary>
		/// Fly mode starts on, yet flyRad starts at 0 until it is set.
		/// </summary>
		bool			flyMode				= true;
		double			flyRad;
		double			clearanceDist;
		double			clearanceHeight;
		double			changeProbeHeight;
		/// <summary>
		/// Scan settings: execution mode and boundary type are the combo indices of the scan
		/// dialog; the radius and the crossing number go into the scan command.
		/// </summary>
		int				executeMode;
		/// <summary>
		/// Starts at the BoundaryType member whose value is 0.
		/// </summary>
		BoundaryType	typeOfBoundary;
		double			boundaryRadius;
		/// <summary>
		/// Starts at 1, while the boundary radius starts at 0.
		/// </summary>
		int				crossingNumber		= 1;
		#endregion

		#region Alignment
		/// <summary>
		/// A plain int with no range check; its meaning lies with the code that reads it.
		/// </summary>
		int				alignType;
		bool			alignCreateNewPP	= true;
		string			alignPartProgramFile	= "";
		bool			alignMeasureNow		= true;
		/// <summary>
		/// Four separate alignment file strings; setting one never changes another.
		/// </summary>
		string			alignmentFile		= "";
		string			alignFileName		= "";
		string			alignAlignFile		= "";
		string			alignProbeFile		= "";
		/// <summary>
		/// The multiple-tips flag and the A angle come in three independent pairs: general, Z point
		/// and DCC cylinder.
		/// </summary>
		bool			alignUseMultipleTips;
		double			alignAAngle;
		bool			alignUseMultipleTipsZPoint;
		double			alignAAngleZPoint;
		bool			alignUseMultipleTipsDccCyl;
		double			alignAAngleDccCyl;
		bool			alignProbeHasWrist;
		/// <summary>
		/// These two are int, unlike the double TouchSpeed and MoveSpeed, so fractional alignment
		/// speeds cannot be stored here.
		/// </summary>
		int				alignTouchSpeed;
		int				alignMoveSpeed;
		double			alignPrehitDist;
		double			alignRetractDist;
		double			alignClearanceHeight;
		double			alignClearanceDist;
		bool			alignFlyOn;
		double			alignFlyRad;

		// features of the DCC alignment: number of points and the angular range they span
		public int		alignPlnPointNum = 4;
		/// <summary>
		/// Start angles default to 0 and end angles to 360, so a new object spans the full turn for
		/// the plane, circle and cylinder.
		/// </summary>
		public double	alignPlnStartAng;
		public double	alignPlnEndAng = 360;
		public int		alignCirPointNum = 4;
		public double	alignCirStartAng;
		public double	alignCirEndAng = 360;
		/// <summary>
		/// Circle and cylinder both start flagged as external.
		/// </summary>
		public bool		alignIsCircleExt	= true;
		public int		alignCylPointNum = 4;
		public double	alignCylStartAng;
		public double	alignCylEndAng = 360;
		public bool		alignIsCylinderExt	= true;
		#endregion

		/// <summary>
		/// Empty on purpose: the field initializers above supply every default.
		/// </summary>
		public CYGMeasParams()
		{
		}

		#region Properties
		/// <summary>
		/// Each property only passes its value through, so a null string or an out-of-range number
		/// is kept as given.
		/// </summary>
		public string PartProgramFile			{ get{ return partProgramFile; } set{ partProgramFile = value; } }
		public bool CreateNewPartProgram		{ get{ return createNewPartProgram; } set{ createNewPartProgram = value; } }
		public bool MeasureNow					{ get{ return measureNow; } set{ measureNow = value; } }
		public bool AutoEvaluate				{ get{ return autoEvaluate; } set{ autoEvaluate = value; } }
		public bool AutoSaveMeasData			{ get{ return autoSaveMeasData; } set{ autoSaveMeasData = value; } }
		public bool IsPCDOffline				{ get{ return isPCDOffline; } set{ isPCDOffline = value; } }
		public string ProbeFile					{ get{ return probeFile; } set{ probeFile = value; } }
		public bool UseDiffPrb4ProfNLead		{ get{ return useDiffPrb4ProfNLead; } set{ useDiffPrb4ProfNLead = value; } }
		public string ProbeFile4ProfNLead		{ get{ return probeFile4ProfNLead; } set{ probeFile4ProfNLead = value; } }
		public bool ProbeHasWrist				{ get{ return probeHasWrist; } set{ probeHasWrist = value; } }
		public bool UserSingleOneTip			{ get{ return userSingleOneTip; } set{ userSingleOneTip = value; } }
		public double AAngle					{ get{ return aAngle; } set{ aAngle = value; } }
		public bool UseAnalogProbe				{ get{ return useAnalogProbe; } set{ useAnalogProbe = value; } }
		public bool IsAnalogScan				{ get{ return isAnalogScan; } set{ isAnalogScan = value; } }
		public double PrehitDist				{ get{ return prehitDist; } set{ prehitDist = value; } }
		public double RetractDist				{ get{ return retractDist; } set{ retractDist = value; } }
		public double TouchSpeed				{ get{ return touchSpeed; } set{ touchSpeed = value; } }
		public double MoveSpeed					{ get{ return moveSpeed; } set{ moveSpeed = value; } }
		public bool FlyMode						{ get{ return flyMode; } set{ flyMode = value; } }
		public double FlyRad					{ get{ return flyRad; } set{ flyRad = value; } }
		public double ClearanceDistance			{ get{ return clearanceDist; } set{ clearanceDist = value; } }
		public double ClearanceHeight			{ get{ return clearanceHeight; } set{ clearanceHeight = value; } }
		public double ChangeProbeHeight			{ get{ return changeProbeHeight; } set{ changeProbeHeight = value; } }
		/// <summary>
		/// Holds a combo index; no bound check is made here.
		/// </summary>
		public int ExecuteMode					{ get{ return executeMode; } set{ executeMode = value; } }
		public BoundaryType TypeOfBoundary		{ get{ return typeOfBoundary; } set{ typeOfBoundary = value; } }
		public double BoundaryRadius			{ get{ return boundaryRadius; } set{ boundaryRadius = value; } }
		public int CrossingNumber				{ get{ return crossingNumber; } set{ crossingNumber = value; } }

		/// <summary>
		/// Only the Align* settings have properties; the plane, circle and cylinder feature fields
		/// are reached directly.
		/// </summary>
		public int AlignType					{ get{ return alignType; } set{ alignType = value; } }
		public bool AlignCreateNewPP			{ get{ return alignCreateNewPP; } set{ alignCreateNewPP = value; } }
		public string AlignPartProgramFile		{ get{ return alignPartProgramFile; } set{ alignPartProgramFile = value; } }
		public bool AlignMeasureNow				{ get{ return alignMeasureNow; } set{ alignMeasureNow = value; } }
		public string AlignmentFile				{ get{ return alignmentFile; } set{ alignmentFile = value; } }
		public string AlignFileName				{ get{ return alignFileName; } set{ alignFileName = value; } }
		public string AlignAlignFile			{ get{ return alignAlignFile; } set{ alignAlignFile = value; } }
		public string AlignProbeFile			{ get{ return alignProbeFile; } set{ alignProbeFile = value; } }
		public bool AlignUseMultipleTips		{ get{ return alignUseMultipleTips; } set{ alignUseMultipleTips = value; } }
		public double AlignAAngle				{ get{ return alignAAngle; } set{ alignAAngle = value; } }
		public bool AlignUseMultipleTipsZPoint	{ get{ return alignUseMultipleTipsZPoint; } set{ alignUseMultipleTipsZPoint = value; } }
		public double AlignAAngleZPoint			{ get{ return alignAAngleZPoint; } set{ alignAAngleZPoint = value; } }
		public bool AlignUseMultipleTipsDccCyl	{ get{ return alignUseMultipleTipsDccCyl; } set{ alignUseMultipleTipsDccCyl = value; } }
		public double AlignAAngleDccCyl			{ get{ return alignAAngleDccCyl; } set{ alignAAngleDccCyl = value; } }
		public bool AlignProbeHasWrist			{ get{ return alignProbeHasWrist; } set{ alignProbeHasWrist = value; } }
		public int AlignTouchSpeed				{ get{ return alignTouchSpeed; } set{ alignTouchSpeed = value; } }
		public int AlignMoveSpeed				{ get{ return alignMoveSpeed; } set{ alignMoveSpeed = value; } }
		public double AlignPrehitDist			{ get{ return alignPrehitDist; } set{ alignPrehitDist = value; } }
		public double AlignRetractDist			{ get{ return alignRetractDist; } set{ alignRetractDist = value; } }
		public double AlignClearanceHeight		{ get{ return alignClearanceHeight; } set{ alignClearanceHeight = value; } }
		public double AlignClearanceDist		{ get{ return alignClearanceDist; } set{ alignClearanceDist = value; } }
		public bool AlignFlyOn					{ get{ return alignFlyOn; } set{ alignFlyOn = value; } }
		public double AlignFlyRad				{ get{ return alignFlyRad; } set{ alignFlyRad = value; } }
		#endregion
	}
}
