/*
 * Table layout choices; None is 0, the value a new field of this type holds.
 */
namespace Drareno.Drawing
{
	public enum TableAutoLayout
	{
		None,
		Grid,
		Fill,
		LeftToRight
	}
}
