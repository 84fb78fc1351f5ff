/*
 * Holds the alignment, font, text, number and colour defaults shared by a table and its rows and
 * columns, kept in a protected default TableItem. Each setter for these defaults locks the object,
 * lets the subclass set the event level, writes the value and then asks the subclass to fire a
 * change event. Subclasses therefore decide which level and target each event carries. The class
 * also supplies alias identity: a bracketed type name, a settable key and, by default, no alias
 * elements.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Drawing.Design;

namespace Drareno.Collections {
public abstract class TableBase : IFullAlignable, IAliasCollection
{
  protected TableItem _defTableItem;

  public TableBase() : base()
  {
    _defTableItem = new TableItem();
  }

  //
  // Spalten- und zeilenrelevante Eigenschaften
  //
  [TypeConverter (typeof (ColorTableConverter))]
    public ColorTable ColorTable
  {
    get { return _defTableItem.ColorTable; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.ColorTable = value;
          FireTableEvent();
      }
    }
  }


  public ItemOrient Orientation
  {
    get { return _defTableItem.Orientation; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.Orientation = value;
          FireTableEvent();
      }
    }
  }

  public HorAlign HorAlign
  {
    get { return _defTableItem.HorAlign; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.HorAlign = value;
          FireTableEvent();
      }
    }
  }

  public VertAlign VertAlign
  {
    get { return _defTableItem.VertAlign; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.VertAlign = value;
          FireTableEvent();
      }
    }
  }

  /// <summary>
  /// A combined view of both alignment axes. Setting it assigns HorAlign and then VertAlign through
  /// their own setters, so two change events are fired.
  /// </summary>
  public Align Align
  {
    get { return AlignedAttrib.ToAlign (HorAlign, VertAlign); }

    set
    {
      HorAlign = AlignedAttrib.ToHorAlign (value);
      VertAlign = AlignedAttrib.ToVertAlign (value);
    }
  }
    
  public ImageAlign ImageAlign
  {
    get { return _defTableItem.ImageAlign; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.ImageAlign = value;
          FireTableEvent();
      }
    }
  }

  public float ImageScale
  {
    get { return _defTableItem.ImageScale; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.ImageScale = value;
          FireTableEvent();
      }
    }
  }

  public Font Font
  {
    get { return _defTableItem.Font; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.Font = value;
          FireTableEvent();
      }
    }
  }

  public Color TextColor
  {
    get { return _defTableItem.TextColor; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.TextColor = value;
          FireTableEvent();
      }
    }
  }

  public TextStyle TextStyle
  {
    get { return _defTableItem.TextStyle; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.TextStyle = value;
          FireTableEvent();
      }
    }
  }

  public NumberStyle NumberStyle
  {
    get { return _defTableItem.NumberStyle; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.NumberStyle = value;
          FireTableEvent();
      }
    }
  }

  public int FractDigits
  {
    get { return _defTableItem.FractDigits; }

    set
    {
      lock (this)
      {
        LockEventLevel();

        _defTableItem.FractDigits = value;
          FireTableEvent();
      }
    }
  }

  //
  // Aliases
  //
  public virtual string AliasId 
  { 
    // For example, a subclass named Row yields "[Row]"; TableEntry appends its index to this.
    get { return "[" + GetType().Name + "]"; } 
  }

  [ReadOnly (true)]
  public string AliasKey
  {
    get { return _key; }
    set { _key = value; }
  }


  public virtual System.Collections.ICollection AliasElements
  {
    get { return EMPTY; }
  }

  /// <summary>
  /// A single shared zero-length array, returned wherever there are no alias elements.
  /// </summary>
  protected static readonly object[] EMPTY = new object[0];


  //
  // Ereignisbehandlung
  //
  abstract internal void LockEventLevel();

  abstract protected void FireTableEvent ();

  private string _key;
}

} // end of namespace Drareno.Collections
