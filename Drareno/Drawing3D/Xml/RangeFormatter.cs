/*
 * Stores a Range as Min and Max float attributes and rebuilds it by passing them to the Range
 * constructor in that order.
 */
using System;
using System.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml;

namespace Drareno.Drawing3D.Xml
{
	public class RangeFormatter : XmlFormatterAbstr
	{
		public RangeFormatter() {
			SetType(typeof(Range));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			Range r = (Range)obj;
			XmlElement eltRange = doc.CreateElement(FormatName);
			node.AppendChild(eltRange);
			eltRange.SetAttribute("Min", XmlUtil.FromFloat(r.Min));
			eltRange.SetAttribute("Max", XmlUtil.FromFloat(r.Max));
		}

		public override object Parse(XmlElement elt) {
			float min = XmlUtil.ToFloat(elt.GetAttribute("Min"));
			float max = XmlUtil.ToFloat(elt.GetAttribute("Max"));
			return new Range(min,max);
		}
	}

}
