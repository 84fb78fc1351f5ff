using System.Drawing;

namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für IImageShape.
	/// </summary>
	public interface IImageShape : IBorderRect, IImageAlignable, IImageFormat
	{
		/// <summary>
		/// Image drawn inside a bordered rectangle.
		/// </summary>
		Image Image {get; set;}
	}
}
