/*
 * Writes the collection's grid count, interpolation mode and sort order to XML as child elements,
 * and sets them again on parse.
 */
using System;
using System.Xml;
using Drareno.Plotting.Xml;

using Drareno.Xml.Formatter;
using Drareno.Xml;
using Drareno.Alias;
using Drareno.Alias.Xml;

using Drareno.Services;

namespace Drareno.Plotting3D.Xml
{	
	public class PlotCurves3DFormatter : NamedListBaseFormatter
	{
		public PlotCurves3DFormatter()
		{
			SetType(typeof (PlotCurves3D));
		}
		
		public override void Format(XmlDocument doc, XmlElement node, Object obj)
		{
			base.Format(doc, node, obj);
			XmlElement elt = (XmlElement) node.LastChild;

			PlotCurves3D curves = (PlotCurves3D) obj;
			// A grid count of 0 and MainAxis order match the constructor defaults, so they are
			// omitted and come back simply by not being present.
			if (curves.PointsOnGrid > 0)
				XmlFormatter.Append(doc, elt, "PointsOnGrid", curves.PointsOnGrid);
			// The constructor default is Radial, so a Radial mode is left out here, while
			// any other mode is written and restored on load.
			if (curves.InterpolationMode != InterpolationMode.Radial)
				XmlFormatter.Append(doc, elt, "InterpolationMode", curves.InterpolationMode);
			if (curves.Order != PlotCurves3D.SortOrder.MainAxis)
				XmlFormatter.Append(doc, elt, "SortOrder", curves.Order);
		}

		public override Object Parse(XmlElement elt)
		{
			PlotCurves3D curves = (PlotCurves3D) base.Parse(elt);
			
			foreach (XmlElement child in elt.ChildNodes)
			{
				switch (child.Name)
				{
					case "PointsOnGrid":
					{
						// Each value goes through the public setter, so the grid count is clamped
						// to 0..1440. Both grid settings are pushed to every curve already in the
						// collection, and each raises an Update.
						curves.PointsOnGrid = (int) XmlFormatter.Extract(child, typeof (int));
						continue;
					}
					case "InterpolationMode":
					{
						curves.InterpolationMode = (InterpolationMode) XmlFormatter.Extract(child, typeof (InterpolationMode));
						continue;
					}
					case "SortOrder" :
					{
						curves.Order = (PlotCurves3D.SortOrder) XmlFormatter.Extract(child, typeof (PlotCurves3D.SortOrder));
						continue;
					}			
					default :
					{
						continue;
					}
				}
			}
			return curves;
		}
	}
}
