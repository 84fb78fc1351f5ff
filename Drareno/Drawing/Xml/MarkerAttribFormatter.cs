/*
 * Writes and reads a MarkerAttrib. The marker id and fill flag go into attributes, and the pen and
 * brush go into child elements written by PenBrushFormatter. Parse does not call the base parse;
 * it rebuilds the marker from the attributes and children alone.
 */
using System;
using System.Drawing;
using System.Xml;
using Drareno.Xml;

namespace Drareno.Drawing.Xml
{
public class MarkerAttribFormatter : PenBrushFormatter
{

	public MarkerAttribFormatter()
	{
		SetType(typeof(MarkerAttrib));
	}

	/// <summary>
	/// The element is named by the full type name, namespace included.
	/// </summary>
	public override string FormatName
	{
		get { return FormatType.FullName; }
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		base.Format(doc, node, obj);
		
		MarkerAttrib marker = (MarkerAttrib) obj;
		XmlElement elt = (XmlElement) node.LastChild;
		elt.SetAttribute("MarkerId", marker.MarkerId.ToString());
		elt.SetAttribute("Filled", marker.Filled.ToString());
		
		if (marker.Pen != null)
			PenBrushFormatter.FormatPen(doc, elt, "Pen", marker.Pen);
		if (marker.Brush != null)
			PenBrushFormatter.FormatBrush(doc, elt, "Brush", marker.Brush);
	}

	public override object Parse(System.Xml.XmlElement elt)
	{
		MarkerAttrib marker = new MarkerAttrib();

		string type = elt.GetAttribute("MarkerId");
		if (type.Length > 0)
			marker.MarkerId = (MarkerId) Enum.Parse(typeof(MarkerId), type);
		string filled = elt.GetAttribute("Filled");
		if (filled != null && filled.Length > 0)
			marker.Filled = Boolean.Parse(filled);

		// Every child node must be an element, because the foreach casts each one to XmlElement,
		// so a text or comment node throws. Unknown names are skipped, and a later Pen or Brush
		// child overrides an earlier one.
		foreach (XmlElement child in elt.ChildNodes)
		{
			switch (String.Intern(child.Name))
			{
			case "Pen":
				// An inline pen is passed through PenContainer.Instance.Get before it is stored;
				// an inline brush goes through BrushContainer the same way.
				Pen pen = (Pen) XmlFormatter.Extract(child, typeof(Pen));
				marker.Pen = PenContainer.Instance.Get(pen);
				break;
			case "PenRef":
				marker.Pen = PenBrushFormatter.ExtractPenRef(child);
				break;
			case "Brush":
				Brush brush = (Brush) XmlFormatter.Extract(child, typeof(Brush));
				marker.Brush = BrushContainer.Instance.Get(brush);
				break;
			case "BrushRef":
				marker.Brush = PenBrushFormatter.ExtractBrushRef(child);
				break;
			}
		}

		return marker;
	}

}
}
