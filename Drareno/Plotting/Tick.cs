using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using Drareno.Util;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Plotting.Design;
using Drareno.Alias;
using Math = Drareno.Util.Math;

namespace Drareno.Plotting
{
  /// <summary>
  /// Tick spacing, tick length, label spacing, label offset and number format for one axis section.
  /// The text look comes from the shared TextAttrib.
  /// </summary>
  [TypeConverter(typeof(Drareno.Plotting.Design.TickConverter))]
  public class Tick: ITextAlignable, IAlias
  {
    static Tick()
    {
      // The shared formats are created once and used read-only by every Draw call. Labels that are
      // centred or right-aligned on a point use them.
      SF_CENTER = new StringFormat();
      SF_CENTER.Alignment = StringAlignment.Center;
      SF_FAR = new StringFormat();
      SF_FAR.Alignment = StringAlignment.Far;
    }

    // Attribute
    private static StringFormat SF_CENTER;
    private static StringFormat SF_FAR;
    private TextAttrib _attrib;
    private Pen        _Pen;
    private float      _Raster;
    private int        _AutoRaster;
    private float      _TicLen;
    private int        _LabelEach;
    private float      _LabelOfs;
    private int        _NachKomma;
    private bool       _RemTraZ;
    private float      _LabelDir;

    private string   _aliasKey;

    // Methode
    public Tick()
    {
      _attrib = new TextAttrib();
      _Pen = null;
      _Raster = 0;
      _AutoRaster = 0;
      _TicLen = 2;
      _LabelEach = 0;
      // A negative offset puts labels below a horizontal axis or left of a vertical axis. Positive
      // puts them on the other side.
      _LabelOfs = -1;
      // -1 means the decimal places are worked out from the raster rather than fixed.
      _NachKomma = -1;
      _RemTraZ = true;
      _LabelDir = 0;
    }

    /// <summary>
    /// Alias-key from IAlias
    /// </summary>
    [ReadOnly(true)]
    public string AliasKey
    {
      get { return _aliasKey; }
      set { _aliasKey = value; }
    }

    /// <summary>
    /// Alias id from IAlias
    /// </summary>
    public string AliasId
    {
      get { return "[Tick] raster="+Strings.Format(Raster); }
    }

    public bool IsOk
    {
      // With a raster of zero or less no tick positions exist. Tics then returns -1 and the loops
      // draw nothing.
      get { return _Raster > 0; }
    }

    public int AutoRaster
    {
      get { return _AutoRaster; }
      set { _AutoRaster = value; }
    }
    public float Raster
    {
      get { return _Raster; }
      set { _Raster = value; }
    }
    public float Length
    {
      get { return _TicLen; }
      set { _TicLen = value; }
    }
    public int LabelEach
    {
      get { return _LabelEach; }
      set { _LabelEach = value; }
    }
    public float LabelOffset
    {
      get { return _LabelOfs; }
      set { _LabelOfs = value; }
    }
    public float LabelDirection
    {
      get { return _LabelDir; }
      set { _LabelDir = value; }
    }
    public bool TrailingZeroes
    {
      get { return _RemTraZ; }
      set { _RemTraZ = value; }
    }
    public int FractDigits
    {
      get { return _NachKomma; }
      // Values below -1 are clamped, so every negative setting means "automatic".
      set { _NachKomma = System.Math.Max(value, -1); }
    }

    // Beauty...
    [Editor(typeof(Drareno.Drawing.Design.PenEditor), typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverter(typeof(Drareno.Drawing.Design.PenConverterNoStd))]
    public Pen Pen
    {
      get { return _Pen; }
      set { _Pen = value; }
    }
    public Font Font
    {
      get	{ return _attrib.Font; }
      set	{ _attrib.Font = value; }
    }
    public Color TextColor
    {
      get	{ return _attrib.TextColor; }
      set	{ _attrib.TextColor = value; }
    }
    public TextStyle TextStyle
    {
      get	{ return _attrib.TextStyle; }
      set	{ _attrib.TextStyle = value; }
    }
    public Align Align
    {
      get	{ return _attrib.Align; }
      set	{ _attrib.Align = value; }
    }
    public HorAlign HorAlign
    {
      get	{ return _attrib.HorAlign; }
      set	{ _attrib.HorAlign = value; }
    }
    public VertAlign VertAlign
    {
      get	{ return _attrib.VertAlign; }
      set	{ _attrib.VertAlign = value; }
    }
    [
    Editor(typeof(Drareno.Drawing.Design.BrushEditor), typeof(System.Drawing.Design.UITypeEditor)),
    TypeConverter(typeof(Drareno.Drawing.Design.BrushConverter))
    ]
    public Brush Brush
    {
      get { return _attrib.Brush; }
    }

    public Font GetFont()
    {
      if (Font != null) {
        return Font;
      }
      // If no font is set, the shared default font is used, so the drawing calls never get a null
      // font.
      return FontContainer.Instance.DefaultFont;
    }

    public void AutomaticRaster(float val)
    {
      // An AutoRaster of 0 or less leaves the raster as it was set by hand.
      if (_AutoRaster > 0) {
        // OK, we take the actual value ...
        double s = System.Math.Abs(val) / _AutoRaster;
        // ... and round with respect to the 1-2-2-5-criterion...
        _Raster = (float)Grid.OnGrid12255(s, Grid.ControlMode.Nearest);
      }
    }

    public bool OnRaster(float m)
    {
      return Grid.OnRaster(_Raster, m);
    }

    /// <summary>
    /// Calculates the first M value on a given axis. The result will be m1
    /// if it is already on the raster, the next value on the raster inside the limits
    /// otherwise. If no such value exists, the result is undefined.
    /// </summary>
    public float GetFirstM(float m1, float m2)
    {
      // Works in double so that repeated floor and round steps don't add float error. If m1 is
      // within the delta of a raster point, it is kept as it is.
      double pm = m1;
      double prev = System.Math.Round(pm / _Raster) * _Raster;
      if (Math.AbsGreaterDelta(pm - prev)) {
        // Floor rounds toward negative infinity. So on a rising axis it can land one step below
        // m1, and on a falling axis it can land at or above m1. Each branch then moves it one step
        // into the range.
        pm = _Raster*System.Math.Floor(pm/_Raster);
        if (m2 > m1) {
          if (pm < m1) {
            pm += _Raster;
            if (pm > m2) {
              // If the step would go past m2, no raster point lies inside the range. The value is
              // stepped back and ends up outside the range, which is the "undefined" case.
              pm -= _Raster;
            }
          }
        }
        else {
          if (pm > m1) {
            pm -= _Raster;
            if (pm < m2) {
              pm += _Raster;
            }
          }
        }
      }
      return (float)pm;
    }

    // The last value on a given axis. This value will be left unchanged if it is already
    // on the raster, the previous raster value otherwise. If no such value exists, the result is
    // undefined.
    private float GetLastM(float m1, float m2)
    {
      // This mirrors GetFirstM from the m2 end, with the directions swapped.
      double pm = m2;
      double prev = System.Math.Round(pm / _Raster) * _Raster;
      if (Math.AbsGreaterDelta(pm - prev)) {
        pm = _Raster*System.Math.Floor(pm/_Raster);
        if (m2 > m1) {
          if (pm > m2) {
            pm -= _Raster;
            if (pm < m1) {
              pm += _Raster;
            }
          }
        }
        else {
          if (pm < m2) {
            pm += _Raster;
            if (pm > m1) {
              pm -= _Raster;
            }
          }
        }
      }
      return (float)pm;
    }

    // Calculates the number of tics on a given axis
    public int Tics(float m1, float m2)
    {
      // -1 means no ticks: there is no raster, no pen, or no raster point lies in the range.
      // Callers pass the count straight into the Draw loops, which then draw nothing.
      int n = -1;
      if (_Raster > 0 && _Pen != null) {
        float firstM = GetFirstM(m1, m2);
        float lastM = GetLastM(m1, m2);
        if (m2 > m1) {
          if (firstM >= m1 && firstM <= m2) {
            // Counts the points at both ends. For example, first = 0, last = 10 and raster 2.5
            // give 1 + 4 = 5. Rounding absorbs float error in the division.
            n = 1+(int)System.Math.Round(System.Math.Abs(firstM-lastM)/_Raster);
          }
        }
        else {
          if (firstM <= m1 && firstM >= m2) {
            n = 1+(int)System.Math.Round(System.Math.Abs(firstM-lastM)/_Raster);
          }
        }
      }
      return n;
    }

    public int GetFractDigits(double fac)
    {
      if (_NachKomma >= 0) {
        return _NachKomma;
      }
      // The digits after '.' in the invariant string of raster*fac give the decimal places. Raster
      // 0.25 with fac 1 gives 2. FormatLabel passes the axis unit factor as fac. The product is
      // taken as float, so a raster such as 0.1f gives 1, not the digits of its double widening.
      string tmp = ((float)(_Raster*fac)).ToString(CultureInfo.InvariantCulture);
      int anz = tmp.IndexOf('.');
      if (anz >= 0) {
        return tmp.Length-anz-1;
      }
      return 0;
    }

    public string FormatLabel(double val, double fac)
    {
      int digits = GetFractDigits(fac);
      // '0' keeps trailing zeros and '#' drops them, so TrailingZeroes = true means the zeros are
      // kept.
      char c = _RemTraZ ? '0' : '#';
      // With 0 digits the pattern is "0.", which formats as a whole number.
      string s = "0."+new string(c, digits);
      return val.ToString(s, CultureInfo.InvariantCulture);
    }

    public void DrawUnits(Graphics gc, LinearPlotXAxis axis, float ypa, string lab)
    {
      Font font = FontInfo.ScaleFont(gc, GetFont());
      SizeF rs = gc.MeasureString(lab, font);
      float labelwidth = rs.Width;
      float labelheight = rs.Height;

      // Now lets calculate the position of this string
      float p = axis.P(axis.M2) - labelwidth;
      float ticbeg = ypa-(float)_TicLen/2;
      float ticend = ticbeg+_TicLen;
      float y;
      if (_LabelOfs <= 0) {
        // The unit text is pushed one label height further out than the tick labels so it does not
        // cover them.
        y = ticend - _LabelOfs + labelheight;
      }
      else {
        y = ticbeg - _LabelOfs - (2 * labelheight);
      }
      p += axis.Unit.X;
      y += axis.Unit.Y;
      RectangleF r = new RectangleF(p, y, labelwidth, labelheight);
      // A white background covers any grid or curve lines under the unit text.
      gc.FillRectangle(Brushes.White, r);
      // Finally we draw the string
      DrawString(gc, lab, font, r, SF_FAR);
    }

    public void DrawUnits(Graphics gc, LinearPlotYAxis axis, float xpa, string lab)
    {
      StringFormat sf = new StringFormat();

      Font font = FontInfo.ScaleFont(gc, GetFont());
      // A sample numeric string fixes the label column width. The unit text then lines up with
      // tick labels that use the same width.
      SizeF rs = gc.MeasureString("-12.345", font);
      float testwidth = rs.Width;
      rs = gc.MeasureString(lab, font);
      float labelwidth = rs.Width;
      float labelheight = rs.Height;

      // Now lets calculate the position of this string
      float p = axis.P(axis.M2) - labelheight/2;
      float ticbeg = xpa-(float)_TicLen/2;
      float ticend = ticbeg+_TicLen;
      float x;
      if (_LabelOfs <= 0) {
        x = ticbeg + _LabelOfs - testwidth;
        sf.Alignment = StringAlignment.Far;
      }
      else {
        x = ticend + _LabelOfs;
        sf.Alignment = StringAlignment.Near;
      }

      p += axis.Unit.Y;
      x += axis.Unit.X;
      RectangleF r = new RectangleF(x, p, labelwidth, labelheight);
      gc.FillRectangle(Brushes.White, r);
      // Finally we draw the string
      DrawString(gc, lab, font, r, sf);
    }

    public void DrawUnits(Graphics gc, PolarPlotYAxis axis, float xpa, float ypa, string lab)
    {
      Font font = FontInfo.ScaleFont(gc, GetFont());
      SizeF rs = gc.MeasureString(lab, font);
      float labelwidth = rs.Width;
      float labelheight = rs.Height;

      // Now lets calculate the position of this string
      float p = xpa + axis.P(axis.M2) - labelwidth;
      float ticbeg = ypa-(float)_TicLen/2;
      float ticend = ticbeg+_TicLen;
      float y;
      if (_LabelOfs <= 0) {
        y = ticend - _LabelOfs + labelheight;
      }
      else {
        y = ticbeg - _LabelOfs - (2 * labelheight);
      }
      p += axis.Unit.X;
      y += axis.Unit.Y;
      RectangleF r = new RectangleF(p, y, labelwidth, labelheight);
      gc.FillRectangle(Brushes.White, r);
      // Finally we draw the string
      DrawString(gc, lab, font, r, SF_FAR);
    }

    // Draws a partial axis with tics and labels. x and y are the coordinates of the
    // inner part where the axis is located.
    // y is the coordinate of the curve where the axis is located which will be left
    // unchanged.
    public bool Draw(Graphics gc, LinearPlotXAxis axis, int ord, int tics, float ypa, float yaxpos)
    {
      bool val = false;
      // Zentriert zeichnen:
      Font font = FontInfo.ScaleFont(gc, GetFont());
      // Von y ausgehend nach oben...
      float ticbeg = ypa - (float)_TicLen/2;
      float ticend = ticbeg+_TicLen;

      // Labels
      SizeF rs = gc.MeasureString("123", font);
      float y;
      if (_LabelOfs <= 0) {
        y = ticend - _LabelOfs;
      }
      else {
        y = ticbeg - _LabelOfs - rs.Height;
      }

      // Now lets calculate the M position of the first tic
      float pm = GetFirstM(axis.M1, axis.M2);

      // Lets start
      for (int i = 1; i <= tics; i++) {
        // Point position
        float p = axis.P(pm);
        // Dont draw a tic on the curve and dont draw a tic on axis mid (ordinate %= 2)
        if (Math.AbsGreaterDelta(pm - yaxpos) && !axis.CheckOnRaster(ord, pm)) {
          // Line
          DrawLine(gc, _Pen, p, ticbeg, p, ticend);
          // if necessary draw the label
          if (_LabelEach > 0 && (i % _LabelEach) == 0) {
            val = true;
            // The label shows the value in display units (M times the unit factor), not the raw
            // axis value.
            double m = pm*axis.Unit.Factor;
            string s = FormatLabel(m, axis.Unit.Factor);
            rs = gc.MeasureString(s, font);
            float labelwidth = rs.Width;
            float labelheight = rs.Height;
            p -= labelwidth/2;
            RectangleF r = new RectangleF(p, y, labelwidth, labelheight);
            DrawString(gc, s, font, r, SF_CENTER);
          }
        }
        pm += Raster * axis.Rev;
      }
      return val;
    }

    public bool Draw(Graphics gc, LinearPlotYAxis axis, int ord, int tics, float xpa, float xaxpos)
    {
      bool val = false;
      // Zentriert zeichnen:
      StringFormat sf = new StringFormat();
      sf.LineAlignment = StringAlignment.Center;
      Font font = FontInfo.ScaleFont(gc, GetFont());
      // The widest possible label sets a fixed box, so all labels line up on the Far/Near edge.
      SizeF testdigit = axis.GetMaxLabelSize(gc, font);
      float areawidth = testdigit.Width;
      float areaheight = testdigit.Height;

      // Von x ausgehend nach rechts...
      float ticbeg = xpa - (float)_TicLen/2;
      float ticend = ticbeg+_TicLen;

      // Erstmal angenommen ich (links) zeichne: Dann ergibt sich
      // der linke Text von selbst. Der rechte Text muß im Flächenbereich
      // bleiben. Das selbe Spiel umgekehrt ( wenn ich rechts zeichne ).
      float s = GetFirstM(axis.M1, axis.M2);
      float xtext;
      if (_LabelOfs <= 0) {
        xtext = ticbeg + _LabelOfs - areawidth;
        sf.Alignment = StringAlignment.Far;
      }
      else {
        xtext = ticend + _LabelOfs;
        sf.Alignment = StringAlignment.Near;
      }
      // Loslegen
      for (int i = 1; i <= tics; i++) {
        // darf ich die Linie zeichnen (nicht auf der Kurve und
        // nicht am Schnittpunkt der Achsen falls ordinate % 2):
        if (Math.AbsGreaterDelta(s - xaxpos) && !axis.CheckOnRaster(ord, s)) {
          // koordinate
          float p = axis.P(s);
          // line
          DrawLine(gc, Pen, ticbeg, p, ticend, p);
          // if necessary draw the text
          if (_LabelEach > 0 && (i % _LabelEach) == 0) {
            val = true;
            p -= areaheight/2;
            double q = s * axis.Unit.Factor;
            string label = FormatLabel(q, axis.Unit.Factor);
            RectangleF r = new RectangleF(xtext, p, areawidth, areaheight);
            DrawString(gc, label, font, r, sf);
          }
        }
        s += Raster * axis.Rev;
      }
      return val;
    }

    // Zeichnen einer ganzen Ordinate, bei der Anfang und Ende als Mid-Marken
    // betrachtet werden können. Das aktuelle ordinate (in selben Einheiten!)
    // ist ebenfalls angegeben. yr ist der radiale Wert, xpa und ypa
    // bestimmen die Position des Nullpunktes.
    // Der Test auf die X-Achse kann entfallen, da alle Radien zur Nullinie
    // parallel verlaufen.
    public void Draw(Graphics gc, PolarPlotXAxis axis, int ord, int tics, float yr)
    {
      // Nun bestimmen wir den Pixel-Wert des Schnittpunktes des Radius
      // mit der y-Achse ( also bezogen auf die allg. Achse: P(M2)
      float offset = axis.PMid;
      float ticbeg = yr - (float)_TicLen/2;
      float ticend = ticbeg+_TicLen;

      // erste Position entlang der Radien... Spannend, nicht wahr ?
      float s = GetFirstM(axis.M1, axis.M2);

      // Loslegen
      for (int i = 1; i <= tics; i++) {
        // s is an angle and yr a paper radius, so the two are not compared. Each tick is drawn
        // along the angle s, using ticbeg and ticend as radial distances.
        if (!axis.CheckOnRaster(ord, s)) {
          float cs = Math.CosF(s);
          float sn = Math.SinF(s);
          float lx = offset + ticbeg*cs;
          float rx = offset + ticend*cs;
          float ty = axis.PYOfXAxis + ticbeg*sn;
          float by = axis.PYOfXAxis + ticend*sn;
          DrawLine(gc, _Pen, lx, ty, rx, by);
        }
        // This loop moves by Raster in the direction given by Rev.
        s += Raster * axis.Rev;
      }
    }

    // Zeichnung eines vollständigen Abschnittes einer einheitlichen Tickteilung.
    public bool Draw(Graphics gc, PlotAxis axis, int ord, int tics, float xpa, float ypa)
    {
      bool val = false;

      Font font = FontInfo.ScaleFont(gc, GetFont());
      Pen p = Pen;
      float ticlen = Length;
      float labofs = LabelOffset;
      // Wir entlocken den Rechteck-Daten erst mal die Werte, denn einige
      // Berechnung werden im folgenden mehrfach durchgeführt...
      float lx = xpa - ticlen/2;
      float rx = lx+ticlen;
      float ty = ypa - ticlen/2;
      float by = ty+ticlen;

      // Labels
      SizeF rs = gc.MeasureString("123", font);
      float y;
      if (labofs <= 0) {
        y = by - labofs;
      }
      else {
        y = ty - labofs - rs.Height;
      }

      // erste Position entlang der Achse(n)...
      float pm = GetFirstM(axis.M1, axis.M2);

      int lem = LabelEach;
      // Loslegen
      for (int i = 1; i <= tics; i++) {
        // Line
        // nur zeichnen, wenn ordinate nicht auf (x=0,y=0) liegt.
        if (!axis.CheckOnRaster(ord, pm)) {
          // zunächst die Koordinaten ermitteln...
          float px = axis.P(pm);
          // Eines der vieren Tick-Quadranten...
          float x;
          // P(pm) is used here as a distance from the centre (xpa, ypa). Ticks are mirrored onto
          // all four half-axes from that one value.
          x = xpa - px;
          DrawLine(gc, p, x, ty, x, by);
          // ...ein zweites...
          x = xpa + px;
          DrawLine(gc, p, x, ty, x, by);
          // ...drittens...
          float py = ypa - px;
          DrawLine(gc, p, lx, py, rx, py);
          // ...und das andere.
          py = ypa + px;
          DrawLine(gc, p, lx, py, rx, py);

          // Wenn das Label nicht an der x-Achse ist, zeichnen wir
          // nach Bedarf
          if (lem > 0 && (i % lem) == 0) {
            val = true;
            double m = pm*axis.Unit.Factor;
            string s = FormatLabel(m, axis.Unit.Factor);
            rs = gc.MeasureString(s, font);
            float zdwidth = rs.Width;
            float zdheight = rs.Height;
            // The label is centred under the last tick drawn, the one at xpa + px.
            x -= zdwidth/2;
            RectangleF r = new RectangleF(x, y, zdwidth, zdheight);
            DrawString(gc, s, font, r, SF_CENTER);
          }
        }
        pm += Raster*axis.Rev;
      }
      return val;
    }

    private void DrawLine(Graphics gc, Pen p, float x1, float y1, float x2, float y2)
    {
      // GDI+ throws OverflowException on coordinates out of range. That failure is logged so that
      // one bad tick does not stop the whole chart from drawing.
      try {
        gc.DrawLine(p, x1, y1, x2, y2);
      }
      catch (System.OverflowException ex) {
        Drareno.Services.Logger.LogError(
          this,
          "DrawLine",
          "Overflow: g.DrawLine("+
          FS(x1)+","+FS(y1)+","+FS(x2)+","+FS(y2)+")",
          ex);
      }
    }

    private void DrawString(
      Graphics gc,
      string lab,
      Font font,
      RectangleF rect,
      StringFormat sf)
    {
      try {
        // Uses the Brush from TextAttrib. A failure here is caught and logged in the same way as
        // in DrawLine.
        gc.DrawString(lab, font, Brush, rect, sf);
      }
      catch (System.OverflowException ex) {
        Drareno.Services.Logger.LogError(
          this,
          "DrawString",
          "Overflow: g.DrawString("+
          FS(rect.X)+","+FS(rect.Y)+","+FS(rect.Width)+","+FS(rect.Height)+")",
          ex);
      }
    }

    private static string FS(float x)
    {
      return Strings.Format(x);
    }

    public override string ToString()
    {
      return AliasId;
    }
  }
}
