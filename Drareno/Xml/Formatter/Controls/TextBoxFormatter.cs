/*
 * Adds TextBox-only settings to the TextBoxBase formatting. Format appends five values after those
 * the base chain wrote, and Parse sets them after base.Parse has restored the shared text box
 * properties.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class TextBoxFormatter : TextBoxBaseFormatter
    {
        public TextBoxFormatter()
        {
            this.SetType(typeof(TextBox));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {

            base.Format(doc, node, obj);

            // Uses node's last child as the element, so base.Format must have appended it last.
            XmlElement elt = (XmlElement)node.LastChild;
            TextBox control = (TextBox)obj;

            XmlFormatter.Append(doc, elt, "AcceptsReturn", control.AcceptsReturn);
            XmlFormatter.Append(doc, elt, "CharacterCasing", control.CharacterCasing);
            XmlFormatter.Append(doc, elt, "PasswordChar", control.PasswordChar);
            XmlFormatter.Append(doc, elt, "ScrollBars", control.ScrollBars);
            XmlFormatter.Append(doc, elt, "TextAlign", control.TextAlign);
        }

        public override object Parse(XmlElement elt)
        {
            TextBox control = (TextBox)base.Parse(elt);



            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "AcceptsReturn":
                        control.AcceptsReturn = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "CharacterCasing":
                        control.CharacterCasing = (CharacterCasing)XmlFormatter.Extract(clt, typeof(CharacterCasing));
                        break;
                    case "PasswordChar":
                        // The (char) cast unboxes, so Extract must return a boxed char; a
                        // one-character string would throw InvalidCastException.
                        control.PasswordChar = (char)XmlFormatter.Extract(clt, typeof(char));
                        break;
                    case "ScrollBars":
                        // ScrollBars here is the ScrollBars enum, not RichTextBoxScrollBars,
                        // though the element name matches RichTextBoxFormatter's.
                        control.ScrollBars = (ScrollBars)XmlFormatter.Extract(clt, typeof(ScrollBars));
                        break;
                    case "TextAlign":
                        // TextAlign is a HorizontalAlignment for a TextBox, whereas LabelFormatter
                        // reads a ContentAlignment under the same element name.
                        control.TextAlign = (HorizontalAlignment)XmlFormatter.Extract(clt, typeof(HorizontalAlignment));
                        break;
                }

            }


            return control;
        }
    }
}
