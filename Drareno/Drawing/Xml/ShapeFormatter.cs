/*
 * Converts shapes to XML and back through a chain of formatters, where each subclass first calls
 * its base and then adds to the same element. Format depends on the base call having appended the
 * shape's element as the last child of node. ShapeFormatter also creates a Geometry child, and the
 * rectangle formatters add W, H and Rad attributes to it. Parse mirrors this: the base call builds
 * the object, then each level reads its own attributes back from the Geometry child. Pens and
 * brushes are accepted either as inline Pen/Brush elements or as PenRef/BrushRef references.
 */
using System;
using System.Xml;
using System.Drawing;

using Drareno.Xml;
using Drareno.Drawing;

namespace Drareno.Drawing.Xml
{
	/// <summary>
	/// Base for all shapes
	/// </summary>
	public class ShapeFormatter : PenBrushFormatter
	{
		/// <summary>
		/// Default is Base-Shape formatter
		/// </summary>
		public ShapeFormatter()
		{
			// A derived formatter's constructor body runs after this one, so its own SetType call
			// is the last one made for that instance.
			SetType(typeof(DShape));
		}

		/// <summary>
		/// Format Base-Shape to XML
		/// </summary>
		public override void Format(XmlDocument doc, XmlElement node, Object obj)
		{
			base.Format(doc, node, obj);

			// The element for obj is taken as node's last child, so this works only if base.Format
			// appended that element last and nothing after it.
			XmlElement elt = (XmlElement) node.LastChild;
			DShape shape = (DShape) obj;
			// An empty alias key is not written, so Parse treats it like a missing one and leaves
			// AliasKey as the new object has it.
			if (shape.AliasKey != null && shape.AliasKey.Length > 0)
				elt.SetAttribute("AliasKey", shape.AliasKey);

			XmlElement geom = doc.CreateElement("Geometry");
			elt.AppendChild(geom);
			geom.SetAttribute("X", XmlUtil.FromFloat(shape.X));
			geom.SetAttribute("Y", XmlUtil.FromFloat(shape.Y));
			// Phi and Offset are written only when non-zero; when they are absent, Parse keeps the
			// object's own values.
			if (shape.Phi != 0)
				geom.SetAttribute("Phi", XmlUtil.FromFloat(shape.Phi));
			if (shape.ShadowOffset != 0)
				geom.SetAttribute("Offset", XmlUtil.FromFloat(shape.ShadowOffset));

			// Pen and brush follow Geometry as further children of the shape element.
			FormatPen(doc, elt, "Pen", shape.Pen);
			FormatBrush(doc, elt, "Brush", shape.Brush);
		}

		/// <summary>
		/// Parse XML node into Base-Shape object
		/// </summary>
		public override Object Parse(XmlElement elt)
		{
			// The base parser creates the object, and the cast requires it to be a DShape or a
			// subclass.
			DShape shape = (DShape) base.Parse(elt);
			string k = elt.GetAttribute("AliasKey");
			if (k != null && k.Length > 0)
				shape.AliasKey = k;
			// The foreach casts every child node to XmlElement, so the shape element must contain
			// only elements; unknown element names fall through the switch and are ignored.
			foreach (XmlElement child in elt.ChildNodes)
			{
				switch (child.Name)
				{
					case "Geometry":
                        // X and Y are always read, while Phi and Offset are read only when present
                        // and non-empty.
                        shape.X = XmlUtil.ToFloat(child.GetAttribute("X"));
                        shape.Y = XmlUtil.ToFloat(child.GetAttribute("Y"));
                        string rot = child.GetAttribute("Phi");
                        if (rot.Length > 0)
                            shape.Phi = XmlUtil.ToFloat(rot);

                        string shadow = child.GetAttribute("Offset");
                        if (shadow.Length > 0)
                            shape.ShadowOffset = XmlUtil.ToFloat(shadow);

						break;
					case "Pen":
						// An inline pen is first extracted, then passed through the PenContainer,
						// and the pen returned from Get is the one stored on the shape.
						Pen pen = (Pen) XmlFormatter.Extract(child, typeof(Pen));
						shape.Pen = PenContainer.Instance.Get(pen);
						break;
					case "PenRef":
						shape.Pen = ExtractPenRef(child);
						break;
					case "Brush":
						Brush brush = (Brush) XmlFormatter.Extract(child, typeof(Brush));
						shape.Brush = BrushContainer.Instance.Get(brush);
						break;
					case "BrushRef":
						shape.Brush = ExtractBrushRef(child);
						break;
				}
			}
			return shape;
		}
	}

	//======================================================================

	/// <summary>
	/// Rectangle base shape (derivded from base shape)
	/// </summary>
	public class RectBaseFormatter : ShapeFormatter
	{
		/// <summary>
		/// Parent is Base-Shape
		/// </summary>
		public RectBaseFormatter()
		{
			SetType(typeof(DRectBase));
		}

		/// <summary>
		/// Append width and height
		/// </summary>
		public override void Format(XmlDocument doc, XmlElement node, Object obj)
		{
			base.Format (doc, node, obj);
			XmlElement elt = (XmlElement) node.LastChild;
			DRectBase rect = (DRectBase) obj;
			// The indexer returns the first child element named Geometry, which
			// ShapeFormatter.Format has just created, so W and H end up beside X and Y.
			XmlElement geom = (XmlElement) elt["Geometry"];
			geom.SetAttribute("W", XmlUtil.FromFloat(rect.Width));
			geom.SetAttribute("H", XmlUtil.FromFloat(rect.Height));
		}

		/// <summary>
		/// Extract Base-Shape, append rectangle width/height
		/// </summary>
		public override Object Parse(XmlElement elt)
		{
			DRectBase rect = (DRectBase) base.Parse(elt);
			XmlElement geom = (XmlElement) elt["Geometry"];
			// If there is no Geometry child, width and height keep the values the new object
			// already has.
			if (geom != null)
			{
				rect.Width = XmlUtil.ToFloat(geom.GetAttribute("W"));
				rect.Height = XmlUtil.ToFloat(geom.GetAttribute("H"));
			}
			return rect;
		}
	}

	/// <summary>
	/// Rectangle shape (derived from rectangle base shape)
	/// </summary>
	public class RectFormatter : RectBaseFormatter
	{
		/// <summary>
		/// Parent is Rectangle Base-Shape
		/// </summary>
		public RectFormatter()
		{
			SetType(typeof(DRect));
		}

		/// <summary>
		/// Append border radius and style
		/// </summary>
		public override void Format(XmlDocument doc, XmlElement node, Object obj)
		{
			base.Format (doc, node, obj);
			XmlElement elt = (XmlElement) node.LastChild;
			DRect rect = (DRect) obj;
			XmlElement geom = (XmlElement) elt["Geometry"];
			// A zero radius is omitted, and Parse then leaves the object's own radius in place.
			if (rect.BorderRadius != 0)
				geom.SetAttribute("Rad", XmlUtil.FromFloat(rect.BorderRadius));
			// Unlike the radius, the border style is stored as its own child element, and only
			// when it is not None.
			if (rect.BorderStyle != BorderStyle.None)
				XmlFormatter.Append(doc, elt, "BorderStyle", rect.BorderStyle);
		}

		/// <summary>
		/// Extract Rectangle-Base-Shape, append border radius and style
		/// </summary>
		public override Object Parse(XmlElement elt)
		{
			DRect rect = (DRect) base.Parse(elt);
			XmlElement geom = (XmlElement) elt["Geometry"];
			if (geom != null)
			{
				string rad = geom.GetAttribute("Rad");
				if (rad != null && rad.Length > 0)
					rect.BorderRadius = XmlUtil.ToFloat(rad);
			}
			XmlElement se = (XmlElement) elt["BorderStyle"];
			if (se != null)
			{
				try
				{
					// When the stored style cannot be extracted, the rectangle falls back to
					// Separator instead of keeping its previous value.
					rect.BorderStyle = (BorderStyle) XmlFormatter.Extract(se, typeof(BorderStyle));
				}
				catch (Exception)
				{
					rect.BorderStyle = BorderStyle.Separator;
				}
			}
			return rect;
		}
	}
}
