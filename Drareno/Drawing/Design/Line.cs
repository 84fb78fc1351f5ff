using System;
using System.Drawing;
using System.ComponentModel;


namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for Line.
  /// </summary>
  public class Line : ShapeControl
  {
    /// <summary>
    /// Creates a new DLine.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      return new DLine();
    }

    public Line() : base()
    {
    }
    ///////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets or sets the Orientation of the Line.
    /// </summary>
    [Category("Shapes")]
    public LineOrientation Orientation 
    {
      get  
      {
        LineOrientation ret;
        // The quadrant comes from Phi in 90° steps. Negative angles fall into default, e.g. -45
        // gives 0.
        switch((int)(Shape.Phi / 90.0F) % 4)
        {
          default:
            ret = LineOrientation.TopLeftBottomRight;
            break;
          case 1:
            ret = LineOrientation.BottomLeftTopRight;
            break;
          case 2:
            ret = LineOrientation.BottomRightTopLeft;
            break;
          case 3:
            ret = LineOrientation.TopRightBottomLeft;
            break;
        }
        return ret; 
      }
      set
      {
        LineOrientation orientation = value;
        switch (orientation)
        { 
          case LineOrientation.TopLeftBottomRight:
            // Each orientation is set as the diagonal angle of a square; SetBounds later corrects
            // it to the real aspect ratio.
            Shape.Phi = 45.0F;
            break;
          case LineOrientation.BottomLeftTopRight:
            Shape.Phi = 135.0F;
            break;
          case LineOrientation.BottomRightTopLeft:
            Shape.Phi = 225.0F;
            break;
          case LineOrientation.TopRightBottomLeft:
            Shape.Phi = 315.0F;
            break;
        }
      }
    }

    // to system of units
    protected override void ConvertCoord(bool val)
    {
      // adjust shape to canvas
      this.SetBounds();
    }

    // for control space
    protected override void ConvertToScreen()
    {
      DLine line = Shape as DLine;
      float x1 = line.X;
      float y1 = line.Y;
      float x2 = line.EndPoint.X;
      float y2 = line.EndPoint.Y;
      float minx = Math.Min(x1, x2);
      float miny = Math.Min(y1, y2);
      float dx = (float) Math.Abs(x1 - x2);
      float dy = (float) Math.Abs(y1 - y2);
      // phi persists
      line.X = (float)(minx - x1);
      line.Y = (float)(miny - y1);
      // compute the screen bounds
      SetScreenBounds(minx, miny, dx, dy);
    }

    // for Graphics context
    protected override void Translate(System.Drawing.Graphics g)
    {
      // adjust zero point to left bottom edge, and adjust the new Length.
      this.SetBounds();
    }

    /// <summary>
    /// Adjust Length, X, Y and Phi based on _ww and _hh. 
    /// Keep Phi and use well-defined fractions of _ww and _hh
    /// and Phi to compute origin and end point.
    /// </summary>
    private void SetBounds()
    {
      DLine s = Shape as DLine;

      // positive fractions of _ww and _hh
      double width = Math.Max(_ww, 0.0);
      double height = Math.Max(_hh, 0.0);
      // Length is the diagonal of the box but at least 1. For example, 30 × 40 gives 50.
      s.Length = (float)Math.Max(Math.Sqrt(width * width + height * height), 1.0);
      // compute angles for both directions
      int quadrant = (int)(s.Phi / 90.0F);
      switch (quadrant % 4)
      {
        default:
          break;
        case 0:
          s.X = 0.0F;
          s.Y = (float)_hh;
          s.Phi = (float)(Math.Atan2(height, width) * Drareno.Util.Math.RAD2DEG);
          break;
        case 1:
          s.X = (float)_ww;
          s.Y = (float)_hh;
          s.Phi = 180.0F - (float)(Math.Atan2(height, width) * Drareno.Util.Math.RAD2DEG);
          break;
        case 2:
          s.X = (float)_ww;
          s.Y = 0.0F;
          s.Phi = 180.0F + (float)(Math.Atan2(height, width) * Drareno.Util.Math.RAD2DEG);
          break;
        case 3:
          s.X = 0.0F;
          s.Y = 0.0F;
          s.Phi = 360.0F - (float)(Math.Atan2(height, width) * Drareno.Util.Math.RAD2DEG);
          break;
      }
    }

  }
}
