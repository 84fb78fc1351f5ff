/*
 * Holds two XML formatters that store their objects as attributes on a single element:
 * SpacingFormatter writes Left, Right, Top and Bottom for a Spacing, and PaddingFormatter writes X
 * and Y for a Padding. Both parse by creating a fresh object and assigning each attribute through
 * its property setter.
 */
using System.Xml;
using Drareno.Drawing;
using Drareno.Xml;

namespace Drareno.Drawing.Xml 
{
    //---------------------------------------------------------------------
    public class SpacingFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr 
    {
        public SpacingFormatter() 
        {
            SetType(typeof(Spacing));
        }
    
        //-------------------------------------------------------------
        public override void Format(XmlDocument doc, XmlElement node, object obj) 
        {
            Spacing sp = (Spacing)obj;
            XmlElement elt = doc.CreateElement(FormatName);
            node.AppendChild(elt);
            // Float text comes from XmlUtil.FromFloat, and Parse reads it back with the matching
            // XmlUtil.ToFloat.
            elt.SetAttribute("Left",   Drareno.Xml.XmlUtil.FromFloat(sp.Left));
            elt.SetAttribute("Right",  Drareno.Xml.XmlUtil.FromFloat(sp.Right));
            elt.SetAttribute("Top",    Drareno.Xml.XmlUtil.FromFloat(sp.Top));
            elt.SetAttribute("Bottom", Drareno.Xml.XmlUtil.FromFloat(sp.Bottom));
        }
    
        //-------------------------------------------------------------
        public override object Parse(XmlElement elt) 
        {
            // Parse always yields a plain Spacing, so a formatted SpacingSubject comes back
            // without its observer; the property setters clamp negative values to 0.
            Spacing sp = new Spacing();
            sp.Left   = Drareno.Xml.XmlUtil.ToFloat(elt.GetAttribute("Left"));
            sp.Right  = Drareno.Xml.XmlUtil.ToFloat(elt.GetAttribute("Right"));
            sp.Top    = Drareno.Xml.XmlUtil.ToFloat(elt.GetAttribute("Top"));
            sp.Bottom = Drareno.Xml.XmlUtil.ToFloat(elt.GetAttribute("Bottom"));
            return sp;
        }
    }

    //---------------------------------------------------------------------
    public class PaddingFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr 
    {
        public PaddingFormatter() 
        {
            SetType(typeof(Padding));
        }
    
        //-------------------------------------------------------------
        public override void Format(XmlDocument doc, XmlElement node, object obj) 
        {
            Padding pd = (Padding)obj;
            XmlElement elt = doc.CreateElement(FormatName);
            node.AppendChild(elt);
            // X and Y are the only members stored for a Padding.
            elt.SetAttribute("X",       Drareno.Xml.XmlUtil.FromFloat(pd.X));
            elt.SetAttribute("Y",       Drareno.Xml.XmlUtil.FromFloat(pd.Y));
        }
    
        //-------------------------------------------------------------
        public override object Parse(XmlElement elt) 
        {
            Padding pd = new Padding();
            pd.X       = Drareno.Xml.XmlUtil.ToFloat(elt.GetAttribute("X"));
            pd.Y       = Drareno.Xml.XmlUtil.ToFloat(elt.GetAttribute("Y"));
            return pd;
        }
    }    
}
