/*
 * Handles the properties TextBoxBase gives to both TextBox and RichTextBox, whose formatters
 * derive from this class and add their own after it. Format appends ten values under the element
 * ControlFormatter leaves last under node. Parse reads back the same ten names and sets them in
 * the order the children appear.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class TextBoxBaseFormatter : ControlFormatter
    {
        public TextBoxBaseFormatter()
        {
            this.SetType(typeof(TextBoxBase));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // The element to extend is node's last child, which assumes base.Format appended this
            // control's element last.
            XmlElement elt = (XmlElement)node.LastChild;
            TextBoxBase control = (TextBoxBase)obj;


            XmlFormatter.Append(doc, elt, "AcceptsTab", control.AcceptsTab);
            XmlFormatter.Append(doc, elt, "AutoSize", control.AutoSize);
            XmlFormatter.Append(doc, elt, "BorderStyle", control.BorderStyle);
            XmlFormatter.Append(doc, elt, "HideSelection", control.HideSelection);
            XmlFormatter.Append(doc, elt, "MaxLength", control.MaxLength);
            XmlFormatter.Append(doc, elt, "Multiline", control.Multiline);
            XmlFormatter.Append(doc, elt, "ReadOnly", control.ReadOnly);
            // SelectionLength is written before SelectionStart, and Parse follows document order,
            // so on reading Format's output the length is applied first and the start second.
            XmlFormatter.Append(doc, elt, "SelectionLength", control.SelectionLength);
            XmlFormatter.Append(doc, elt, "SelectionStart", control.SelectionStart);
            XmlFormatter.Append(doc, elt, "WordWrap", control.WordWrap);
        }

        public override object Parse(XmlElement elt)
        {
            TextBoxBase control = (TextBoxBase)base.Parse(elt);

            // Non-element children make the foreach cast throw InvalidCastException; element names
            // outside the ten below are skipped.
            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "AcceptsTab":
                        control.AcceptsTab = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "AutoSize":
                        // A repeated element name overwrites the earlier value, since every case
                        // assigns unconditionally.
                        control.AutoSize = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "BorderStyle":
                        control.BorderStyle = (BorderStyle)XmlFormatter.Extract(clt, typeof(BorderStyle));
                        break;
                    case "HideSelection":
                        control.HideSelection = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "MaxLength":
                        // MaxLength comes back through an (int) unboxing, which throws if Extract
                        // returns anything but a boxed int.
                        control.MaxLength = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "Multiline":
                        control.Multiline = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "ReadOnly":
                        control.ReadOnly = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "SelectionLength":
                        control.SelectionLength = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "SelectionStart":
                        control.SelectionStart = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "WordWrap":
                        control.WordWrap = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                }
            }

            return control;
        }
    }
}
