/*
 * Binds the plot frame formatter to PlotFrame3D without adding data of its own; the cylinder plot
 * frame formatter builds on it.
 */
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

using Drareno.Collections;
using Drareno.Plotting;
using Drareno.Plotting.Xml;
using Drareno.Plotting3D;
using Drareno.Plotting3D.Xml;

namespace Drareno.Pages.Xml
{
	public class PlotFrame3DFormatter : PlotFrameFormatter
	{
		public PlotFrame3DFormatter()
		{
			this.SetType(typeof(PlotFrame3D));
		}
	}
}
