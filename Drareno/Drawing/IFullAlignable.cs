namespace Drareno.Drawing
{
	/// <summary>
	/// Alignment together with the text, number and image formats.
	/// </summary>
	public interface IFullAlignable : ITextAlignable, INumberAlignable, IImageAlignable
	{
	}
}
