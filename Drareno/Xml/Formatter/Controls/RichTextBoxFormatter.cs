/*
 * Persists a RichTextBox's formatting state as XML by chaining through TextBoxBaseFormatter and
 * ControlFormatter. base.Format writes the common and TextBoxBase properties, then this class
 * appends sixteen more to the same element. Parse lets the base chain rebuild the control and set
 * its properties, then walks the same children again for its own names. The Selection properties
 * describe the current selection, so what is restored depends on the selection in effect when each
 * is applied.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class RichTextBoxFormatter : TextBoxBaseFormatter
    {
        public RichTextBoxFormatter()
        {
            this.SetType(typeof(RichTextBox));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {

            base.Format(doc, node, obj);

            // node's last child after base.Format is taken as this control's element, the same one
            // TextBoxBaseFormatter extended.
            XmlElement elt = (XmlElement)node.LastChild;
            RichTextBox control = (RichTextBox)obj;

            XmlFormatter.Append(doc, elt, "BulletIndent", control.BulletIndent);
            XmlFormatter.Append(doc, elt, "DetectUrls", control.DetectUrls);
            XmlFormatter.Append(doc, elt, "RightMargin", control.RightMargin);
            XmlFormatter.Append(doc, elt, "ScrollBars", control.ScrollBars);
            // The Selection values are read from the current selection only, not from the whole
            // text.
            XmlFormatter.Append(doc, elt, "SelectionAlignment", control.SelectionAlignment);
            XmlFormatter.Append(doc, elt, "SelectionBullet", control.SelectionBullet);
            XmlFormatter.Append(doc, elt, "SelectionCharOffset", control.SelectionCharOffset);
            XmlFormatter.Append(doc, elt, "SelectionColor", control.SelectionColor);
            XmlFormatter.Append(doc, elt, "SelectionFont", control.SelectionFont);
            XmlFormatter.Append(doc, elt, "SelectionHangingIndent", control.SelectionHangingIndent);
            XmlFormatter.Append(doc, elt, "SelectionIndent", control.SelectionIndent);
            XmlFormatter.Append(doc, elt, "SelectionProtected", control.SelectionProtected);
            XmlFormatter.Append(doc, elt, "SelectionRightIndent", control.SelectionRightIndent);
            XmlFormatter.Append(doc, elt, "SelectionTabs", control.SelectionTabs);
            XmlFormatter.Append(doc, elt, "ShowSelectionMargin", control.ShowSelectionMargin);
            XmlFormatter.Append(doc, elt, "ZoomFactor", control.ZoomFactor);
        }

        public override object Parse(XmlElement elt)
        {
            RichTextBox control = (RichTextBox)base.Parse(elt);

            // base.Parse has already run TextBoxBaseFormatter's loop, so SelectionStart and
            // SelectionLength from the XML are in place before the Selection properties below are
            // set, and those properties apply to that range.
            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "BulletIndent":
                        // Each case overwrites the property, so a name that appears twice leaves
                        // the later value.
                        control.BulletIndent = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "DetectUrls":
                        control.DetectUrls = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "RightMargin":
                        control.RightMargin = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "ScrollBars":
                        // ScrollBars here is RichTextBoxScrollBars, unlike the ScrollBars enum
                        // that TextBoxFormatter reads under the same element name.
                        control.ScrollBars = (RichTextBoxScrollBars)XmlFormatter.Extract(clt, typeof(RichTextBoxScrollBars));
                        break;
                    case "SelectionAlignment":
                        control.SelectionAlignment = (HorizontalAlignment)XmlFormatter.Extract(clt, typeof(HorizontalAlignment));
                        break;
                    case "SelectionBullet":
                        control.SelectionBullet = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "SelectionCharOffset":
                        control.SelectionCharOffset = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "SelectionColor":
                        // Color and Font rely on Extract turning the element into a System.Drawing
                        // value; the cast throws InvalidCastException if it returns another type.
                        control.SelectionColor = (System.Drawing.Color)XmlFormatter.Extract(clt, typeof(System.Drawing.Color));
                        break;
                    case "SelectionFont":
                        control.SelectionFont = (System.Drawing.Font)XmlFormatter.Extract(clt, typeof(System.Drawing.Font));
                        break;
                    case "SelectionHangingIndent":
                        control.SelectionHangingIndent = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "SelectionIndent":
                        control.SelectionIndent = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "SelectionProtected":
                        control.SelectionProtected = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "SelectionRightIndent":
                        control.SelectionRightIndent = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "SelectionTabs":
                        control.SelectionTabs = (int[])XmlFormatter.Extract(clt, typeof(int[]));
                        break;
                    case "ShowSelectionMargin":
                        control.ShowSelectionMargin = (bool)XmlFormatter.Extract(clt, typeof(bool));
                        break;
                    case "ZoomFactor":
                        // ZoomFactor must come back as a boxed float; a boxed double or int makes
                        // this unboxing throw even though the number would fit.
                        control.ZoomFactor = (float)XmlFormatter.Extract(clt, typeof(float));
                        break;
                }

            }


            return control;
        }
    }
}
