/*
 * Writes a SolidBrush as an element holding only its Color, and creates a new SolidBrush from that
 * color.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class SolidBrushFormatter : XmlFormatterAbstr
{
	public SolidBrushFormatter () { 
		SetType (typeof(SolidBrush));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj) 
	{
		XmlElement brush = doc.CreateElement (FormatName);
		node.AppendChild (brush);
		
		SolidBrush b = (SolidBrush) obj;
		XmlFormatter.Append (doc, brush, "Color", b.Color);
	}


	public override object Parse (XmlElement elt)
	{
		XmlElement colorNode = elt["Color"];
		// An element with no Color child yields null instead of a brush.
		if (colorNode == null) 
			return null;
		Color color = (Color)XmlFormatter.Extract(colorNode, typeof(Color));
		return new SolidBrush (color);
	}
}
}
