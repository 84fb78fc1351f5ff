/*
 * Stores a Font's family name, style, size and unit as attributes of one element, and constructs a
 * new Font from them.
 */
using System;
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Drawing
{
public class FontFormatter : XmlFormatterAbstr
{
	public FontFormatter () {
		SetType (typeof(Font));
	}
						
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		Font f = (Font) obj;
		XmlElement fontNode = doc.CreateElement (FormatName);
		
		// If reading Name throws NullReferenceException, an empty name is written instead.
		string fontName = "";
		try {
			fontName = f.Name;
		} catch (NullReferenceException) {}
		
		fontNode.SetAttribute ("Name",  fontName);
		// Regular style is 0 and is left out; Parse treats a missing Style as 0.
		if ((int)f.Style != 0) {
			fontNode.SetAttribute ("Style", f.Style.ToString ());
		}
		fontNode.SetAttribute ("Size", XmlUtil.FromFloat (f.Size));
		fontNode.SetAttribute ("Unit", f.Unit.ToString ());
		node.AppendChild (fontNode);
	}


	public override object Parse (XmlElement elt)
	{
		string name = elt.GetAttribute ("Name");
		float size = XmlUtil.ToFloat (elt.GetAttribute ("Size"));
		string style = elt.GetAttribute ("Style");
		string unit = elt.GetAttribute ("Unit");

		FontStyle fs = (FontStyle)0;
		if (style.Length > 0) {
			// Enum.Parse accepts the comma-joined text that ToString gives for combined flags,
			// such as Bold and Italic together.
			fs = (FontStyle)Enum.Parse (typeof (FontStyle), style);
		}

		// Point is used when the Unit attribute is absent.
		GraphicsUnit gu = GraphicsUnit.Point;
		if (unit.Length > 0) {
			gu = (GraphicsUnit)Enum.Parse (typeof(GraphicsUnit), unit);
		}

		return new Font (name, size, fs, gu);
	}
}
}
