using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;

using Drareno.Collections;
using Drareno.Drawing.Design;
using Drareno.Util;

namespace Drareno.Drawing
{
  /// <summary>
  /// A list of shapes that rejects null and duplicate entries, raises change events, and can find
  /// shapes by position.
  /// </summary>
  [ TypeConverter( typeof( ShapeCollConverter ) ) ]
  public class DShapeCollection : ListBase, IShapeCollection
  { 
    public DShapeCollection() : base(Drareno.Collections.CollectionBase.DefaultCapacity ) { }

    public DShapeCollection( int capacity ) : base( capacity ) { }

    public DShapeCollection( IEnumerable shapes )
    {
      foreach ( IShape s in shapes )
        Add( s );
    }

    public IShape this[int index] 
    {
      get { return _list[index] as IShape; }
      set 
      {
        // Assigning null is ignored without any error, and the old element stays in place.
        if ( value != null )
        {
          lock ( this )
          {
            _list[index] = value;
            FireChangedEvent( CollectionOpCode.Replace, value );
          }
        }
      }
    }

    /// <summary>
    /// Returns the first element of the list within a circle around (x, y) with a reasonable small radius.
    /// </summary>
    /// <param name="x">the x-position to search.</param>
    /// <param name="y">the y-position to search.</param>
    public IShape this[float x, float y]
    {
      get 
      {
        int findex = IndexOf(x, y);
        if ( findex < 0 )
          return null;
        else
          return _list[findex] as IShape;
      }
    }

    /// <summary>
    /// Returns the first element of type _t_ in the list within a circle around (x, y) with a reasonable small radius.
    /// </summary>
    /// <param name="x">the x-position to search.</param>
    /// <param name="y">the y-position to search.</param>
    /// <param name="t">the type of the elements to look for.</param>
    public IShape this[float x, float y, Type t]
    {
      get 
      {
        double dx, dy; 
        foreach ( IShape s in _list )
        {
          if ( t.IsAssignableFrom( s.GetType() ) )
          {
            dx = s.X - x;
            dy = s.Y - y;

            // A shape matches when its distance from (x, y) is not greater than the tolerance of
            // GreaterDelta. The first match in list order wins.
            if ( ! Drareno.Util.Math.GreaterDelta( System.Math.Sqrt( dx * dx + dy * dy ) ) ) 
              return s;
          }
        }

        return null;
      }
    }

    public virtual int Add( IShape child )
    {
      int id = -1;
      // Duplicates and null return -1 and raise no event.
      if ( child != null && ! _list.Contains(child) )
      {
        lock ( this )
        {
          id = _list.Add(child);
          FireChangedEvent( CollectionOpCode.Add, child ); 
        }
      }
      return id;
    }
    
    public bool Contains( IShape child )
    {
      return _list.Contains(child);
    }

    public int IndexOf(IShape child)
    {
      if ( child == null ) return -1;
      return _list.IndexOf(child);
    }

    public int IndexOf(float x, float y)
    {
      int index = 0;
      double dx, dy;
      foreach ( IShape p in _list )
      {
        dx = p.X - x;
        dy = p.Y - y;

        if ( ! Drareno.Util.Math.GreaterDelta( System.Math.Sqrt( dx * dx + dy * dy ) ) )
          return index;
        else
          index++;
      }
      return -1;
    }
    
    public virtual void Insert( int index, IShape child )
    {
      // Out-of-range indexes are ignored instead of throwing.
      if ( child != null && ! _list.Contains( child ) && index >= 0 && index <= _list.Count )
      {
        lock ( this )
        {
          _list.Insert(index, child);
          FireChangedEvent( CollectionOpCode.Add, child ); 
        }
      }

    }

    public virtual void Remove( IShape child )
    {
      if ( child != null && _list.Contains(child) )
      {
        lock ( this )
        {
          _list.Remove(child);
          FireChangedEvent( CollectionOpCode.Remove, child );
        }
      }
    }

    public void RemoveAt( float x, float y)
    {
      int findex = IndexOf(x, y);
      if ( findex >= 0 )
        RemoveAt(findex);
    }

    public void Draw(Graphics g)
    {
      Draw(g,null);
    }

    public virtual void Draw(Graphics g, object dc)
    {
      lock(this)
      {
        // The lock is held for the whole loop, so the list cannot be changed by another thread
        // through the locked members while it is drawn.
        foreach ( IShape s in this )
          s.Draw(g,dc);
      }
    }

    // explicit index property
    object IList.this[int index]
    {
      get { return _list[index]; }
      set { this[index] = value as IShape; }
    }

    // explicit add method
    int IList.Add(object child)
    {
      return Add(child as IShape);
    }
    
    // explicit contains method
    bool IList.Contains( object val )
    {
      return Contains( val as IShape );
    }

    // explicit index search
    int IList.IndexOf(object child)
    {
      return IndexOf(child as IShape);
    }

    // explicit insert method
    void IList.Insert(int index, object val)
    {
      Insert( index, val as IShape );
    }

    // explicit remove method
    void IList.Remove(object child)
    {
      Remove(child as IShape);
    }
  }
}
