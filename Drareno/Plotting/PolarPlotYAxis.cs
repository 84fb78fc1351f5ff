using System;
using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Plotting
{
  /// <summary>
  /// Radial axis of a polar plot
  /// </summary>
  public class PolarPlotYAxis: PlotAxis {
    private float _r1;
    private float _r2;

    /// <summary>
    /// Deafault Constructor
    /// </summary>
    public PolarPlotYAxis() {
      AutoScale = true;
    }

    /// <summary>
    /// Y Position of X Axis
    /// </summary>
    /// <value>The P Y0.</value>
    public float  PY0{
      get {
        // Vertical paper centre of the square.
        return _p1 + PDelta / 2;
      }
    }

    //.........................................................................................................

    //.........................................................................................................

    /// <summary>
    /// Left Hand Y paper position
    /// </summary>
    /// <value>The P Left.</value>
    public float  PLeft {
      get {
        // R1 and R2 are percentages of the half extent: 0.005 * PDelta * r. For example PDelta 200
        // and r 100 give 100, the full radius.
        return 0.005f * PDelta * _r1;
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Right Hand Y paper position
    /// </summary>
    /// <value>The P Right.</value>
    public float  PRight {
      get {
        // With R2 = 100 the outer ring reaches the edge of the square.
        return 0.005f * PDelta * _r2;
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Y paper difference
    /// </summary>
    /// <value>The P diff.</value>
    public override float PDiff {
      get {
        return (_r2 - _r1) * PDelta * 0.005f;
      }
    }

    //.........................................................................................................

    internal float R1 {
      get {return _r1; }
      set { _r1 = value; }
    }

    //.........................................................................................................

    internal float R2 {
      get {return _r2; }
      set { _r2 = value; }
    }

    //.........................................................................................................

    /// <summary>
    /// virtual of P(e)
    /// if paper scaling has been defined
    /// PTOP and PBOTTOM are ignored
    /// </summary>
    /// <param name="m">The m.</param>
    /// <returns></returns>
    public override float P(float m) {
      float delta  = PDelta;
      float py1    = 0.005f * delta * _r1;
      float py2    = 0.005f * delta * _r2;
      // Maps [M1, M2] linearly onto the paper radii [PLeft, PRight]; equal M1 and M2 give a
      // division by zero.
      return py1 + (py2 - py1) * (m - _m1) / (_m2 - _m1);
    }
    /// <summary>
    /// virtual of PDis(Dy)
    /// if paper scaling has been defined
    /// PTOP and PBOTTOM are ignored
    /// </summary>
    /// <param name="dr">The dy.</param>
    /// <returns></returns>
    public override float PDis(float dr) {
      float delta = PDelta;
      float py1    = 0.005f * delta * _r1;
      float py2    = 0.005f * delta * _r2;
      // Distance form of P without the inner offset, used for offsets and shape positions.
      return dr * (py2 - py1) / (_m2 - _m1);
    }
    //.........................................................................................................
    public override void DrawAxis(Graphics gc, float x) {
      float delta = PDelta;
      float x1    = x - delta / 2;
      float x2    = x1 + delta;
      float y     = PY0;

      if (Pen != null) {
        gc.DrawLine(Pen, x1, y, x2, y);
        // Draws a cross through the centre: a horizontal line of full width and a vertical one
        // from P1 to P2.
        gc.DrawLine(Pen, x, P1, x, P2);
      }

      // .. add markers
      MarkerContainer.DrawMarker(gc, null, _marker.Marker, x2 + _marker.X, y + _marker.Y, 0.0f);
    }
    //.........................................................................................................
    /// <summary>
    /// Draws the bar.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    public override void DrawBar(Graphics gc, float x, float y) {
      // Bar length is the paper span from radius 0 to the bar value.
      float dy = System.Math.Abs(P(_bar.Value) - P(0));
      _bar.DrawX(gc, x, y, dy);
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the and label tics.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="xpa">The xpa.</param>
    public void DrawAndLabelTics(Graphics gc, float xpa) {
      if (!IsScaleOk) {
        return;
      }
      Tick tic = _tics[0];
      if (tic != null) {
        float ypy = PY0;
        bool  hasY = false;

        tic.AutomaticRaster(System.Math.Abs(_m2 - _m1));
        int tics = tic.Tics(_m1, _m2);
        if (tics > 0 && tic.Pen != null) {
          hasY |= tic.Draw(gc, this, 0, tics, xpa, ypy);
        }
        tic = _tics[1];
        if (tic != null) {
          tic.AutomaticRaster(_tics[0].Raster);
          tics = tic.Tics(_m1, _m2);
          if (tics > 0 && tic.Pen != null) {
            hasY |= tic.Draw(gc, this, 1, tics, xpa, ypy);
          }
          tic = _tics[2];
          // This level also needs a pen before its raster is set.
          if (tic != null && tic.Pen != null) {
            tic.AutomaticRaster(_tics[1].Raster);
            tics = tic.Tics(_m1, _m2);
            if (tics > 0 && tic.Pen != null) {
              hasY |= tic.Draw(gc, this, 2, tics, xpa, ypy);
            }
          }
        }
        // Units are drawn only if some tick level drew a label and the unit gives a label string.
        string units = "123";
        if (hasY && Unit.GetUnitsLabel(ref units)) {
          _tics[0].DrawUnits(gc, this, xpa, ypy, units);
        }
      }
    }
    //.........................................................................................................
  }
}
