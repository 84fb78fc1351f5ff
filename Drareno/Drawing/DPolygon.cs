/*
 * An open or closed polyline, optionally smoothed as a spline, that holds its vertices as IPoint
 * objects in an ArrayList in the shape's own coordinates. The typed and the IList members both
 * feed that list. Additions and insertions reject null and items the list already Contains, and
 * out-of-range removals are ignored rather than thrown. GetPath turns the list into a GraphicsPath
 * according to IsClosed and IsSpline, ClipBounds wraps the points with a pen-width margin, and
 * Scale and GridAlign change the vertices in place. An open shape draws its own shadow as a
 * polyline, while a closed one leaves the shadow to the base.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Drareno.Collections;
using Drareno.Services;
using Drareno.Util;
using Drareno.Drawing.Design;
using Drareno.Xml;
using Math = Drareno.Util.Math;


namespace Drareno.Drawing
{
  [XmlFormatter(typeof(Xml.PolygonFormatter))]
  ////////////////////
  // Class: DPolygon
  ////////////////////
  public partial class DPolygon : DShape, IPointCollection
  {
    /// <summary>
    /// Holds the vertices; every constructor creates it, the capacity constructor directly and the
    /// others through Init.
    /// </summary>
    private ArrayList _list;
    private bool _closed = true;
    private bool _spline = false;
    
    public DPolygon()
    {
      Init();
    }

    public DPolygon(int capacity)
    {
      _list = new ArrayList(capacity);
    }

    public DPolygon(float x, float y, float phi) : base(x, y, phi)
    {
      Init();
    }

    public DPolygon(float x, float y, float phi,
                    System.Collections.IEnumerable points) : base(x, y, phi)
    {
      Init();
      // Each item must be an IPoint or the foreach cast throws; null and repeated items are
      // dropped by Add.
      foreach (IPoint p in points)
      {
        Add(p);
      }
    }

    /// <summary>
    /// The points are deep-copied, so editing the copy leaves the source unchanged.
    /// </summary>
    public DPolygon(DPolygon p) : base(p)
    {
      Init();
      _closed = p._closed;
      _spline = p._spline;
      foreach (IPoint m in p)
      {
        Add(new DPoint(m.X, m.Y));
      }
    }

    //------------------------------

    private void Init()
    {
      _list = new ArrayList(Drareno.Collections.CollectionBase.DefaultCapacity);
    }

    ////////////////////////////////
    // Section: IPointCollection

    public IPoint this[int index]
    {
      get { return _list[index] as IPoint; }
      set
      {
        // Assigning null is ignored, so this indexer never leaves a slot null.
        if (value != null)
          _list[index] = value;
      }
    }

    DPoint IPointCollection.this[int index]
    {
      // Yields null for items that are IPoints but not DPoints.
      get { return _list[index] as DPoint; }
      set
      {
        if (value != null)
          _list[index] = value;
      }
    }

    [TypeConverter(typeof(PolygonConverter))]
    public IPointCollection Points { get { return this; } }

    public int Count { get { return _list.Count; } }

    public bool IsSynchronized { get { return _list.IsSynchronized; } }

    public object SyncRoot { get { return _list.SyncRoot; } }

    public bool IsFixedSize { get { return false; } }

    public bool IsReadOnly { get { return false; } }

    public bool IsClosed
    {
      get { return _closed; }
      set { _closed = value; }
    }

    public bool IsSpline
    {
      get { return _spline; }
      set { _spline = value; }
    }

    protected override RectangleF ClipBounds
    {
      get
      {
        float d = PenWidth;
        float d2 = d + d;
        // With no points, the bounds are a square two pen widths wide around the origin.
        if (_list.Count < 1)
          return new RectangleF(-d, -d, d2, d2);

        float xmin = float.MaxValue;
        float xmax = float.MinValue;
        float ymin = float.MaxValue;
        float ymax = float.MinValue;
        foreach (IPoint p in _list)
        {
          xmin = System.Math.Min(xmin, p.X);
          xmax = System.Math.Max(xmax, p.X);
          ymin = System.Math.Min(ymin, p.Y);
          ymax = System.Math.Max(ymax, p.Y);
        }
        // Example: points (0, 0) and (10, 5) with pen width 2 give the rectangle (-2, -2, 14, 9).
        return new RectangleF(xmin - d, ymin - d, xmax - xmin + d2, ymax - ymin + d2);
      }
    }

    protected override string TypeName
    {
      get { return IsClosed ? "Polygon" : "Polyline"; }
    }

    // Section: IPointCollection
    ////////////////////////////////

    public int Add(IPoint child)
    {
      // Returns -1 for null or for an item already in the list, otherwise the new index.
      if ((child == null) || _list.Contains(child))
        return -1;
      return _list.Add(child);
    }

    public void Clear()
    {
      _list.Clear();
    }

    public bool Contains(IPoint child)
    {
      if (child == null)
        return false;
      return _list.Contains(child);
    }

    public void CopyTo(Array array, int index)
    {
      _list.CopyTo(array, index);
    }

    public IEnumerator GetEnumerator()
    {
      return _list.GetEnumerator();
    }

    public int IndexOf(IPoint child)
    {
      if (child == null)
        return -1;
      
      return _list.IndexOf(child);
    }

    public void Insert(int index, IPoint child)
    {
      // Null, an item already present and an index outside 0..Count are all ignored without an
      // error.
      if ((child != null) && !_list.Contains(child) && 
          (index >= 0) && (index <= _list.Count))
      {
        _list.Insert(index, child);
      }
    }

    public void Remove(IPoint child)
    {
      if ((child != null) && _list.Contains(child))
      {
        _list.Remove(child);
      }
    }

    public void RemoveAt(int index)
    {
      if ((index >= 0) && (index < _list.Count))
      {
        _list.RemoveAt(index);
      }
    }

    public override void Scale(float factor)
    {
      base.Scale(factor);
      // The vertices are scaled in place after the base has scaled the inherited state.
      foreach (IPoint p in this)
      {
        p.X *= factor;
        p.Y *= factor;
      }
    }

    public override void GridAlign(float gridSize, bool alignPos, bool alignSize)
    {
      base.GridAlign(gridSize, alignPos, alignSize);
      // Vertices are snapped only when positions align, each through DPoint.GridAlign; every item
      // must be a DPoint or the foreach cast throws.
      if (alignPos)
      {
        foreach (DPoint p in this)
        {
          p.GridAlign(gridSize, alignPos, alignSize);
        }
      }
    }

    ///////////////////////////////////

    /// <summary>
    /// The points in list order, in the shape's own coordinates.
    /// </summary>
    public PointF[] ToPointArray()
    {
      PointF[] points = new PointF[_list.Count];
      for (int i = 0; i < _list.Count; i++)
      {
        IPoint p = (IPoint)_list[i];
        points[i] = new PointF(p.X, p.Y);
      }
      return points;
    }

    protected override GraphicsPath GetPath()
    {
      GraphicsPath path = new GraphicsPath();
      // Fewer than two points give an empty path.
      if (_list.Count > 1)
      {
        PointF[] points = ToPointArray();
        // Straight segments use AddPolygon or AddLines; spline mode uses AddClosedCurve or
        // AddCurve.
        if (!_spline)
        {
          if (_closed)
            path.AddPolygon(points);
          else
            path.AddLines(points);
        }
        else
        {
          if (_closed)
            path.AddClosedCurve(points);
          else
            path.AddCurve(points);
        }
      }
      return path;
    }

    protected override void DrawBackground(Graphics g, object dc)
    {
      // A closed polygon encloses an area, so its shadow comes from the base drawing.
      if (IsClosed)
      {
        base.DrawBackground(g, dc);
        return;
      }
      if ((_list.Count > 1) && (_pen != null) && Math.GreaterEps(_offset))
      {
        DrawContext ctx = dc as DrawContext;
        if (ctx != null)
        {
          SolidBrush br = ctx.GetBrush("ShadowBrush") as SolidBrush;
          if (br != null)
          {
            // The steps match the line shadow: a recoloured clone, an offset and rotated frame,
            // the polyline, then the saved transform restored and the clone disposed.
            Pen p = (Pen)(_pen.Clone());
            p.Color = br.Color;
            System.Drawing.Drawing2D.Matrix matrix = g.Transform;
            g.TranslateTransform(_x + _offset, _y + _offset);	// shadow
            g.RotateTransform(-Phi);
            try
            {
              g.DrawLines(p, ToPointArray());
            }
            catch (Exception e)
            {
              Logger.LogError(this, "DrawBackground",
                              "Shape=" + ToString() + ", Pen=" + PenContainer.Instance.ToName(p), e);
              // The stroke is retried with width 0, which GDI+ draws as a one-pixel line.
              p.Width = 0;
              g.DrawLines(p, ToPointArray());
            }
            g.Transform = matrix;
            p.Dispose();
          }
        }
      }
    }

    // for debug purpose only
    public override string ToString()
    {
      return base.ToString() + Strings.FormatXY(X, Y) + Strings.FormatPhi(Phi) +
                               "; cnt=" + Count;
    }

    ////////////////////////////////////////////////
    // Section: System.Collections.IList
    
    object System.Collections.IList.this[int i]
    { 
      get { return _list[i]; }
      set { _list[i] = value as IPoint; }
    }
    
    int System.Collections.IList.Add(object child)
    {
      // The IList members cast with as, so a non-IPoint becomes null and is treated like null: Add
      // returns -1, Contains returns false, IndexOf returns -1, and Insert and Remove do nothing.
      return Add(child as IPoint);
    }
    
    bool System.Collections.IList.Contains(object child)
    {
      return Contains(child as IPoint);
    }

    int System.Collections.IList.IndexOf(object val)
    {
      return IndexOf(val as IPoint);
    }
    
    void System.Collections.IList.Insert(int index, object val)
    {
      Insert(index, val as IPoint);
    }

    void System.Collections.IList.Remove(object val)
    {
      Remove(val as IPoint);
    }
    
    // Section: System.Collections.IList
    ////////////////////////////////////////////////
  }
}
