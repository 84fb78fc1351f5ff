/*
 * Converts a PaperInfo to and from XML. Orientation and format become attributes of one element, a
 * Userdef size adds Width and Height attributes, and the four margins go into a Margins child.
 * Parse rebuilds the object through the PaperInfo constructor and property setters, so predefined
 * formats regain their size from the format and every margin passes through the usual clamps.
 */
using System;
using System.Xml;
using Drareno.Drawing;
using Drareno.Xml;

namespace Drareno.Drawing.Xml 
{
    //---------------------------------------------------------------------
    public class PaperInfoFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr 
    {
        public PaperInfoFormatter() 
        {
            SetType(typeof(PaperInfo));
        }
    
        //-------------------------------------------------------------
        public override void Format(XmlDocument doc, XmlElement node, object obj) 
        {
            XmlElement elt = doc.CreateElement(FormatName);
            node.AppendChild(elt);
            PaperInfo info = (PaperInfo)obj;
            elt.SetAttribute("Orientation", info.Orientation.ToString());
            elt.SetAttribute("PaperFormat", info.PaperFormat.ToString());
            // Predefined formats need no stored size, since the PaperFormat setter recomputes it
            // on parse.
            if (info.PaperFormat == PaperFormat.Userdef) 
            {
                elt.SetAttribute("Width",  Drareno.Xml.XmlUtil.FromFloat(info.Width));
                elt.SetAttribute("Height", Drareno.Xml.XmlUtil.FromFloat(info.Height));
            }
            XmlElement m = doc.CreateElement("Margins");
            elt.AppendChild(m);
            // Margins are written as seen in the current orientation; Parse restores the
            // orientation first, so they read back in the same frame.
            m.SetAttribute("Left",   Drareno.Xml.XmlUtil.FromFloat(info.LeftMargin));
            m.SetAttribute("Right",  Drareno.Xml.XmlUtil.FromFloat(info.RightMargin));
            m.SetAttribute("Top",    Drareno.Xml.XmlUtil.FromFloat(info.TopMargin));
            m.SetAttribute("Bottom", Drareno.Xml.XmlUtil.FromFloat(info.BottomMargin));
        }
    
        //-------------------------------------------------------------
        public override object Parse(XmlElement elt) 
        {
            // Enum.Parse here is case-sensitive and throws when an attribute is missing, because
            // GetAttribute then returns an empty string.
            PageOrientation orient = (PageOrientation)Enum.Parse(typeof(PageOrientation), elt.GetAttribute("Orientation"));
            PaperFormat pf         = (PaperFormat)Enum.Parse(typeof(PaperFormat), elt.GetAttribute("PaperFormat"));
            //
            PaperInfo info = new PaperInfo(pf, orient);
            if (info.PaperFormat == PaperFormat.Userdef) 
            {
                string width = elt.GetAttribute("Width");
                if (width!=null && width.Length>0)
                    info.Width  = XmlUtil.ToFloat(width);
                string height = elt.GetAttribute("Height");
                if (height!=null && height.Length>0)
                    info.Height = XmlUtil.ToFloat(height);
            }
            XmlElement m = elt["Margins"];
            if (m!=null) 
            {
                // Each margin is clamped against its opposite as it currently stands, which is the
                // PaperInfo default at first, so the assignment order affects the result.
                info.LeftMargin   = XmlUtil.ToFloat(m.GetAttribute("Left"));
                info.RightMargin  = XmlUtil.ToFloat(m.GetAttribute("Right"));
                info.TopMargin    = XmlUtil.ToFloat(m.GetAttribute("Top"));
                info.BottomMargin = XmlUtil.ToFloat(m.GetAttribute("Bottom"));
            }
            return info;
        }
    }
}
