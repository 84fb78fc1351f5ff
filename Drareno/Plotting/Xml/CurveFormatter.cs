/*
 * Extends the base curve XML with PlotCurve fields. Curve style and peak length are always
 * written; peak and deviation attribute ids are written only when nonzero, and points only when
 * there are any. All of these go on the element that base.Format produced. Parse reads the base
 * fields first, then picks up these children by name from the same element.
 */
using System.Xml;
using Drareno.Collections;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;

namespace Drareno.Plotting.Xml
{
	public class CurveFormatter : BaseCurveFormatter
	{
		public CurveFormatter()
		{
			SetType(typeof(PlotCurve));
		}

		/// <summary>forma</summary>
		/// <summary>document context</summary>
		/// <summary>node to attach to</summary>
		/// <summary>object to serialize</summary>
		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			// Relies on base.Format having appended the curve's element as node's last child.
			XmlElement n = (XmlElement)node.LastChild;
			PlotCurve pc = (PlotCurve)obj;
			XmlFormatter.Append(doc, n, "CurveStyle", pc.CurveStyle);
			XmlFormatter.Append(doc, n, "PeakLen", pc.PeakLen);
			if (pc.PeakAttrib != 0)
			{
				XmlFormatter.Append(doc, n, "PeakAttrib", pc.PeakAttrib);
			}
			if (pc.DevAttrib != 0)
			{
				XmlFormatter.Append(doc, n, "DevAttrib", pc.DevAttrib);
			}
			if (pc.Points.Count > 0)
			{
				XmlFormatter.Append(doc, n, "Points", pc.Points);
			}
		}

		/// <summary>re-build objet from xml representation</summary>
		/// <summary>xml element to parse from</summary>
		public override object Parse(XmlElement elt)
		{
			PlotCurve pc = (PlotCurve)base.Parse(elt);
			foreach (XmlElement n in elt.ChildNodes)
			{
				switch (string.IsInterned(n.Name))
				{
					case "CurveStyle": pc.CurveStyle = (CurveStyle)XmlFormatter.Extract(n, typeof(CurveStyle)); break;
					case "PeakLen": pc.PeakLen = (float)XmlFormatter.Extract(n, typeof(float)); break;
					case "PeakAttrib": pc.PeakAttrib = (int)XmlFormatter.Extract(n, typeof(int)); break;
					case "DevAttrib": pc.DevAttrib = (int)XmlFormatter.Extract(n, typeof(int)); break;
					// Points are copied into the curve's existing collection through Set instead
					// of replacing it.
					case "Points": pc.Points.Set((PlotPointCollection)XmlFormatter.Extract(n, typeof(PlotPointCollection))); break;
				}
			}

			return pc;
		}
	}
}
