namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für IPlotAxis.
	/// </summary>
	public interface IPlotAxis
	{
		/// <summary>
		/// Maps an axis value to its position.
		/// </summary>
		float P(float arg);
	}
}
