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
		Helix
	}

	/// <summary>GearUnit is the enumeration for unit used for gear dimensions. </summary>
	public enum CYGearUnit
	{
		inch,
		mm
	}

	/// <summary>GearOrientation is the enumerations that indicates the orientation of gear. Internal or External.</summary>
	public enum CYGearOrientation
	{
		External,
		Internal
	}

	/// <summary>Specify whether the helix direction is right, left or none.</summary>
	public enum CYGearHelixDirection
	{
		Left,
		Right,
		None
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
		OldStype
	}

	/// <summary>
	/// New standards must be appended at the end to keep existing stored values stable.
	/// </summary>
	public enum CYGQualityStandard
	{
		AGMA,
		DIN,
		ISO,
		JIS
	}

	#endregion
}
