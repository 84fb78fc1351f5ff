namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für IImagediAlignable.
	/// </summary>
	public interface IImageAlignable : IAlignable, IImageFormat
	{}
}
