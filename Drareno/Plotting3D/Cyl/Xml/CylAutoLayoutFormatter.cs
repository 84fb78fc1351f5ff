/*
 * Writes a CylAutoLayout to XML and reads it back. Format adds one element named by FormatName
 * under the given node, holding an Enabled child, a Size element with Left, Right and Top
 * attributes and an Align element with the Hor and Vert enum names. Parse expects an element with
 * those children and rebuilds a new layout from them.
 */
using System;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Plotting3D.Cyl.Xml;

namespace Drareno.Plotting3D.Cyl.Xml
{
  public class CylAutoLayoutFormatter: XmlFormatterAbstr
  {
    public CylAutoLayoutFormatter()
    {
      SetType(typeof(CylAutoLayout));
    }

    public override
    void Format(XmlDocument doc, XmlElement node, Object obj)
    {
      CylAutoLayout layout = (CylAutoLayout)obj;

      // erstmal das AutoLayout-Element:
      XmlElement autoLayoutNode = doc.CreateElement(FormatName);
      node.AppendChild(autoLayoutNode);
      XmlFormatter.Append(doc, autoLayoutNode, "Enabled", layout.Enabled);

      XmlElement sizeNode = doc.CreateElement("Size");
      autoLayoutNode.AppendChild(sizeNode);
      sizeNode.SetAttribute("Left", XmlUtil.FromFloat(layout.LeftColumnWidth));
      sizeNode.SetAttribute("Right", XmlUtil.FromFloat(layout.RightColumnWidth));
      sizeNode.SetAttribute("Top", XmlUtil.FromFloat(layout.TopRowHeight));

      XmlElement alignNode = doc.CreateElement("Align");
      autoLayoutNode.AppendChild(alignNode);
      // ToString gives the enum member name, which is the form Enum.Parse in Parse reads back.
      alignNode.SetAttribute("Hor", layout.HorAlign.ToString());
      alignNode.SetAttribute("Vert", layout.VertAlign.ToString());
    }

    public override object Parse(XmlElement elt)
    {
      CylAutoLayout layout = new CylAutoLayout();
      // Children are matched by name in document order. Unknown names are skipped, and a missing
      // child leaves that part as the new CylAutoLayout set it.
      foreach (XmlElement node in elt.ChildNodes) {
        switch(node.Name) {
          case "Enabled":
            layout.Enabled = (bool)XmlFormatter.Extract(node, typeof(bool));
            break;
          case "Size":
            layout.Clear();
            layout.LeftColumnWidth = XmlUtil.ToFloat(node.GetAttribute("Left"));
            layout.RightColumnWidth = XmlUtil.ToFloat(node.GetAttribute("Right"));
            layout.TopRowHeight = XmlUtil.ToFloat(node.GetAttribute("Top"));
            break;
          case "Align":
            // A Hor or Vert value that names no enum member makes Enum.Parse throw. This includes
            // an absent attribute, which GetAttribute returns as an empty string.
            layout.HorAlign = (CylHorAlign)Enum.Parse(typeof(CylHorAlign), node.GetAttribute("Hor"));
            layout.VertAlign = (CylVertAlign)Enum.Parse(typeof(CylVertAlign), node.GetAttribute("Vert"));
            break;
        }
      }
      return layout;
    }
  }
}
