/*
 * Adds the UpDownBase border, arrow-key, read-only and alignment settings after the container
 * output. It restores them after base.Parse, which has already rebuilt the child controls and the
 * active control.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
	public class UpDownBaseFormatter : ContainerControlFormatter {

		public UpDownBaseFormatter() {
			SetType(typeof(UpDownBase));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			UpDownBase b = (UpDownBase)obj;
			XmlFormatter.Append(doc, root, "BorderStyle", b.BorderStyle);
			XmlFormatter.Append(doc, root, "InterceptArrowKeys", b.InterceptArrowKeys);
			XmlFormatter.Append(doc, root, "ReadOnly", b.ReadOnly);
			XmlFormatter.Append(doc, root, "TextAlign", b.TextAlign);
			XmlFormatter.Append(doc, root, "UpDownAlign", b.UpDownAlign);
		}

		public override object Parse(XmlElement elt) {
			UpDownBase b = (UpDownBase)base.Parse(elt);
			// Names from the Control, scrollable and container levels reach this switch too, and
			// are ignored.
			foreach (XmlElement sub in elt.ChildNodes) {
				switch (sub.Name) {
					case ("BorderStyle"):
						b.BorderStyle = (BorderStyle)XmlFormatter.Extract(sub, typeof(BorderStyle));
						break;
					case ("InterceptArrowKeys"):
						b.InterceptArrowKeys = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
					case ("ReadOnly"):
						b.ReadOnly = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
					case ("TextAlign"):
						// This TextAlign is a HorizontalAlignment. ButtonBaseFormatter uses the
						// same name for a ContentAlignment, but UpDownBase is not a ButtonBase, so
						// the two never meet on one control.
						b.TextAlign = (HorizontalAlignment)XmlFormatter.Extract(sub, typeof(HorizontalAlignment));
						break;
					case ("UpDownAlign"):
						b.UpDownAlign = (LeftRightAlignment)XmlFormatter.Extract(sub, typeof(LeftRightAlignment));
						break;
				}
			}
			return b;
		}

	}

}
