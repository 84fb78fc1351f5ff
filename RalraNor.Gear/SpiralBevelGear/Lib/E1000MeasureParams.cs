using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace RalraNor.Gear.SpiralBevelGear.Lib
{
	#region MeasParams class definition
	//=
	/// <summary>MeasSetting defines the parameters related to measuring method. </summary>
	//=
	[Serializable()]
	public class MeasParams
	{
		#region Private member variables
		double				distPrehit;
		double				distRetract;
		string				fileProbe;
		string				fileAlignment;
		double				touchSpeed;
		double				moveSpeed;
		double				changeProbeHeight;
		/// <summary>
		/// Defaults to mm on its own, independent of BasicParam.Unit, so the two units can
		/// disagree.
		/// </summary>
		BevelUnit			unit			= BevelUnit.mm;

		// Additional parameters from BXP
		bool				isAnalogProbe;		// True for analog probe, false for touch trigger probe.
		bool				useAnalogScan;		// True for using analog scanning function.
		/// <summary>
		/// This is an int, while CYGProfile stores its own scan density as a double. The two are
		/// separate settings.
		/// </summary>
		int					scanDensity		= 2;// Density of sample points 
		double				scanSpeed		= 5.0;	// Speed of touch of scanning.
		bool				flyOnMode		= true;	// True for flying mode.
		double				flyRad;				// Distance of flying move.
		TipAssignmentType	tipCalcType		= TipAssignmentType.AutoAlign;
		/// <summary>
		/// 45 is treated as degrees, matching how the remarks elsewhere give angles.
		/// </summary>
		double				aAngle			= 45;	// Coincident point angle for Hemispherical probe tip.
		bool				useOnlyOneTipAngle;	// True for using only one tip angle
		double				clearanceDist	= 10.0;
		double				prbDiam;
		/// <summary>
		/// Defaults to true. False means the probe moves to the middle of the face instead of
		/// moving out.
		/// </summary>
		bool				moveOut			= true;	// False for moving to the mid of the face.

		bool				measureNow		= true;	// True for calculating automatically.
		bool				autoEval	    = true; // True for evaluating automatically.

		bool				openProgram		= false;// True for opepning particular program for measuremet.
		/// <summary>
		/// The three part-program names start as null, not as empty strings. Check for null before
		/// using them as paths.
		/// </summary>
		string				alnPrtProg;
		string				pitchPrtProg;
		string				topoPrtProg;

		#endregion

		#region Public member variables
		#region Parameters for alignment measurement

		/// <summary>
		/// Probe and alignment file names used for the alignment step default to null.
		/// </summary>
		public string	alnProbeFile;
		public string	alnAlignFile;
		/// <summary>
		/// These alignment motion defaults are plain numbers. Their unit follows whatever unit the
		/// caller applies.
		/// </summary>
		public double	alnPrehitDist	= 2;
		public double	alnRetractDist	= 2;
		public double	alnZOffsetDist	= 43;
		public double	alnTouchSpeed	= 2;
		public double	alnMoveSpeed	= 40;
		public double	alnClearHeight	= 50;
		public int		alnXOrig		= 1;
		public int		alnYOrig		= 1;
		public int		alnZAxis		= 1;
		/// <summary>
		/// Default feature names that the alignment origins and Z axis refer to. They must match
		/// names defined in the part program.
		/// </summary>
		public string	alnXOrigFeat	= "BV_CIR";
		public string	alnYOrigFeat	= "BV_CIR";
		public string	alnZOrigFeat	= "BV_PLN";
		public string	alnZAxisFeat	= "BV_PLN";
		public int		alnZOrig;
		public bool		alnIsFaceRootConeMeased;
		public bool		alnMeasInDCC	= true;

		/// <summary>mesItem property is temporarily scoped public for accessing easily.</summary>
		[NonSerialized()]
		public MeasItems	mesItems	= new MeasItems();
		#endregion

		#endregion

		#region Properties
		/// <summary>Properties of TopoPartProgram specifies the file name for topography measurment from current 
		/// parameters specified.</summary>
		///	<remarks>
		///		Parameter file name should be the TopPart file .vbp of VB, and also should be executable. 
		///		Generally, the directory of this file is same as the directory 
		///		of BevelOnGleason.exe file. If changed, the file address should be specified.
		/// </remarks>
		/// <example> string strTopPar = MeasSetting.TopoPartProgram; </example>
		public string TopoPartProgram			{ get{ return topoPrtProg; } set{ topoPrtProg = value; } }
		/// <summary>Properties of PitchPartProgram specifies the file name for pitch measurment from current 
		/// parameters specified.</summary>
		///	<remarks>
		///		Parameter file name should be the TopPart file .vbp of VB, and also should be executable. 
		///		Generally, the directory of this file is same as the directory 
		///		of BevelOnGleason.exe file. If changed, the file address should be specified.
		/// </remarks>
		/// <example> string strPitchPar = MeasSetting.PitchPartProgram; </example>
		public string PitchPartProgram			{ get{ return pitchPrtProg; } set{ pitchPrtProg = value; } }
		/// <summary>Properties of AlignPartProgram specifies the file name for alignment measurment from current 
		/// parameters specified.</summary>
		///	<remarks>
		///		Parameter file name should be the TopPart file .vbp of VB, and also should be executable. 
		///		Generally, the directory of this file is same as the directory 
		///		of BevelOnGleason.exe file. If changed, the file address should be specified.
		/// </remarks>
		/// <example> string strAlignPar = MeasSetting.AlignPartProgram; </example>
		public string AlignPartProgram			{ get{ return alnPrtProg; } set{ alnPrtProg = value; } }
		/// <summary>
		/// Selects whether one of the part programs above is opened. Defaults to false.
		/// </summary>
		public bool OpenProgram					{ get{ return openProgram; } set{ openProgram = value; } }

		/// <summary>Property of the MeasureNow specifies measuring is to be done or not.
		/// True for executing calculation, and false for reading result existing in files.</summary>
		///	<remarks>
		///		Specify measuring is to be done or not.
		/// </remarks>
		/// <example> MeasParams.MeasureNow = true; </example>
		public bool MeasureNow					{ get{ return measureNow; } set{ measureNow = value; } }

		/// <summary>Property of the AutoEval specifies evaluating is to be done or not.
		/// True for executing evaluation, and false for reading result existing in files.</summary>
		///	<remarks>
		///		Specify evaluating is to be done or not.
		/// </remarks>
		/// <example> MeasParams.AutoEval = true; </example>
		public bool AutoEval					{ get{ return autoEval; } set{ autoEval = value; } }

		/// <summary>Property of the FlyMode specifies flying move is to be used or not.
		/// True for flying mode.</summary>
		///	<remarks>
		///		Specify flying move is to be used or not.
		/// </remarks>
		/// <example> MeasParams.FlyMode = true; </example>
		public bool FlyMode						{ get{ return flyOnMode; } set{ flyOnMode = value; } }

		/// <summary>Property of the FlyRadius specifies the distance where measuring system swing for performing flying move.
		/// It returns the distance where measuring system swing.</summary>
		///	<remarks>
		///		Specify radius of flying move.
		/// </remarks>
		/// <example> MeasParams.FlyRadius = 20.0; </example>
		public double FlyRadius					{ get{ return flyRad; } set{ flyRad = value; } }

		/// <summary>
		/// Defaults to AutoAlign.
		/// </summary>
		public TipAssignmentType TipCalcType	{ get{ return tipCalcType; } set{ tipCalcType = value; } }
		public bool IsAnalogProbe				{ get{ return isAnalogProbe; } set{ isAnalogProbe = value; } }
		public bool UseAnalogScan				{ get{ return useAnalogScan; } set{ useAnalogScan = value; } }
		public int  ScanDensity					{ get{ return scanDensity; } set{ scanDensity = value; } }
		public double ScanSpeed					{ get{ return scanSpeed; } set{ scanSpeed = value; } }
		public double AngleA					{ get{ return aAngle; } set{ aAngle = value; } }
		public bool UseOnlyOneTipAngle			{ get{ return useOnlyOneTipAngle; } set{ useOnlyOneTipAngle = value; } }
		public double ClearanceDistance			{ get{ return clearanceDist; } set{ clearanceDist = value; } }
		public double ChangeProbeHeight			{ get{ return changeProbeHeight; } set{ changeProbeHeight = value; } }
		/// <summary>
		/// Changing this unit does not rescale the distances and speeds stored here.
		/// </summary>
		public BevelUnit Unit					{ get{ return unit; } set{ unit = value; } }
		public double TouchSpeed				{ get{ return touchSpeed; } set{ touchSpeed = value; } }
		public bool	  MoveOut					{ get{ return moveOut; } set{ moveOut = value; } }
		public double MoveSpeed					{ get{ return moveSpeed; } set{ moveSpeed = value; } }
		public double PrehitDist				{ get{ return distPrehit; } set{ distPrehit = value; } }
		public double RetractDist				{ get{ return distRetract; } set{ distRetract = value; } }
		public string ProbeFile					{ get{ return fileProbe; } set{ fileProbe = value; } }
		public double ProbeDiam					{ get{ return prbDiam; } set{ prbDiam = value; } }
		public string AlignmentFile				{ get{ return fileAlignment; } set{ fileAlignment = value; } }

		#endregion
	}
	#endregion

	#region GearDef related structure definitions

	/// <summary>
	/// is the Thickness data structure defining for bevel gear.
	/// </summary>
	[Serializable()]
	public struct ThickDef
	{
		/// <summary> Face width of root or top circular tooth thickness as a distance from cone apex. </summary>
		public double	DistToApex;

		/// <summary> Chordal tooth thickness for bevel gear root. </summary>
		/// <p>On a given diameter, chordal tooth thickness is the length 
		/// of a chord between two opposite faces of tooth.</p>
		public double	ChordalThick;
			
		//=
		/// <summary> Tooth thickness for bevel gear root. </summary>
		/// <p>On a given diameter, circular tooth thickness is the length of arc, 
		/// measured on the circumstance of pitch diameter between two opposite faces of tooth.</p>
		//=
		public double	CircularThick;

		//=
		/// <summary> Tooth thickness for bevel gear root. </summary>
		/// <p>On a given diameter, circular tooth thickness is the radial distance 
		/// between two zero points on opposite faces of tooth.</p>
		//=
		public double	RadCircularThick;

		//=
		/// <summary> Tooth thickness for bevel gear root. </summary>
		/// <p>On a given diameter, circular tooth thickness is the Z coord distance 
		/// between two zero points on opposite faces of tooth.</p>
		//=
		public double	ZCoordCircularThick;
	}

	/// <summary>
	/// gives the cone surface definition for pitch, top and bottom of tooth for spiral bevel gear.
	/// </summary>
	[Serializable()]
	public struct ConeDef
	{
		//=
		/// <summary> Indicates the half angle of coning surface for bevel gear pitch. </summary> 
		//	<p>In the spiral bevel and hypoid gear, all the coning surfaces are the same.</p>
		//=
		public double				halfAngle;
		
		//=
		/// <summary> Z coord of cone apex for spiral bevel gear. </summary>
		//=
		public double				zCoordOfApex;
	}
	#endregion
}
