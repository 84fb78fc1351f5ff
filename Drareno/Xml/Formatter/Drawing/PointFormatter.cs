/*
 * Stores a Point as an element with integer X and Y attributes and builds a Point from them.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class PointFormatter : XmlFormatterAbstr
{
	public PointFormatter () {
		SetType (typeof(Point));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		Point p = (Point) obj;
		XmlElement pointNode = doc.CreateElement (FormatName);
		pointNode.SetAttribute ("X", XmlUtil.FromInt (p.X));
		pointNode.SetAttribute ("Y", XmlUtil.FromInt (p.Y));
		node.AppendChild (pointNode);
	}


	public override object Parse (XmlElement elt)
	{
		// For a missing attribute, GetAttribute returns an empty string, and that string is what
		// XmlUtil.ToInt receives.
		return new Point {
			X = XmlUtil.ToInt (elt.GetAttribute ("X")),
			Y = XmlUtil.ToInt (elt.GetAttribute ("Y"))
		};
	}
}
}
