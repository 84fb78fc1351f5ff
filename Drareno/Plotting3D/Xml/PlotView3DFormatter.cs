/*
 * Adds the PlotView3D settings to the XML that the rectangle formatter writes. Format lets the
 * base write the element, then appends Clip only when it is true and Spacing only when it is not
 * IsDefault. Parse lets the base build the view, then sets those two values from matching child
 * elements; any that are missing stay as base.Parse returned them.
 */
using System.Drawing.Drawing2D;
using System.Xml;
using Drareno.Util;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing;
using Drareno.Drawing3D;
using Drareno.Plotting;

namespace Drareno.Plotting3D.Xml
{
    public class PlotView3DFormatter : Drareno.Drawing.Xml.RectFormatter
    {
        public PlotView3DFormatter()
        {
            SetType(typeof(PlotView3D));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);
            XmlElement child = (XmlElement)node.LastChild;
            
            PlotView3D pv = (PlotView3D)obj;
            
            if (pv.Clip)
                 XmlFormatter.Append(doc, child, "Clip", pv.Clip);
            
            if (!pv.Spacing.IsDefault)
                XmlFormatter.Append(doc, child, "Spacing", pv.Spacing);
            
        }

        public override object Parse(XmlElement elt)
        {
            PlotView3D pv = (PlotView3D)base.Parse(elt);

            foreach (XmlElement child in elt.ChildNodes)
            {
                switch(child.Name)
                {
                    case "Clip":
                        pv.Clip = (bool)XmlFormatter.Extract(child, typeof(bool));
                        break;
                    case "Spacing":
                        // Assigning through the Spacing property copies the parsed value into the
                        // view's own instance and raises Changed only if the value differs.
                        pv.Spacing = (Spacing)XmlFormatter.Extract(child, typeof(Spacing));
                        break;
                }
            }

            return pv;
        }
    }
}
