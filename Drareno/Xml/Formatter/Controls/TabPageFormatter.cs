/*
 * Extends the Panel formatting for TabPage, so its element carries what PanelFormatter and its
 * base write, followed by ImageIndex and ToolTipText. Parse lets PanelFormatter restore its
 * values, then sets the two TabPage properties from matching children.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class TabPageFormatter : PanelFormatter
    {
        public TabPageFormatter()
        {
            this.SetType(typeof(TabPage));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // Assumes base.Format, through PanelFormatter, left this page's element as node's last
            // child.
            XmlElement elt = (XmlElement)node.LastChild;
            TabPage control = (TabPage)obj;

            XmlFormatter.Append(doc, elt, "ImageIndex", control.ImageIndex);
            XmlFormatter.Append(doc, elt, "ToolTipText", control.ToolTipText);
        }

        public override object Parse(XmlElement elt)
        {
            TabPage controlTabPage = (TabPage)base.Parse(elt);


            // BorderStyle is handled in PanelFormatter's pass; this loop ignores it and any other
            // name it does not list.
            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "ImageIndex":
                        controlTabPage.ImageIndex = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "ToolTipText":
                        controlTabPage.ToolTipText = (string)XmlFormatter.Extract(clt, typeof(string));
                        break;
                }
            }

            return controlTabPage;
        }
    }
}
