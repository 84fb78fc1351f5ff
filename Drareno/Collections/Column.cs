/*
 * Exposes one table column as a collection of its cells, reading and writing them through the
 * owning table by row index and this column's position. Column-wide drawing defaults and the width
 * live on the column. Changes raise a row-or-column ItemChanged event through the table, and
 * enumeration walks the rows from zero up to the table's row count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Drawing.Design;
using Drareno;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Drawing.Design;

namespace Drareno.Collections
{
  public class Column : TableEntry
  {
    internal Column (Table table) : base (table)
    {
      _width = 0;
    }

    public override int Count { get { return _table.RowCount; } }
    public override int Index { get { return _table.ColumnIndex (this); } }
    public override ITableItemCollection Items { get { return this; } }

    
    [TypeConverter (typeof (PenConverterNoStd))]
    [Editor (typeof (PenEditor), typeof (UITypeEditor))]
    public Pen VertBorderPen
    {
      get { return _defTableItem.VertBorderPen; }

      set
      {
        lock (_table)
        {
          // The table is locked and its event level set before the default item changes, so the
          // one event fired afterwards reports this column.
          LockEventLevel();

          _defTableItem.VertBorderPen = value;
            FireTableEvent();
        }
      }
    }

    public float Width { 
      get { return _width; }
      set { _width = Table.NormPercent (value); }
    }

    /// <summary>
    /// The index is a row; the table is addressed by row first, then by this column's position.
    /// </summary>
    public override TableItem this[int index] 
    {
      get { return _table [index][Index]; }
      set 
      { 
        lock (_table)
        {
          _table.LockEventLevel (EventLevel.RowOrColumn);
          _table[index][Index] = value; 
          _table.FireTableEvent
            (this, EventLevel.RowOrColumn, 
             TableEventArgs.OpCode.ItemChanged, index);
        } 
      }
    }

    /// <summary>
    /// Returns the widest minimum width of any drawable in this column's cells that span exactly
    /// one column. Null and spanning cells are skipped, and an empty column gives 0. For example,
    /// drawables of 12 and 30 give 30.
    /// </summary>
    public float GetMinimumWidth (Graphics g, object dc)
    {
      float w = 0;

      foreach (TableItem item in Items)
      {
        if (item != null && item.CellWidth == 1)
        {
          foreach (IScaledDrawable drw in item.Items)
          {
            SizeF sz = drw.GetMinimumSize (g, dc);

            if (sz.Width > w)
              w = sz.Width;
          }
        }
      }

      return w;
    }

    public override IEnumerator GetEnumerator ()
    {
      return (IEnumerator) new ColEnumerator (this);
    }

    public override string ToString()
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();

      sb.Append (Index.ToString ("00"));
      sb.Append (": ");

      {
        int c = 0;
        bool first = true;

        foreach (TableItem item in this)
        {
          if (!first)
            sb.Append (", ");

          first = false;


          sb.Append (c++);
          sb.Append (": ");

          if (item != null)
          {
            string str = item.ToString();
            // Drops the item text up to and including its first space. With no space, IndexOf
            // gives -1 and the whole text is kept, so "Item abc" becomes "abc".
            sb.Append (str.Substring (str.IndexOf (' ')+1));
          }
          else
            sb.Append ("<null>");
        }
      }

      return sb.ToString();
    }
    
    
    private class ColEnumerator : IEnumerator
    {
      internal ColEnumerator (Column column)
      {
        _column = column;
        _index = -1;
      }
    
      public object Current { get { return _column [_index]; } }
      
      public bool MoveNext()
      { 
        // The pre-increment moves from -1 onto row 0 on the first call and stops once it reaches
        // RowCount.
        return (++_index < _column._table.RowCount); 
      }
    
      public void Reset() 
      { 
        _index = -1; 
      }

      private Column _column;
      private int _index;
    }

    //
    // Fields
    //
    private float _width;
  }
}
