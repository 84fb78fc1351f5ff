/*
 * Adds X-axis scale settings to a 2D plot frame: XScale is write-only, XPScale readable too.
 */
using Drareno.Plotting;
using XmlElem=System.Xml.XmlElement;


namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für ILinearPlotFrame.
	/// </summary>
	public interface ILinearPlotFrame : IPlotFrame2D, IPageRef
	{
		ScaleAttrib XScale {set; }

		PaperScaleAttrib XPScale {get; set; }
	}
}
