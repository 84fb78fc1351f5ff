/*
 * Provides XML formatters for shape and shape-control types, each registering its target type with
 * SetType and building on a base formatter. Format lets the base write first, then adds the type's
 * own data to the node's last child, taken to be the element the base just appended. Parse lets
 * the base build the object, then fills in whatever child elements or Geometry attributes it
 * finds. Absent data leaves the value that base.Parse produced. The text and number formatters add
 * nothing and only register their type.
 */
using System.Xml;

using Drareno.Util;
using Drareno.Xml;

namespace Drareno.Drawing.Xml {

   #region ShapeControlFormatter

   /// <summary>
   /// Xml Formatter for ShapeControl.
   /// </summary>
   public class ShapeControlFormatter : Drareno.Xml.Formatter.Controls.ControlFormatter {

      public ShapeControlFormatter() {
         SetType(typeof(Design.ShapeControl));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj);
         // Must directly follow base.Format, because LastChild is taken to be the element the base
         // wrote; the shape is nested inside it.
         XmlElement           elt   = (XmlElement)node.LastChild;
         Design.ShapeControl shape = (Design.ShapeControl)obj;

         XmlFormatter.Append(doc, elt, "Shape", shape.Shape);
      }

      public override object Parse(XmlElement elt) {
         Design.ShapeControl ctrl = (Design.ShapeControl)base.Parse(elt);
         XmlElement shape = elt["Shape"];
         if (shape != null) {
            // Without a Shape element, the control keeps whatever Shape base.Parse left it.
            ctrl.Shape = (DShape)XmlFormatter.Extract(shape, typeof(DShape));
         }
         return ctrl;
      }
   }

   #endregion
   #region TextShapeFormatter

   /// <summary>
   /// Xml Formatter for DTextShapeBase
   /// </summary>
   public class TextShapeBaseFormatter : RectFormatter {

      public TextShapeBaseFormatter() {
         SetType(typeof(DTextShapeBase));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj);
         XmlElement      elt = (XmlElement)node.LastChild;
         DTextShapeBase txt = (DTextShapeBase)obj;

         XmlFormatter.Append(doc, elt, "TextAttrib",  txt.TextAttrib);
      }

      public override object Parse(XmlElement elt) {
         DTextShapeBase txt = (DTextShapeBase)base.Parse(elt);
         XmlElement      attr = elt["TextAttrib"];
         if (attr != null) {
            // TextAttrib is optional; without it, the text settings stay as base.Parse left them.
            txt.TextAttrib     = (TextAttrib)XmlFormatter.Extract(attr, typeof(TextAttrib));
         } 
         return txt;
      }
   }


   /// <summary>
   /// Xml Formatter
   /// </summary>
   public class TextShapeFormatter : TextShapeBaseFormatter {

      public TextShapeFormatter() {
         // This runs after the base constructor's SetType(typeof(DTextShapeBase)), so DTextShape
         // is the last type set; Format and Parse are inherited unchanged.
         SetType(typeof(DTextShape));
      }
   }

   /// <summary>
   /// Xml Formatter
   /// </summary>
   public class NumberShapeFormatter : TextShapeBaseFormatter {

      public NumberShapeFormatter() {
         SetType(typeof(DNumberShape));
      }
   }


   #endregion
   #region ImageShapeFormatter

   /// <summary>
   /// Xml Formatter for DImageShape
   /// </summary>
   public class ImageShapeFormatter : RectFormatter {

      public ImageShapeFormatter() {
         SetType(typeof(DImageShape));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj);
         XmlElement elt = (XmlElement)node.LastChild;
         DImageShape img = (DImageShape)obj;

         // All image settings go in as one ImageAttrib element through the internal property,
         // rather than as separate values.
         XmlFormatter.Append(doc, elt, "ImageAttrib", img.ImageAttrib);
      }

      public override object Parse(XmlElement elt)  {
         DImageShape img = (DImageShape)base.Parse(elt);

         XmlElement      attr = elt["ImageAttrib"];
         if (attr != null) {
            img.ImageAttrib     = (ImageAttrib)XmlFormatter.Extract(attr, typeof(ImageAttrib));
         } 
         return img;
      }
   }
   #endregion

   #region MarkerFormatter

   /// <summary>
   /// Xml Formatter for DMarkerShape.
   /// </summary>
   public class MarkerFormatter : RectBaseFormatter {

      public MarkerFormatter() {
         SetType(typeof(DMarkerShape));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj); 
         XmlElement elt = (XmlElement)node.LastChild;
         DMarkerShape mark = (DMarkerShape)obj;

         XmlFormatter.Append(doc, elt, "MarkerId", mark.MarkerId);
         // Filled is written only when true; when the element is missing, Parse leaves the value
         // base.Parse produced.
         if (mark.Filled) { 
            XmlFormatter.Append(doc, elt, "Filled", mark.Filled);
         }
      }

      public override object Parse(XmlElement elt)  {
         DMarkerShape mark = (DMarkerShape)base.Parse(elt);

         XmlElement id = elt["MarkerId"];
         if (id != null) { 
            mark.MarkerId = (MarkerId)XmlFormatter.Extract(id, typeof(MarkerId));
         }
         XmlElement filled = elt["Filled"];
         if (filled != null) { 
            mark.Filled = (bool)XmlFormatter.Extract(filled, typeof(bool));
         }
         return mark;
      }
   }
   #endregion

   #region CircleFormatter

   /// <summary>
   /// Xml Formatter for DCircle.
   /// </summary>
   public class CircleFormatter : ShapeFormatter {

      public CircleFormatter() {
         SetType(typeof(DCircle));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj);
         
         XmlElement second = (XmlElement)node.LastChild;
         DCircle   circle = (DCircle)obj;
         // Relies on ShapeFormatter having written a Geometry element inside the last child; Rad
         // is added to it as an attribute.
         XmlElement geom = second["Geometry"];

         geom.SetAttribute("Rad",  XmlUtil.FromFloat(circle.Radius));
      }

      public override object Parse(XmlElement elt) {
         DCircle   circle = (DCircle)base.Parse(elt);
         XmlElement geom = elt["Geometry"];
         if (geom != null) { 
            // Rad is read only when a Geometry element exists; otherwise the radius stays as
            // base.Parse left it.
            circle.Radius     = XmlUtil.ToFloat(geom.GetAttribute("Rad"));
         } 
         return circle;
      }
   }

   #endregion
   #region CircleSegFormatter

   /// <summary>
   /// Xml Formatter for DCircleSegment.
   /// </summary>
   public class CircleSegFormatter : CircleFormatter {

      public CircleSegFormatter() {
         SetType(typeof(DCircleSegment));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj);
         
         XmlElement second = (XmlElement)node.LastChild;
         DCircleSegment   circle = (DCircleSegment)obj;
         XmlElement geom = second["Geometry"];

         geom.SetAttribute("Sweep",  XmlUtil.FromFloat(circle.SweepAngle));
         geom.SetAttribute("Arc",  circle.IsArc.ToString());
      }

      public override object Parse(XmlElement elt) {
         DCircleSegment   circle = (DCircleSegment)base.Parse(elt);
         XmlElement       geom = elt["Geometry"];
         if (geom != null) { 
            // Assigned through SweepAngle, so values from the file outside -360..360 are clamped.
            circle.SweepAngle = XmlUtil.ToFloat(geom.GetAttribute("Sweep"));
            // Arc must hold text that bool.Parse accepts, such as the True or False that Format
            // writes through bool.ToString.
            circle.IsArc      = bool.Parse(geom.GetAttribute("Arc"));
         } 
         return circle;
      }
   }

   #endregion
   #region LineFormatter

   /// <summary>
   /// Xml Formatter for DLine.
   /// </summary>
   public class LineFormatter : ShapeFormatter {

      public LineFormatter() {
         SetType(typeof(DLine));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj);

         XmlElement second = (XmlElement)node.LastChild;
         DLine      line     = (DLine)obj;
         XmlElement geom     = second["Geometry"];

         // Only the length is added here; Parse also reads an optional Phi attribute from
         // Geometry.
         geom.SetAttribute("Len",  XmlUtil.FromFloat(line.Length));
      }

      public override object Parse(XmlElement elt) {
         DLine  line = (DLine)base.Parse(elt);
         
         XmlElement geom = elt["Geometry"];
         if (geom != null) { 
            line.Length        = XmlUtil.ToFloat(geom.GetAttribute("Len"));
            string phiAttr     = geom.GetAttribute("Phi");
            // GetAttribute returns an empty string for a missing attribute, so Phi is set only
            // when the attribute is present and non-empty.
            if (phiAttr.Length > 0) { 
               line.Phi         = XmlUtil.ToFloat(phiAttr);
            }
         }
         return line;
      }
   }

   #endregion
   #region PolygonFormatter

   /// <summary>
   /// Xml Formatter for DPolygon.
   /// </summary>
   public class PolygonFormatter : ShapeFormatter {

      public PolygonFormatter() {
         SetType(typeof(DPolygon));
      }

      public override void Format(XmlDocument doc, XmlElement node, object obj) {
         base.Format(doc, node, obj);
         
         XmlElement insert = (XmlElement)node.LastChild;
         DPolygon   poly = (DPolygon)obj;

         // Closed and Spline are written as child elements, not as Geometry attributes like the
         // circle's and line's values.
         XmlFormatter.Append(doc, insert, "Closed", poly.IsClosed);
         XmlFormatter.Append(doc, insert, "Spline", poly.IsSpline);

         // An empty polygon gets no Points element at all, so Parse then adds no points.
         if (poly.Count > 0) {
            XmlElement pts = doc.CreateElement("Points");
            insert.AppendChild(pts);
            foreach (DPoint export in poly) {
               XmlFormatter.Format(doc, pts, export);
            }
         }
      }

      public override object Parse(XmlElement elt) {
         DPolygon  poly = (DPolygon)base.Parse(elt);
         XmlElement closed = elt["Closed"];
         // Falls back to an element named IsClosed when Closed is absent; with neither, IsClosed
         // keeps the value from base.Parse.
         if (closed == null) { 
            closed = elt["IsClosed"];
         }
         if (closed != null) { 
            poly.IsClosed = (bool)XmlFormatter.Extract(closed, typeof(bool));
         } 
         XmlElement spline = elt["Spline"];
         if (spline != null) { 
            poly.IsSpline = (bool)XmlFormatter.Extract(spline, typeof(bool));
         } 
         XmlElement pts = elt["Points"];
         if (pts != null) { 
            DPoint export;
            // Each child is parsed as a DPoint and appended in document order, after any points
            // base.Parse may have left, so the saved point order is kept.
            foreach (XmlElement pt in pts.ChildNodes) {
               export = (DPoint)XmlFormatter.Parse(pt);
               poly.Add(export);
            }
         }
         return poly;
      }
   }
   #endregion

   #region ShapeCollFormatter

   /// <summary>
   /// Xml Formatter for DShapeCollection.
   /// </summary>
   public class ShapeCollFormatter : Drareno.Xml.Formatter.Collections.IListFormatter {

      public ShapeCollFormatter() {
         // Only registers DShapeCollection; writing and reading its items is left to the inherited
         // list formatter.
         SetType(typeof(DShapeCollection));
      }
   }
   #endregion
}
