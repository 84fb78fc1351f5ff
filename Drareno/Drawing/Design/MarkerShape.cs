using System;
using System.Drawing;

namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for MarkerShape.
  /// </summary>
  public class MarkerShape : Rectangle
  {
    /// <summary>
    ///  Default constructor
    /// </summary>
    public MarkerShape() : base() {}

    /// <summary>
    /// Creates a new DMarkerShape.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      // see DMarkerShape definition
      return new DMarkerShape(MarkerId.Square);
    }

    // to system of units
    protected override void ConvertCoord(bool val)
    {
      // When val is true the origin is set to the translation; otherwise the translation is
      // subtracted again.
      DMarkerShape s = Shape as DMarkerShape;

      // set origin to TranslateXY resp. refer & origin back to image inset
      if (val)
      {
        s.X = s.TransX;
        s.Y = s.TransY;
      }
      else
      {
        s.X -= s.TransX;
        s.Y -= s.TransY;
      }
    }

    // for control space
    protected override void ConvertToScreen()
    {
      DMarkerShape s = Shape as DMarkerShape;

      // compute the screen bounds without influence of TransXY
      // will be used to compute the shape origin later
      RectangleF r = GetBoundingRectangle();

      // set back TranslateXY to normal range
      s.X -= r.X;
      s.Y -= r.Y;

      // inset Rectangle positions RELATIVE to TransXY, but rotated clockwise by phi
      double sn = Drareno.Util.Math.SinD(s.Phi);
      double cs = Drareno.Util.Math.CosD(s.Phi);
      // Rotates the translation clockwise by Phi, so the screen bounds match the rotated inset.
      float minx = (float)(cs * s.TransX + sn * s.TransY);
      float miny = (float)(-sn * s.TransX + cs * s.TransY);

      // set origin to inset Rectangle positions
      SetScreenBounds(r.X - minx, r.Y - miny, r.Width, r.Height);
    }

    // symmetric frame
    protected override void SetBounds()
    {
      // get base size
      base.SetBounds();

      DMarkerShape s = Shape as DMarkerShape;

      // rotate the translation by phi
      double c = (double) Drareno.Util.Math.CosF(s.Phi);
      double sin = (double) Drareno.Util.Math.SinF(s.Phi);
      double x = s.TransX;
      double y = s.TransY;

      // rotate X and Y by phi rotation
      double xr = c * x + sin * y;
      double yr = -sin * x + c * y;

      // move origin INSIDE the cross to go for _hh and _ww resizing direction
      s.X += (float)(xr - x);
      s.Y += (float)(yr - y);
    }

    // for Graphics context
    protected override void Translate(System.Drawing.Graphics g)
    {
      // move origin and rotate
      base.Translate (g);

      // Solo Translation to inset Rectangle positions
      DMarkerShape s = Shape as DMarkerShape;
      // Applied after the base rotation, so the translation is in rotated coordinates.
      g.TranslateTransform(s.TransX, s.TransY);
    }

  }
}
