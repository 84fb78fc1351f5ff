/*
 * Writes a FontInfo as one element with Name and Style attributes, and reads it back.
 */
using System;
using System.Drawing;
using System.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml
{
public class FontInfoFormatter : XmlFormatterAbstr
{
	public FontInfoFormatter()
	{
		SetType(typeof(FontInfo));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		XmlElement elt = doc.CreateElement(FormatName);
		node.AppendChild(elt);

		FontInfo fontInfo = (FontInfo) obj;
		elt.SetAttribute("Name", fontInfo.Name);
		elt.SetAttribute("Style", fontInfo.Style.ToString());
	} 

	public override object Parse(System.Xml.XmlElement elt)
	{
		string name = elt.GetAttribute("Name");
		// Style must be present: GetAttribute yields an empty string for a missing attribute, and
		// Enum.Parse rejects that with an exception. Combined flags written as "Bold, Italic"
		// parse back correctly.
		FontStyle style = (FontStyle) Enum.Parse(typeof(FontStyle), elt.GetAttribute("Style"));
		return new FontInfo(name, style);
	}
}
}
