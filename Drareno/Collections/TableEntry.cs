/*
 * Serves as the base for a table row or column. It keeps a reference to the owning table and
 * routes the inherited default-change events to that table at row-or-column level. It also adds a
 * brush and collection members over its cells.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using Drareno;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Drawing.Design;

namespace Drareno.Collections
{

[TypeConverter (typeof (CollectionConverter))]
public abstract class TableEntry : TableBase, ITableItemCollection
{
  public TableEntry (Table t) : base()
  {
    _table = t;

    // This runs the TextColor setter, which reaches the table through LockEventLevel and
    // FireTableEvent, so _table must already be assigned.
    TextColor = Color.Empty;
  }


  [Editor (typeof (BrushEditor), typeof (UITypeEditor))]
  [TypeConverter (typeof (BrushConverter))]
  public Brush Brush
  {
    get { return _brush; }
    // The brush is stored on the entry itself, not in the default item, and setting it fires no
    // event.
    set { _brush = value; }
  }

  public abstract TableItem this [int i] { get; set; }

  public abstract int Count { get; }

  public bool IsSynchronized { get { return false; } }
  public object SyncRoot { get { return this; } }


  //
  // Aliases
  //
  public override string AliasId { get { return base.AliasId + " " + Index; } }


  //
  // Ereignisbehandlung
  //
  internal override void LockEventLevel ()
  {
    _table.LockEventLevel (EventLevel.RowOrColumn);
  }
  
  
  protected override void FireTableEvent ()
  {
    _table.FireTableEvent (this, EventLevel.RowOrColumn, 
      TableEventArgs.OpCode.ItemChanged, Index);
  }


  //
  // Interne Darstellung
  //
  public void CopyTo (Array array, int index)
  {
    for (int i = 0; i < Count; i++)
      array.SetValue (this[i], index + i);
  }
  
  public abstract IEnumerator GetEnumerator();

  public abstract ITableItemCollection Items { get; }

  public abstract int Index { get; }


  // Fields
  //
  protected Table _table;
  protected Brush _brush;
}

} // end of namespace Drareno.Collections
