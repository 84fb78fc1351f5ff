/*
 * Stores the RadioButton's check settings after the button-base properties. It restores them onto
 * the control from base.Parse, ignoring names handled at other levels.
 */
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace Drareno.Xml.Formatter.Controls
{
	public class RadioButtonFormatter : ButtonBaseFormatter {

		public RadioButtonFormatter() {
			SetType(typeof(RadioButton));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			RadioButton b = (RadioButton)obj;
			XmlFormatter.Append(doc, root, "AutoCheck", b.AutoCheck);
			XmlFormatter.Append(doc, root, "Appearance", b.Appearance);
			XmlFormatter.Append(doc, root, "CheckAlign", b.CheckAlign);
			XmlFormatter.Append(doc, root, "Checked", b.Checked);
		}

		public override object Parse(XmlElement elt) {
			RadioButton b = (RadioButton)base.Parse(elt);
			foreach (XmlElement sub in elt.ChildNodes) {
				switch (sub.Name) {
					case ("AutoCheck"):
						b.AutoCheck = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
					// Values follow the XML's order; for Format's own output, Appearance and
					// CheckAlign are set before Checked.
					case ("Appearance"):
						b.Appearance = (Appearance)XmlFormatter.Extract(sub, typeof(Appearance));
						break;
					case ("CheckAlign"):
						b.CheckAlign = (ContentAlignment)XmlFormatter.Extract(sub, typeof(ContentAlignment));
						break;
					// Checked is assigned before the button has a parent, because
					// ControlFormatter.Parse adds a child to its container only after parsing it.
					case ("Checked"):
						b.Checked = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
				}
			}
			return b;
		}

	}

}
