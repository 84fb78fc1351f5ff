/*
 * Extends ControlFormatter for PictureBox by writing BorderStyle and SizeMode as child elements of
 * the control's element and setting them back in Parse. Parse scans all children, skips names it
 * does not know, and applies the two settings in the order they appear.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class PictureBoxFormatter : ControlFormatter
    {
        public PictureBoxFormatter()
        {
            this.SetType(typeof(PictureBox));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // Relies on base.Format having appended the control's element as node's final child.
            XmlElement elt = (XmlElement)node.LastChild;
            PictureBox control = (PictureBox)obj;

            XmlFormatter.Append(doc, elt, "BorderStyle", control.BorderStyle);
            XmlFormatter.Append(doc, elt, "SizeMode", control.SizeMode);
        }

        public override object Parse(XmlElement elt)
        {
            PictureBox controlPictureBox = (PictureBox)base.Parse(elt);

            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "BorderStyle":
                        controlPictureBox.BorderStyle = (BorderStyle)XmlFormatter.Extract(clt, typeof(BorderStyle));
                        break;
                    case "SizeMode":
                        // A SizeMode element that Extract does not return as a boxed
                        // PictureBoxSizeMode makes this cast throw InvalidCastException.
                        controlPictureBox.SizeMode = (PictureBoxSizeMode)XmlFormatter.Extract(clt, typeof(PictureBoxSizeMode));
                        break;
                }
            }

            return controlPictureBox;
        }
    }
}
