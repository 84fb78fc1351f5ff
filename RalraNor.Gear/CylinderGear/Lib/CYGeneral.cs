using System.Runtime.Serialization.Formatters.Binary;

namespace RalraNor.Gear.CylinderGear.Lib
{
	#region Definition of Public Enums

	/// <summary>GearType is the enumerations that indicates the type of cylinder gear you got. </summary>
	public enum CYGearType
	{
		/// <summary>
		/// These enums carry no explicit values, so stored integers follow declaration order.
		/// Insert new members only at the end.
		/// </summary>
		Spur,
		Helix,
		Helical = Helix, SpurGear = Spur, cpgeaSpurGear = Spur, GEARTYPE_STRAIGHT = Spur
	}

	/// <summary>GearUnit is the enumeration for unit used for gear dimensions. </summary>
	public enum CYGearUnit
	{
		inch,
		mm,
		Inch = inch, INCH = inch, English = inch, cpgeaUnitInch = inch,
		MM = mm, Mm = mm, Metric = mm, METRIC = mm, MilliMeter = mm, Millimeter = mm, Millimeters = mm,
		CYG_MM = mm, CYGEAR_UNIT_MM = mm, cpgeaUnitMM = mm
	}

	/// <summary>GearOrientation is the enumerations that indicates the orientation of gear. Internal or External.</summary>
	public enum CYGearOrientation
	{
		External,
		Internal,
		// Other spellings of the screens. Space/Concave: the probe works in the tooth space
		// (space width, concave flanks); Right: probe vector mirrored to -X. RightHand: profile
		// start below end diameter (FormCYGEval.Evaluate).
		ExternalGear = External, cpgeaOutter = External, CYG_CONVEX = External, RightHand = External, ORIENTATION_UP = External,
		InternalGear = Internal, cpgeaInner = Internal, Concave = Internal, Space = Internal, HelicalSpace = Internal,
		Right = Internal, RIGHT = Internal
	}

	/// <summary>Specify whether the helix direction is right, left or none.</summary>
	public enum CYGearHelixDirection
	{
		Left,
		Right,
		None,
		// CYG_*_HELIXDIR are FormCYGEval.Helix's hands: its twist sign (direction -1 for
		// CYG_RIGHT_HELIXDIR) runs opposite to the measuring paths', so each names the other hand.
		LeftHand = Left, LeftHelix = Left, CYG_RIGHT_HELIXDIR = Left,
		RightHand = Right, RightHelix = Right, RIGHT = Right, CYG_LEFT_HELIXDIR = Right,
		NONE = None, Straight = None, Spur = None, Undefined = None, CYG_LEFT_RIGHT_HELIXDIR = None
	}

	/// <summary>Specify whether the side is right or left.</summary>
	public enum Side
	{
		Right,
		Left
	}

	/// <summary>
	/// Member order fixes the stored integer values. Reordering changes the meaning of any saved
	/// value.
	/// </summary>
	public enum BoundaryType
	{
		Plane,
		Sphere,
		Cylinder,
		Cone,
		OldStype,
		// Spellings of the boundary combo (index = value) and of the scan commands.
		cpgeaRectangle = Plane, cpgeaCirCumscribeValue = Sphere, cpgeaCirIncribeValue = Cylinder, cpgeaAverageValue = Cone, cpgeaAddendumExtend1 = OldStype,
		WholeTooth = Plane, RectangularArea = Sphere, DoubleWindow = Cylinder, RollingBoundary = Cone, RectangularBoundary = OldStype,
		Render_Only = Plane, Process_Clean_Old = Sphere, Process_Clean_ALL = Cylinder, Process_Mark_Each = Cone, Render_Delete = OldStype,
		SplitLoop4Planes = Plane, FullP = Sphere, SplitLoop3Planes = Cone,
		Above = Plane, Initial = Plane, Below = Sphere, Left = Cylinder, Right = Cone
	}

	/// <summary>
	/// New standards must be appended at the end to keep existing stored values stable.
	/// </summary>
	public enum CYGQualityStandard
	{
		AGMA,
		DIN,
		ISO,
		JIS,
		CYG_AGMA2000_B88 = AGMA, CYG_ISO1328_1975 = DIN, CYG_ISO1328_1997 = ISO, CYG_BEVELMTWZ_STD = JIS, AAM = JIS
	}

	#endregion
}
