/*
 * Extends the plot formatter so a Plot3D also stores its 3D transform and curves. Format and Parse
 * first let PlotFormatter handle the common plot data. They then add or read the Transform and
 * Curves children of the same plot element.
 */
using System;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Plotting.Xml;
using Drareno.Plotting3D.Xml;
using Drareno.Plotting3D;
using Drareno.Drawing3D;

namespace Drareno.Plotting3D.Xml
{
  public class Plot3DFormatter: PlotFormatter
  {
    public Plot3DFormatter()
    {
      SetType(typeof(Plot3D));
    }

    public override
    void Format(XmlDocument doc, XmlElement node, Object obj)
    {
      // first of all: Plot ( also "Surrounding" )
      base.Format(doc, node, obj);

      // After that, the Transform and the Curves...
      XmlElement plotNode = (XmlElement)node.LastChild;
      // plotNode, taken above as the last child of node, is the element base.Format just appended,
      // so the transform and curves land inside it.
      Plot3D p3d = (Plot3D)obj;

      // erstmal Xlt für die Transform
      XmlFormatter.Append(doc, plotNode, "Transform", p3d.Transform);
      // Curves
      if (p3d.Curves.Count > 0) {
        // An empty curve collection writes no Curves element, and Parse then leaves the curves as
        // base.Parse produced them.
        XmlFormatter.Append(doc, plotNode, "Curves", p3d.Curves);
      }
    }

    public override Object Parse(XmlElement elt)
    {
      Plot3D p3d = (Plot3D)base.Parse(elt);

      PlotCurves3D curves;
      PlotCurve3D curve;
      foreach (XmlElement node in elt.ChildNodes) {
        switch(node.Name) {
          case "Transform":
            p3d.Transform = (Transform3D)XmlFormatter.Extract(node, typeof(Transform3D));
            break;
          // Curves
          case "Curves":
            curves = (PlotCurves3D)XmlFormatter.Extract(node, typeof(PlotCurves3D));
            // Curves are added to the plot's own collection by key. The interpolation mode, grid
            // flag and order are copied after them.
            foreach (string key in curves.Keys) {
              curve = curves[key];
              p3d.Curves.Add(key, curve);
            }
            p3d.Curves.InterpolationMode = curves.InterpolationMode;
            p3d.Curves.PointsOnGrid = curves.PointsOnGrid;
            p3d.Curves.Order = curves.Order;
            break;
        }
      }
      return p3d;
    }
  }
}
