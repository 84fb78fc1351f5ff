/*
 * Writes a RectF as one element with X, Y, Width, Height and the angle Phi as float attributes
 * through XmlUtil, and reads the same five back.
 */
using System.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml;

namespace Drareno.Drawing.Xml
{
public class RectfFormatter : XmlFormatterAbstr
{
	public RectfFormatter()
	{
		SetType(typeof(RectF));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		RectF r = (RectF) obj;
		XmlElement elt = doc.CreateElement(FormatName);
		elt.SetAttribute("X", XmlUtil.FromFloat(r.X));
		elt.SetAttribute("Y", XmlUtil.FromFloat(r.Y));
		elt.SetAttribute("Width", XmlUtil.FromFloat(r.Width));
		elt.SetAttribute("Height", XmlUtil.FromFloat(r.Height));
		elt.SetAttribute("Phi", XmlUtil.FromFloat(r.Phi));
		node.AppendChild(elt);
	} 

	public override object Parse(System.Xml.XmlElement elt)
	{
		// All five attributes are read without a presence check; an absent one reaches
		// XmlUtil.ToFloat as an empty string.
		RectF r = new RectF
		{
			X = XmlUtil.ToFloat(elt.GetAttribute("X")),
			Y = XmlUtil.ToFloat(elt.GetAttribute("Y")),
			Width = XmlUtil.ToFloat(elt.GetAttribute("Width")),
			Height = XmlUtil.ToFloat(elt.GetAttribute("Height")),
			Phi = XmlUtil.ToFloat(elt.GetAttribute("Phi"))
		};
		return r;
	}
}
}
