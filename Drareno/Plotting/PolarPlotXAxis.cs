using System;
using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Plotting
{
  /// <summary>
  /// Angular axis of a polar plot, drawn as circles
  /// </summary>
  public class PolarPlotXAxis: LinearAxis {
    private float _MYOfXAxis;
    private float _PYOfXAxis;

    /// <summary>
    /// Default Constructor, the angle runs from 0 to 360
    /// </summary>
    public PolarPlotXAxis() {
      // The angle runs in degrees over a full turn.
      SetM(0.0f, 360.0f);
    }

    /// <summary>
    /// Paper Y position of the axis center
    /// </summary>
    /// <value>The PY of X axis.</value>
    public float  PYOfXAxis {
      get {
        return _PYOfXAxis;
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Radius value at which the axis circle is drawn
    /// </summary>
    /// <value>The MY of X axis.</value>
    public float  MYOfXAxis {
      get { return _MYOfXAxis; }
      set { _MYOfXAxis = value; }
    }

    //.........................................................................................................

    internal void SetPYOfXAxis(float val) {
      _PYOfXAxis = val;
    }

    //.........................................................................................................

    /// <summary>
    /// No bar for the angular axis
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="x0">The x0.</param>
    /// <param name="y0">The y0.</param>
    public override void DrawBar(Graphics gc, float x0, float y0) {
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the axis as a circle with the given paper radius
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="rad">The radius.</param>
    public override void DrawAxis(Graphics gc, float rad) {
      if (Pen != null) {
        float dia   = PDelta;
        // inset is how far the ring lies inside the full square; e.g. PDelta 200 and rad 60 give
        // inset 40 and a 120 wide circle.
        float inset = 0.5f * dia - rad;
        float x     = P1 + inset;
        dia -= 2.0f * inset;
        // Centres the circle vertically on the paper y stored by the area.
        float y     = _PYOfXAxis - 0.5f * dia;
        gc.DrawEllipse(Pen, x, y, dia, dia);
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the and label tics.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="yr">The radius.</param>
    public void DrawAndLabelTics(Graphics gc, float yr) {
      if (IsScaleOk) {
        Tick tic = _tics[0];
        if (tic != null) {
          // Each finer tick level takes its raster from the level above, so levels 1 and 2 are
          // reached only when every level before exists.
          tic.AutomaticRaster(System.Math.Abs(_m2 - _m1));
          int tics = tic.Tics(_m1, _m2);
          if (tic.Pen != null && tics > 0) {
            tic.Draw(gc, this, 0, tics, yr);
          }
          tic = _tics[1];
          if (tic != null) {
            tic.AutomaticRaster(_tics[0].Raster);
            tics = tic.Tics(_m1, _m2);
            if (tic.Pen != null && tics > 0) {
              tic.Draw(gc, this, 1, tics, yr);
            }
            tic = _tics[2];
            if (tic != null) {
              tic.AutomaticRaster(_tics[1].Raster);
              tics = tic.Tics(_m1, _m2);
              if (tic.Pen != null && tics > 0) {
                tic.Draw(gc, this, 2, tics, yr);
              }
            }
          }
        }
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Paper distance between grid lines
    /// </summary>
    protected override float GetGridDelta(Tick tic, float delta) {
      // Grid spacing is the paper distance of the angle step.
      return PDis(delta);
    }

    //.........................................................................................................

    /// <summary>
    /// Draws a grid line as a circle
    /// </summary>
    protected override void DrawGridLine(Graphics gc, float c0, float c1, float c2) {
      float dia   = PDelta;
      // c0 is taken as the paper radius of the ring, with the same inset arithmetic as DrawAxis.
      float inset = 0.5f * dia - c0;
      float x     = P1 + inset;
      dia -= 2.0f * inset;
      float y     = _PYOfXAxis - 0.5f * dia;
      gc.DrawEllipse(GridPen, x, y, dia, dia);
    }
  }
}
