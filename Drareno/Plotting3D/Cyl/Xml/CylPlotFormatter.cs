/*
 * Converts a CylPlot to XML and back by building on the general 3D plot formatter. Format lets the
 * base write the plot's element, then adds AliasKey as an attribute and Diameter and Tolerance as
 * child elements of that element. Parse lets the base build and fill the object, then reads the
 * same three values from the element.
 */
using System;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing3D;
using Drareno.Plotting;
using Drareno.Util;

namespace Drareno.Plotting3D.Cyl.Xml
{
    public class CylPlotFormatter : Drareno.Plotting3D.Xml.Plot3DFormatter
	{
		public CylPlotFormatter()
		{
			SetType(typeof(CylPlot));
		}

		public override void Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			base.Format(doc, node, obj);
            // base.Format appends this object's element as the last child of node, so this line
            // must come right after that call; the extra fields go inside that element.
            var child = (XmlElement)node.LastChild;
            var cp = (CylPlot)obj;

            // A null or empty key is not written, so Parse leaves the key as base.Parse returned
            // it.
            if (cp.AliasKey != null && cp.AliasKey.Length > 0)
                child.SetAttribute("AliasKey", cp.AliasKey);
            
            XmlFormatter.Append(doc, child, "Diameter", cp.Diameter);
            XmlFormatter.Append(doc, child, "Tolerance", cp.Tolerance);
		}

		public override object Parse(System.Xml.XmlElement elt)
		{
			var cp = (CylPlot)base.Parse(elt);

		    var aliasKey = elt.GetAttribute("AliasKey");
            if (aliasKey != null && aliasKey.Length > 0)
		        cp.AliasKey = aliasKey;
            
		    // Child names other than Diameter and Tolerance are skipped, because the base level
		    // has already read them.
		    foreach(XmlElement child in elt.ChildNodes)
            {
                switch(child.Name)
                {
                    case "Diameter":
                        cp.Diameter = (float)XmlFormatter.Extract(child, typeof(float));
                        break;
                    case "Tolerance":
                        cp.Tolerance = (Drareno.Drawing3D.Range)XmlFormatter.Extract(child, typeof(Drareno.Drawing3D.Range));
                        break;
                }
            }

            return cp;
		}

	}
}
