/*
 * Records a container's ActiveControl. On parsing it selects that control again among the rebuilt
 * children, matching by name.
 */
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls
{
	public class ContainerControlFormatter : ScrollableControlFormatter {

		public ContainerControlFormatter() {
			SetType(typeof(ContainerControl));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			ContainerControl c = (ContainerControl)obj;
			XmlFormatter.Append(doc, root, "ActiveControl", c.ActiveControl);
		}

		public override object Parse(XmlElement elt) {
			ContainerControl c = (ContainerControl)base.Parse(elt);
			foreach (XmlElement sub in elt.ChildNodes) {
				switch (sub.Name) {
					case ("ActiveControl"):
						// The parsed control is used only for its Name. The match is looked up in
						// c.Controls, nested children included, and those children already exist
						// because base.Parse handled the Controls element. With no name or no
						// match, ActiveControl stays unchanged.
						Control active = (Control)XmlFormatter.Extract(sub, typeof(Control));
						if (active != null && !string.IsNullOrEmpty(active.Name)) {
							Control[] found = c.Controls.Find(active.Name, true);
							if (found.Length > 0)
								c.ActiveControl = found[0];
						}
						break;
				}
			}
			return c;
		}

	}

}
