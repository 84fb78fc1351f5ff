using System;
using System.Xml;
using Drareno.Xml.Formatter;
using Drareno.Util;


namespace Drareno.Util.Xml
{
    /// <summary>
    /// Formatter des Typs FileArchive
    /// </summary>
    public class FileArchiveFormatter : XmlFormatterAbstr
    {
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public FileArchiveFormatter() : base()
        {
            SetType(typeof(FileArchive));
        }

        /// <summary>
        /// schreibt das Objekt in den XML-Knoten
        /// </summary>
        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            XmlElement elt = doc.CreateElement(FormatName);
            node.AppendChild(elt);
            FileArchive f = (FileArchive)obj;
            elt.SetAttribute("Name", f.Name);
        }

        /// <summary>
        /// parst das XML-Element und erzeugt die Objektinstanz
        /// </summary>
        public override Object Parse(XmlElement elt)
        {
            string name = elt.GetAttribute("Name");
	          // A missing attribute gives an empty name, so Create is never handed null.
	          if (name == null)
				      name = "";
            // Parsing returns the registered archive of that name, so equal names share one
            // instance.
            return FileArchive.Create(name);
        }
    }
}
