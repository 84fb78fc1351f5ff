/*
 * Handles Windows Forms controls: writes the common Control properties and the child controls
 * under the element from CreateRoot, and applies them to a control built by CreateInstance.
 * Subclasses call base.Format and then append to node.LastChild. They call base.Parse and then
 * rescan the same children, so each level skips names it does not know.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Drareno.Xml.Formatter.Controls {
	public class ControlFormatter : XmlFormatterAbstr {

		public ControlFormatter() {
			SetType(typeof(Control));
		}

		/// <summary>
		/// Windows Forms types resolve in this assembly, so CreateRoot writes no Assembly attribute
		/// for them.
		/// </summary>
		public override Assembly DefaultAssembly {
			get { return typeof(Control).Assembly; }
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			Control c = (Control)obj;
			XmlFormatter.Append(doc, root, "Anchor", c.Anchor);
			XmlFormatter.Append(doc, root, "BackColor", c.BackColor);
			XmlFormatter.Append(doc, root, "Bounds", c.Bounds);
			XmlFormatter.Append(doc, root, "Cursor", c.Cursor);
			XmlFormatter.Append(doc, root, "Dock", c.Dock);
			XmlFormatter.Append(doc, root, "Enabled", c.Enabled);
			XmlFormatter.Append(doc, root, "Font", c.Font);
			XmlFormatter.Append(doc, root, "ForeColor", c.ForeColor);
			XmlFormatter.Append(doc, root, "Name", c.Name);
			XmlFormatter.Append(doc, root, "RightToLeft", c.RightToLeft);
			XmlFormatter.Append(doc, root, "Text", c.Text);
			XmlFormatter.Append(doc, root, "Visible", c.Visible);
			XmlFormatter.Append(doc, root, "Tag", c.Tag);
			// The Controls element is written only when the control has children.
			if (c.Controls.Count > 0) {
				XmlElement ctrl = doc.CreateElement("Controls");
				root.AppendChild(ctrl);
				ConstructorInfo ci;
				foreach (Control sub in c.Controls) {
					// Only children with a public parameterless constructor are written, because
					// CreateInstance can rebuild nothing else; other children are left out without
					// notice.
					ci = sub.GetType().GetConstructor(Type.EmptyTypes);
					if (ci != null && ci.IsPublic) {
						XmlFormatter.Format(doc, ctrl, sub);
					}
				}
			}
		}

		public override object Parse(XmlElement elt) {
			Control c = (Control)base.Parse(elt);
			// Properties are applied in the XML's child order. For Format's output that is the
			// Append order, so Bounds is set before Dock.
			foreach (XmlElement sub in elt.ChildNodes) {
				switch (sub.Name) {
					case ("Anchor"):
						c.Anchor = (AnchorStyles)XmlFormatter.Extract(sub, typeof(AnchorStyles));
						break;
					case ("BackColor"):
						c.BackColor = (Color)XmlFormatter.Extract(sub, typeof(Color));
						break;
					case ("Bounds"):
						c.Bounds = (Rectangle)XmlFormatter.Extract(sub, typeof(Rectangle));
						break;
					case ("Cursor"):
						c.Cursor = (Cursor)XmlFormatter.Extract(sub, typeof(Cursor));
						break;
					case ("Dock"):
						c.Dock = (DockStyle)XmlFormatter.Extract(sub, typeof(DockStyle));
						break;
					case ("Enabled"):
						c.Enabled = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
					case ("Font"):
						c.Font = (Font)XmlFormatter.Extract(sub, typeof(Font));
						break;
					case ("ForeColor"):
						c.ForeColor = (Color)XmlFormatter.Extract(sub, typeof(Color));
						break;
					case ("Name"):
						c.Name = (string)XmlFormatter.Extract(sub, typeof(string));
						break;
					case ("RightToLeft"):
						c.RightToLeft = (RightToLeft)XmlFormatter.Extract(sub, typeof(RightToLeft));
						break;
					case ("Tag"):
						c.Tag = XmlFormatter.Extract(sub, typeof(object));
						break;
					case ("Text"):
						c.Text = (string)XmlFormatter.Extract(sub, typeof(string));
						break;
					case ("Visible"):
						c.Visible = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
					case ("Controls"):
						foreach (XmlElement ctrl in sub.ChildNodes) {
							// Each child is parsed completely, including its own children, before
							// it is added, so children attach in document order.
							Control ctrl2 = (Control)XmlFormatter.Parse(ctrl);
							c.Controls.Add(ctrl2);
						}
						break;
				}
			}
			return c;
		}
	}

}
