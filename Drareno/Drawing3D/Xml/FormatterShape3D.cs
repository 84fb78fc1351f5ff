/*
 * Serializes shapes to XML and back through a chain of formatters that mirrors the shape class
 * hierarchy. Each Format calls its base first and then appends its own values to node's last
 * child, the element the whole chain shares. Each Parse lets its base build and fill the object,
 * then applies its own optional settings. Bounds are written as six float attributes of one Bounds
 * element.
 */
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing3D.Xml {
  public class Shape3DFormatter : XmlFormatterAbstr {
    public Shape3DFormatter() {
      // Base constructors run first, so the most derived SetType call is the last one made.
      SetType(typeof(Shape3D));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj) {
      base.Format(doc, node, obj);
      // Bounds is appended under this element rather than under node, so this element stays node's
      // last child for the derived formatters.
      XmlElement props = (XmlElement)node.LastChild;
      Shape3D shape = (Shape3D)obj;

      XmlElement boundsNode = doc.CreateElement("Bounds");
      props.AppendChild(boundsNode);

      boundsNode.SetAttribute("X0", XmlUtil.FromFloat(shape.X0));
      boundsNode.SetAttribute("X1", XmlUtil.FromFloat(shape.X1));
      boundsNode.SetAttribute("Y0", XmlUtil.FromFloat(shape.Y0));
      boundsNode.SetAttribute("Y1", XmlUtil.FromFloat(shape.Y1));
      boundsNode.SetAttribute("Z0", XmlUtil.FromFloat(shape.Z0));
      boundsNode.SetAttribute("Z1", XmlUtil.FromFloat(shape.Z1));
    }

    public override object Parse(XmlElement elt) {
      Shape3D shape = base.Parse(elt) as Shape3D;

      // Unlike the later optional elements, Bounds is not checked for null and must be present.
      XmlElement boundsNode = elt["Bounds"];
      float x0 = XmlUtil.ToFloat(boundsNode.GetAttribute("X0"));
      float x1 = XmlUtil.ToFloat(boundsNode.GetAttribute("X1"));
      float y0 = XmlUtil.ToFloat(boundsNode.GetAttribute("Y0"));
      float y1 = XmlUtil.ToFloat(boundsNode.GetAttribute("Y1"));
      float z0 = XmlUtil.ToFloat(boundsNode.GetAttribute("Z0"));
      float z1 = XmlUtil.ToFloat(boundsNode.GetAttribute("Z1"));
      // Set assigns all six bounds at once and marks the shape invalid, so its points are rebuilt
      // on next use.
      shape.Set(x0, x1, y0, y1, z0, z1);

      return shape;
    }
  }

  public class GridShape3DFormatter : Shape3DFormatter {
    public GridShape3DFormatter() {
      SetType(typeof(GridShape3D));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj) {
      base.Format(doc, node, obj);
      XmlElement props = (XmlElement)node.LastChild;
      GridShape3D gridShape = (GridShape3D)obj;

      XmlFormatter.Append(doc, props, "GridSize", gridShape.GridSize);
    }

    public override object Parse(XmlElement elt) {
      GridShape3D gridShape = base.Parse(elt) as GridShape3D;

      XmlElement gridSize = elt["GridSize"];
      // If GridSize is absent, the parsed object keeps its current grid size; the setter
      // normalizes any value read, e.g. 7 becomes 6.
      if (gridSize != null) {
	gridShape.GridSize = (int)XmlFormatter.Extract(gridSize, typeof(int));
      }

      return gridShape;
    }
  }

  public class TriCircleFormatter : GridShape3DFormatter {
    public TriCircleFormatter() {
      SetType(typeof(TriCircle));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj) {
      base.Format(doc, node, obj);
      XmlElement props = (XmlElement)node.LastChild;
      TriCircle tri = (TriCircle)obj;

      // Axes is written through the generic Append with its AxisSet3D value and read back by
      // Extract with the same type.
      XmlFormatter.Append(doc, props, "Axes", tri.Axes);
    }

    public override object Parse(XmlElement elt) {
      TriCircle tri = base.Parse(elt) as TriCircle;

      XmlElement axesNode = elt["Axes"];
      if (axesNode != null) {
	tri.Axes = (AxisSet3D)XmlFormatter.Extract(axesNode, typeof(AxisSet3D));
      }

      return tri;
    }
  }

  public class AxisShape3DFormatter : GridShape3DFormatter {
    public AxisShape3DFormatter() {
      SetType(typeof(AxisGridShape3D));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj) {
      base.Format(doc, node, obj);
      XmlElement props = (XmlElement)node.LastChild;
      AxisGridShape3D axisShape = (AxisGridShape3D)obj;

      // Axis is stored after the bounds and GridSize, in the same element.
      XmlFormatter.Append(doc, props, "Axis", axisShape.Axis);
    }

    public override object Parse(XmlElement elt) {
      AxisGridShape3D axisShape = base.Parse(elt) as AxisGridShape3D;

      XmlElement axisIndex = elt["Axis"];
      if (axisIndex != null) {
	// Goes through the Axis setter, which invalidates the shape only when the value differs.
	axisShape.Axis = (Axis3D)XmlFormatter.Extract(axisIndex, typeof(Axis3D));
      }

      return axisShape;
    }
  }

  public class ConeFormatter : AxisShape3DFormatter {
    public ConeFormatter() {
      SetType(typeof(Cone));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj) {
      base.Format(doc, node, obj);
      XmlElement props = (XmlElement)node.LastChild;
      Cone cone = (Cone)obj;

      XmlFormatter.Append(doc, props, "Upward", cone.Upward);
    }

    public override object Parse(XmlElement elt) {
      Cone cone = base.Parse(elt) as Cone;

      XmlElement upwardNode = elt["Upward"];
      if (upwardNode != null) {
	// Setting Upward through the property invalidates the points only if the value changes.
	cone.Upward = (bool)XmlFormatter.Extract(upwardNode, typeof(bool));
      }

      return cone;
    }
  }
}
