/*
 * Extends the 3D plot frame formatter so a cylinder plot frame also stores and restores its Views.
 * Format writes into the data element that the base call leaves as the node's last child.
 */
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

using Drareno.Plotting;
using Drareno.Plotting3D;
using Drareno.Plotting3D.Cyl;
using Drareno.Plotting3D.Xml;

namespace Drareno.Pages.Xml
{
	public class CylPlotFrameFormatter : PlotFrame3DFormatter
	{
		public CylPlotFrameFormatter()
		{
			this.SetType(typeof(CylPlotFrame));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			CylPlotFrame frame = (CylPlotFrame)obj;

			XmlFormatter.Append(doc, yNode, "Views", frame.Views);
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			CylPlotFrame obj = (CylPlotFrame)base.Parse(elt);

			XmlElement yNode = elt["Views"];
			if (yNode != null)
			{
				// Without a Views element, the frame keeps the views it had after the base parse.
				CylPlotViews views = (CylPlotViews)XmlFormatter.Extract(yNode, typeof(CylPlotViews));
				obj.SetViews(views);
			}

			return obj;
		}
	}
}
