/*
 * Saves and restores a Splitter's border and sizing settings as child elements added after what
 * ControlFormatter writes. Format appends four values to the element the base left last under
 * node. Parse reapplies whichever of those four names it finds, in document order, and leaves the
 * others to the base.
 */
using System.Xml;
using System.Windows.Forms;

using Drareno.Xml;

namespace Drareno.Xml.Formatter.Controls
{
    public class SplitterFormatter : ControlFormatter
    {
        public SplitterFormatter()
        {
            this.SetType(typeof(Splitter));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);

            // Takes the element base.Format appended last as the one to extend.
            XmlElement elt = (XmlElement)node.LastChild;
            Splitter control = (Splitter)obj;

            XmlFormatter.Append(doc, elt, "BorderStyle", control.BorderStyle);
            XmlFormatter.Append(doc, elt, "MinExtra", control.MinExtra);
            XmlFormatter.Append(doc, elt, "MinSize", control.MinSize);
            XmlFormatter.Append(doc, elt, "SplitPosition", control.SplitPosition);
        }

        public override object Parse(XmlElement elt)
        {
            Splitter controlSplitter = (Splitter)base.Parse(elt);

            // Because values are assigned in document order, SplitPosition is applied after
            // MinSize and MinExtra when the XML comes from Format, matching the order of the
            // Append calls.
            foreach (XmlElement clt in elt.ChildNodes)
            {
                switch (clt.Name)
                {
                    case "BorderStyle":
                        controlSplitter.BorderStyle = (BorderStyle)XmlFormatter.Extract(clt, typeof(BorderStyle));
                        break;
                    case "MinExtra":
                        controlSplitter.MinExtra = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "MinSize":
                        controlSplitter.MinSize = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                    case "SplitPosition":
                        controlSplitter.SplitPosition = (int)XmlFormatter.Extract(clt, typeof(int));
                        break;
                }
            }

            return controlSplitter;
        }
    }
}
