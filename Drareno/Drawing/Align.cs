/*
 * Defines alignment, line-orientation and border enums that pack into plain integers. Horizontal
 * values 1 to 3 fill the low four bits and vertical values 16, 32 and 48 fill the next four, so
 * Align holds both halves in one value. LineOrientation reuses the four corner values of Align.
 * Many members are aliases sharing another member's number.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Drareno.Drawing
{
	#region Align

	public enum HorAlign
	{
		None = 0,
		Left,
		Center,
		Right,
		Inherit = None, Unknown = None, Unused = None,
		LEFT = Left, RIGHT = Right
	}
	public enum VertAlign
	{
		None = 0,
		Top = 16,
		Middle = 32,
		Bottom = 48,
		Inherit = None, Unknown = None, Unused = None
	}
	public enum Align
	{
		None = 0,
		Left = (int)HorAlign.Left,
		Center = (int)HorAlign.Center,
		Right = (int)HorAlign.Right,
		Top = (int)VertAlign.Top,
		Middle = (int)VertAlign.Middle,
		Bottom = (int)VertAlign.Bottom,
		/// <summary>
		/// TopLeft is 16 | 1 = 17 and BottomRight is 48 | 3 = 51; the halves never overlap because
		/// each has its own four bits.
		/// </summary>
		TopLeft = (int)VertAlign.Top | (int)HorAlign.Left,
		TopCenter = (int)VertAlign.Top | (int)HorAlign.Center,
		TopRight = (int)VertAlign.Top | (int)HorAlign.Right,
		MiddleLeft = (int)VertAlign.Middle | (int)HorAlign.Left,
		MiddleCenter = (int)VertAlign.Middle | (int)HorAlign.Center,
		MiddleRight = (int)VertAlign.Middle | (int)HorAlign.Right,
		BottomLeft = (int)VertAlign.Bottom | (int)HorAlign.Left,
		BottomCenter = (int)VertAlign.Bottom | (int)HorAlign.Center,
		BottomRight = (int)VertAlign.Bottom | (int)HorAlign.Right,
		/// <summary>
		/// Masking with _HorBitMask yields the HorAlign part and with _VertBitMask the VertAlign
		/// part, e.g. MiddleRight (35) gives 3 (Right) and 32 (Middle).
		/// </summary>
		_HorBitMask = 0xF,
		_VertBitMask = 0xF0,
		Unknown = None, Unused = None, DEFAULT = None
	}
	public enum LineOrientation
	{
		TopLeft = Align.TopLeft,
		TopRight = Align.TopRight,
		BottomLeft = Align.BottomLeft,
		BottomRight = Align.BottomRight,
		TopLeftBottomRight = TopLeft, TopRightBottomLeft = TopRight,
		BottomLeftTopRight = BottomLeft, BottomRightTopLeft = BottomRight
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public interface IAlignable
	{
		HorAlign HorAlign { get; set; }
		VertAlign VertAlign { get; set; }
		Align Align { get; set; }
	}
	#endregion
	#region Border

	public enum BorderStyle
	{
		None = 0,
		Horizontal,
		Vertical,
		Rectangle,
		Note,
		HorizLines = Horizontal, VertLines = Vertical, Rounded = Rectangle,
		Folded = Note, Surround = Note, Separator = Horizontal
	}

	[Flags]
	public enum BorderMode
	{
		Outside = 1,
		Inside = 2,
		/// <summary>
		/// Both equals Outside | Inside, so a test for either flag succeeds on it.
		/// </summary>
		Both = 3,
		/// <summary>
		/// Frame draws only the outer border (the default), Client only the inner one, the
		/// others both.
		/// </summary>
		Frame = Outside, AnyFirst = Outside, Client = Inside,
		Section = Both, Rectangle = Both, Area = Both
	}

	#endregion
}
