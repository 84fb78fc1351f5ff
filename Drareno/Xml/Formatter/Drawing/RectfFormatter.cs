/*
 * Stores a RectangleF as an element with X, Y, Width and Height written through XmlUtil.FromFloat,
 * and rebuilds it with XmlUtil.ToFloat.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class RectfFormatter : XmlFormatterAbstr
{
	public RectfFormatter () {
		SetType (typeof(RectangleF));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		RectangleF r = (RectangleF) obj;
		XmlElement rectNode = doc.CreateElement (FormatName);
		rectNode.SetAttribute ("X", XmlUtil.FromFloat (r.X));
		rectNode.SetAttribute ("Y", XmlUtil.FromFloat (r.Y));
		rectNode.SetAttribute ("Width", XmlUtil.FromFloat (r.Width));
		rectNode.SetAttribute ("Height", XmlUtil.FromFloat (r.Height));
		node.AppendChild (rectNode);
	}


	public override object Parse (XmlElement elt)
	{
		// Each field is set on its own, so a negative Width stays negative rather than being
		// normalised. Right is recomputed as X plus Width, for example 1.5 plus 2 gives 3.5.
		return new RectangleF {
			X = XmlUtil.ToFloat (elt.GetAttribute ("X")),
			Y = XmlUtil.ToFloat (elt.GetAttribute ("Y")),
			Width = XmlUtil.ToFloat (elt.GetAttribute ("Width")),
			Height = XmlUtil.ToFloat (elt.GetAttribute ("Height"))
		};
	}
}
}
