/*
 * Lays out and draws a group of LinearPlot children inside one area. Draw reads padding and flags
 * from the context, calls UnifyScales to give the plots one shared data range when unification is
 * on, and calls UpdateAxesPScale to map every axis onto its plot rectangle minus padding. For each
 * plot it then applies the paper scales, draws axes and legends, and draws the plot body inside a
 * clip. The X scale settings live here and are changed in place.
 */
using System;
using System.Drawing;

using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Plotting
{
  public class LinearPlotArea : PlotArea
  {
    private PaperScaleAttrib _pscaleX;
    private ScaleAttrib _scaleX;

    /// <summary>
    ///  Constructor
    /// </summary>
    public LinearPlotArea()
    {
      // CheckType in PlotCollection then accepts only LinearPlot or derived types, so the `as
      // LinearPlot` casts in this class return a plot.
      Plots.ElementType = typeof(LinearPlot);
      _pscaleX = new PaperScaleAttrib();
      _scaleX = new ScaleAttrib(false, -1f);
    }

    #region PublicAttributes

    public PaperScaleAttrib XPScale
    {
      get => _pscaleX;
      // Set copies into the held instance rather than replacing it, so references obtained from
      // the getter stay current.
      set => _pscaleX.Set(value);
    }

    public ScaleAttrib XScale
    {
      get => _scaleX;
      set
      {
        _scaleX.Set(value);
        // Switching unification off releases every plot's X axis from a fixed scale. Switching it
        // on changes nothing here, because UnifyScales sets FixedScale at draw time.
        if (!_scaleX.Unify)
        {
          for (int i = 0; i < Plots.Count; ++i)
          {
            Plot2D p = Plots[i] as Plot2D;
            p.XAxis.FixedScale = _scaleX.Unify;
          }
        }
      }
    }

    #endregion

    private void UnifyScales()
    {
      // With neither axis unified, each plot keeps its own axis ranges.
      if (XScale.Unify || YScale.Unify)
      {
        // The bounds start at opposite float extremes and pass by ref through every plot's
        // AutoScaleAll before any axis is set, so all plots receive the same final values.
        float minX = float.MaxValue;
        float maxX = float.MinValue;
        float minY = float.MaxValue;
        float maxY = float.MinValue;
        for (int i = 0; i < Plots.Count; ++i)
        {
          LinearPlot p = Plots[i] as LinearPlot;
          p.SetFloatScales();
          p.AutoScaleAll(ref minX, ref maxX, ref minY, ref maxY);
        }
        for (int i = 0; i < Plots.Count; ++i)
        {
          LinearPlot p = Plots[i] as LinearPlot;
          if (XScale.Unify)
          {
            p.XAxis.FixedScale = true;
            // A reversed axis gets its ends swapped, e.g. minX 0 and maxX 20 become SetM(20, 0).
            if (p.XAxis.IsReversed)
              p.XAxis.SetM(maxX, minX);
            else
              p.XAxis.SetM(minX, maxX);
          }
          if (YScale.Unify)
          {
            p.YAxis.FixedScale = true;
            if (p.YAxis.IsReversed)
              p.YAxis.SetM(maxY, minY);
            else
              p.YAxis.SetM(minY, maxY);
          }
        }
      }
    }

    /// <summary>
    /// Half the padding goes on each side, e.g. X 10, Width 100, padX 20 gives an axis from 20 to
    /// 100.
    /// </summary>
    private void UpdateAxesPScale(float padX, float padY)
    {
      for (int i = 0; i < Plots.Count; ++i)
      {
        LinearPlot p = Plots[i] as LinearPlot;
        float x0 = p.X + padX / 2;
        float x1 = x0 + p.Width - padX;
        float y0 = p.Y + padY / 2;
        float y1 = y0 + p.Height - padY;
        p.XAxis.SetP(x0, x1);
        p.YAxis.SetP(y0, y1);
      }
    }
 
    public override void Draw(Graphics gc, float width, float height, object context)
    {
      bool debug = false;
      float padX = 0, padY = 0;
      // A null frame means legends are skipped below.
      IFrame ctrl = GetContextAttributes(context, out debug, out padX, out padY);
      DrawContext dc = context as DrawContext;

      // Shared ranges must be set before the pixel extents and scales are applied to the axes.
      UnifyScales();
      if (Plots.Count > 0)
      {
        PaperScaleAttrib px = XPScale;
        PaperScaleAttrib py = YPScale;
        float x0 = XScale.UnifiedPosition;
        float y0 = YScale.UnifiedPosition;
        UpdateAxesPScale(padX, padY);
        
        for (int i = 0; i < Plots.Count; ++i)
        {
          LinearPlot p = Plots[i] as LinearPlot;
          p.SetScale(px, py, x0, y0);
          float rx = p.X;
          float ry = p.Y;
          float rwidth = p.Width;
          float rheight = p.Height;
          // This is the inner drawing origin, offset by half the padding to match
          // UpdateAxesPScale.
          float gx = rx + padX / 2;
          float gy = ry + padY / 2;

          // The debug overlay shows the plot's position, its outer rectangle and, when a clip pen
          // exists, the padded inner rectangle.
          if (debug)
          {
            String label = "[" + Strings.Format(rx) + ";" + Strings.Format(ry) + "]";
            Font f = Drareno.Drawing.FontInfo.ScaleFont(gc, dc.GetFont("Design.TextFont"));
            Brush b = dc.GetBrush("Design.TextBrush");
            gc.DrawString(label, f, b, rx, ry);

            Pen pen1 = dc.GetPen("Design.AreaPen");
            gc.DrawRectangle(pen1, rx, ry, rwidth, rheight);

            Pen pen2 = dc.GetPen("Design.ClipPen");
            if (pen2 != null)
            {
              float grWidth = rwidth - padX;
              float grHeight = rheight - padY;
              gc.DrawRectangle(pen2, gx, gy, grWidth, grHeight);
            }
          }

          p.DrawAxes(gc, gx, gy);
          if (ctrl != null)
          {
            p.DrawLegends(gc, ctrl);
          }

          Region clip = null;
          if (p.Clip)
          {
            // The old clip is kept and restored after the plot draws, so each plot is clipped only
            // to its own inner rectangle.
            clip = gc.Clip;
            Region rclip = clip.Clone();
            float grWidth = rwidth - padX;
            float grHeight = rheight - padY;
            rclip.Intersect(new RectangleF(gx, gy, grWidth, grHeight));
            gc.Clip = rclip;
          }
          p.Draw(gc, this);
          if (clip != null)
          {
            gc.Clip = clip;
          }
        }
      }
    }
  }
}
