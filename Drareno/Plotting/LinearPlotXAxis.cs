using System;
using System.Drawing;

using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Plotting
{
  /// <summary>
  ///   Linear AxisBase in X for LinearPlot.
  /// </summary>
  public class LinearPlotXAxis : LinearAxis
  {
    /// <summary>
    ///   Creates a parallel transformation Axis
    /// </summary>
    public LinearPlotXAxis()
    {
    }

    public override void DrawAxis(Graphics g, float y)
    {
      if (Pen != null)
        g.DrawLine(Pen, P1, y, P2, y);
      MarkerContainer.DrawMarker(g, null, _marker.Marker, P2 + _marker.X, y + _marker.Y, 0F);
    }

    /// <summary>
    ///   Draws the bar line.
    /// </summary>
    public override void DrawBar(Graphics g, float x, float y)
    {
      float length = System.Math.Abs(P(_bar.Value) - P(0f));
      _bar.DrawX(g, x, y, length);
    }

    /// <summary>
    /// Pixel distance between two grid values starting at the first tick, so the result is
    /// independent of where the axis begins.
    /// </summary>
    protected override float GetGridDelta(Tick tic, float delta)
    {
      float m0 = tic.GetFirstM(_m1, _m2);
      return System.Math.Abs(P(m0) - P(m0 + delta));
    }

    protected override void DrawGridLine(Graphics gc, float c0, float c1, float c2)
    {
      gc.DrawLine(GridPen, c0, c1, c0, c2);
    }

    /// <summary>
    ///  Draw the grid and the tics of the axis
    /// </summary>
    /// <param name="gc">The graphic context</param>
    /// <param name="ypa">The position of the tics (one edge)</param>
    /// <param name="yaxpos">The  position of the axis</param>
    /// <param name="gbgn">The lower end of the grid</param>
    /// <param name="gend">The upper end of the grid</param>
    public void DrawAndLabelTics(Graphics gc, float ypa, float yaxpos, float gbgn, float gend)
    {
      if (!IsScaleOk)
        return;
      Tick tic = _tics[0];
      if (tic != null)
      {
        Boolean draw = false;
        // The major tick spacing is derived from the full value span; minor levels then subdivide
        // the level above, so they must run in order 0, 1, 2.
        tic.AutomaticRaster(System.Math.Abs(_m2 - _m1));
        int n = tic.Tics(_m1, _m2);
        // The grid follows the major ticks only and is drawn before the tick marks so the marks
        // stay on top.
        if (n > 0)
        {
          if (GridPen != null)
            DrawGrid(gc, tic, gbgn, gend);
          if (tic.Pen != null)
            draw |= tic.Draw(gc, this, 0, n, ypa, yaxpos);
        }

        tic = _tics[1];
        if (tic != null)
        {
          tic.AutomaticRaster(_tics[0].Raster);
          n = tic.Tics(_m1, _m2);
          if ((n > 0) && (tic.Pen != null))
            draw |= tic.Draw(gc, this, 1, n, ypa, yaxpos);

          tic = _tics[2];
          if (tic != null)
          {
            tic.AutomaticRaster(_tics[1].Raster);
            n = tic.Tics(_m1, _m2);
            if ((n > 0) && (tic.Pen != null))
              draw |= tic.Draw(gc, this, 2, n, ypa, yaxpos);
          }
        }
        string unitsLabel = "123";
        // The unit label is drawn only if at least one tick level was actually drawn and the unit
        // supplies a label.
        if (draw && Unit.GetUnitsLabel(ref unitsLabel))
          _tics[0].DrawUnits(gc, this, ypa, unitsLabel);
      }
    }
  }
}
