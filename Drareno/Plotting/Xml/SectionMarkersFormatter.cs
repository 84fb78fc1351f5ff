using System.Xml;
using Drareno.Collections;
using Drareno.Xml;
using Drareno.Drawing;
using Drareno.Xml.Formatter;

namespace Drareno.Plotting.Xml
{
	/// <summary>
	/// Implements an interpreter to build or modify drawing frames from xml data
	/// </summary>
	public class SectionMarkersFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr
	{
		/// <summary>empty construction</summary>
		public SectionMarkersFormatter()
		{
			this.SetType(typeof(SectionMarkers));
		}

		/// <summary>encode object to xml representation</summary>
		/// <summary>node or root to start parsing</summary>
		/// <summary>object to serialize</summary>
		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			SectionMarkers a = (SectionMarkers)obj;
			XmlElement n = doc.CreateElement(FormatName);
			node.AppendChild(n);
			// Begin and End are never written as attributes; only their proxies are, and only when
			// non-zero.
			if (a.Begin != 0) XmlFormatter.Append(doc, n, "BeginProxy", a.BeginProxy);
			if (a.End != 0) XmlFormatter.Append(doc, n, "EndProxy", a.EndProxy);
		}

		/// <summary>decode object from xml representation</summary>
		/// <summary>node or root to start parsing</summary>
		public override object Parse(XmlElement elt)
		{
			SectionMarkers result = new SectionMarkers();
			// Begin and End attributes are still read if present, and the proxies read afterwards
			// may set them again.
			string s = elt.GetAttribute("Begin");
			if (s.Length > 0) result.Begin = XmlUtil.ToInt(s);
			s = elt.GetAttribute("End");
			if (s.Length > 0) result.End = XmlUtil.ToInt(s);
			
			XmlElement n = elt["BeginProxy"];
			if (n != null)
			{
				// Missing proxy elements leave the defaults of a new SectionMarkers.
				result.BeginProxy = (MarkerProxy)XmlFormatter.Extract(n,typeof(MarkerProxy));
			}
			n = elt["EndProxy"];
			if (n != null)
			{
				result.EndProxy = (MarkerProxy)XmlFormatter.Extract(n,typeof(MarkerProxy));
			}
			return result;
		}
	}
}
