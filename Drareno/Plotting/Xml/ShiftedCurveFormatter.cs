/*
 * Adds a PlotShiftedCurve's shift and its referenced curve name, a string, to the base curve XML.
 * Both are always written. Parse restores them, after the base fields, from child elements with
 * the same names.
 */
using System.Xml;
using Drareno.Collections;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;

namespace Drareno.Plotting.Xml
{
	public class ShiftedCurveFormatter : BaseCurveFormatter
	{
		public ShiftedCurveFormatter()
		{
			SetType(typeof(PlotShiftedCurve));
		}

		/// <summary>forma</summary>
		/// <summary>document context</summary>
		/// <summary>node to attach to</summary>
		/// <summary>object to serialize</summary>
		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			// Same element that base.Format just appended.
			XmlElement n = (XmlElement)node.LastChild;
			PlotShiftedCurve pc = (PlotShiftedCurve)obj;
			XmlFormatter.Append(doc, n, "Shift", pc.Shift);
			XmlFormatter.Append(doc, n, "Curve", pc.CurveRef);
		}

		/// <summary>re-build objet from xml representation</summary>
		/// <summary>xml element to parse from</summary>
		public override object Parse(XmlElement elt)
		{
			PlotShiftedCurve pc = (PlotShiftedCurve)base.Parse(elt);
			foreach (XmlElement n in elt.ChildNodes)
			{
				switch (string.IsInterned(n.Name))
				{
					case "Shift": pc.Shift = (float)XmlFormatter.Extract(n, typeof(float)); break;
					// Base curve child names also pass through this switch and are ignored, since
					// base.Parse already handled them.
					case "Curve": pc.CurveRef = (string)XmlFormatter.Extract(n, typeof(string)); break;
				}
			}

			return pc;
		}
	}
}
