/*
 * Stores a SizeF as an element with Width and Height written by XmlUtil.FromFloat, and rebuilds it
 * with XmlUtil.ToFloat.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class SizefFormatter : XmlFormatterAbstr
{
	public SizefFormatter () {
		SetType (typeof(SizeF));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		SizeF s = (SizeF) obj;
		XmlElement sizeNode = doc.CreateElement (FormatName);
		sizeNode.SetAttribute ("Width", XmlUtil.FromFloat (s.Width));
		sizeNode.SetAttribute ("Height", XmlUtil.FromFloat (s.Height));
		node.AppendChild (sizeNode);
	}


	public override object Parse (XmlElement elt)
	{
		// Width and Height are set independently, and SizeF accepts negative values, so they are
		// kept as read.
		return new SizeF {
			Width = XmlUtil.ToFloat (elt.GetAttribute ("Width")),
			Height = XmlUtil.ToFloat (elt.GetAttribute ("Height"))
		};
	}
}
}
