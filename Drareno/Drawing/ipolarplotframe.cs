namespace Drareno.Drawing 
{
	/// <summary>
	/// A 2D plot frame holding polar plots.
	/// </summary>
	public interface IPolarPlotFrame : IPlotFrame2D
	{
	}
}
