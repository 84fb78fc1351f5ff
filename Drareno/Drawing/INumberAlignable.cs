namespace Drareno.Drawing
{
	/// <summary>
	/// Alignment together with the number format.
	/// </summary>
	public interface INumberAlignable : IAlignable, INumberFormat
	{
	}
}
