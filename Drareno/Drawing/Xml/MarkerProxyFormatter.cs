/*
 * Writes a MarkerProxy as an element that carries its id and its resolved marker. It reads the
 * element back with that marker attached, so no container lookup is needed.
 */
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;

using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml {
	public class MarkerProxyFormatter : XmlFormatterAbstr {
		public MarkerProxyFormatter() : base() {SetType(typeof(MarkerProxy));}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			MarkerProxy c = (MarkerProxy)obj;
			XmlElement elt = doc.CreateElement(FormatName);

			elt.SetAttribute("Id",XmlUtil.FromInt(c.Id));
			node.AppendChild(elt);

			XmlFormatter.Append(doc, elt, "Marker", c.Marker);
		}

		public override object Parse(XmlElement elt) {
			int id = XmlUtil.ToInt(elt.GetAttribute("Id"));
			MarkerProxy ret = new MarkerProxy(id);
			XmlElement e = elt["Marker"];
			// Without a Marker child, the proxy keeps only its id and resolves from the marker
			// container on first use.
			if (e != null) ret.SetMarker((IMarker)(XmlFormatter.Extract(e,typeof(IMarker))));
			
			return ret;
		}
	} // END class MarkerProxyFormatter


} // END namespace
