/*
 * Adds an HPGL page's Commands string to the page base XML and reads it back.
 */
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;
using Drareno.Drawing.Xml;

namespace Drareno.Pages.Xml
{
	public class HpglPageFormatter : PageBaseFormatter
	{
		public HpglPageFormatter()
		{
			this.SetType(typeof(HpglPage));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			HpglPage page = (HpglPage)obj;

			// A null Commands string writes no element, so Parse then leaves Commands as the base
			// parse set it.
			if (page.Commands != null)
				XmlFormatter.Append(doc, yNode, "Commands", page.Commands);
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			HpglPage obj = (HpglPage)base.Parse(elt);

			XmlElement yNode = elt["Commands"];
			if (yNode != null)
				obj.Commands = (string)XmlFormatter.Extract(yNode, typeof(string));

			return obj;
		}
	}
}
