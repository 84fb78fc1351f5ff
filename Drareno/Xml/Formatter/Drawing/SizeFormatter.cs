/*
 * Stores a Size as an element with integer Width and Height attributes and rebuilds a Size from
 * them.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class SizeFormatter : XmlFormatterAbstr
{
	public SizeFormatter () {
		SetType (typeof(Size));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		Size s = (Size) obj;
		XmlElement sizeNode = doc.CreateElement (FormatName);
		sizeNode.SetAttribute ("Width", XmlUtil.FromInt (s.Width));
		sizeNode.SetAttribute ("Height", XmlUtil.FromInt (s.Height));
		node.AppendChild (sizeNode);
	}


	public override object Parse (XmlElement elt)
	{
		// Width and Height are set independently, and Size accepts negative values, so they pass
		// through as read.
		return new Size {
			Width = XmlUtil.ToInt (elt.GetAttribute ("Width")),
			Height = XmlUtil.ToInt (elt.GetAttribute ("Height"))
		};
	}
}
}
