/*
 * Edits the curves, shifted curves, point lists and legends of a 2D plot held in a frame. Each
 * public method names its target by frame path, the plot's (x, y) position and an item name. It
 * first writes a Debug line, then resolves the target through lookup helpers such as GetPlot2D or
 * GetPlotCurve2D. Most methods then change the object and pass it to UpdateAlias with the path. A
 * missing plot or item makes a method return false rather than throw, and some setters also log a
 * warning. AddLegend and ClearCurve create a missing curve on demand.
 */
using Drareno.Drawing;
using Drareno.Services;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

namespace Drareno.Plotting.Model {

  /// <summary>
  /// Abstract layer that adds curve-level commands on top of the plot-level commands inherited from
  /// PlotHandler.
  /// </summary>
  public abstract class CurvesHandler: PlotHandler {

    /// <summary>
    /// An existing curve with this name is reused and only its Closed flag changes, so repeated
    /// calls never add a second curve of the same name. A missing plot gives false.
    /// </summary>
    public bool AddCurve (string path, float x, float y, string name, bool closed) {
      Debug("AddCurve", FormatCurve(path, x, y, name) + ", closed= " + closed);
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot == null)
        return false;
      // The collection indexer's null result is what marks the name as unknown here.
      PlotCurve curve = plot.Curves[name];
      if (curve == null)
        curve = plot.Curves.Add(name, closed);
      else
        curve.Points.Closed = closed;
      UpdateAlias(path, curve);
      return curve != null;
    }

    /// <summary>
    /// Returns true whenever the plot exists, whether or not a curve with that name was there to
    /// remove.
    /// </summary>
    public bool DelCurve (string path, float x, float y, string name) {
      Debug("DelCurve", FormatCurve(path, x, y, name));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot != null)
        plot.Curves.Remove(name);
      return plot != null;
    }

    /// <summary>
    /// Ends with an empty curve carrying the given Closed flag either way. An existing curve is
    /// emptied, while a missing one is newly created if its plot exists.
    /// </summary>
    public bool ClearCurve (string path, float x, float y, string name, bool closed) {
      Debug("ClearCurve", FormatCurve(path, x, y, name));
      PlotCurve curve = GetPlotCurve2D(path, x, y, name);
      if (curve != null) {
        curve.Points.Clear();
        curve.Points.Closed = closed;
        UpdateAlias(path, curve);
      }
      else {
        // Fallback for an unknown curve name. The curve is created only when the plot itself can
        // be found.
        Plot2D plot = GetPlot2D(path, x, y);
        if (plot != null) {
          curve = plot.Curves.Add(name, closed);
          UpdateAlias(path, curve);
        }
      }
      return curve != null;
    }

    /// <summary>
    /// shifted is the name of the new shifted curve and curve names the curve it refers to. Success
    /// needs both the plot and a non-null result from ShiftedCurves.Add.
    /// </summary>
    public bool AddShiftedCurve (string path, float x, float y, string shifted,
                                 string curve) {
      Debug("AddShiftedCurve", FormatCurve(path, x, y, shifted) + ", curve= " + curve);
      Plot2D plot = GetPlot2D(path, x, y);
      PlotShiftedCurve sc = null;
      if (plot != null) {
        sc = plot.ShiftedCurves.Add(shifted, curve);
        UpdateAlias(path, sc);
      }
      return plot != null && sc != null;
    }

    /// <summary>
    /// As with DelCurve, success only depends on the plot being found, not on the name existing.
    /// </summary>
    public bool DelShiftedCurve (string path, float x, float y, string name) {
      Debug("DelShiftedCurve", FormatCurve(path, x, y, name));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot != null)
        plot.ShiftedCurves.Remove(name);
      return plot != null;
    }

    /// <summary>
    /// Appends to the end of the existing collection and never replaces it. A null points sequence
    /// changes nothing but still returns true when the collection exists.
    /// </summary>
    public bool AddPoints (string path, float x, float y, string name,
                           IEnumerable points) {
      Debug("AddPoints", FormatCurve(path, x, y, name));
      PlotPointCollection pc = GetPlotPointCollection(path, x, y, name);
      if (pc != null && points != null) {
        // points is a non-generic IEnumerable, so foreach casts each element to PlotPoint, and an
        // element of another type throws InvalidCastException.
        foreach (PlotPoint pp in points)
          pc.Add(pp);
        UpdateAlias(path, pc);
      }
      return pc != null;
    }

    /// <summary>
    /// Legends are keyed by the float lgd. A new legend is bound to the FullName of the frame named
    /// by target, and the call fails if that frame is missing. An existing legend keeps its frame,
    /// so target is then not looked up. Every other attribute and the point list are overwritten on
    /// each call.
    /// </summary>
    public bool AddLegend (string path, float x, float y, string name,
                           float lgd, bool at, int mrk, string pen, string target,
                           int dir, int mod, IEnumerable points) {
      Debug("AddLegend", FormatLegend(path, x, y, name, lgd) +
            ", at=" + at + ", mrk=" + mrk + ", pen=" + pen + ", target=" + target +
            ", dir=" + dir + ", mod=" + mod);
      PlotCurve curve = GetPlotCurve2D(path, x, y, name);
      if (curve == null) {
        Plot2D plot = GetPlot2D(path, x, y);
        if (plot == null)
          return false;
        // A curve created here starts open (closed = false).
        curve = plot.Curves.Add(name, false);
      }
      Legend ldg = curve.Legends[lgd];
      if (ldg == null) {
        IFrame frame = GetFrame(target);
        if (frame == null)
          return false;
        ldg = new Legend(lgd, frame.FullName);
        curve.Legends.Add(ldg);
      }
      ldg.AtDev = at;
      ldg.Pen = GetPen(pen);
      ldg.EndMarker.Id = mrk;
      // dir wraps modulo 8 into DIRECTIONS. For example, dir=2 gives TopRight and dir=9 gives Top.
      ldg.EndMarker.Align = DIRECTIONS[dir % 8];
      ldg.EndMarker.Mode = mod;
      // Unlike AddPoints, legend points are replaced rather than appended.
      ldg.Points.Clear();
      foreach (PointF p in points)
        ldg.Points.Add(p);
      UpdateAlias(path, ldg);
      return true;
    }

    /// <summary>
    /// Succeeds once the curve is found, even if no legend with key lgd existed. Only a missing
    /// curve is logged.
    /// </summary>
    public bool DelLegend (string path, float x, float y, string name, float lgd) {
      Debug("DelLegend", FormatLegend(path, x, y, name, lgd));
      PlotCurve curve = GetPlotCurve2D(path, x, y, name);
      if (curve != null)
        curve.Legends.Remove(lgd);
      else
        Logger.LogWarning(this, "DelLegend", "Curve not found: " +
                                FormatCurve(path, x, y, name));
      return curve != null;
    }

    /// <summary>
    /// Only the legend's points are cleared. Its pen, marker and frame binding stay as they were.
    /// </summary>
    public bool ClearLegend (string path, float x, float y, string name, float lgd) {
      Debug("ClearLegend", FormatLegend(path, x, y, name, lgd));
      Legend legend = GetLegend(path, x, y, name, lgd);
      if (legend != null) {
        legend.Points.Clear();
        UpdateAlias(path, legend);
      }
      return legend != null;
    }

    /// <summary>
    /// dx and dy replace the stored offsets rather than adding to them, and mrk replaces MarkerId.
    /// </summary>
    public bool SetCurveOffset (string path, float x, float y, string name,
                                float dx, float dy, int mrk) {
      Debug("SetCurveOffset", FormatCurve(path, x, y, name) + ", dx=" + Format(dx) +
                              ", dy=" + Format(dy) + ", mrk=" + mrk);
      PlotCurve curve = GetPlotCurve2D(path, x, y, name);
      if (curve != null) {
        curve.XOffset = dx;
        curve.YOffset = dy;
        curve.MarkerId = mrk;
        UpdateAlias(path, curve);
      }
      else
        Logger.LogWarning(this, "SetCurveOffset", "Curve not found: " +
                                FormatCurve(path, x, y, name));
      return curve != null;
    }

    public bool SetCurvePtAtt (string path, float x, float y, string name,
                               int pnr, int crvAtt, int devAtt) {
      Debug("SetCurvePtAtt", FormatCurve(path, x, y, name) + ", pnr=" + pnr +
                             ", crvAtt= " + crvAtt + ", devAtt=" + devAtt);
      PlotPointCollection curve = GetPlotPointCollection(path, x, y, name);
      // pnr is a zero-based index. With Count=5, values 0..4 are accepted, while 5 or -1 return
      // false and change nothing.
      bool ok = curve != null && pnr >= 0 && pnr < curve.Count;
      if (ok) {
        curve[pnr].SetAttribs(crvAtt, devAtt);
        UpdateAlias(path, curve);
      }
      return ok;
    }

    /// <summary>
    /// Overwrites the full set of curve attributes in one call, so callers must pass every value,
    /// not just the ones they want to change.
    /// </summary>
    public bool SetCurveAtt (string path, float x, float y, string name,
                             float devFac, bool scx, bool scy, bool scbad,
                             int crvAtt, int devAtt, int peakAtt, float peakLen,
                             CurveStyle drawFlags, bool fill) {
      Debug("SetCurveAtt", FormatCurve(path, x, y, name) + ", devFac=" + Format(devFac) +
                               ", scx=" + scx + ", scy=" + scy + ", scbad=" + scbad +
                               ", crvAtt=" + crvAtt + ", devAtt=" + devAtt +
                               ", peakAtt=" + peakAtt + ", peakLen=" + Format(peakLen) +
                               ", drawFlags=" + drawFlags + ", fill=" + fill);
      PlotCurve curve = GetPlotCurve2D(path, x, y, name);
      if (curve != null) {
        curve.DeviationFactor = devFac;
        curve.UseForScaleX = scx;
        curve.UseForScaleY = scy;
        curve.UseForScaleBad = scbad;
        curve.CurveAttrib = crvAtt;
        curve.DevAttrib = devAtt;
        curve.PeakAttrib = peakAtt;
        curve.PeakLen = peakLen;
        curve.CurveStyle = drawFlags;
        UpdateAlias(path, curve);
      }
      else
        Logger.LogWarning(this, "SetCurveAtt", "Curve not found: " +
                                FormatCurve(path, x, y, name));
      return curve != null;
    }

    /// <summary>
    /// Sets the scaling flags, attribute and Shift of a shifted curve found by name. A missing one
    /// is logged and returns false.
    /// </summary>
    public bool SetShiftedCurveAtt (string path, float x, float y, string name,
                                    float devFac, bool scx, bool scy, int crvAtt,
                                    float shift) {
      Debug("SetShiftedCurveAtt", FormatCurve(path, x, y, name) +
                                  ", devFac=" + Format(devFac) + ", scx=" + scx +
                                  ", scy=" + scy + ", crvAtt=" + crvAtt +
                                  ", shift=" + Format(shift));
      PlotShiftedCurve curve = GetShiftedCurve2D(path, x, y, name);
      if (curve != null) {
        curve.DeviationFactor = devFac;
        curve.UseForScaleX = scx;
        curve.UseForScaleY = scy;
        curve.CurveAttrib = crvAtt;
        curve.Shift = shift;
      }
      else
        Logger.LogWarning(this, "SetShiftedCurveAtt", "ShiftedCurve not found: " +
                                FormatCurve(path, x, y, name));
      return curve != null;
    }

    /// <summary>
    /// Eight alignments going clockwise from TopLeft. AddLegend maps its dir code onto them for the
    /// end marker.
    /// </summary>
    private static Align[] DIRECTIONS = new Align[]{ Align.TopLeft, Align.Top,
      Align.TopRight, Align.Right, Align.BottomRight,
      Align.Bottom, Align.BottomLeft, Align.Left};

  }

} // end namespace
