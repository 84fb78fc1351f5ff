/*
 * Holds the plots of an area as a list that accepts only one element type and forwards each plot's
 * Changed event as a collection change. The element type can be set in advance. Otherwise the
 * first plot accepted fixes it. Every add, insert, replace and remove goes through CheckType and
 * the Changed subscription logic, and then raises FireChangedEvent. The untyped IList members cast
 * to Plot and delegate to the typed ones.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

using Drareno.Collections;
using Drareno.Plotting.Design;

namespace Drareno.Plotting
{
  /// <summary>
  /// Lets the collection be edited at design time through PlotCollectionEditor.
  /// </summary>
  [EditorAttribute(typeof(PlotCollectionEditor), typeof(UITypeEditor))]
  public class PlotCollection : ListBase, IList, ICollection, IEnumerable
  {
    /// <summary>
    /// A null value means no type has been fixed yet.
    /// </summary>
    private Type _type;

    public PlotCollection()
    {
      _type = null;
    }

    public PlotCollection(System.Type t)
    {
      _type = t;
    }

    public System.Type ElementType
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// The setter silently ignores null or wrongly typed values. Otherwise it moves the Changed
    /// subscription from the old plot to the new one.
    /// </summary>
    public new Plot this[int index]
    {
      get { return _list[index] as Plot; }
      set
      {
        if ((value != null) && CheckType(value))
        {
          Plot old = _list[index] as Plot;
          if (old != null)
            old.Changed -= new PlotEventHandler(OnPlotChanged);
          _list[index] = value;
          value.Changed += new PlotEventHandler(OnPlotChanged);
          FireChangedEvent(CollectionOpCode.Changed, value);
        }
      }
    }

    /// <summary>
    /// Looks up a plot by position and returns null when none is near enough.
    /// </summary>
    public Plot this[float x, float y]
    {
      get
      {
        int i = IndexOf(x, y);

        if (i < 0)
          return null;
        else
          return _list[i] as Plot;
      }
    }

    /// <summary>
    /// The change is re-raised with the collection itself as the argument, not the plot.
    /// </summary>
    private void OnPlotChanged(object source)
    {
      FireChangedEvent(CollectionOpCode.Changed, this);
    }

    /// <summary>
    /// With no type set, the first plot checked fixes it. For example, a LinearPlot added first
    /// makes only LinearPlot or subclasses acceptable afterwards.
    /// </summary>
    private bool CheckType(Plot child)
    {
      if (_type == null)
      {
        _type = child.GetType();
        return true;
      }
      else
        return _type.IsAssignableFrom(child.GetType());
    }

    /// <summary>
    /// Returns -1 when the plot is null, already present or of the wrong type.
    /// </summary>
    public virtual int Add(Plot child)
    {
      int n = -1;
      if ((child != null) && (!_list.Contains(child)) && CheckType(child))
      {
        n = _list.Add(child);
        child.Changed += new PlotEventHandler(OnPlotChanged);
        FireChangedEvent(CollectionOpCode.Add, child);
      }
      return n;
    }

    public bool Contains(Plot child)
    {
      return _list.Contains(child);
    }

    public int IndexOf(Plot child)
    {
      if (child == null)
        return -1;
      else
        return _list.IndexOf(child);
    }

    /// <summary>
    /// Returns the first plot whose distance from the point does not count as greater under
    /// Util.Math.GreaterDelta. For example, a plot at (3,4) is at distance 5 from (0,0).
    /// </summary>
    public int IndexOf(float x, float y)
    {
      for (int i = 0; i < _list.Count; ++i)
      {
        Plot p = this[i];
        double dx = p.X - x;
        double dy = p.Y - y;
        if (!Util.Math.GreaterDelta(System.Math.Sqrt(dx * dx + dy * dy)))
          return i;
      }
      return -1;
    }

    public virtual void Insert(int index, Plot child)
    {
      // The index may equal Count, which appends the plot.
      if ((child != null) && (!_list.Contains(child)) && CheckType(child) &&
           (index >= 0) && (index <= _list.Count))
      {
        _list.Insert(index, child);
        child.Changed += new PlotEventHandler(OnPlotChanged);
        FireChangedEvent(CollectionOpCode.Add, child);
      }
    }

    public virtual void Remove(Plot child)
    {
      if ((child != null) && _list.Contains(child))
      {
        _list.Remove(child);
        child.Changed -= new PlotEventHandler(OnPlotChanged);
        FireChangedEvent(CollectionOpCode.Remove, child);
      }
    }

    public override void RemoveAt(int index)
    {
      // An out-of-range index is ignored rather than raising an error.
      if ((index >= 0) && (index < _list.Count))
      {
        lock (this)
        {
          Plot p = this[index];
          _list.RemoveAt(index);
          p.Changed -= new PlotEventHandler(OnPlotChanged);
          FireChangedEvent(CollectionOpCode.Remove, p);
        }
      }
    }

    public void RemoveAt(float x, float y)
    {
      int i = IndexOf(x, y);
      if (i >= 0)
        RemoveAt(i);
    }

    #region Inheritances
    object IList.this[int index]
    {
      get { return _list[index]; }
      // A value that is not a Plot becomes null, and the typed members reject it.
      set { this[index] = value as Plot; }
    }

    int IList.Add(object child)
    {
      return this.Add(child as Plot);
    }

    bool IList.Contains(object val)
    {
      return this.Contains(val as Plot);
    }

    int IList.IndexOf(object child)
    {
      return this.IndexOf(child as Plot);
    }

    void IList.Insert(int index, object val)
    {
      this.Insert(index, val as Plot);
    }

    void IList.Remove(object child)
    {
      this.Remove(child as Plot);
    }

    #endregion
  }
}
