using System;
using System.Drawing;
using System.Security.Permissions;
using Drareno.Drawing;
using Drareno.Util;
using Drareno.Xml;

namespace Drareno.Plotting
{
  /// <summary>
  /// a curve shifted by a factor
  /// </summary>
  public class PlotShiftedCurve: BaseCurve {
    private string    _curveName;
    private PlotCurve _curve;
    private float     _shift;
    /// <summary>
    /// Default Constructor
    /// </summary>
    public PlotShiftedCurve()
      : this(null, null) {}

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="shifted">The shifted.</param>
    /// <param name="curve">The curve.</param>
    public PlotShiftedCurve(string shifted, PlotCurve curve) {
      _curveName = shifted;
      _curve = curve;
    }

    /// <summary>
    /// Points container of the source curve
    /// </summary>
    /// <value>The points.</value>
    public override PlotPointCollection Points {
      get {
        // Null when no source curve is set; callers that read Count then fail.
        if (_curve == null) {
          return null;
        }
        return _curve.Points;
      }
    }


    /// <summary>
    /// Shift factor
    /// </summary>
    /// <value>The shift.</value>
    public float  Shift {
      get {return _shift; }
      set { _shift = value; }
    }

    /// <summary>
    /// referenced curve name
    /// </summary>
    /// <value>The curve ref.</value>
    public string CurveRef {
      get {
        return _curveName;
      }
      set {
        _curveName = value;
      }
    }

    //.........................................................................................................

    internal void SetCurve(PlotCurve curve) {
      _curve = curve;
    }

    //.........................................................................................................

    /// <summary>
    /// Gets the scale.
    /// </summary>
    /// <param name="xmin">The xmin.</param>
    /// <param name="xmax">The xmax.</param>
    /// <param name="ymin">The ymin.</param>
    /// <param name="ymax">The ymax.</param>
    public override void  GetScale(out float xmin, out float xmax, out float ymin, out float ymax) {
      xmin = ymin =  float.MaxValue;
      xmax = ymax =  float.MinValue;

      if (UseForScaleX || UseForScaleY) {
        // The offset grows with the shift factor, e.g. a factor of 2 and shift 0.5 give an offset
        // of 1.
        float devFac = _devFac * _shift;

        // Needs a source curve; with one that has no points the result stays at float.MaxValue /
        // float.MinValue.
        for (int l = 0; l < _curve.Points.Count; l++) {
          PlotPoint d = _curve.Points[l];
          float x = d.GetDevX(devFac);
          float y = d.GetDevY(devFac);
          if (x < xmin) xmin = x;
          if (x > xmax) xmax = x;
          if (y < ymin) ymin = y;
          if (y > ymax) ymax = y;
        }
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Gets the r scale.
    /// </summary>
    /// <param name="rm1">The RM1.</param>
    /// <param name="rm2">The RM2.</param>
    public override void  GetRScale(out float rm1, out float rm2) {
      // The sentinel values tell the caller that nothing was found when UseForScaleY is off or
      // there are no points.
      rm1 = float.MaxValue;
      rm2 = float.MinValue;

      if (UseForScaleY) {
        float devFac = _devFac * _shift;
        for (int l = 0; l < _curve.Points.Count; l++) {
          PlotPoint d = _curve.Points[l];
          float ry = d.GetDevY(devFac);
          if (ry < rm1) rm1 = ry;
          if (ry > rm2) rm2 = ry;
        }
      }
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the specified gc.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="proxy">The proxy.</param>
    /// <param name="xAxis">The x axis.</param>
    /// <param name="yAxis">The y axis.</param>
    public void  Draw(Graphics gc, PlotAttribProxy proxy, LinearPlotXAxis xAxis, LinearPlotYAxis yAxis) {
      _proxy = proxy;

      if (Points.Count < 1) {
        return;
      }

      // Each point is moved by devFac along its own angle phi in linear coordinates.
      float devFac = DeviationFactor * Shift;

      Pen pen = DefaultCurvePen;
      LineBuffer lb = new LineBuffer(gc);
      for (int l = 0; l < _curve.Points.Count; l++) {
        PlotPoint ponP = _curve.Points[l];
        float phi = ponP.Phi;

        float x = xAxis.P(ponP.X + devFac * Util.Math.CosF(phi));
        float y = yAxis.P(ponP.Y + devFac * Util.Math.SinF(phi));
        lb.Add(pen, x, y);
      }
      // Flushes the last polyline kept in the buffer.
      lb.Close();
    }

    //.........................................................................................................

    /// <summary>
    /// Draws the specified gc.
    /// </summary>
    /// <param name="gc">The gc.</param>
    /// <param name="proxy">The proxy.</param>
    /// <param name="xAxis">The x axis.</param>
    /// <param name="yAxis">The y axis.</param>
    public void  Draw(Graphics gc, PlotAttribProxy proxy, PolarPlotXAxis xAxis, PolarPlotYAxis yAxis) {
      PlotAttribProxy = proxy;

      // A shifted line needs at least two points; fewer draw nothing.
      if (Points.Count < 2) {
        return;
      }

      Pen pen = DefaultCurvePen;
      LineBuffer lb = new LineBuffer(gc);

      // Paper centre of the curve: the plot centre plus the curve offset on the radial scale, with
      // y pointing down.
      float xpolmp = xAxis.PMid + yAxis.PDis(XOffset);
      float ypolmp = yAxis.PMid - yAxis.PDis(YOffset);
      float devFac = DeviationFactor * Shift;

      PlotPoint p = Points[0];
      float xp = xpolmp;
      float yp = ypolmp;

      float x, xpol, ypol;
      float xpola = 0;
      // Project may move xp/yp; the copies keep the shared centre unchanged.
      bool hasPol = p.Project(yAxis, devFac, ref xp, ref yp, out xpol, out ypol, out xpola);
      lb.Add(pen, xpol, ypol);

      for (int l = 1; l < Points.Count; l++) {
        p = Points[l];
        float x0 = xpolmp;
        float y0 = ypolmp;
        float xpola1;
        bool hasPol1 = p.Project(yAxis, devFac, ref x0, ref y0, out x, out ypol, out xpola1);
        // A point with no projection breaks the line: the buffer is closed and drawing starts
        // again at the next valid pair.
        if (hasPol && hasPol1) {
          lb.Add(pen, x, ypol);
        } else {
          lb.Close();
        }
        hasPol = hasPol1;
      }
      lb.Close();
    }

    //.........................................................................................................

    /// <summary>
    /// A text that describes the instance
    /// </summary>
    /// <returns>A text.</returns>
    public override string ToString() {
      return base.ToString() + ", curve=" + _curveName;
    }
  }
}
