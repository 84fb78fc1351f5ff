/*
 * Writes a TabControl's tab layout and appearance settings into the element ControlFormatter
 * produces and reads them back. Format appends ten properties in a fixed order. Parse walks all
 * child elements and assigns each recognised one as it meets it, so for Format's own output
 * SelectedIndex is set after the sizing and layout values and before ShowToolTips and SizeMode.
 * Unknown names and the base class's own elements pass through the switch untouched.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class TabControlFormatter : ControlFormatter
    {
        public TabControlFormatter()
        {
            this.SetType(typeof(TabControl));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // node's last child is taken as this control's element, which assumes base.Format
            // appended it last.
            XmlElement elt = (XmlElement)node.LastChild;
            TabControl control = (TabControl)obj;

               XmlFormatter.Append(doc, elt, "Appearance", control.Appearance);
                XmlFormatter.Append(doc, elt, "Alignment", control.Alignment);
                XmlFormatter.Append(doc, elt, "DrawMode", control.DrawMode);
                XmlFormatter.Append(doc, elt, "HotTrack", control.HotTrack);
                XmlFormatter.Append(doc, elt, "ItemSize", control.ItemSize);
                XmlFormatter.Append(doc, elt, "Multiline", control.Multiline);
                XmlFormatter.Append(doc, elt, "Padding", control.Padding);
                // SelectedIndex is the index of the selected tab; it is -1 when no tab is
                // selected, and that value is written as is.
                XmlFormatter.Append(doc, elt, "SelectedIndex", control.SelectedIndex);
                XmlFormatter.Append(doc, elt, "ShowToolTips", control.ShowToolTips);
                XmlFormatter.Append(doc, elt, "SizeMode", control.SizeMode);
        }

        public override object Parse(XmlElement elt)
        {
            TabControl control = (TabControl)base.Parse(elt);

            // A child that is not an element, such as a comment, makes this foreach cast throw
            // InvalidCastException.
            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "Appearance":
                        control.Appearance = (TabAppearance)XmlFormatter.Extract(clt, typeof(TabAppearance));
                        break;
                    case "Alignment":
                        control.Alignment = (TabAlignment)XmlFormatter.Extract(clt, typeof(TabAlignment));
                        break;
                    case "DrawMode":
                        control.DrawMode = (TabDrawMode)XmlFormatter.Extract(clt, typeof(TabDrawMode));
                        break;
                    case "HotTrack":
                        control.HotTrack = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "ItemSize":
                        // ItemSize and Padding are value types, so these casts unbox; Extract must
                        // return a boxed Size and a boxed Point respectively.
                        control.ItemSize = (System.Drawing.Size)XmlFormatter.Extract(clt, typeof(System.Drawing.Size));
                        break;
                    case "Multiline":
                        control.Multiline = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "Padding":
                        control.Padding = (System.Drawing.Point)XmlFormatter.Extract(clt, typeof(System.Drawing.Point));
                        break;
                    case "SelectedIndex":
                        // Setting SelectedIndex selects the tab at that index among the pages the
                        // control holds at this point in parsing.
                        control.SelectedIndex = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "ShowToolTips":
                        control.ShowToolTips = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "SizeMode":
                        control.SizeMode = (TabSizeMode)XmlFormatter.Extract(clt, typeof(TabSizeMode));
                        break;
                }
            }

            return control;
        }
    }
}
