/*
 * Adds a Panel's BorderStyle to the XML written by ScrollableControlFormatter and reads it back,
 * so a Panel keeps whatever the base class stores plus its border. TabPageFormatter builds on this
 * class.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class PanelFormatter : ScrollableControlFormatter
    {
        public PanelFormatter()
        {
            this.SetType(typeof(Panel));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // The base is expected to have appended this control's element last; BorderStyle is
            // added beside the base's children in it.
            XmlElement elt = (XmlElement)node.LastChild;
            Panel control = (Panel)obj;

            XmlFormatter.Append(doc, elt, "BorderStyle", control.BorderStyle);
        }

        public override object Parse(XmlElement elt)
        {
            Panel controlPanel = (Panel)base.Parse(elt);


            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "BorderStyle":
                        controlPanel.BorderStyle = (BorderStyle)XmlFormatter.Extract(clt, typeof(BorderStyle));
                        break;
                }
            }

            return controlPanel;
        }
    }
}
