/*
 * Serialises one table cell and reads it back. Format lets the base formatter append the element,
 * then adds under it the alignment defaults, alias key, border pens, cell span, brush,
 * orientation, colour table and the cell's drawables. Parse starts from the base result and
 * applies the same pieces, matching child elements by name.
 */
using System.Drawing;
using System.Xml;
using Drareno.Services.Drawing;
using Drareno;
using Drareno.Alias;
using Drareno.Collections;
using Drareno.Collections.Xml;
using Drareno.Drawing;
using Drareno.Xml;

namespace Drareno.Collections.Xml {
public class TableItemFormatter : Drareno.Drawing.Xml.FullAlignFormatter
{
  public TableItemFormatter() : base()
  {
    SetType (typeof (TableItem));
  }

  public override void Format (XmlDocument doc, XmlElement node, object obj)
  {
    base.Format (doc, node, obj);

    // The base call appended the cell element, so it is the node's last child.
    XmlElement elt = (XmlElement)node.LastChild;

    TableItem item = (TableItem)obj;

    // Format IFullAlignable attribs
    FormatAlignable (doc, elt, item);

    // Format anything else
    if (item.AliasKey != null && item.AliasKey.Length > 0)
      elt.SetAttribute ("AliasKey", item.AliasKey);

    Drawing.Xml.PenBrushFormatter.FormatPen 
      (doc, elt, "HorBorderPen", item.HorBorderPen);
    Drawing.Xml.PenBrushFormatter.FormatPen 
      (doc, elt, "VertBorderPen", item.VertBorderPen);

    // A span is only written when it differs from 1 by 1; for example, a cell covering two columns
    // writes CellSize 2,1.
    if (item.CellWidth != 1 || item.CellHeight != 1)
    {
      Size cellSize = new Size (item.CellWidth, item.CellHeight);
      XmlFormatter.Append (doc, elt, "CellSize", cellSize);
    }

    Drawing.Xml.PenBrushFormatter.FormatBrush (doc, elt, "Brush", item.Brush);

    if (item.Orientation != ItemOrient.Normal)
      XmlFormatter.Append (doc, elt, "Orientation", item.Orientation);

    if (item.ColorTable != null)
      XmlFormatter.Append (doc, elt, "ColorTable", item.ColorTable);

    // Empty cells write no Drawables element.
    if (item.Count > 0)
    {
      XmlElement drw_elt = doc.CreateElement ("Drawables");
      elt.AppendChild (drw_elt);

      // Drawables are written in the cell's enumeration order, which Parse restores by adding them
      // one after another.
      foreach (IScaledDrawable drw in item)
        XmlFormatter.Append (doc, drw_elt, "Drawable", drw);
    }

    return;
  }

  public override object Parse (XmlElement elt)
  {
    // The base parser supplies the TableItem instance that the remaining steps fill in.
    TableItem item = (TableItem)base.Parse (elt);

    // AliasKey
    string alias = elt.GetAttribute ("AliasKey");
    if (alias != null && alias.Length > 0)
      item.AliasKey = alias;

    ParseAlignable (elt, item);

    // Parse all other nodes
    foreach (XmlElement sub in elt.ChildNodes)
    {
      switch (sub.Name)
      {
        // Both span dimensions come from one Size element.
        case "CellSize":
          Size cellSize = (Size)XmlFormatter.Extract (sub, typeof (Size));
          item.CellWidth = cellSize.Width;
          item.CellHeight = cellSize.Height;
          break;

        // An inline pen is replaced by the instance PenContainer returns, while the ...Ref forms
        // resolve a reference instead.
        case "HorBorderPen":
          Pen hPen = (Pen)XmlFormatter.Extract (sub, typeof (Pen));
          item.HorBorderPen = PenContainer.Instance.Get (hPen);
          break;

        case "HorBorderPenRef":
          item.HorBorderPen 
            = Drawing.Xml.PenBrushFormatter.ExtractPenRef (sub);
          break;

        case "VertBorderPen":
          Pen vPen = (Pen)XmlFormatter.Extract (sub, typeof (Pen));
          item.VertBorderPen = PenContainer.Instance.Get (vPen);
          break;

        case "VertBorderPenRef":
          item.VertBorderPen 
            = Drawing.Xml.PenBrushFormatter.ExtractPenRef (sub);
          break;

        case "Brush":
          item.Brush = (Brush)XmlFormatter.Extract (sub, typeof (Brush));
          item.Brush = BrushContainer.Instance.Get (item.Brush);
          break;

        case "BrushRef":
          item.Brush = Drawing.Xml.PenBrushFormatter.ExtractBrushRef (sub);
          break;

        case "Orientation":
          item.Orientation =(ItemOrient)XmlFormatter.Extract 
            (sub, typeof (ItemOrient));
          break;

        case "ColorTable":
          item.ColorTable 
            = (ColorTable)XmlFormatter.Extract (sub, typeof (ColorTable));
          break;

        case "Drawables":
          foreach (XmlElement data in sub.ChildNodes)
          {
            IScaledDrawable drw = (IScaledDrawable)XmlFormatter.Extract 
              (data, typeof (IScaledDrawable));

            // Drawables that extract as null are skipped rather than added.
            if (drw != null)
              item.Add (drw);
          }
          break;
      }
    }

    return item;
  }
}

} // end of namespace Drareno.Collections.Xml
