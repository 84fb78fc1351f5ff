/*
 * Lays out and draws polar plots in a given paper rectangle. Draw first optionally unifies the
 * radial ranges of all plots, then fits every plot into the same centred square. For each plot it
 * then draws design outlines when requested, axes, legends and, under an optional ring-shaped
 * clip, the plot itself. UnifyScales must run before drawing, because fixing the scale stops each
 * plot's own AutoScale from overriding the shared range.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Plotting
{
  /// <summary>
  /// Contains a collection of plots
  /// can compute the scaling if requested
  /// supports legends
  /// </summary>
  public class PolarPlotArea: PlotArea {
    /// <summary>
    /// Dividing a circle radius by this gives half the side of the square inscribed in that circle.
    /// </summary>
    private static readonly float SQRT2 = (float)System.Math.Sqrt(2);


    /// <summary>
    /// Default Constructor
    /// </summary>
    public PolarPlotArea() {
      Plots.ElementType = typeof(PolarPlot);
    }

    //.........................................................................................................

    private void UnifyScales() {
      if (YScale.Unify) {
        float my1 = float.MaxValue;
        float my2 = float.MinValue;

        for (int i = 0; i < Plots.Count; ++i) {
          PolarPlot plot = Plots[i] as PolarPlot;
          plot.SetFloatScales();
          // Each plot widens my1..my2 with its radial range, so after the loop they span all
          // plots.
          plot.AutoScaleAll(ref my1, ref my2);
        }

        for (int i = 0; i < Plots.Count; ++i) {
          PolarPlot plot = Plots[i] as PolarPlot;
          // Marking the scale fixed keeps PolarPlot.AutoScale from recomputing it when the plot is
          // drawn; the flag stays set afterwards.
          plot.YAxis.FixedScale = true;
          if (plot.YAxis.IsReversed) {
            plot.YAxis.SetM(my2, my1);
          } else {
            plot.YAxis.SetM(my1, my2);
          }
        }
      }
    }
    //.........................................................................................................

    private void  UpdateAxesPScale(float w, float h) {
      float ax0 = 0.0f;
      float bx1 = w;
      float ay0 = 0.0f;
      float by1 = h;
      float v;
      // Fits a centred square into the area. Example: w=300 and h=200 give v=200, x from 50 to
      // 250, y from 0 to 200 and the angular axis centre at yp=100; near-equal sides use the whole
      // area.
      if (Util.Math.AbsGreaterDelta(w - h)) {
        v = System.Math.Min(w, h);
        ax0 = (w - v) / 2.0f;
        ay0 = (h - v) / 2.0f;
        bx1 = ax0 + v;
        by1 = ay0 + v;
      }
      float yp = ay0 + (by1 - ay0) / 2;

      for (int i = 0; i < Plots.Count; ++i) {
        PolarPlot plot = Plots[i] as PolarPlot;
        plot.XAxis.SetP(ax0, bx1);
        ((PolarPlotXAxis)plot.XAxis).SetPYOfXAxis(yp);
        plot.YAxis.SetP(ay0, by1);
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the specified width.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="context">The context.</param>
    public override void Draw(Graphics gc, float width, float height, object context) {
      bool showClip = false;
      object at = context;                  // Trick for the VC Compiler!
      float xoffs = 0.0f;
      float yoffs = 0.0f;
      IFrame root = GetContextAttributes(at, out showClip, out xoffs, out yoffs);

      DrawContext ctx = context as DrawContext;

      UnifyScales();

      if (Plots.Count > 0) {
        UpdateAxesPScale(width, height);
        
        Region oldClip = gc.Clip;

        for (int i = 0; i < Plots.Count; ++i) {
          PolarPlot plot = Plots[i] as PolarPlot;
          // With design outlines on, the outer square around radius PRight and the inner square
          // inscribed in radius PLeft are drawn, each labelled with the plot's X and Y radii.
          if (showClip) {
            float xpMid = plot.XAxis.PMid;
            float ypMid = plot.YAxis.PMid;

            float pymax = ((PolarPlotYAxis)plot.YAxis).PRight;
            RectangleF r = new RectangleF(xpMid - pymax, ypMid - pymax, pymax + pymax, pymax + pymax);
            string s  = "[" + Strings.Format(plot.X) + "-" + Strings.Format(plot.Y)  + "]";
            Font f    = FontInfo.ScaleFont(gc, ctx.GetFont("Design.TextFont"));
            Brush b   = ctx.GetBrush("Design.TextBrush");
            gc.DrawString(s, f, b, r.X, r.Y);
            Pen pen = ctx.GetPen("Design.ClipPen");
            if (pen != null) {
              gc.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
            pymax = ((PolarPlotYAxis)plot.YAxis).PLeft / SQRT2;
            r.X = xpMid - pymax;
            r.Y = ypMid - pymax;
            r.Width = pymax + pymax;
            r.Height = pymax + pymax;
            pen = ctx.GetPen("Design.AreaPen");
            if (pen != null) {
              gc.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
            }
            gc.DrawString(s, f, b, r.X, r.Y);
          }

          plot.DrawAxes(gc);

          if (root != null) {
            plot.DrawLegends(gc, root);
          }
          // Clips to the outer square bounded by PRight, intersected with the current clip, minus
          // the square inscribed in the inner circle of radius PLeft.
          if (plot.Clip) {
            float xpMid = plot.XAxis.PMid;
            float ypMid = plot.YAxis.PMid;

            float pymax = ((PolarPlotYAxis)plot.YAxis).PRight;
            RectangleF r = new RectangleF(xpMid - pymax, ypMid - pymax, pymax + pymax, pymax + pymax);

            gc.SetClip(r, CombineMode.Intersect);

            pymax = ((PolarPlotYAxis)plot.YAxis).PLeft / SQRT2;
            r.X = xpMid - pymax;
            r.Y = ypMid - pymax;
            r.Width = pymax + pymax;
            r.Height = pymax + pymax;
            gc.SetClip(r, CombineMode.Exclude);
          }
          plot.Draw(gc, this);
          // The clip captured before the loop is reinstated after each plot, so the next plot
          // starts from it.
          if (oldClip != null) {
            gc.SetClip(oldClip, CombineMode.Replace);
          }
        }
      }
    }
  }
}
