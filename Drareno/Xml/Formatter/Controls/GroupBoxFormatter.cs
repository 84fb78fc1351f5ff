/*
 * Round-trips a GroupBox through XML. Format lets the base formatter write the common control
 * element, then adds FlatStyle to it. Parse lets the base rebuild the control, then applies any
 * FlatStyle child it finds.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class GroupBoxFormatter : ControlFormatter
    {
        public GroupBoxFormatter()
        {
            this.SetType(typeof(GroupBox));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // The element to extend is taken as node's last child, so base.Format must have
            // appended it last.
            XmlElement elt = (XmlElement)node.LastChild;
            GroupBox control = (GroupBox)obj;

            XmlFormatter.Append(doc, elt, "FlatStyle", control.FlatStyle);
        }

        public override object Parse(XmlElement elt)
        {
            GroupBox controlGroupBox = (GroupBox)base.Parse(elt);

            foreach (XmlElement clt in elt.ChildNodes)
			{
				switch (clt.Name)
				{
					case "FlatStyle":
						controlGroupBox.FlatStyle = (FlatStyle)XmlFormatter.Extract(clt, typeof(FlatStyle));
						break;
				}
			}

            return controlGroupBox;
        }
    }
}
