/*
 * Serializes a MenuItem as extra child elements appended to the element that MenuFormatter's
 * Format leaves last under node, and restores them on Parse. Format writes thirteen properties,
 * and Parse recognises the same thirteen names and sets each from its extracted, unboxed value.
 * Parse skips elements the base class reads and any unknown name, and a repeated name lets the
 * later value win.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Xml.Formatter.Controls
{
    public class MenuItemFormatter : MenuFormatter
    {
        public MenuItemFormatter()
        {
            this.SetType(typeof(MenuItem));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // After base.Format, the newest child of node is taken to be this item's element, and
            // every Append below writes into it.
            XmlElement elt = (XmlElement)node.LastChild;
            MenuItem control = (MenuItem)obj;

                // Each Append adds a named child holding the property value; the names here must
                // match the case labels in Parse, or the value is written but never read back.
                XmlFormatter.Append(doc, elt, "BarBreak", control.BarBreak);
                XmlFormatter.Append(doc, elt, "Break", control.Break);
                XmlFormatter.Append(doc, elt, "Checked", control.Checked);
                XmlFormatter.Append(doc, elt, "DefaultItem", control.DefaultItem);
                XmlFormatter.Append(doc, elt, "Enabled", control.Enabled);
                // Index is stored as read from the item, so it records the item's position in its
                // parent menu at the moment of formatting.
                XmlFormatter.Append(doc, elt, "Index", control.Index);
                XmlFormatter.Append(doc, elt, "MergeOrder", control.MergeOrder);
                XmlFormatter.Append(doc, elt, "MergeType", control.MergeType);
                XmlFormatter.Append(doc, elt, "RadioCheck", control.RadioCheck);
                XmlFormatter.Append(doc, elt, "Shortcut", control.Shortcut);
                XmlFormatter.Append(doc, elt, "ShowShortcut", control.ShowShortcut);
                XmlFormatter.Append(doc, elt, "Text", control.Text);
                XmlFormatter.Append(doc, elt, "Visible", control.Visible);
        }

        public override object Parse(XmlElement elt)
        {
            MenuItem controlItem = (MenuItem)base.Parse(elt);

            // The loop visits every child element, including those the base class already
            // consumed; a non-element child such as a comment makes the foreach cast throw
            // InvalidCastException.
            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "BarBreak":
                        // Extract returns object; the (bool) unboxing throws InvalidCastException
                        // if it yields anything other than a boxed bool, and the same holds for
                        // every value-type cast below.
                        controlItem.BarBreak = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "Break":
                        controlItem.Break = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "Checked":
                        controlItem.Checked = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "DefaultItem":
                        controlItem.DefaultItem = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "Enabled":
                        controlItem.Enabled = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "Index":
                        controlItem.Index = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "MergeOrder":
                        controlItem.MergeOrder = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "MergeType":
                        controlItem.MergeType = (MenuMerge)XmlFormatter.Extract(clt, typeof(MenuMerge));
                        break;
                    case "RadioCheck":
                        controlItem.RadioCheck = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "Shortcut":
                        controlItem.Shortcut = (Shortcut)XmlFormatter.Extract(clt, typeof(Shortcut));
                        break;
                    case "ShowShortcut":
                        controlItem.ShowShortcut = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "Text":
                        controlItem.Text = (string)XmlFormatter.Extract(clt, typeof(string));
                        break;
                    case "Visible":
                        controlItem.Visible = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                }
            }

            return controlItem;
        }
    }
}
