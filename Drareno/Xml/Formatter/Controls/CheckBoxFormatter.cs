/*
 * Stores the CheckBox's check behaviour, look and state after the button-base properties. It
 * restores them onto the control that base.Parse returns, scanning the same children and ignoring
 * names that belong to other levels.
 */
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace Drareno.Xml.Formatter.Controls
{
	public class CheckBoxFormatter : ButtonBaseFormatter {

		public CheckBoxFormatter() {
			SetType(typeof(CheckBox));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			CheckBox c = (CheckBox)obj;
			XmlFormatter.Append(doc, root, "AutoCheck", c.AutoCheck);
			XmlFormatter.Append(doc, root, "Appearance", c.Appearance);
			XmlFormatter.Append(doc, root, "CheckAlign", c.CheckAlign);
			XmlFormatter.Append(doc, root, "CheckState", c.CheckState);
			XmlFormatter.Append(doc, root, "ThreeState", c.ThreeState);
		}

		/// <summary>
		/// Values are assigned in the order the children appear. For Format's own output that is
		/// the Append order above, so CheckState is set before ThreeState and Appearance before
		/// CheckAlign.
		/// </summary>
		public override object Parse(XmlElement elt) {
			CheckBox c = (CheckBox)base.Parse(elt);
			foreach (XmlElement sub in elt.ChildNodes) {
				switch (sub.Name) {
					case ("AutoCheck"):
						c.AutoCheck = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
					case ("Appearance"):
						c.Appearance = (Appearance)XmlFormatter.Extract(sub, typeof(Appearance));
						break;
					case ("CheckAlign"):
						c.CheckAlign = (ContentAlignment)XmlFormatter.Extract(sub, typeof(ContentAlignment));
						break;
					case ("CheckState"):
						c.CheckState = (CheckState)XmlFormatter.Extract(sub, typeof(CheckState));
						break;
					case ("ThreeState"):
						c.ThreeState = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
				}
			}
			return c;
		}

	}

}
