/*
 * Keeps the angular and radial axes of one polar plot, derives the radial range from its curves,
 * shifted curves and scaled circles, and draws axes, legends, curves and shapes. The radial axis
 * carries most of the geometry: Size is a square of its paper extent, and curve offsets are
 * converted with its PDis. AutoScale runs from both AutoScaleAll, which PolarPlotArea uses to
 * gather a shared range, and DrawCurves; once an axis is marked FixedScale the second call leaves
 * its range alone.
 */
using System;
using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Plotting
{
  /// <summary>
  /// Holds the curves and the axes of a plot
  /// </summary>
  public class PolarPlot: Plot2D {
    /// <summary>
    /// Held as the concrete polar types; the XAxis and YAxis setters only accept these types.
    /// </summary>
    private PolarPlotXAxis    _xAxis;
    private PolarPlotYAxis    _yAxis;

    /// <summary>
    /// Default Constructor
    /// </summary>
    public PolarPlot() {
      _xAxis = new PolarPlotXAxis();
      _yAxis = new PolarPlotYAxis();
    }

    /// <summary>
    /// The size (object to be plotted)
    /// </summary>
    /// <value>The size.</value>
    public override SizeF Size {
      get {
        return new SizeF(_yAxis.PDelta, _yAxis.PDelta);
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Aliased XAxis
    /// </summary>
    public override PlotAxis XAxis {
      get { return _xAxis; }
      set {
        // A value of any other axis type is silently ignored and the current axis is kept.
        PolarPlotXAxis xx = value as PolarPlotXAxis;
        if (xx != null) {
          _xAxis = xx;
        }
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Aliased YAxis
    /// </summary>
    public override PlotAxis YAxis {
      get { return _yAxis; }
      set {
        PolarPlotYAxis yy = value as PolarPlotYAxis;
        if (yy != null) {
          _yAxis = yy;
        }
      }
    }

    //.........................................................................................................


    /// <summary>
    /// Aliased Axes Attributes
    /// </summary>
    public override System.Collections.ICollection AliasElements {
      get {
        // Extends the base list, which this cast requires to be an ArrayList, with both axes.
        System.Collections.ArrayList ar = (System.Collections.ArrayList)base.AliasElements;
        ar.Add(_xAxis);
        ar.Add(_yAxis);
        return ar;
      }
    }

    //.........................................................................................................

    internal void SetRad(float r1, float r2) {
      // Stores the two radii both on the plot's X and Y and on the radial axis, where PLeft and
      // PRight scale them by PDelta.
      X = _yAxis.R1 = r1;
      Y = _yAxis.R2 = r2;
    }

    //.........................................................................................................

    /// <summary>
    /// Autoscales both, Curves and ShiftedCurves
    /// </summary>
    /// <param name="ym1">The ym1.</param>
    /// <param name="ym2">The ym2.</param>
    public void AutoScaleAll(ref float ym1, ref float ym2) {
      // Recomputes only when there is curve data; otherwise the axis's current M1 and M2 are still
      // merged below.
      if (Curves.Count > 0 || ShiftedCurves.Count > 0) {
        AutoScale();
      }
      float vy1 = _yAxis.M1;
      float vy2 = _yAxis.M2;
      // For a reversed axis the stored ends are swapped before merging, and UnifyScales swaps them
      // back when it writes the shared range. Example: M1=10, M2=2, reversed, with
      // ym1=float.MaxValue and ym2=float.MinValue on entry, gives ym1=2 and ym2=10.
      if (_yAxis.IsReversed) {
        float h = vy1;
        vy1 = vy2;
        vy2 = h;
      }
      ym1 = System.Math.Min(ym1, vy1);
      ym2 = System.Math.Max(ym2, vy2);
    }

    //.........................................................................................................

    private bool  AutoScale() {
      // A fixed scale, as set by PolarPlotArea when unifying, keeps the range that was chosen
      // there.
      bool doit = YAxis.AutoScale && ! YAxis.FixedScale;
      if (doit) {
        bool  scaled = false;
        float rmin   = float.MaxValue;
        float rmax   = float.MinValue;

        Curves.GetRScale(ref rmin, ref rmax, ref scaled);
        ShiftedCurves.GetRScale(ref rmin, ref rmax, ref scaled);
        ScaledCircles.GetRScale(ref rmin, ref rmax, ref scaled);

        // If rmin is still float.MaxValue, no element contributed a radius and the current range
        // is kept; otherwise the angular axis circle is placed at the middle radius.
        if (scaled && !YAxis.FixedScale && rmin != float.MaxValue) {
          _yAxis.SetM(rmin, rmax);
          _xAxis.MYOfXAxis = (rmin + rmax) / 2;
        }
      }
      return doit;
    }

    //.........................................................................................................

    /// <summary>
    /// Axes are displayed.
    /// </summary>
    /// <param name="gc">The gc.</param>
    public void DrawAxes(Graphics gc) {
      if (IsScaleOk) {
        for (int i=0; i < Curves.Count; ++i) {
          PlotCurve curve = Curves[i];
          // Offset markers sit at the plot centre moved by each curve's offsets in radial paper
          // units; Y is subtracted because paper Y grows downward.
          float x = _xAxis.PMid + _yAxis.PDis(curve.XOffset);
          float y = _yAxis.PMid - _yAxis.PDis(curve.YOffset);
          curve.DrawOffsetMarker(gc, x, y);
        }
        _yAxis.DrawBar(gc, 0.0f, 0.0f);

        // The angular axis circle's paper radius comes from the radius value MYOfXAxis through the
        // radial mapping.
        float  ykr = _yAxis.P(_xAxis.MYOfXAxis);
        _xAxis.DrawAxis(gc, ykr);
        _xAxis.DrawAndLabelTics(gc, ykr);

        float xpa = _xAxis.PMid;
        _yAxis.DrawAxis(gc, xpa);
        _yAxis.DrawAndLabelTics(gc, xpa);
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the legends.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="root">The root.</param>
    public void DrawLegends(Graphics gc, IFrame root) {
      if (IsScaleOk && Curves.Count > 0) {
        for (int i=0; i < Curves.Count; ++i) {
          PlotCurve curve = Curves[i];
          curve.DrawLegends(gc, root, _xAxis, _yAxis);
        }
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the specified gc.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="area">The area.</param>
    public void Draw(Graphics gc, PlotArea area) {
      DrawCurves(gc, area);
      if (IsScaleOk) {
        ScaledCircles.DrawPolar(gc);
        ScaledLabels.DrawPolar(gc);
      }
    }

    //.........................................................................................................

    private void DrawCurves(Graphics gc, PlotArea area) {
      if (Curves.Count < 1 && ShiftedCurves.Count < 1) {
        _yAxis.SetPaperSizeScale(area.YPScale);
        return;
      }
      // Scaling happens before SetPaperSizeScale; the paper scale is applied in both branches,
      // even when there are no curves.
      AutoScale();
      _yAxis.SetPaperSizeScale(area.YPScale);

      if (!IsScaleOk) {
        return;
      }
      // Curves are drawn only after the scale check; plain curves get section markers from the
      // area, and shifted curves do not.
      IMarker begin = SectionMarkers.GetBegin(area.SectionMarkers);
      IMarker end = SectionMarkers.GetEnd(area.SectionMarkers);

      for (int i=0; i < Curves.Count; i++) {
        PlotCurve curve = Curves[i];
        curve.Draw(gc, area.PlotAttribs, _xAxis, _yAxis, begin, end);
      }
      for (int i=0; i < ShiftedCurves.Count; i++) {
        PlotShiftedCurve curve = ShiftedCurves[i];
        curve.Draw(gc, area.PlotAttribs, _xAxis, _yAxis);
      }
    }
  }
}
