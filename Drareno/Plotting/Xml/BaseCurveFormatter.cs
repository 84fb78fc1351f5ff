/*
 * Writes and reads the common BaseCurve settings as XML. Format lets the base formatter create the
 * curve's element, picks it up as the node's last child and adds the alias key attribute and child
 * elements to it. Parse lets the base build the object, then fills it from child elements matched
 * by name. The PlotCurve and PlotShiftedCurve formatters follow the same pattern on the same
 * element.
 */
using System.Collections;
using System.Xml;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Plotting.Xml
{
	public class BaseCurveFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr
	{
		public BaseCurveFormatter()
		{
			SetType(typeof(BaseCurve));
		}

		/// <summary>forma</summary>
		/// <summary>document context</summary>
		/// <summary>node to attach to</summary>
		/// <summary>object to serialize</summary>
		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
			// This only works because base.Format has just appended the element for obj as the
			// last child of node.
			XmlElement n = (XmlElement)node.LastChild;
			BaseCurve bc = (BaseCurve)obj;
			if (bc.AliasKey != null && bc.AliasKey.Length > 0) n.SetAttribute("AliasKey", bc.AliasKey);
			XmlFormatter.Append(doc, n, "UseForScale", bc.UseForScale);
			// Default values are left out: zero offsets, marker id 0, deviation factor 1, curve
			// attribute 0 and no legends. On Parse the matching properties then keep whatever
			// base.Parse gave them.
			if (bc.XOffset != 0 || bc.YOffset != 0)
			{
				XmlElement u = doc.CreateElement("Offsets");
				n.AppendChild(u);
				if (bc.XOffset != 0) u.SetAttribute("X", XmlUtil.FromFloat(bc.XOffset));
				if (bc.YOffset != 0) u.SetAttribute("Y", XmlUtil.FromFloat(bc.YOffset));
			}
			if (bc.MarkerId != 0)
			{
				XmlFormatter.Append(doc, n, "Marker", bc.MarkerProxy);
			}
			if (bc.DeviationFactor != 1)
			{
				XmlFormatter.Append(doc, n, "DevFactor", bc.DeviationFactor);
			}
			if (bc.CurveAttrib != 0)
			{
				XmlFormatter.Append(doc, n, "CurveAttrib", bc.CurveAttrib);
			}
			if (bc.Legends.Count > 0)
			{
				XmlFormatter.Append(doc, n, "Legends", bc.Legends);
			}
		}

		/// <summary>re-build objet from xml representation</summary>
		/// <summary>xml element to parse from</summary>
		public override object Parse(XmlElement elt)
		{
			BaseCurve bc = (BaseCurve)base.Parse(elt);
			string s = elt.GetAttribute("AliasKey");
			if (s != null && s.Length > 0) bc.AliasKey = s;
			foreach (XmlElement n in elt.ChildNodes)
			{
				// string.IsInterned returns null for names never interned; null matches no case,
				// so unknown names, and names handled by derived formatters, are skipped here.
				switch (string.IsInterned(n.Name))
				{
					case "Marker": bc.MarkerProxy = (MarkerProxy)XmlFormatter.Extract(n, typeof(MarkerProxy)); break;
					case "CurveAttrib": bc.CurveAttrib = (int)XmlFormatter.Extract(n, typeof(int)); break;
					case "DevFactor": bc.DeviationFactor = (float)XmlFormatter.Extract(n, typeof(float)); break;
					case "UseForScale": bc.UseForScale = (UseForScaleMode)XmlFormatter.Extract(n, typeof(UseForScaleMode)); break;
					case "Offsets":
						{
							string x = n.GetAttribute("X");
							if (x.Length > 0) bc.XOffset = XmlUtil.ToFloat(x);
							string y = n.GetAttribute("Y");
							if (y.Length > 0) bc.YOffset = XmlUtil.ToFloat(y);
							break;
						}
					case "Legends":
						{
							// Parsed legends are added to the curve's existing collection rather
							// than replacing it.
							IList al = (IList)XmlFormatter.Extract(n, typeof(LegendCollection));
							foreach (Legend l in al)
							{
								bc.Legends.Add(l);
							}
							break;
						}
				}
			}

			return bc;
		}
	}
}
