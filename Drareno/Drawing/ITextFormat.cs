/*
 * Describes text appearance by font, color and style bits; the eight TextStyle flags can be OR-ed
 * together, and All sets every one.
 */
using System;
using System.Drawing;

namespace Drareno.Drawing
{
	[Flags]
	public enum TextStyle
	{
		None = 0,
		Solid = 0x0001,
		Hollow = 0x0002,
		Outlined = 0x0004,
		Shadow = 0x0008,
		Emboss = 0x0010,
		Engrave = 0x0020,
		Block = 0x0040,
		Hatch = 0x0080,
		All = 0x00FF
	}

	public interface ITextFormat
	{
		Font Font { get; set; }
		Color TextColor { get; set; }
		TextStyle TextStyle { get; set; }
	}
}
