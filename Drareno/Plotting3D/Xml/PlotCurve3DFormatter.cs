/*
 * Writes a PlotCurve3D to XML and reads it back. The alias key is stored as an attribute when it
 * is not empty, and the points and transform are stored as child elements.
 */
using System;
using System.Xml;
using Drareno.Alias;
using Drareno.Services;

using Drareno.Xml.Formatter;
using Drareno.Xml;
using Drareno.Drawing;
using Drareno.Drawing3D;

namespace Drareno.Plotting3D.Xml
{	
	public class PlotCurve3DFormatter : XmlFormatterAbstr
	{
		public PlotCurve3DFormatter()
		{
			SetType(typeof (PlotCurve3D));
		}
		
		public override void Format(XmlDocument doc, XmlElement node, Object obj)
		{
			base.Format(doc, node, obj);
			// The element for this curve is taken as the last child that the base formatter
			// appended to node.
			XmlElement elt = (XmlElement) node.LastChild;

			PlotCurve3D curve = (PlotCurve3D) obj;
			
			if (curve.AliasKey != null && curve.AliasKey.Length >0)
				elt.SetAttribute("AliasKey", curve.AliasKey);

			XmlFormatter.Append(doc, elt, "Points", curve.Points);				
			XmlFormatter.Append(doc, elt, "Transform", curve.Transform);

		}
	
		public override Object Parse(XmlElement elt)
		{
			PlotCurve3D curve = (PlotCurve3D) base.Parse(elt);
			
			String key;
			
			key = elt.GetAttribute("AliasKey");
			if (key != null && key.Length > 0)
				curve.AliasKey = key;
			
			foreach (XmlElement child in elt.ChildNodes)
			{
				switch (child.Name)
				{
					case "Points" :
					{
						// Parsed points are loaded into the curve's existing collection, which
						// keeps its change subscription, instead of replacing it.
						curve.Points.Set((PlotPointCollection) XmlFormatter.Extract(child, typeof (PlotPointCollection)));
						continue;
					}
					case "Transform" :
					{
						// Going through the Transform setter raises the curve's Changed event.
						curve.Transform = (Transform3D) XmlFormatter.Extract(child, typeof (Transform3D));
						continue;
					}			
					default :
					{
						continue;
					}
				}
			}
				

			return curve;
			
		}

	}

}
