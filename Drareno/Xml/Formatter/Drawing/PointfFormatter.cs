/*
 * Stores a PointF as an element with X and Y attributes written by XmlUtil.FromFloat, and rebuilds
 * it with XmlUtil.ToFloat.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class PointfFormatter : XmlFormatterAbstr
{
	public PointfFormatter () {
		SetType (typeof(PointF));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		PointF p = (PointF) obj;
		XmlElement pointNode = doc.CreateElement (FormatName);
		pointNode.SetAttribute ("X", XmlUtil.FromFloat (p.X));
		pointNode.SetAttribute ("Y", XmlUtil.FromFloat (p.Y));
		node.AppendChild (pointNode);
	}


	public override object Parse (XmlElement elt)
	{
		// For a missing attribute, GetAttribute yields an empty string, and that string is what
		// ToFloat receives.
		return new PointF {
			X = XmlUtil.ToFloat (elt.GetAttribute ("X")),
			Y = XmlUtil.ToFloat (elt.GetAttribute ("Y"))
		};
	}
}
}
