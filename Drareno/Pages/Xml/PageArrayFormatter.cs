/*
 * Writes an array of pages as a PageArray element holding one formatted child per entry, and
 * rebuilds an array of the same length from those children.
 */
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml.Formatter.Collections;
using Drareno.Drawing;

namespace Drareno.Pages.Xml
{
	public class PageArrayFormatter : ArrayFormatter
	{
		public PageArrayFormatter()
		{
			this.SetType(typeof(IPage[]));
		}

		public override string FormatName { get { return "PageArray"; } } 

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// create node
			XmlElement elt = doc.CreateElement(FormatName);
			node.AppendChild(elt);

			IPage[] pages = (IPage[])obj;
			for (int i=0; i<pages.Length; i++)
				XmlFormatter.Format(doc, elt, pages[i]);
		}

		public override object Parse(XmlElement elt)
		{
			// ChildNodes counts every child node and each one is cast to XmlElement, so the
			// PageArray element must hold nothing but page elements.
			int size = elt.ChildNodes.Count;
			IPage[] obj = new IPage[size];

			for (int i=0; i<size; i++)
			{
				XmlElement yNode = (XmlElement)elt.ChildNodes[i];
				obj[i] = (IPage)XmlFormatter.Parse(yNode);
			}

			return obj;
		}
	}
}
