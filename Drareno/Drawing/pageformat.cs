/*
 * Page setup enums; Userdef, Custom and DEFAULT all equal 0, so A0 is 1 and E is 13.
 */
namespace Drareno.Drawing 
{
	internal enum LockLevel
	{
		None,
		PaperFormat,
		All
	}

	public enum PageOrientation
	{
		Portrait,
		Landscape
	}

	public enum PaperFormat
	{
		Userdef,
		Custom = Userdef,
		DEFAULT = Userdef,
		A0,
		A1,
		A2,
		A3,
		A4,
		A5,
		A6,
		A7,
		A,
		B,
		C,
		D,
		E
	}
}
