/*
 * Maps a numeric key to a color; the converter lets property editors expand instances.
 */
using System.ComponentModel;
using System.Drawing;

namespace Drareno.Drawing
{
	[TypeConverter(typeof(ExpandableObjectConverter))]public interface IColorTable
	{
		Color GetColor(double key);
	}
}
