/*
 * Writes a PlotAttrib to XML, leaving out the proxy when the marker id is 0 and the peak flag when
 * it is false. It rebuilds a PlotAttrib from such an element, and a missing proxy leaves the id at
 * 0.
 */
using System.Drawing;
using System.Xml;
using Drareno.Util;
using Drareno.Collections;
using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml {
	/// <summary>Makes PlotAttrib XML serialize-able.</summary>
	public class PlotAttribFormatter : PenBrushFormatter {

		public PlotAttribFormatter() : base() { SetType(typeof(PlotAttrib)); }
		
		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			
			PlotAttrib p = (PlotAttrib)obj;
			XmlElement elt = doc.CreateElement(FormatName);
			node.AppendChild(elt);
			if (p.Id != 0) XmlFormatter.Append(doc,elt,"Proxy",p.Proxy);
			if (p.Peak) XmlFormatter.Append(doc,elt,"Peak",p.Peak);
			FormatPen(doc,elt,"Pen",p.Pen);
		}

		public override object Parse(XmlElement elt) {

			PlotAttrib p = new PlotAttrib();
			XmlElement e = elt["Proxy"];
			if (e==null) e= elt["Marker"];// back compat with old XML files
			if (e != null) p.Proxy = (MarkerProxy)(XmlFormatter.Extract(e, typeof(MarkerProxy)));


			// Peak is true exactly when a Peak element is present, whatever it contains.
			e = elt["Peak"];
			p.Peak = (e != null);
			
			e = elt["Pen"];
			if (e != null) {
				Pen newPen = (Pen)((XmlFormatter.Extract(e,typeof(Pen))));
				// An inline pen is passed through the pen container's Get, and the result is what
				// gets stored.
				p.Pen =  PenContainer.Instance.Get(newPen);
			}
			// This is read after Pen, so when both elements are present the referenced pen wins.
			e = elt["PenRef"];
			if (e != null) p.Pen = ExtractPenRef(e); // the normal way
	
			return p;
		}

	} // END class

	public class PlotAttProxyFormatter : XmlGenericFormatterAbstr {
		public PlotAttProxyFormatter() : base() { SetType(typeof(PlotAttribProxy)); }
	} // END class PlotAttProxyFormatter


} // END namespace
