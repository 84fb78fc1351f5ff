/*
 * Registers the 2D plot frame formatter for PolarPlotFrame, which stores nothing beyond what that
 * formatter writes.
 */
using Drareno.Xml;
using Drareno.Xml.Formatter;

using Drareno.Plotting;
using Drareno.Plotting.Xml;
using Drareno.Drawing;

namespace Drareno.Pages.Xml
{
	public class PolarPlotFrameFormatter : PlotFrame2DFormatter
	{
		public PolarPlotFrameFormatter()
		{
			this.SetType(typeof(PolarPlotFrame));
		}
	}
}
