/*
 * Adds FlatStyle and TextAlign after the Control properties, under the same root. Parsing lets
 * base.Parse build the control, then scans all children again, acting only on these two names.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls {
	public class ButtonBaseFormatter : ControlFormatter {

		public ButtonBaseFormatter() {
			SetType(typeof(ButtonBase));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			ButtonBase b = (ButtonBase)obj;
			XmlFormatter.Append(doc, root, "FlatStyle", b.FlatStyle);
			XmlFormatter.Append(doc, root, "TextAlign", b.TextAlign);
		}

		public override object Parse(XmlElement elt) {
			ButtonBase b = (ButtonBase)base.Parse(elt);
			foreach (XmlElement sub in elt.ChildNodes) {
				switch (sub.Name) {
					case ("FlatStyle"):
						// Other names fall through the switch untouched, since base.Parse already
						// applied them.
						b.FlatStyle = (FlatStyle)XmlFormatter.Extract(sub, typeof(FlatStyle));
						break;
					case ("TextAlign"):
						// Here TextAlign is a ContentAlignment.
						b.TextAlign = (System.Drawing.ContentAlignment)XmlFormatter.Extract(sub, typeof(System.Drawing.ContentAlignment));
						break;
				}
			}
			return b;
		}

	}

}
