/*
 * Collects hull quads as FillTriangle objects in a SortedList, with each one used as its own key.
 * CompareTo orders them by decreasing Distance, and enumeration goes through SortedListEnumerator
 * in that order.
 */
namespace Drareno.Plotting3D.Cyl
{
  using System;
  using System.Text;
  using System.Collections;
  using System.Drawing;

  using Drareno.Collections;
  using Drareno.Drawing3D;

  internal class Triangles: IEnumerable
  {
    /// <summary>
    /// The key and the value are the same FillTriangle object.
    /// </summary>
    SortedList _list = new SortedList(10000);

    public Triangles()
    {
    }

    public int Count { get { return _list.Count; } }

    public void Add(PointF[] points, float orient, float dist, float dev)
    {
      FillTriangle ft = new FillTriangle(points, orient, dist, dev);
      _list.Add(ft, ft);
    }

    public void Clear()
    {
      _list.Clear();
    }

    public IEnumerator GetEnumerator()
    {
      return new SortedListEnumerator(_list.GetEnumerator());
    }
  }

  internal abstract class FillShape
  {
    /// <summary>
    /// Filled with window coordinates and later converted to screen coordinates in place before
    /// drawing.
    /// </summary>
    public PointF[] Points;
    public FillShape(PointF[] pts)
    {
      Points = pts;
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("[");
      sb.Append(this.GetType().Name);
      sb.Append("] ");
      if(Points!=null)
      {
        foreach(PointF p in Points)
        {
          sb.Append(p.ToString());
          sb.Append(" ");
        }
      }
      return sb.ToString();
    }
  }

  internal class FillTriangle: FillShape, IComparable
  {
    public float Orientation;
    public float Distance;
    public float Deviation;

    internal FillTriangle(PointF[] pts, float orient, float dist, float dev): base(pts)
    {
      Orientation = orient;
      Deviation = dev;
      Distance = dist;
    }

    public int CompareTo(object obj)
    {
      FillTriangle o = obj as FillTriangle;
      if(o==null) 
        throw new ArgumentException("CompareTo: can't compare to Invalid Type or Null");

      if(this.Distance<o.Distance) return 1;
      if(this.Distance>o.Distance) return -1;
      // Equal distances are separated by hash code, and this never returns 0. SortedList therefore
      // does not reject a second quad at the same distance as a duplicate key.
      return GetHashCode()<o.GetHashCode() ? -1 : 1;
    }
  }
}
