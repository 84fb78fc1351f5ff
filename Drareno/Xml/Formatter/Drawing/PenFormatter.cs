/*
 * Writes a Pen as an element with child values and rebuilds a Pen from them. Format reads from a
 * clone of the pen and always writes Color and Width. It writes each other setting only when it
 * differs from the value tested for. Parse needs a Color child to create the Pen and then applies
 * every other child it recognises.
 */
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drareno.Xml.Formatter.Drawing
{
public class PenFormatter : XmlFormatterAbstr
{
	public PenFormatter () { 
		SetType (typeof(Pen)); 
	}
	
	public override void Format (XmlDocument doc, XmlElement node, object obj)
	{
		XmlElement pen = doc.CreateElement (FormatName);
		node.AppendChild (pen);
		
		Pen p;
		// The pen is cloned while a lock on it is held, and every property below is read from that
		// copy. The lock only excludes code that also locks the same Pen object.
		lock (obj) {
			p = (Pen) (((Pen)obj).Clone());
		}
		
		XmlFormatter.Append (doc, pen, "Color", p.Color);
		XmlFormatter.Append (doc, pen, "Width", p.Width);
		
		if (p.Alignment != PenAlignment.Center) {
			XmlFormatter.Append (doc, pen, "Alignment", p.Alignment);
		}
		
		float[] compoundArray = p.CompoundArray;
		if (compoundArray != null && compoundArray.Length > 0) {
			XmlFormatter.Append (doc, pen, "CompoundArray", compoundArray);
		}
		
		if (!p.Transform.IsIdentity) {
			XmlFormatter.Append (doc, pen, "Transform", p.Transform);
		}
		
		if (p.DashCap != DashCap.Flat) {
			XmlFormatter.Append (doc, pen, "DashCap", p.DashCap);
		}

		if (p.DashOffset != 0.0F) {
			XmlFormatter.Append (doc, pen, "DashOffset", p.DashOffset);
		}

		if (p.DashStyle != DashStyle.Solid) {
			XmlFormatter.Append (doc, pen, "DashStyle", p.DashStyle);
		}
		
		if (p.EndCap != LineCap.Flat) {
			XmlFormatter.Append (doc, pen, "EndCap", p.EndCap);
		}

		if (p.StartCap != LineCap.Flat) {
			XmlFormatter.Append (doc, pen, "StartCap", p.StartCap);
		}

		if (p.LineJoin != LineJoin.Miter) {
			XmlFormatter.Append (doc, pen, "LineJoin", p.LineJoin);
		}

		if (p.MiterLimit != 10.0F) {
			XmlFormatter.Append (doc, pen, "MiterLimit", p.MiterLimit);
		}
	}


	public override object Parse (XmlElement elt)
	{	
		XmlElement colorNode = elt["Color"];
		// Without a Color child there is nothing to construct the pen from, so the caller receives
		// null.
		if (colorNode == null) 
			return null;
		
		Color color = (Color)XmlFormatter.Extract(colorNode, typeof (Color));
		Pen p = new Pen (color);
		
		// The Color child matches no case and is skipped here. Absent elements leave the new pen's
		// settings as they are, so omitted values come back only as far as they equal a new Pen's
		// defaults.
		foreach (XmlElement node in elt.ChildNodes) {
			switch (node.Name) {
				case "Alignment":
					p.Alignment = (PenAlignment)XmlFormatter.Extract(node, typeof (PenAlignment));
					break;
				case "Width":
					p.Width = (float)XmlFormatter.Extract(node, typeof (float));
					break;
				case "CompoundArray":
					p.CompoundArray = (float[])XmlFormatter.Extract(node, typeof (float[]));
					break;
				case "Transform":
					p.Transform = (Matrix)XmlFormatter.Extract (node, typeof (Matrix));
					break;
				case "DashCap":
					p.DashCap = (DashCap)XmlFormatter.Extract (node, typeof (DashCap));
					break;
				case "DashOffset":
					p.DashOffset = (float)XmlFormatter.Extract (node, typeof (float));
					break;
				case "DashStyle":
					p.DashStyle = (DashStyle)XmlFormatter.Extract (node, typeof (DashStyle));
					break;
				case "EndCap":
					p.EndCap = (LineCap)XmlFormatter.Extract (node, typeof (LineCap));
					break;
				case "StartCap":
					p.StartCap = (LineCap)XmlFormatter.Extract (node, typeof (LineCap));
					break;
				case "LineJoin":
					p.LineJoin = (LineJoin)XmlFormatter.Extract (node, typeof (LineJoin));
					break;
				case "MiterLimit":
					p.MiterLimit = (float)XmlFormatter.Extract (node, typeof (float));
					break;
			}
		}
		return p;
	}
}
}
