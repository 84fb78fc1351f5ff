/*
 * XML formatters for ColorRange and ColorTable. Format appends one element named FormatName under
 * the given node and writes each property as a named child through XmlFormatter.Append. Parse
 * starts from a newly constructed object and overwrites only the properties whose child element is
 * present, so a missing child keeps the constructor's default.
 */
using Drareno.Xml.Formatter;
using System.Collections;
using System.Drawing;
using System.Xml;

namespace Drareno.Drawing.Xml
{
public class ColorRangeFormatter : XmlFormatterAbstr
{
	public ColorRangeFormatter()
	{
		SetType(typeof(ColorRange));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		ColorRange cr = (ColorRange) obj;
		XmlElement elt = doc.CreateElement(FormatName);
		node.AppendChild(elt);
		Drareno.Xml.XmlFormatter.Append(doc, elt, "Base", cr.Base);
		Drareno.Xml.XmlFormatter.Append(doc, elt, "Bright", cr.Bright);
		Drareno.Xml.XmlFormatter.Append(doc, elt, "Dark", cr.Dark);
	}

	public override object Parse(System.Xml.XmlElement elt)
	{
		// The defaults are DarkGoldenrod, White and Black. Each property setter recomputes the
		// cached deltas, so the order of the three assignments does not matter.
		ColorRange cr = new ColorRange();
		// The element indexer returns the first child with that name, or null when there is none.
		XmlElement b = elt["Base"];
		if (b != null)
			cr.Base = (Color) Drareno.Xml.XmlFormatter.Extract(b, typeof(Color));
		XmlElement br = elt["Bright"];
		if (br != null)
			cr.Bright = (Color) Drareno.Xml.XmlFormatter.Extract(br, typeof(Color));
		XmlElement d = elt["Dark"];
		if (d != null)
			cr.Dark = (Color) Drareno.Xml.XmlFormatter.Extract(d, typeof(Color));
		return cr;
	}
}

public class ColorTableFormatter : XmlFormatterAbstr
{
	public ColorTableFormatter()
	{
		SetType(typeof(ColorTable));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		ColorTable ct = (ColorTable) obj;
		XmlElement elt = doc.CreateElement(FormatName);
		node.AppendChild(elt);
		Drareno.Xml.XmlFormatter.Append(doc, elt, "MinColor", ct.MinColor);
		Drareno.Xml.XmlFormatter.Append(doc, elt, "MaxColor", ct.MaxColor);
		Drareno.Xml.XmlFormatter.Append(doc, elt, "Mode", ct.Mode);
		Drareno.Xml.XmlFormatter.Append(doc, elt, "Elements", ct.Elements);
	}

	public override object Parse(System.Xml.XmlElement elt)
	{
		ColorTable ct = new ColorTable();
		XmlElement minColor = elt["MinColor"];
		if (minColor != null)
			ct.MinColor = (Color) Drareno.Xml.XmlFormatter.Extract(minColor, typeof(Color));
		XmlElement maxColor = elt["MaxColor"];
		if (maxColor != null)
			ct.MaxColor = (Color) Drareno.Xml.XmlFormatter.Extract(maxColor, typeof(Color));
		XmlElement mode = elt["Mode"];
		if (mode != null)
			ct.Mode = (ColorTable.MapMode) Drareno.Xml.XmlFormatter.Extract(mode, typeof(ColorTable.MapMode));
		// Elements is written and read as a generic IDictionary through XmlFormatter.
		XmlElement elements = elt["Elements"];
		if (elements != null)
			ct.Elements = (IDictionary) Drareno.Xml.XmlFormatter.Extract(elements, typeof(IDictionary));
		return ct;
	}
}
}
