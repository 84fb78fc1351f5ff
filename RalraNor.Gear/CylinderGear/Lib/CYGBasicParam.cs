namespace RalraNor.Gear.CylinderGear.Lib
{
	using System;

	// 圆柱齿轮基本参数
	/// <summary>
	/// Basic parameters of a cylinder gear. The screens enter the tooth number, module, angles,
	/// widths, diameters, type, orientation, unit and quality; the alignment screens work out the
	/// transverse pressure angle, the pitch and base circle diameters, the calculated tooth
	/// thickness and the space width and store them back here.
	/// </summary>
	[Serializable]
	public class CYGBasicParam
	{
		#region Private members
		int						toothNum;
		/// <summary>
		/// Normal module in mm, or normal diametral pitch when the unit is inch.
		/// </summary>
		double					normModule;
		double					pressAngle;				// degrees
		double					transvPressAngle;		// degrees
		double					helixAngle;				// degrees
		double					faceWidth;
		double					addendumModifier;
		double					tipCircleDiam;
		double					rootCircleDiam;
		double					pitchCircleDiam;
		double					baseCircleDiam;
		double					calcToothThickness;
		double					spaceWidth;
		CYGearType				gearType;
		CYGearHelixDirection	helixDirection		= CYGearHelixDirection.None;
		CYGearOrientation		orientation;
		CYGearUnit				unit				= CYGearUnit.mm;
		int						qualityGrade;
		CYGQualityStandard		qualityStandard;
		bool					isSegmentGear;
		/// <summary>
		/// Segments as "start-end,start-end", for example "1-10,11-20".
		/// </summary>
		string					segmentIntervals	= "";
		#endregion

		public CYGBasicParam()
		{
		}

		#region Properties
		public int ToothNum									{ get{ return toothNum; } set{ toothNum = value; } }
		public double NormModule							{ get{ return normModule; } set{ normModule = value; } }
		public double PressAngle							{ get{ return pressAngle; } set{ pressAngle = value; } }
		public double TransvPressureAngle					{ get{ return transvPressAngle; } set{ transvPressAngle = value; } }
		public double HelixAngle							{ get{ return helixAngle; } set{ helixAngle = value; } }
		public double FaceWidth								{ get{ return faceWidth; } set{ faceWidth = value; } }
		public double AddendumModifier						{ get{ return addendumModifier; } set{ addendumModifier = value; } }
		public double TipCircleDiam							{ get{ return tipCircleDiam; } set{ tipCircleDiam = value; } }
		public double RootCircleDiam						{ get{ return rootCircleDiam; } set{ rootCircleDiam = value; } }
		public double PitchCircleDiam						{ get{ return pitchCircleDiam; } set{ pitchCircleDiam = value; } }
		public double BaseCircleDiam						{ get{ return baseCircleDiam; } set{ baseCircleDiam = value; } }
		public double CalcToothThickness					{ get{ return calcToothThickness; } set{ calcToothThickness = value; } }
		public double SpaceWidth							{ get{ return spaceWidth; } set{ spaceWidth = value; } }
		public CYGearType GearType							{ get{ return gearType; } set{ gearType = value; } }
		public CYGearHelixDirection HelixDirection			{ get{ return helixDirection; } set{ helixDirection = value; } }
		public CYGearOrientation Orientation				{ get{ return orientation; } set{ orientation = value; } }
		public CYGearUnit Unit								{ get{ return unit; } set{ unit = value; } }
		public int QualityGrade								{ get{ return qualityGrade; } set{ qualityGrade = value; } }
		public CYGQualityStandard QualityStandard			{ get{ return qualityStandard; } set{ qualityStandard = value; } }
		public bool IsSegmentGear							{ get{ return isSegmentGear; } set{ isSegmentGear = value; } }
		public string SegmentIntervalsToothNo				{ get{ return segmentIntervals; } set{ segmentIntervals = value; } }
		#endregion
	}
}
