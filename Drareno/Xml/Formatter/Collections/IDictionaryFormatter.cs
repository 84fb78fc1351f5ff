/*
 * Serialises an IDictionary under the typed root element that the base creates. Each entry becomes
 * an Element with Key and Value children, each wrapping one formatted object. Parsing constructs
 * the dictionary from the root's type attributes and adds the entries again.
 */
using System.Xml;
using System.Collections;

namespace Drareno.Xml.Formatter.Collections {
	public class IDictionaryFormatter : XmlFormatterAbstr {

		public IDictionaryFormatter() {
			SetType(typeof(IDictionary));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			// base.Format has just appended the root, so it is the last child.
			XmlElement root = (XmlElement)node.LastChild;
			IDictionary dict = (IDictionary)obj;
			IDictionaryEnumerator en = dict.GetEnumerator();
			while (en.MoveNext()) {
				XmlElement elt = doc.CreateElement("Element");
				root.AppendChild(elt);
				XmlElement key = doc.CreateElement("Key");
				elt.AppendChild(key);
				XmlFormatter.Format(doc, key, en.Key);
				XmlElement val = doc.CreateElement("Value");
				elt.AppendChild(val);
				XmlFormatter.Format(doc, val, en.Value);
			}
		}

		public override object Parse(XmlElement elt) {
			IDictionary dict = (IDictionary)base.Parse(elt);
			// A fixed-size or read-only dictionary is returned as freshly constructed, with every
			// entry skipped.
			if (!(dict.IsFixedSize || dict.IsReadOnly)) {
				foreach (XmlElement node in elt.ChildNodes) {
					object key = null;
					object val = null;
					foreach (XmlElement sub in node.ChildNodes) {
						switch (sub.Name) {
							case ("Key"):
								key = XmlFormatter.Parse((XmlElement)sub.FirstChild);
								break;
							case ("Value"):
								val = XmlFormatter.Parse((XmlElement)sub.FirstChild);
								break;
						}
					}
					// An entry without a Key child, or whose key parses to null, is dropped. A
					// missing Value gives null, and duplicate keys go to the dictionary's own Add.
					if (key != null) {
						dict.Add(key, val);
					}
				}
			}
			return dict;
		}

	}

}
