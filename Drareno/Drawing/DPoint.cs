/*
 * A point shape drawn as a filled circle whose radius is the pen width, with no border stroke. It
 * converts implicitly to and from PointF, and offers an equality test within a tolerance and its
 * distance from the origin.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Drareno.Xml;
using Drareno.Util;
using Math = Drareno.Util.Math;


namespace Drareno.Drawing
{
  [XmlFormatter(typeof(Xml.ShapeFormatter))]
  //////////////////////
  // Class: DPoint
  //////////////////////
  public class DPoint : DShape, IPoint
  {
    public DPoint()
    {
    }

    public DPoint(float x, float y) : base(x, y) {}
    public DPoint(float x, float y, float phi) : base(x, y, phi) {}
    public DPoint(PointF p) : base(p.X, p.Y) {}
    public DPoint(DPoint p) : base(p) {}

  	public static implicit operator PointF(DPoint p)
	  {
      return new PointF(p.X, p.Y);
	  }

	  public static implicit operator DPoint(PointF p)
	  {
      return new DPoint(p.X, p.Y);
	  }

    /////////////////////////////////////////////////////////////////////

    public static bool Equals(DPoint p1, DPoint p2)
    {
        // Returns false when either side is null, even when both are.
        if ((p1 == null) || (p2 == null))
            return false;
        // Coordinates match within the AbsGreaterDelta tolerance rather than exactly.
        if (Math.AbsGreaterDelta(p1.X - p2.X) || Math.AbsGreaterDelta(p1.Y - p2.Y))
            return false;
        return true;
    }

    /// <summary>
    /// Measured from the origin of the coordinates; for example, (3, 4) gives 5.
    /// </summary>
    public float Distance { get { return (float)(System.Math.Sqrt(_x * _x + _y * _y)); } }
    
    protected override RectangleF ClipBounds
    {
      get
      {
        float d = PenWidth;
        float d2 = d + d;
        // A square two pen widths wide, centred on the point, matching the circle from GetPath.
        return new RectangleF(-d, -d, d2, d2);
      }
    }

    protected override Brush GetFillBrush(bool useDefault, bool ignore)
    {
      // Without a brush, the circle is filled with the pen's brush, so a point takes the pen
      // colour.
      if ((Brush == null) && (Pen != null))
        return Pen.Brush;
      return base.GetFillBrush(useDefault, ignore);
    }

    protected override GraphicsPath GetPath()
    {
      float w = PenWidth;
      // With a pen width of 0.1 or less no path is returned, so the point has no shape to fill.
      if (w > 0.1f)
      {
        GraphicsPath p = new GraphicsPath();
        float w2 = w + w;
        p.AddEllipse(-w, -w, w2, w2);
        return p;
      }
      return null;
    }

    protected override void DrawBorder(Graphics g, object dc)
    {
    }
  }
}
