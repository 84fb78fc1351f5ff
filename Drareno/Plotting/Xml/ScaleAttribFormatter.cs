using System.Xml;
using Drareno.Collections;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;

namespace Drareno.Plotting.Xml
{
	/// <summary>
	/// Implements an interpreter to build or modify drawing frames from xml data
	/// </summary>
	public class ScaleAttribFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr
	{
		/// <summary>empty construction</summary>
		public ScaleAttribFormatter()
		{
			this.SetType(typeof(ScaleAttrib));
		}

		/// <summary>encode object to xml representation</summary>
		/// <summary>node or root to start parsing</summary>
		/// <summary>object to serialize</summary>
		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			ScaleAttrib sa = (ScaleAttrib)obj;
			XmlElement n = doc.CreateElement(FormatName);
			node.AppendChild(n);
			n.SetAttribute("Position", XmlUtil.FromFloat(sa.Position));
			// bool.ToString gives "True" or "False", which bool.Parse in Parse reads back.
			n.SetAttribute("Unify", sa.Unify.ToString());
		}

		/// <summary>decode object from xml representation</summary>
		/// <summary>node or root to start parsing</summary>
		public override object Parse(XmlElement elt)
		{
			ScaleAttrib sa = new ScaleAttrib();
			string p = elt.GetAttribute("Position");
			string u = elt.GetAttribute("Unify");
			// Missing attributes keep the defaults of a new ScaleAttrib.
			if (p.Length > 0) sa.Position = XmlUtil.ToFloat(p);
			// bool.Parse throws on any text other than true or false, ignoring case.
			if (u.Length > 0) sa.Unify = bool.Parse(u);
			return sa;
		}
	}
}
