/*
 * Writes a Color as one element, by name for known colors and as four channel values otherwise,
 * and reads either form back.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class ColorFormatter : XmlFormatterAbstr
{
	public ColorFormatter () {
		SetType (typeof(Color));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		Color c = (Color) obj;
		XmlElement colorNode = doc.CreateElement (FormatName);
	
		// A color from FromArgb(128, 255, 0, 0) is not a known color, so it is stored as A, R, G
		// and B attributes.
		if (c.IsKnownColor) {
			colorNode.SetAttribute ("Name", c.Name);
		} else {
			colorNode.SetAttribute ("A", XmlUtil.FromInt (c.A));
			colorNode.SetAttribute ("R", XmlUtil.FromInt (c.R));
			colorNode.SetAttribute ("G", XmlUtil.FromInt (c.G));
			colorNode.SetAttribute ("B", XmlUtil.FromInt (c.B));
		}
		node.AppendChild (colorNode);
	}

	public override object Parse (XmlElement elt)
	{
		// The presence of the Name attribute decides which form is read.
		if (elt.HasAttribute ("Name")) {
			string name = elt.GetAttribute ("Name");
			return Color.FromName (name);
		} else {
			int A = XmlUtil.ToInt (elt.GetAttribute("A"));
			int R = XmlUtil.ToInt (elt.GetAttribute("R"));
			int G = XmlUtil.ToInt (elt.GetAttribute("G"));
			int B = XmlUtil.ToInt (elt.GetAttribute("B"));
			return Color.FromArgb (A, R, G, B);
		}
	}
}
}
