/*
 * Writes and reads the Label-specific settings on top of what ControlFormatter handles, using one
 * child element per property under the element the base produced. Parse applies them in document
 * order, so Format's output is restored in the order of its Append calls.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class LabelFormatter : ControlFormatter
    {
        public LabelFormatter()
        {
            this.SetType(typeof(Label));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // Takes node's last child as the element for this control, which holds only if
            // base.Format appended it last.
            XmlElement elt = (XmlElement)node.LastChild;
            Label control = (Label)obj;


            XmlFormatter.Append(doc, elt, "AutoSize", control.AutoSize);
            XmlFormatter.Append(doc, elt, "BorderStyle", control.BorderStyle);
            XmlFormatter.Append(doc, elt, "FlatStyle", control.FlatStyle);
            XmlFormatter.Append(doc, elt, "TextAlign", control.TextAlign);
        }

        public override object Parse(XmlElement elt)
        {
            Label controlLabel = (Label)base.Parse(elt);

            // Every child must be an element; a text or comment node makes the foreach cast throw
            // InvalidCastException. Names not listed, including those the base already handled,
            // fall through the switch untouched.
            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "AutoSize":
                        controlLabel.AutoSize = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "BorderStyle":
                        controlLabel.BorderStyle = (BorderStyle)XmlFormatter.Extract(clt, typeof(BorderStyle));
                        break;
                    case "FlatStyle":
                        controlLabel.FlatStyle = (FlatStyle)XmlFormatter.Extract(clt, typeof(FlatStyle));
                        break;
                    case "TextAlign":
                        controlLabel.TextAlign = (System.Drawing.ContentAlignment)XmlFormatter.Extract(clt, typeof(System.Drawing.ContentAlignment));
                        break;
                }
            }

            return controlLabel;
        }
    }
}
