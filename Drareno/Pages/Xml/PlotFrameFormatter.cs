/*
 * Adds a plot frame's plot collection to the frame XML, writing Plots only when there is at least
 * one plot. Parse appends each stored plot to the frame's existing Plots collection.
 */
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

using Drareno.Collections;
using Drareno.Plotting;
using Drareno.Plotting.Xml;

namespace Drareno.Pages.Xml
{
	public class PlotFrameFormatter : FrameFormatter
	{
		public PlotFrameFormatter()
		{
			this.SetType(typeof(PlotFrame));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			PlotFrame plotFrame = (PlotFrame)obj;

			// write plots
			if (plotFrame.Plots.Count > 0)
				XmlFormatter.Append(doc, yNode, "Plots", plotFrame.Plots);
		} 

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			PlotFrame obj = (PlotFrame)base.Parse(elt);

			foreach (XmlElement yNode in elt.ChildNodes)
			{
				switch (string.IsInterned(yNode.Name))
				{
					case "Plots":
						PlotCollection plots = (PlotCollection)XmlFormatter.Extract(yNode, typeof(PlotCollection));
						// Plots are appended, so any plots the frame already holds after the base
						// parse stay ahead of the stored ones.
						foreach (Plot plot in plots)
							obj.Plots.Add(plot);

						break;
				}
			}
			return obj;
		}
	}
}
