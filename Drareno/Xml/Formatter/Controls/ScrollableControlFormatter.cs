/*
 * Adds the scroll settings and dock padding to the Control output and restores them in Parse. The
 * four dock-padding edges travel as a Rectangle, packed by GetDockPadding and unpacked by
 * SetDockPadding.
 */
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace Drareno.Xml.Formatter.Controls
{
	public class ScrollableControlFormatter : ControlFormatter {

		public ScrollableControlFormatter() {
			SetType(typeof(ScrollableControl));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj) {
			base.Format(doc, node, obj);
			XmlElement root = (XmlElement)node.LastChild;
			ScrollableControl p = (ScrollableControl)obj;
			XmlFormatter.Append(doc, root, "AutoScroll", p.AutoScroll);
			XmlFormatter.Append(doc, root, "AutoScrollMargin", p.AutoScrollMargin);
			XmlFormatter.Append(doc, root, "AutoScrollMinSize", p.AutoScrollMinSize);
			XmlFormatter.Append(doc, root, "DockPadding", GetDockPadding(p));
		}

		public override object Parse(XmlElement elt) {
			ScrollableControl p = (ScrollableControl)base.Parse(elt);
			foreach (XmlElement sub in elt.ChildNodes) {
				switch (sub.Name) {
					case ("AutoScroll"):
						p.AutoScroll = (bool)XmlFormatter.Extract(sub, typeof(bool));
						break;
					case ("AutoScrollMargin"):
						p.AutoScrollMargin = (Size)XmlFormatter.Extract(sub, typeof(Size));
						break;
					case ("AutoScrollMinSize"):
						p.AutoScrollMinSize = (Size)XmlFormatter.Extract(sub, typeof(Size));
						break;
					case ("DockPadding"):
						SetDockPadding(p, (Rectangle)XmlFormatter.Extract(sub, typeof(Rectangle)));
						break;
				}
			}
			return p;
		}

		/// <summary>
		/// FromLTRB keeps Left and Top as X and Y and stores the widths as differences, so Right
		/// and Bottom read back exactly. Padding 2, 3, 10, 4 gives X=2, Y=3, Width=8, Height=1, and
		/// then Right=10, Bottom=4.
		/// </summary>
		private Rectangle GetDockPadding(ScrollableControl p) {
			return Rectangle.FromLTRB(p.DockPadding.Left, p.DockPadding.Top, p.DockPadding.Right, p.DockPadding.Bottom);
		}

		/// <summary>
		/// The rectangle's edges are padding amounts from GetDockPadding, not coordinates.
		/// </summary>
		private void SetDockPadding(ScrollableControl p, Rectangle r) {
			p.DockPadding.Left = r.Left;
			p.DockPadding.Top = r.Top;
			p.DockPadding.Right = r.Right;
			p.DockPadding.Bottom = r.Bottom;
		}

	}

}
