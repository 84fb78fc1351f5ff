/*
 * Appends the Button's DialogResult under the root that the base formatter chain has already
 * filled. On parsing it sets only that value on the control built by base.Parse.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
	public class ButtonFormatter : ButtonBaseFormatter {

		public ButtonFormatter() {
			SetType(typeof(Button));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			Button b = (Button)obj;
			XmlFormatter.Append(doc, root, "DialogResult", b.DialogResult);
		}

		public override object Parse(XmlElement elt) {
			Button b = (Button)base.Parse(elt);
			foreach (XmlElement sub in elt.ChildNodes) {
				// Every other child name was already applied by the base formatters.
				if (sub.Name == "DialogResult") {
					b.DialogResult = (DialogResult)XmlFormatter.Extract(sub, typeof(DialogResult));
				}
			}
			return b;
		}

	}

}
