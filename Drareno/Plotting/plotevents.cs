namespace Drareno.Plotting
{
	/// <summary>
	/// Zusammenfassung für PlotEvents.
	/// </summary>
	public delegate void PlotEventHandler(object source);
}
