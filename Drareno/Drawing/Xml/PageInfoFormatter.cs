/*
 * Converts a PageInfo to and from XML as one element whose children hold its string properties.
 * Format writes a child only for each property that is neither null nor empty. Parse starts from a
 * new PageInfo and fills in the properties whose child elements it finds, so omitted ones keep the
 * PageInfo defaults. Both directions use XmlFormatter.Append and XmlFormatter.Extract for the
 * string values, and the element name comes from FormatName.
 */
using System;
using System.Xml;
using Drareno.Drawing;
using Drareno.Xml;

namespace Drareno.Drawing.Xml 
{
    //---------------------------------------------------------------------
    public class PageInfoFormatter : Drareno.Xml.Formatter.XmlFormatterAbstr 
    {
        public PageInfoFormatter() 
        {
            SetType(typeof(PageInfo));
        }
    
        //-------------------------------------------------------------
        private bool NotEmpty(string s) 
        {
            // Guards every field in Format so that empty strings never become empty XML children.
            return (s!=null && s.Length>0);
        }
    
        //-------------------------------------------------------------
        public override void Format(XmlDocument doc, XmlElement node, object obj) 
        {
            XmlElement elt = doc.CreateElement(FormatName);
            node.AppendChild(elt);
            PageInfo info = (PageInfo)obj;
            if (NotEmpty(info.ArchiveName))
                XmlFormatter.Append(doc, elt, "ArchiveName",  info.ArchiveName);
            if (NotEmpty(info.FileName))
                XmlFormatter.Append(doc, elt, "FileName",     info.FileName);
            if (NotEmpty(info.UserName))
                XmlFormatter.Append(doc, elt, "UserName",     info.UserName);
            if (NotEmpty(info.MachineName))
                XmlFormatter.Append(doc, elt, "MachineName",  info.MachineName);
            if (NotEmpty(info.Version))
                XmlFormatter.Append(doc, elt, "Version",      info.Version);
            if (NotEmpty(info.CreationTime))
                XmlFormatter.Append(doc, elt, "CreationTime", info.CreationTime);
            if (NotEmpty(info.Description))
                XmlFormatter.Append(doc, elt, "Description",  info.Description);
        }
    
        //-------------------------------------------------------------
        public override object Parse(XmlElement elt) 
        {
            PageInfo info = new PageInfo();
            // Each child node is cast to XmlElement, so text, comment or preserved whitespace
            // nodes directly under elt would throw InvalidCastException; child order doesn't
            // matter, and a repeated name keeps the last value.
            foreach (XmlElement n in elt.ChildNodes) 
            {
                // Names match case-sensitively, and unknown child names are skipped.
                switch (n.Name) 
                {
                    case "ArchiveName":
                    info.ArchiveName  = (string)XmlFormatter.Extract(n, typeof(string));
                    break;
                    case "FileName":     
                    info.FileName     = (string)XmlFormatter.Extract(n, typeof(string));
                    break;
                    case "UserName":     
                    info.UserName     = (string)XmlFormatter.Extract(n, typeof(string));
                    break;
                    case "MachineName":  
                    info.MachineName  = (string)XmlFormatter.Extract(n, typeof(string));
                    break;
                    case "CreationTime": 
                    info.CreationTime = (string)XmlFormatter.Extract(n, typeof(string));
                    break;
                    case "Version":      
                    info.Version      = (string)XmlFormatter.Extract(n, typeof(string));
                    break;
                    case "Description":  
                    info.Description  = (string)XmlFormatter.Extract(n, typeof(string));
                    break;
                }
            }
            return info;
        }
    }
}
