/*
 * Creates linear and polar plots inside plot frames and sets their section markers, axis scales,
 * paper scales and scale bars. It also adds and removes named scaled lines, circles, text and
 * number labels on a plot. Each method logs its arguments with Debug, then finds its frame by
 * path, or its plot by path and position, and checks the frame type with an `as` cast. A failed
 * lookup or a frame of the wrong kind returns false. Changed objects are passed to UpdateAlias
 * with the path. Adding a plot at an occupied position reconfigures the existing plot of matching
 * type.
 */
using Drareno.Drawing;
using Drareno.Services;
using Drareno.Util;
using System.Diagnostics;
using System.Drawing;

namespace Drareno.Plotting.Model {

  /// <summary>
  /// Abstract layer adding plot-level commands on top of FrameHandler. CurvesHandler builds on it.
  /// </summary>
  public abstract class PlotHandler: FrameHandler {

    /// <summary>
    /// aln is an integer code turned into Align by AlignedAttrib.ParseAlign before logging, so the
    /// log shows the parsed value.
    /// </summary>
    public bool AddLinearPlot (string path, float x, float y, float w, float h, int aln,
                               bool scaleEven, bool clip) {
      RectF rect = new RectF(x, y, w, h);
      Align align = AlignedAttrib.ParseAlign(aln);
      Debug("AddLinearPlot", FormatPath(path) + ", rect=" + rect  +
                             ", aln=" + align + ", scaleEven=" + scaleEven +
                             ", clip=" + clip);
      ILinearPlotFrame frame = GetFrame(path) as ILinearPlotFrame;
      if (frame == null)
        return false;
      SizeF size = frame.ClientSize;
      // When Math.LessEps holds for the width, the plot extends to the frame's client edge. For
      // example, client width 200 and x=50 give width 150. The height is handled the same way.
      if (Math.LessEps(rect.Width))
        rect.Width = size.Width - rect.X;
      if (Math.LessEps(rect.Height))
        rect.Height = size.Height - rect.Y;
      // Plots are looked up by position only, so an existing LinearPlot at (x, y) is reused and
      // all its geometry and flags are overwritten below.
      LinearPlot plot = frame.Plots[rect.X, rect.Y] as LinearPlot;
      if (plot == null)
        plot = new LinearPlot();
      plot.X = rect.X;
      plot.Y = rect.Y;
      plot.Width = rect.Width;
      plot.Height = rect.Height;
      plot.ScaleEven = scaleEven;
      plot.Align = align;
      plot.Clip = clip;
      frame.Plots.Add(plot);
      UpdateAlias(path, plot);
      return true;
    }

    /// <summary>
    /// x and y both key the lookup and are passed to SetRad, so the same pair finds this polar plot
    /// again later.
    /// </summary>
    public bool AddPolarPlot (string path, float x, float y, bool clip) {
      Debug("AddPolarPlot", FormatPlot(path, x, y) + ", clip=" + clip);
      IPolarPlotFrame frame = GetFrame(path) as IPolarPlotFrame;
      if (frame == null)
        return false;
      PolarPlot plot = frame.Plots[x, y] as PolarPlot;
      if (plot == null)
        plot = new PolarPlot();
      plot.SetRad(x, y);
      plot.Clip = clip;
      frame.Plots.Add(plot);
      UpdateAlias(path, plot);
      return true;
    }

    /// <summary>
    /// Applies to the whole 2D frame and replaces any earlier markers. SetSecMark does the same for
    /// one plot.
    /// </summary>
    public bool SetFrameSecMark (string path, int begin, int end) {
      Debug("SetFrameSecMark", FormatPath(path) +
                               ", begin=" + begin + ", end=" + end);
      IPlotFrame2D frame = GetFrame(path) as IPlotFrame2D;
      if (frame != null) {
        frame.SectionMarkers = new SectionMarkers(begin, end);
        UpdateAlias(path, frame);
      }
      return frame != null;
    }

    public bool SetSecMark (string path, float x, float y, int begin, int end) {
      Debug("SetSecMark", FormatPlot(path, x, y) +
                          ", begin=" + begin + ", end=" + end);
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot != null) {
        plot.SectionMarkers = new SectionMarkers(begin, end);
        UpdateAlias(path, plot);
      }
      return plot != null;
    }

    /// <summary>
    /// The pen is resolved by name through GetPen. The result reflects only whether the plot
    /// exists, not what ScaledLines.Add returned.
    /// </summary>
    public bool AddSLine (string path, float x, float y,
                          string name, string pen, float x1, float y1, float x2, float y2) {
      Debug("AddSLine", FormatCurve(path, x, y, name) + ", pen=" + pen + ", " +
                        FormatPoint(x1, y1) + " -> " + FormatPoint(x2, y2));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot != null) {
        DLine line = new DLine(new DPoint(x1, y1), new DPoint(x2, y2));
        line.Pen = GetPen(pen);
        plot.ScaledLines.Add(name, line);
        UpdateAlias(path, line);
      }
      return plot != null;
    }

    /// <summary>
    /// Returns the collection's Remove result, so an unknown name yields false even when the plot
    /// exists.
    /// </summary>
    public bool DelSLine (string path, float x, float y, string name) {
      Debug("DelSLine", FormatCurve(path, x, y, name));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot == null)
        return false;
      return plot.ScaledLines.Remove(name);
    }

    /// <summary>
    /// Adds a circle centred at (x0, y0) with radius rad under name, drawn with the named pen.
    /// </summary>
    public bool AddSCircle (string path, float x, float y, string name,
                            string pen, float x0, float y0, float rad) {
      Debug("AddSCircle", FormatCurve(path, x, y, name) + ", pen=" + pen +
                          ", ctr=" + FormatPoint(x0, y0) + ", rad=" + Format(rad));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot != null) {
        DCircle circ = new DCircle(x0, y0, rad);
        circ.Pen = GetPen(pen);
        plot.ScaledCircles.Add(name, circ);
        UpdateAlias(path, circ);
      }
      return plot != null;
    }

    public bool DelSCircle (string path, float x, float y, string name) {
      Debug("DelSCircle", FormatCurve(path, x, y, name));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot == null)
        return false;
      return plot.ScaledCircles.Remove(name);
    }

    /// <summary>
    /// The label rectangle carries the rotation phi0. Font, colour and style are resolved from
    /// their names before the shape is stored in ScaledLabels.
    /// </summary>
    public bool AddSText (string path, float x, float y,
                          string name, string text, float x0, float y0, float w0, float h0,
                          float phi0, string fnt, float fsz, string color, string style, int align) {
      Align textAlign = AlignedAttrib.ParseAlign(align);
      Debug("AddSText", FormatCurve(path, x, y, name) + ", txt=" + text +
                        ", rect=" + new RectF(x0, y0, w0, h0, phi0) +
                        FormatTextAttrib(fnt, fsz, color, style, textAlign));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot != null) {
        DTextShape shape = new DTextShape(x0, y0, w0, h0, phi0, text);
        shape.Font = GetFont(fnt, fsz);
        shape.TextColor = GetColor(color);
        shape.TextStyle = TextAttrib.ParseTextStyle(style);
        shape.Align = textAlign;
        plot.ScaledLabels.Add(name, shape);
        UpdateAlias(path, shape);
      }
      return plot != null;
    }

    public bool DelSText (string path, float x, float y, string name) {
      Debug("DelSText", FormatCurve(path, x, y, name));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot == null)
        return false;
      return plot.ScaledLabels.Remove(name);
    }

    /// <summary>
    /// nstyle is cast directly to NumberStyle and val is widened to double. Unlike AddSText, the
    /// return value is the outcome of ScaledLabels.Add.
    /// </summary>
    public bool AddSNumber (string path, float x, float y,
                            string name, string text, float val, float x0, float y0, float w0,
                            float h0, float phi0, string fnt, float fsz, string color, string tstyle,
                            int align, int nstyle, int digits) {
      Align textAlign = AlignedAttrib.ParseAlign(align);
      NumberStyle numberStyle = (NumberStyle)nstyle;
      Debug("AddSNumber", FormatCurve(path, x, y, name) + ", val=" + val +
                          ", rect=" + new RectF(x0, y0, w0, h0, phi0) +
                          FormatTextAttrib(fnt, fsz, color, tstyle, textAlign) + ", " +
                          FormatNumberAttrib(numberStyle, digits));
      Plot2D plot = GetPlot2D(path, x, y);
      if (plot == null)
        return false;
      // The missing-plot check above comes first, so no shape is built for an unknown plot.
      DNumberShape shape = new DNumberShape(x0, y0, w0, h0, phi0, (double)val);
      shape.Text = text;
      shape.Font = GetFont(fnt, fsz);
      shape.TextColor = GetColor(color);
      shape.TextStyle = TextAttrib.ParseTextStyle(tstyle);
      shape.Align = textAlign;
      shape.NumberStyle = numberStyle;
      shape.FractDigits = digits;
      UpdateAlias(path, shape);
      return plot.ScaledLabels.Add(name, shape);
    }

    public bool DelSNumber (string path, float x, float y, string name) {
      // Number labels live in the same ScaledLabels collection as text labels, so removal by name
      // is shared.
      return DelSText(path, x, y, name);
    }

    /// <summary>
    /// m1 and m2 are handed to SetM together, and mode is cast to ScaleMode.
    /// </summary>
    public bool SetScale (string path, float x, float y, bool axis, float m1,
                          float m2, int mode) {
      Debug("SetScale", FormatAxis(path, x, y, axis) + ", m1=" + m1 +
                        ", m2=" + m2 + ", mode=" + mode);
      PlotAxis plotAxis = GetPlotAxis(path, x, y, axis);
      if (plotAxis != null) {
        plotAxis.SetM(m1, m2);
        plotAxis.ScaleMode = (ScaleMode)mode;
        UpdateAlias(path, plotAxis);
      }
      return plotAxis != null;
    }

    /// <summary>
    /// axis true sets YPScale on any 2D frame. axis false sets XPScale and needs an
    /// ILinearPlotFrame, so any other 2D frame returns false for X.
    /// </summary>
    public bool SetFramePaperScale (string path, bool axis, float pscale,
                                    float mp, float mr) {
      Debug("SetFramePaperScale", FormatPath(path) + ", axis=" + axis +
                                  ", pscale= " + pscale + ", mp=" + mp + ", mr=" + mr);
      IPlotFrame2D frame2D = GetFrame(path) as IPlotFrame2D;
      if (frame2D != null) {
        PaperScaleAttrib pscalev = new PaperScaleAttrib(pscale, mp, mr);
        if (axis) {
          frame2D.YPScale = pscalev;
          UpdateAlias(path, frame2D);
          return true;
        }
        else {
          ILinearPlotFrame lpFrame = frame2D as ILinearPlotFrame;
          if (lpFrame != null) {
            lpFrame.XPScale = pscalev;
            UpdateAlias(path, lpFrame);
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Plot-axis counterpart of SetFramePaperScale. It replaces the axis' PScale with a new
    /// PaperScaleAttrib.
    /// </summary>
    public bool SetPaperScale (string path, float x, float y, bool axis, float pscale,
                               float mp, float mr) {
      Debug("SetPaperScale", FormatAxis(path, x, y, axis) + ", pscale= " + pscale +
                             ", mp=" + mp + ", mr=" + mr);
      PlotAxis plotAxis = GetPlotAxis(path, x, y, axis);
      if (plotAxis != null) {
        plotAxis.PScale = new PaperScaleAttrib(pscale, mp, mr);
        UpdateAlias(path, plotAxis);
      }
      return plotAxis != null;
    }

    /// <summary>
    /// Same axis branching as SetFramePaperScale. Y works on any 2D frame, while X needs a linear
    /// plot frame.
    /// </summary>
    public bool SetUnifyScale (string path, bool axis, bool unify, float pos) {
      Debug("SetUnifyScale", FormatPath(path) + ", axis=" + axis + ", unify= " +
                             unify + ", pos=" + pos);
      IPlotFrame2D frame2D = GetFrame(path) as IPlotFrame2D;
      if (frame2D != null) {
        if (axis) {
          frame2D.YScale = new ScaleAttrib(unify, pos);
          UpdateAlias(path, frame2D);
          return true;
        }
        else {
          ILinearPlotFrame lpFrame = frame2D as ILinearPlotFrame;
          if (lpFrame != null) {
            lpFrame.XScale = new ScaleAttrib(unify, pos);
            UpdateAlias(path, lpFrame);
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Replaces the axis bar with a new BarAttrib built from the named pen, position (atx, aty) and
    /// size msz. The last argument is fixed at 1 here.
    /// </summary>
    public bool SetScaleBar (string path, float x, float y, bool axis, string pen,
                             float atx, float aty, float msz) {
      Debug("SetScaleBar", FormatAxis(path, x, y, axis) + ", pen= " + pen +
                           ", at=(" + Format(atx) + ";" + Format(aty) + "), msz=" + Format(msz));
      PlotAxis plotAxis = GetPlotAxis(path, x, y, axis);
      if (plotAxis != null) {
        plotAxis.Bar = new BarAttrib(GetPen(pen), atx, aty, msz, 1);
        UpdateAlias(path, plotAxis);
      }
      return plotAxis != null;
    }

  }

} // end namespace
