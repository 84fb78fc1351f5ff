namespace Drareno.Drawing
{
	/// <summary>
	/// Alignment together with the text format.
	/// </summary>
	public interface ITextAlignable : IAlignable, ITextFormat
	{
	}
}
