/*
 * Serializes a plot point as one XML element with X and Y attributes plus optional Phi, Dev, Cls,
 * CrvAt and DevAt attributes. FormatPt and the two-argument Parse are shared by the 2D and 3D
 * formatters. Format writes the coordinates and then calls FormatPt. Parse fills a supplied point,
 * a new Pt2d by default or a Pt3d whose Z has already been read.
 */
using System;
using System.Xml;
using Drareno.Drawing;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using MM = Drareno.Util.Math;

namespace Drareno.Drawing.Xml
{
	public class PlotPointFormatter : XmlFormatterAbstr
	{
		public PlotPointFormatter() {
			SetType(typeof(PlotPoint));
		}

		/// <summary>
		/// Writes Phi and Dev only when MM.AbsGreaterEps treats them as non-zero, and the integer
		/// tags only when non-zero, so Parse leaves the omitted ones at the point's defaults.
		/// </summary>
		protected void FormatPt(PlotPoint p, XmlElement elt) {
			if (MM.AbsGreaterEps(p.Phi)) {
				elt.SetAttribute("Phi", XmlUtil.FromFloat(p.Phi));
			}
			if (MM.AbsGreaterEps(p.Deviation)) {
				elt.SetAttribute("Dev", XmlUtil.FromFloat(p.Deviation));
			}
			if (p.Class != 0) {
				elt.SetAttribute("Cls", XmlUtil.FromInt(p.Class));
			}
			if (p.CurveAttrib != 0) {
				elt.SetAttribute("CrvAt", XmlUtil.FromInt(p.CurveAttrib));
			}
			if (p.DevAttrib != 0) {
				elt.SetAttribute("DevAt", XmlUtil.FromInt(p.DevAttrib));
			}
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			PlotPoint p = (PlotPoint)obj;
			XmlElement eltPt = doc.CreateElement(FormatName);
			node.AppendChild(eltPt);
			eltPt.SetAttribute("X", XmlUtil.FromFloat(p.X));
			eltPt.SetAttribute("Y", XmlUtil.FromFloat(p.Y));
			FormatPt(p, eltPt);
		}

		public override object Parse(XmlElement elt) {
			return Parse(elt, new Pt2d());
		}

		/// <summary>
		/// Applies optional attributes only when present and non-empty; Phi goes through its
		/// setter, which normalizes it and rebuilds the cached cosine and sine.
		/// </summary>
		protected object Parse(XmlElement elt, PlotPoint p) {
			p.X = XmlUtil.ToFloat(elt.GetAttribute("X"));
			p.Y = XmlUtil.ToFloat(elt.GetAttribute("Y"));
			string attr = elt.GetAttribute("Phi");
			if (attr != null && attr.Length > 0) {
				p.Phi = XmlUtil.ToFloat(attr);
			}

			attr = elt.GetAttribute("Dev");
			if (attr != null && attr.Length > 0) {
				p.Deviation = XmlUtil.ToFloat(attr);
			}

			attr = elt.GetAttribute("Cls");
			if (attr != null && attr.Length > 0) {
				p.Class = XmlUtil.ToInt(attr);
			}

			attr = elt.GetAttribute("CrvAt");
			if (attr != null && attr.Length > 0) {
				p.CurveAttrib = XmlUtil.ToInt(elt.GetAttribute("CrvAt"));
			}

			attr = elt.GetAttribute("DevAt");
			if (attr != null && attr.Length > 0) {
				p.DevAttrib = XmlUtil.ToInt(elt.GetAttribute("DevAt"));
			}

			return p;
		}

	}

	public class Pt2dFormatter : PlotPointFormatter
	{
		public Pt2dFormatter() {
			SetType(typeof(Pt2d));
		}
	}

	public class Pt3dFormatter : PlotPointFormatter
	{
		public Pt3dFormatter() {
			SetType(typeof(Pt3d));
		}
		
		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			Pt3d p3 = (Pt3d)obj;
			XmlElement eltPt = doc.CreateElement(FormatName);
			node.AppendChild(eltPt);
			eltPt.SetAttribute("X", XmlUtil.FromFloat(p3.X));
			eltPt.SetAttribute("Y", XmlUtil.FromFloat(p3.Y));
			eltPt.SetAttribute("Z", XmlUtil.FromFloat(p3.Z));
			FormatPt(p3, eltPt);
		}

		/// <summary>
		/// Z is set before the shared Parse, which fills only the PlotPoint fields.
		/// </summary>
		public override object Parse(XmlElement elt) {
			Pt3d p3 = new Pt3d();
			p3.Z = XmlUtil.ToFloat(elt.GetAttribute("Z"));
			return Parse(elt, p3);
		}

	}
}
