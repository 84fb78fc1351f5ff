/*
 * Writes and reads PlotPointCollection XML through the list formatter, then adds the closed flag
 * and alias key to the list element. OldPlotPointCollFormatter does the same under another format
 * name. PlotPointCollWrapperFormatter hands PlotPointsRef to the generic formatter.
 */
using System;
using System.Xml;
using Drareno.Drawing;
using Drareno.Drawing.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Xml.Formatter.Collections;

namespace Drareno.Drawing.Xml
{
	public class PlotPointCollFormatter : IListFormatter
	{
		public PlotPointCollFormatter() {
			SetType(typeof(PlotPointCollection));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			// Relies on base.Format having appended the list element last. Closed is written only
			// when true and AliasKey only when non-empty.
			XmlElement list = (XmlElement) node.LastChild;
			PlotPointCollection ppc = (PlotPointCollection) obj;
			if (ppc.Closed) {
				list.SetAttribute("Closed", ppc.Closed.ToString());
			}
			if (ppc.AliasKey != null && ppc.AliasKey.Length > 0) {
				list.SetAttribute("AliasKey", ppc.AliasKey);
			}
		}

		public override object Parse(XmlElement elt) {
			PlotPointCollection ppc = (PlotPointCollection)base.Parse(elt);
			XmlElement eltClosed = elt["Closed"];
			if (eltClosed != null) {
				ppc.Closed = (bool) XmlFormatter.Extract(eltClosed, typeof(bool));
			}
			// Closed may come from a child element or an attribute; the attribute is read second,
			// so it wins when both are present.
			string closedAttr = elt.GetAttribute("Closed");
			if (closedAttr != null && closedAttr.Length > 0) {
				ppc.Closed = Boolean.Parse(closedAttr);
			}
			string alias = elt.GetAttribute("AliasKey");
			if (alias != null && alias.Length > 0) {
				ppc.AliasKey = alias;
			}
			return ppc;
		}
	}

	
	public class OldPlotPointCollFormatter : PlotPointCollFormatter
	{
		public override string FormatName {
			get { return "Drareno.Plotting.PlotPointCollection" ; }
		}
	}


	public class PlotPointCollWrapperFormatter : XmlGenericFormatterAbstr
	{
		public PlotPointCollWrapperFormatter() {
			SetType(typeof(PlotPointsRef));
		}
	}
}
