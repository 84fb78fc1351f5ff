/*
 * Converts a RulerInfo to and from XML as one element with a child per setting. Each child is
 * written by XmlFormatter.Append and read back by XmlFormatter.Extract with the matching type. The
 * font is written only when one is set. Parse starts from a new RulerInfo, which carries the
 * defaults, so any missing child keeps its default value.
 */
using System.Drawing;
using System.Xml;
using Drareno.Drawing;
using Drareno.Xml;

namespace Drareno.Drawing.Xml 
{
    //---------------------------------------------------------------------
    public class RulerInfoFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr 
    {
        public RulerInfoFormatter() 
        {
            SetType(typeof(RulerInfo));
        }
    
        //-------------------------------------------------------------
        public override void Format(XmlDocument doc, XmlElement node, object obj) 
        {
            XmlElement elt = doc.CreateElement(FormatName);
            node.AppendChild(elt);
            RulerInfo info = (RulerInfo)obj;
            XmlFormatter.Append(doc, elt, "Enabled",    info.Enabled);
            XmlFormatter.Append(doc, elt, "Metric",     info.Metric);
            XmlFormatter.Append(doc, elt, "Foreground", info.Foreground);
            XmlFormatter.Append(doc, elt, "Background", info.Background);
            XmlFormatter.Append(doc, elt, "LabelColor", info.LabelColor);
            // A null Font is left out, and Parse then keeps the default font.
            if (info.Font!=null)
                XmlFormatter.Append(doc, elt, "Font",       info.Font);
        }
    
        //-------------------------------------------------------------
        public override object Parse(XmlElement elt) 
        {
            // A missing Enabled child leaves the ruler disabled and a missing Metric child leaves
            // it metric, as the RulerInfo defaults set them.
            RulerInfo info = new RulerInfo();
            // Every child must be an element because of the XmlElement cast, and unknown names are
            // ignored.
            foreach (XmlElement n in elt.ChildNodes) 
            {
                switch (n.Name) 
                {
                    case "Enabled":
                    info.Enabled    = (bool)XmlFormatter.Extract(n, typeof(bool));
                    break;
                    case "Metric":     
                    info.Metric     = (bool)XmlFormatter.Extract(n, typeof(bool));
                    break;
                    case "Foreground":     
                    info.Foreground = (Color)XmlFormatter.Extract(n, typeof(Color));
                    break;
                    case "Background":     
                    info.Background = (Color)XmlFormatter.Extract(n, typeof(Color));
                    break;
                    case "LabelColor":     
                    info.LabelColor = (Color)XmlFormatter.Extract(n, typeof(Color));
                    break;
                    case "Font":
                    info.Font       = (Font)XmlFormatter.Extract(n, typeof(Font));
                    break;
                }
            }
            return info;
        }
    }
}
