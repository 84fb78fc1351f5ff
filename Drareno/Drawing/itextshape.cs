/*
 * Bordered text shape with alignment and format, plus clip, wrap and vertical flags.
 */
namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für ITextShape.
	/// </summary>
	public interface ITextShape : IBorderRect, ITextAlignable, ITextFormat
	{
		string Text {get; set;}
		bool   Clip {get; set;}
		bool   Wrap {get; set;}
		bool   Vertical {get; set;}
	}
}
