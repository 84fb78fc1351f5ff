using System.Drawing.Design;

using Drareno.Plotting;
using XmlElem=System.Xml.XmlElement;


namespace Drareno.Drawing 
{
	/// <summary>
	/// Zusammenfassung für IPlotFrame.
	/// </summary>

	public interface IPlotFrame : IPageRef, IFrame
	{
		/// <summary>
		/// Frame that holds a set of plots.
		/// </summary>
		PlotCollection Plots {get;}
	}
}
