/*
 * Adds a table frame's AutoLayout setting and its Table to the frame XML and restores them. Format
 * always writes both elements. Parse still accepts a document missing either one and then keeps
 * the frame's value from the base parse.
 */
using System.Xml;

using Drareno.Util;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Collections;

using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	public class TableFrameFormatter : FrameFormatter
	{
		public TableFrameFormatter()
		{
			this.SetType(typeof(TableFrame));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			TableFrame tableFrame = (TableFrame)obj;

			XmlFormatter.Append(doc, yNode, "AutoLayout", tableFrame.AutoLayout);
			XmlFormatter.Append(doc, yNode, "Table", tableFrame.Table);
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			TableFrame obj = (TableFrame)base.Parse(elt);

			XmlElement xNode = elt["AutoLayout"];
			if (xNode != null)
				obj.AutoLayout = (TableAutoLayout)XmlFormatter.Extract(xNode, typeof(TableAutoLayout));

			XmlElement yNode = elt["Table"];
			if (yNode != null)
				obj.SetTable((Table)XmlFormatter.Extract(yNode, typeof(Table)));

			return obj;
		}
	}
}
