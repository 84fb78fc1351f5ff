/*
 * Stores a Rectangle as an element with integer X, Y, Width and Height attributes and rebuilds it
 * from them.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class RectFormatter : XmlFormatterAbstr
{
	public RectFormatter () {
		SetType (typeof(Rectangle));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		Rectangle r = (Rectangle) obj;
		XmlElement rectNode = doc.CreateElement (FormatName);
		// Right and Bottom are not stored because they follow from the four fields: X 10 with
		// Width 30 gives Right 40 again after parsing.
		rectNode.SetAttribute ("X", XmlUtil.FromInt (r.X));
		rectNode.SetAttribute ("Y", XmlUtil.FromInt (r.Y));
		rectNode.SetAttribute ("Width", XmlUtil.FromInt (r.Width));
		rectNode.SetAttribute ("Height", XmlUtil.FromInt (r.Height));
		node.AppendChild (rectNode);
	}


	public override object Parse (XmlElement elt)
	{
		return new Rectangle {
			X = XmlUtil.ToInt (elt.GetAttribute ("X")),
			Y = XmlUtil.ToInt (elt.GetAttribute ("Y")),
			Width = XmlUtil.ToInt (elt.GetAttribute ("Width")),
			Height = XmlUtil.ToInt (elt.GetAttribute ("Height"))
		};
	}
}
}
