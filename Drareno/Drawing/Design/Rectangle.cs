/*
 * Maps a rectangle shape, rotated by Phi degrees about its X/Y corner, onto a screen control and
 * back. ConvertToScreen places the control on the box from GetBoundingRectangle and makes the
 * shape's origin relative to that box. Translate reads the control's pixel size into _ww/_hh, and
 * SetBounds then fits the largest rectangle of that size's aspect, rotated by Phi, centred inside
 * it.
 */
namespace Drareno.Drawing.Design
{
  using System.Drawing;
  using Drareno.Util;
  using Drareno.Drawing;

  public class Rectangle : ShapeControl
  {
    public Rectangle()
    {
    }

    #region Implementations

    protected override IShape CreateShape()
    {
      return new DRect();
    }

    protected override void ConvertToScreen()
    {
      DRectBase dr = (DRectBase)Shape;
      RectangleF rpage = GetBoundingRectangle();
      dr.X -= rpage.X;
      dr.Y -= rpage.Y;
      SetScreenBounds(rpage.X, rpage.Y, rpage.Width, rpage.Height);
    }

    protected RectangleF GetBoundingRectangle()
    {
      DRectBase dr = (DRectBase)Shape;
      float phi = dr.Phi;
      double sphi = Math.SinD(phi);
      double cphi = Math.CosD(phi);
      if (dr.Width > 0 && dr.Height > 0)
      {
        double r2 = dr.Width / dr.Height;
        double xmin = dr.X;
        double xmax = dr.X;
        double ymin = dr.Y;
        double ymax = dr.Y;
        // Corner (0,0) maps to (X,Y) and seeds the min/max, so only the other three corners need
        // rotating.
        DPoint[] points = new[] {
          new DPoint(0, dr.Height),
          new DPoint(dr.Width, dr.Height),
          new DPoint(dr.Width, 0)
        };
        foreach (DPoint p in points)
        {
          double x = dr.X + p.X * cphi + p.Y * sphi;
          double y = dr.Y - p.X * sphi + p.Y * cphi;
          xmin = System.Math.Min(xmin, x);
          xmax = System.Math.Max(xmax, x);
          ymin = System.Math.Min(ymin, y);
          ymax = System.Math.Max(ymax, y);
        }
        double dx = xmax - xmin;
        double dy = ymax - ymin;
        // Pads the box evenly on both sides until dx/dy equals Width/Height; e.g. Width 2, Height
        // 1, Phi 90 gives dx 1, dy 2, so dx grows to 4 and xmin moves left by 1.5.
        if (dx / dy < r2)
        {
          double dxr = dy * r2;
          xmin -= (dxr - dx) / 2;
          dx = dxr;
        }
        else
        {
          double dyr = dx / r2;
          ymin -= (dyr - dy) / 2;
          dy = dyr;
        }
        return new RectangleF((float)xmin, (float)ymin, (float)dx, (float)dy);
      }
      // Zero or negative sizes return the unrotated rectangle with no aspect correction.
      return new RectangleF(dr.X, dr.Y, dr.Width, dr.Height);
    }

    protected virtual void SetBounds()
    {
      float ww = (float)_ww;
      float hh = (float)_hh;
      DRectBase dr = (DRectBase)Shape;
      // Sizes under epsilon collapse the shape at the origin, with negative sizes clamped to zero.
      if (Math.LessEps(ww) || Math.LessEps(hh))
      {
        dr.X = 0;
        dr.Y = 0;
        dr.Width = System.Math.Max(0.0f, ww);
        dr.Height = System.Math.Max(0.0f, hh);
        return;
      }
      double w = System.Math.Max(ww, 1.0);
      double h = System.Math.Max(hh, 1.0);
      // r is half the box diagonal; r1..r4 fall back to r when their divisor is near zero, and the
      // smallest of them scales w and h down. With Phi 0 all four equal r, so the shape stays w by
      // h at (0,0).
      double r = System.Math.Sqrt(w * w + h * h) / 2;
      double a = dr.Phi * Math.DEG2RAD;
      double alpha = System.Math.Atan(h / w);
      double beta1 = -(alpha) - a + System.Math.PI / 2;
      double beta2 = -(alpha) + a;
      double cosbeta1 = System.Math.Cos(beta1);
      double sinbeta1 = System.Math.Sin(beta1);
      double cosbeta2 = System.Math.Cos(beta2);
      double sinbeta2 = System.Math.Sin(beta2);
      double r1 = Math.AbsGreaterDelta(cosbeta1) ? h / 2 / cosbeta1 : r;
      double r2 = Math.AbsGreaterDelta(cosbeta2) ? w / 2 / cosbeta2 : r;
      double r3 = Math.AbsGreaterDelta(sinbeta1) ? w / 2 / sinbeta1 : r;
      double r4 = Math.AbsGreaterDelta(sinbeta2) ? h / 2 / sinbeta2 : r;
      double rr = System.Math.Min(System.Math.Min(System.Math.Abs(r1), System.Math.Abs(r2)),
        System.Math.Min(System.Math.Abs(r3), System.Math.Abs(r4)));
      float h2 = (float)(rr / r * h);
      float w2 = (float)(rr / r * w);
      dr.Width = w2;
      dr.Height = h2;
      dr.X = (float)(w - dr.Width) / 2;
      dr.Y = (float)(h - dr.Height) / 2;
      // Rotation turns about the X/Y corner, so X/Y shifts by the unrotated minus the rotated
      // half-diagonal, keeping the centre in the middle of the box.
      double xcoord = dr.Width / 2;
      double ycoord = dr.Height / 2;
      double cosphi = System.Math.Cos(a);
      double sinphi = -System.Math.Sin(a);
      double x = xcoord * cosphi - ycoord * sinphi;
      double y = xcoord * sinphi + ycoord * cosphi;
      dr.X += (float)(xcoord - x);
      dr.Y += (float)(ycoord - y);
    }

    protected override void Translate(Graphics g)
    {
      DRectBase dr = (DRectBase)Shape;
      // Differences up to half a pixel in page units are ignored, so rounding does not make the
      // stored size creep on each pass.
      SizeF fsize = ToPageCoord(Width - 1, Height - 1);
      SizeF tol = ToPageCoord(1, 1);
      if (System.Math.Abs(fsize.Width - _ww) > (tol.Width / 2))
        _ww = fsize.Width;
      if (System.Math.Abs(fsize.Height - _hh) > (tol.Height / 2))
        _hh = fsize.Height;
      SetBounds();
    }
    #endregion
  }
}
