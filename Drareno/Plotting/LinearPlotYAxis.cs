using System;
using System.Drawing;

using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Plotting
{
  /// <summary>
  ///   Linear AxisBase in Y for LinearPlot.
  /// </summary>
  public class LinearPlotYAxis : LinearAxis
  {
    /// <summary>
    ///   Creates a parallel transformation Axis
    /// </summary>
    public LinearPlotYAxis()
    {
    }

    /// <summary>
    /// Screen Y grows downward, so value _m1 maps to _p2 and larger values move up.
    /// </summary>
    public override float P(float m)
    {
      return _p2 - (m - _m1) * DpDivByDm;
    }

    /// <summary>
    /// Inverse mapping measured from _p1, matching the flipped direction of P.
    /// </summary>
    public override float M(float p)
    {
      return _m2 - (p - _p1) / DpDivByDm;
    }

    public override void DrawAxis(Graphics gc, float x)
    {
      if (Pen != null)
        gc.DrawLine(Pen, x, P1, x, P2);
      // The end marker sits at P1, the top end of the axis.
      MarkerContainer.DrawMarker(gc, null, _marker.Marker, x + _marker.X, P1 + _marker.Y, 0F);
    }

    /// <summary>
    ///   Draws the bar line.
    /// </summary>
    public override void DrawBar(Graphics gc, float x, float y)
    {
      float length = System.Math.Abs(P(_bar.Value) - P(0f));

      _bar.DrawY(gc, x, y, length);
    }

    protected override float GetGridDelta(Tick tic, float delta)
    {
      return PDis(delta);
    }

    protected override void DrawGridLine(Graphics gc, float c0, float c1, float c2)
    {
      gc.DrawLine(GridPen, c1, c0, c2, c0);
    }

    /// <summary>
    ///  Draw the grid and the tics of the axis
    /// </summary>
    /// <param name="gc">The graphic context</param>
    /// <param name="xpa">The position of the tics (one edge)</param>
    /// <param name="xaxpos">The  position of the axis</param>
    public void DrawAndLabelTics(Graphics gc, float xpa, float xaxpos, float gbgn, float gend)
    {
      if (!IsScaleOk)
        return;
      Tick tic = _tics[0];
      if (tic != null)
      {
        Boolean draw = false;
        // Tick levels are rastered in order: major from the value span, each minor from the level
        // above it.
        tic.AutomaticRaster(System.Math.Abs(_m2 - _m1));
        int n = tic.Tics(_m1, _m2);
        if (n > 0)
        {
          if (GridPen != null)
            DrawGrid(gc, tic, gbgn, gend);
          if (tic.Pen != null)
            draw |= tic.Draw(gc, this, 0, n, xpa, xaxpos);
        }

        tic = _tics[1];
        if (tic != null)
        {
          tic.AutomaticRaster(_tics[0].Raster);
          n = tic.Tics(_m1, _m2);
          if ((tic.Pen != null) && (n > 0))
            draw |= tic.Draw(gc, this, 1, n, xpa, xaxpos);

          tic = _tics[2];
          if (tic != null)
          {
            tic.AutomaticRaster(_tics[1].Raster);
            n = tic.Tics(_m1, _m2);
            if ((tic.Pen != null) && (n > 0))
              draw |= tic.Draw(gc, this, 2, n, xpa, xaxpos);
          }
        }
        string unitsLabel = "";
        // The units label is drawn only when some tick level produced output.
        if (draw && Unit.GetUnitsLabel(ref unitsLabel))
          _tics[0].DrawUnits(gc, this, xpa, unitsLabel);
      }
    }
  }
}
