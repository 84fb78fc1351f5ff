/*
 * Adds a linear plot frame's x-axis paper scale and value scale to the 2D plot frame XML and
 * restores them. Each scale is written only when it is present and not empty, so Parse assigns
 * only the scales it finds and leaves the others as the base parse set them.
 */
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

using Drareno.Plotting;

namespace Drareno.Pages.Xml
{
	public class LinearPlotFrameFormatter : PlotFrame2DFormatter
	{
		public LinearPlotFrameFormatter()
		{
			this.SetType(typeof(LinearPlotFrame));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			LinearPlotFrame plotFrame = (LinearPlotFrame)obj;

			// write paper scale attrib
			PaperScaleAttrib xpScale = plotFrame.XPScale;
			if (xpScale != null && !xpScale.IsEmpty)
				XmlFormatter.Append(doc, yNode, "XPScale", xpScale);

			// write scale attribute
			ScaleAttrib xScale = plotFrame.XScale;
			if (xScale != null && !xScale.IsEmpty)
				XmlFormatter.Append(doc, yNode, "XScale", xScale);
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			LinearPlotFrame obj = (LinearPlotFrame)base.Parse(elt);

			// Looping over the child elements lets either scale appear in any order or be missing.
			foreach (XmlElement yNode in elt.ChildNodes)
			{
				switch (string.IsInterned(yNode.Name))
				{
					case "XPScale":
						obj.XPScale = (PaperScaleAttrib)XmlFormatter.Extract(yNode, typeof(PaperScaleAttrib));
						break;

					case "XScale":
						obj.XScale = (ScaleAttrib)XmlFormatter.Extract(yNode, typeof(ScaleAttrib));
						break;
				}
			}
			return obj;
		}
	}
}
