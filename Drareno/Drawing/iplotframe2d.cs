/*
 * Plot frame with Y-axis scaling, section markers and plot attributes; YScale can only be set,
 * YPScale read and set.
 */
using System.Drawing.Design;

using Drareno.Plotting;
using XmlElem=System.Xml.XmlElement;


namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für IPlotFrame2D.
	/// </summary>

	public interface IPlotFrame2D : IPageRef, IPlotFrame
	{
		SectionMarkers SectionMarkers {get; set;} 

		ScaleAttrib YScale {set; }

		PaperScaleAttrib YPScale {get; set; }

		PlotAttribProxy PlotAttribs {get;}
	}
}
