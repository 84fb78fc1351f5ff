/*
 * Gives Color[] its own "ColorArray" element with no type attributes, formats each color as a
 * child in order, and parses the children back into a new array of the same length.
 */
using System.Xml;
using System.Drawing;

namespace Drareno.Xml.Formatter.Collections {
	public class ColorArrayFormatter : ArrayFormatter {

		public ColorArrayFormatter() {
			SetType(typeof(Color[]));
		}

		public override string FormatName {
			get { return "ColorArray"; }
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			XmlElement root = doc.CreateElement(FormatName);
			node.AppendChild(root);
			Color[] l = (Color[]) obj;
			for (int i = 0; i < l.Length; i++) {
				XmlFormatter.Format(doc, root, l[i]);
			}
		}

		public override object Parse(XmlElement elt) {
			int l = elt.ChildNodes.Count;
			Color[] ar = new Color[l];
			for (int i = 0; i < l; i++) {
				XmlElement node = (XmlElement)elt.ChildNodes[i];
				// Unboxing throws if a child parses to null or to a non-Color value.
				ar[i] = (Color)XmlFormatter.Parse(node);
			}
			return ar;
		}

	}

}
