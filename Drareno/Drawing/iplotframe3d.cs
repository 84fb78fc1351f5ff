namespace Drareno.Drawing 
{
	/// <summary>
	/// A plot frame holding 3D plots.
	/// </summary>
	public interface IPlotFrame3D : IPlotFrame
	{
	}
}
