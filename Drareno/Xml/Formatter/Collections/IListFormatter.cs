/*
 * Serialises an IList as its typed root element with each item formatted directly beneath it.
 * Parsing constructs the list type and adds each child's parsed value in document order.
 */
using System.Xml;
using System.Collections;

namespace Drareno.Xml.Formatter.Collections {
	public class IListFormatter : XmlFormatterAbstr {

		public IListFormatter() {
			SetType(typeof(IList));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			IList list = (IList)obj;
			foreach (object o in list) {
				XmlFormatter.Format(doc, root, o);
			}
		}

		public override object Parse(XmlElement elt) {
			IList list = (IList)base.Parse(elt);
			// Fixed-size lists, arrays among them, receive no items here.
			if (!(list.IsFixedSize || list.IsReadOnly)) {
				foreach (XmlElement node in elt.ChildNodes) {
					list.Add(XmlFormatter.Parse(node));
				}
			}
			return list;
		}

	}

}
