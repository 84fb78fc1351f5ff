using System.Xml;
using Drareno.Collections;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;
using Drareno.Pages;

namespace Drareno.Plotting.Xml
{
	/// <summary>
	/// Implements an interpreter to build or modify drawing frames from xml data
	/// </summary>
	public class PaperScaleAttribFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr
	{
		/// <summary>empty construction</summary>
		public PaperScaleAttribFormatter()
		{
			this.SetType(typeof(PaperScaleAttrib));
		}

		/// <summary>encode object to xml representation</summary>
		/// <summary>node or root to start parsing</summary>
		/// <summary>object to serialize</summary>
		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			PaperScaleAttrib sa = (PaperScaleAttrib)obj;
			XmlElement n = doc.CreateElement(FormatName);
			node.AppendChild(n);
			// All three values are always written through XmlUtil, the same helper that reads them
			// back.
			n.SetAttribute("Position", XmlUtil.FromFloat(sa.Position));
			n.SetAttribute("Scale", XmlUtil.FromFloat(sa.Scale));
			n.SetAttribute("Ref", XmlUtil.FromFloat(sa.Ref));
		}

		/// <summary>decode object from xml representation</summary>
		/// <summary>node or root to start parsing</summary>
		public override object Parse(XmlElement elt)
		{
			PaperScaleAttrib sa = new PaperScaleAttrib();
			string p = elt.GetAttribute("Position");
			string s = elt.GetAttribute("Scale");
			string r = elt.GetAttribute("Ref");
			// Each attribute is optional on read; a missing one keeps the PaperScaleAttrib
			// default.
			if (p.Length > 0) sa.Position = XmlUtil.ToFloat(p);
			if (s.Length > 0) sa.Scale = XmlUtil.ToFloat(s);
			if (r.Length > 0) sa.Ref = XmlUtil.ToFloat(r);
			return sa;
		}
	}
}
