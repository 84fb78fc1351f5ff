/*
 * Writes a table to XML and rebuilds it from that XML. Format emits the alias key, a Dimension
 * element with the row and column counts, the table-wide drawing defaults, and an Items element.
 * Items holds one Item per cell in row-major order, each tagged with Row and Col. Column width and
 * attributes ride on the cells of the first row, and row height and attributes on the cells of the
 * first column. Parse reads Dimension first to size the new table, then fills the cells and, from
 * those same cells, the column and row settings.
 */
using System;
using System.Drawing;
using System.Xml;
using Drareno;
using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Xml;

namespace Drareno.Collections.Xml
{

  public class TableFormatter : Drareno.Drawing.Xml.FullAlignFormatter
  {
    public TableFormatter() : base ()
    {
      SetType (typeof (Table));
    }

    public override void Format (XmlDocument doc, XmlElement node, object obj)
    {
      // FormatName names the table element, and everything written below is nested under it.
      XmlElement elt = doc.CreateElement (FormatName);
      node.AppendChild (elt);

      Table table = (Table)obj;

      // An empty or missing alias key writes no attribute, so Parse leaves the key unset.
      if (table.AliasKey != null && table.AliasKey.Length > 0)
        elt.SetAttribute ("AliasKey", table.AliasKey);

      XmlElement dim_elt = doc.CreateElement ("Dimension");
      dim_elt.SetAttribute ("Rows", table.RowCount.ToString());
      dim_elt.SetAttribute ("Columns", table.ColumnCount.ToString());
      elt.AppendChild (dim_elt);

      // Drawing-related attributes
      FormatAlignable (doc, elt, table);

      // For each of these pens and the brush, Parse accepts both an inline element and a ...Ref
      // element.
      Drawing.Xml.PenBrushFormatter.FormatPen (doc, elt, 
        "HorBorderPen", table.HorBorderPen);
      Drawing.Xml.PenBrushFormatter.FormatPen (doc, elt, 
        "VertBorderPen", table.VertBorderPen);
      Drawing.Xml.PenBrushFormatter.FormatBrush (doc, elt, 
        "Brush", table.Brush);

      // Normal orientation is not written; Parse only sets Orientation when the element is
      // present.
      if (table.Orientation != ItemOrient.Normal)
        XmlFormatter.Append (doc, elt, "Orientation", 
          table.Orientation);
      if (table.ColorTable != null)
        XmlFormatter.Append (doc, elt, "ColorTable", table.ColorTable);

      // Format the content
      XmlElement items_elt = doc.CreateElement ("Items");
      elt.AppendChild (items_elt);

      // For example, a 2 by 3 table gives six Item elements. Cells (0,0), (0,1) and (0,2) carry
      // Width and ColAttribs, and cells (0,0) and (1,0) carry Height and RowAttribs, so cell (0,0)
      // carries both.
      for (int i = 0; i < table.RowCount; i++)
      {
        for (int j = 0; j < table.ColumnCount; j++)
        {
          XmlFormatter.Append (doc, items_elt, "Item", table[i][j]);
          // The cell element just appended is the last child of Items, which is how the Row and
          // Col tags reach it.
          XmlElement content_elt = (XmlElement)items_elt.LastChild;
          content_elt.SetAttribute ("Row", i.ToString());
          content_elt.SetAttribute ("Col", j.ToString());

          // Column settings are written once, on the column's cell in row 0.
          if (i == 0)
          {
            Column col = table.GetColumn (j);
            content_elt.SetAttribute ("Width", 
              XmlUtil.FromFloat (col.Width));

            // Column attributes go in a ColAttribs child of the cell, which Parse looks up by name
            // through the cell's indexer.
            XmlElement attrib_elt = doc.CreateElement ("ColAttribs");

            // Alias
            IAlias alias = col;
            if (alias.AliasKey != null && alias.AliasKey.Length > 0)
              attrib_elt.SetAttribute ("AliasKey", alias.AliasKey);

            // Drawing-related attributes
            FormatAlignable (doc, attrib_elt, col);

            Drawing.Xml.PenBrushFormatter.FormatPen 
              (doc, attrib_elt, "VertBorderPen", col.VertBorderPen);
            Drawing.Xml.PenBrushFormatter.FormatBrush 
              (doc, attrib_elt, "Brush", col.Brush);

            if (col.Orientation != ItemOrient.Normal)
              XmlFormatter.Append (doc, attrib_elt, "Orientation", 
                col.Orientation);
            if (col.ColorTable != null)
              XmlFormatter.Append (doc, attrib_elt, "ColorTable", 
                col.ColorTable);

            content_elt.AppendChild (attrib_elt);
          }

          // Row settings are written once, on the row's cell in column 0.
          if (j == 0)
          {
            Row row = table.GetRow (i);
            content_elt.SetAttribute ("Height", 
              XmlUtil.FromFloat (row.Height));

            XmlElement attrib_elt = doc.CreateElement ("RowAttribs");

            // Alias
            IAlias alias = row;
            if (alias.AliasKey != null && alias.AliasKey.Length > 0)
              attrib_elt.SetAttribute ("AliasKey", alias.AliasKey);

            // Drawing-related attributes
            FormatAlignable (doc, attrib_elt, row);
            Drawing.Xml.PenBrushFormatter.FormatPen (doc, attrib_elt, 
              "HorBorderPen", row.HorBorderPen);
            Drawing.Xml.PenBrushFormatter.FormatBrush (doc, attrib_elt, 
              "Brush", row.Brush);
            if (row.Orientation != ItemOrient.Normal)
              XmlFormatter.Append (doc, attrib_elt, "Orientation", 
                row.Orientation);
            if (row.ColorTable != null)
              XmlFormatter.Append (doc, attrib_elt, "ColorTable", 
                row.ColorTable);

            content_elt.AppendChild (attrib_elt);
          }
        }
      }
    }

    public override object Parse (XmlElement elt)
    {
      // Without a Dimension element there is no size to build from, so null is returned instead of
      // a table.
      XmlElement dim_elt = elt["Dimension"];

      if (dim_elt == null)
        return null;

      int rows = XmlUtil.ToInt (dim_elt.GetAttribute ("Rows"));
      int cols = XmlUtil.ToInt (dim_elt.GetAttribute ("Columns"));

      // The table is sized up front, and the cells that follow are placed by their Row and Col
      // attributes, not by their order.
      Table table = new Table (rows, cols);

      // AliasKey
      string alias = elt.GetAttribute ("AliasKey");
      if (alias != null && alias.Length > 0)
        table.AliasKey = alias;

      // Inline pens pass through this service and inline brushes through BrushContainer, so the
      // table holds the instance returned by Get rather than the freshly extracted object.
      Services.Drawing.IPenService penServ = PenContainer.Instance;

      ParseAlignable (elt, table);

      // Children are handled by name; names not listed, including the already-read Dimension, fall
      // through the switch.
      foreach (XmlElement sub in elt.ChildNodes)
      {
        switch (sub.Name)
        {
          case "HorBorderPen":
            // For example, a HorBorderPen child is extracted as a Pen and then replaced by the
            // instance penServ.Get returns for it.
            Pen hBorderPen = (Pen)XmlFormatter.Extract (sub, typeof (Pen));
            table.HorBorderPen = penServ.Get (hBorderPen);
            break;

          // A ...Ref element resolves the pen through ExtractPenRef instead of describing the pen
          // inline.
          case "HorBorderPenRef":
            table.HorBorderPen 
              = Drawing.Xml.PenBrushFormatter.ExtractPenRef (sub);
            break;

          case "VertBorderPen":
            Pen vBorderPen = (Pen)XmlFormatter.Extract (sub, typeof (Pen));
            table.VertBorderPen = penServ.Get (vBorderPen);
            break;

          case "VertBorderPenRef":
            table.VertBorderPen 
              = Drawing.Xml.PenBrushFormatter.ExtractPenRef (sub);
            break;

          case "Brush":
            table.Brush = (Brush)XmlFormatter.Extract (sub, typeof (Brush));
            table.Brush = BrushContainer.Instance.Get (table.Brush);
            break;

          case "BrushRef":
            table.Brush = Drawing.Xml.PenBrushFormatter.ExtractBrushRef (sub);
            break;

          case "Orientation":
            table.Orientation 
              = (ItemOrient)XmlFormatter.Extract (sub, typeof (ItemOrient));
            break;

          case "ColorTable":
            table.ColorTable 
              = (ColorTable)XmlFormatter.Extract (sub, typeof (ColorTable));
            break;

          case "Items":
            foreach (XmlElement cell in sub.ChildNodes)
            {
              int row = XmlUtil.ToInt (cell.GetAttribute ("Row"));
              int col = XmlUtil.ToInt (cell.GetAttribute ("Col"));
              TableItem item 
                = (TableItem)XmlFormatter.Extract (cell, typeof (TableItem));
              // The item is given its column position before it is stored.
              item.Index = col;

              // Replaces the cell at that position, indexing the row first and then the column.
              table [row] [col] = item;

              // Mirrors Format: only row-0 cells carry the column's width and ColAttribs.
              if (row == 0)
              {
                Column column = table.GetColumn (col);
                column.Width = XmlUtil.ToFloat (cell.GetAttribute ("Width"));

                XmlElement attrib_elt = cell["ColAttribs"];

                if (attrib_elt != null)
                {
                  alias = attrib_elt.GetAttribute ("AliasKey");
                  if (alias != null && alias.Length > 0)
                    ((IAlias)column).AliasKey = alias;

                  // The column's alignment defaults come from ColAttribs, parsed the same way as
                  // the table's own.
                  ParseAlignable (attrib_elt, column);

                  XmlElement penElt = attrib_elt["VertBorderPen"];

                  if (penElt != null)
                  {
                    column.VertBorderPen = (Pen)XmlFormatter.Extract 
                      (penElt, typeof (Pen));
                    column.VertBorderPen = penServ.Get (column.VertBorderPen);
                  }

                  // This is checked after the inline pen, so when both are present the reference
                  // wins; the brush pair below follows the same order.
                  penElt = attrib_elt["VertBorderPenRef"];
                  if (penElt != null)
                  {
                    column.VertBorderPen 
                       = Drawing.Xml.PenBrushFormatter.ExtractPenRef (penElt);
                  }
 
                  XmlElement brushElt = attrib_elt["Brush"];

                  if (brushElt != null)
                  {
                    column.Brush = (Brush)XmlFormatter.Extract 
                      (brushElt, typeof (Brush));
                    column.Brush = BrushContainer.Instance.Get (column.Brush);
                  }

                  brushElt = attrib_elt["BrushRef"];

                  if (brushElt != null)
                  {
                    column.Brush = Drawing.Xml.PenBrushFormatter.ExtractBrushRef 
                      (brushElt);
                  }
 
                  XmlElement orientElt = attrib_elt["Orientation"];

                  if (orientElt != null)
                  {
                    column.Orientation = (ItemOrient)XmlFormatter.Extract 
                      (orientElt, typeof (ItemOrient));
                  }
 
                  XmlElement xClrTab = attrib_elt["ColorTable"];

                  if (xClrTab != null)
                  {
                    column.ColorTable = (ColorTable)XmlFormatter.Extract 
                      (xClrTab, typeof (ColorTable));
                  }
                }
              }

              // Only column-0 cells carry the row's height and RowAttribs, so cell (0,0) passes
              // through both branches.
              if (col == 0)
              {
                Row row_obj = table.GetRow (row);
                row_obj.Height = XmlUtil.ToFloat (cell.GetAttribute ("Height"));

                XmlElement attrib_elt = cell["RowAttribs"];

                if (attrib_elt != null)
                {
                  alias = attrib_elt.GetAttribute ("AliasKey");
                  if (alias != null && alias.Length > 0)
                    ((IAlias)row_obj).AliasKey = alias;

                  ParseAlignable (attrib_elt, row_obj);
                  
                  XmlElement penElt = attrib_elt["HorBorderPen"];

                  if (penElt != null)
                  {
                    row_obj.HorBorderPen = (Pen)XmlFormatter.Extract 
                      (penElt, typeof (Pen));
                    row_obj.HorBorderPen = penServ.Get (row_obj.HorBorderPen);
                  }

                  penElt = attrib_elt["HorBorderPenRef"];

                  if (penElt != null)
                  {
                    row_obj.HorBorderPen 
                      = Drawing.Xml.PenBrushFormatter.ExtractPenRef (penElt);
                  }

                  XmlElement brushElt = attrib_elt["Brush"];

                  if (brushElt != null)
                  {
                    row_obj.Brush = (Brush)XmlFormatter.Extract 
                      (brushElt, typeof (Brush));
                    row_obj.Brush = BrushContainer.Instance.Get (row_obj.Brush);
                  }

                  brushElt = attrib_elt["BrushRef"];

                  if (brushElt != null)
                  {
                    row_obj.Brush = Drawing.Xml.PenBrushFormatter.ExtractBrushRef 
                      (brushElt);
                  }

                  XmlElement orientElt = attrib_elt["Orientation"];

                  if (orientElt != null)
                  {
                    row_obj.Orientation = (ItemOrient)XmlFormatter.Extract 
                      (orientElt, typeof (ItemOrient));
                  }

                  XmlElement xClrTab = attrib_elt["ColorTable"];
                    
                  if (xClrTab != null)
                  {
                    row_obj.ColorTable = (ColorTable)XmlFormatter.Extract 
                      (xClrTab, typeof (ColorTable));
                  }
                }
              }
            }
            break;
        }
      }

      return table;
    }
  }

}
