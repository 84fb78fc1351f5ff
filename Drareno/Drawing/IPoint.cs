/*
 * Declares a float 2D point and a 3D extension adding Z; both expand into their coordinates in
 * property editors.
 */
using System.ComponentModel;

namespace Drareno.Drawing
{
	#region Point and Point3D

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IPoint
	{
		float X { get; set; }
		float Y { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IPoint3D: IPoint
	{
		float Z { get; set; }
	}
	#endregion
}
