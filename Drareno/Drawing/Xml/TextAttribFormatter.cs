/*
 * Writes and reads TextAttrib and NumberAttrib on top of the aligned alias element. Each Format
 * first lets its base write the element and then adds to node.LastChild. Each Parse takes the base
 * result, copies it into a new object with Set, and then reads its own attributes and child
 * elements. A NumberAttrib element therefore passes through both child loops, and each loop skips
 * the names it does not know.
 */
using System;
using System.Drawing;
using System.Xml;
using Drareno.Xml;

namespace Drareno.Drawing.Xml
{

public class TextAttribFormatter : AlignedAliasFormatter
{
	public TextAttribFormatter()
	{
		SetType(typeof(TextAttrib));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		base.Format(doc, node, obj);

		XmlElement elt = (XmlElement) node.LastChild;
		TextAttrib text = (TextAttrib) obj;
		// Clip, Wrap and Vertical are always written with Boolean.ToString, which gives "True" or
		// "False", and Boolean.Parse reads these back.
		elt.SetAttribute("Clip", text.Clip.ToString());
		elt.SetAttribute("Wrap", text.Wrap.ToString());
		elt.SetAttribute("Vertical", text.Vertical.ToString());
		if (text.TextStyle != TextStyle.None)
			XmlFormatter.Append(doc, elt, "TextStyle", text.TextStyle);
		if (text.Text != null)
			XmlFormatter.Append(doc, elt, "Text", text.Text);
		// Color is always written; the other children are written only when set.
		XmlFormatter.Append(doc, elt, "Color", text.TextColor);
		if (text.Font != null)
			XmlFormatter.Append(doc, elt, "Font", text.Font);
	}

	public override object Parse(System.Xml.XmlElement elt)
	{
		TextAttrib text = new TextAttrib();
		text.Set((AlignedAttrib)base.Parse(elt));

		string clip = elt.GetAttribute("Clip");
		if (clip.Length > 0)
			text.Clip = Boolean.Parse(clip);
		string wrap = elt.GetAttribute("Wrap");
		if (wrap.Length > 0)
			text.Wrap = Boolean.Parse(wrap);
		string vertical = elt.GetAttribute("Vertical");
		if (vertical.Length > 0)
			text.Vertical = Boolean.Parse(vertical);

		// Every child must be an element, because the foreach casts each node to XmlElement;
		// unknown names are ignored.
		foreach (XmlElement child in elt.ChildNodes)
		{
			switch (String.Intern(child.Name))
			{
			case "Color":
				text.TextColor	 = (Color) XmlFormatter.Extract(child, typeof(Color));
				break;
			case "Font":
				text.Font		 = (Font) XmlFormatter.Extract(child, typeof(Font));
				break;
			case "Text":
				text.Text		 = (string) XmlFormatter.Extract(child, typeof(string));
				break;
			case "TextStyle":
				text.TextStyle	 = (TextStyle) XmlFormatter.Extract(child, typeof(TextStyle));
				break;
			}
		}
		return text;
	}
}

public class NumberAttribFormatter : TextAttribFormatter
{
	public NumberAttribFormatter()
	{
		SetType(typeof(NumberAttrib));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		base.Format(doc, node, obj);
				
		NumberAttrib numberobj = (NumberAttrib) obj;
		XmlElement elt = (XmlElement) node.LastChild;
		// Default values are left out: a zero Value, NumberStyle None, and FractDigits equal to
		// NumberFormat.UnusedFractDigits. On reading, an absent child leaves whatever
		// NumberAttrib's constructor set.
		if (numberobj.Value != 0.0)
			XmlFormatter.Append(doc, elt, "Value", numberobj.Value);
		if (numberobj.NumberStyle != NumberStyle.None)
			XmlFormatter.Append(doc, elt, "NumberStyle", numberobj.NumberStyle);
		if (numberobj.FractDigits != NumberFormat.UnusedFractDigits)
			XmlFormatter.Append(doc, elt, "FractDigits", numberobj.FractDigits);
	}

	public override object Parse(System.Xml.XmlElement elt)
	{
		NumberAttrib num = new NumberAttrib();
		// base.Parse returns a TextAttrib built from the same element, and Set copies it into the
		// NumberAttrib before the number children are read.
		num.Set((TextAttrib)base.Parse(elt));

		foreach (XmlElement child in elt.ChildNodes)
		{
			switch (String.Intern(child.Name))
			{
			case "Value":
				num.Value		 = (double) XmlFormatter.Extract(child, typeof(double));
				break;
			case "NumberStyle":
				num.NumberStyle	 = (NumberStyle) XmlFormatter.Extract(child, typeof(NumberStyle));
				break;
			case "FractDigits":
				num.FractDigits	 = (int) XmlFormatter.Extract(child, typeof(int));
				break;
			}
		}
		return num;
	}
}

}
