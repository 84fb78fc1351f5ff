namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für INubershape.
	/// </summary>
	public interface INumberShape : ITextShape, INumberAlignable, INumberFormat
	{
		/// <summary>
		/// Text shape that shows a number.
		/// </summary>
		double Value {get; set;}
	}
}
