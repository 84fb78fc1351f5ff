using System;
using System.Security.Permissions;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Util;
using Drareno.Xml;

namespace Drareno.Plotting
{
  /// <summary>
  /// Named shapes placed in plot coordinates
  /// </summary>
  public abstract class ScaledShapes: NamedListBase {
    /// <summary>
    /// Default Constructor
    /// </summary>
    public ScaledShapes () {}

    /// <summary>
    /// Ties the list to its owning plot, which the draw methods read as Plot.
    /// </summary>
    internal ScaledShapes(Plot2D plot)
      : base(plot) {
    }

    /// <summary>
    /// Gets the <see cref="DShape"/> with the specified name.
    /// </summary>
    /// <value></value>
    public DShape this[string name] {
      get {
        // Unknown names, or items of another type, give null.
        return _list [name] as DShape;
      }
    }
  }

  /// <summary>
  /// Lines with start and end points
  /// </summary>
  public class ScaledLines: ScaledShapes {
    /// <summary>
    /// Default Constructor
    /// </summary>
    public ScaledLines () {}

    internal ScaledLines(Plot2D plot)
      : base(plot) {
    }
    /// <summary>
    /// Add a shape with a name
    /// if a shape with the name exists nothing is added
    /// </summary>
    public override object Add(string name) {
      // A name already present returns null and leaves the existing line in place.
      if (! _list.Contains(name)) {
        DLine s = new DLine();
        Add(name, s);
        return s; 
      }
      return null;
    }

    //.........................................................................................................
    /// <summary>
    /// Add a shape with a name
    /// if a shape with the name exists it is overwritten
    /// return true if the item was overwritten
    /// </summary>
    public bool Add(string name, DLine line) {
      // Replacing is done as remove then add, and fires an Insert event even when an item was
      // replaced.
      bool wasReplaced = _list.Contains(name);
      if (wasReplaced) {
        _list.Remove(name);
      }
      _list.Add(name, line);
      FireChangedEvent(CollectionOpCode.Insert, line);
      return wasReplaced;
    }

    //.........................................................................................................

    public void GetScale(ref float xmin, ref float xmax, 
                         ref float ymin, ref float ymax, 
                         ref bool  xscaled, ref bool yscaled) {
      // Start and end points both widen the range; the ranges are only ever widened.
      float w;
      foreach (DLine shape in Values) {
        w = shape.StartPoint.X;
        xmin = System.Math.Min(xmin, w);
        xmax = System.Math.Max(xmax, w);
        w = shape.StartPoint.Y;
        ymin = System.Math.Min(ymin, w);
        ymax = System.Math.Max(ymax, w);
        w = shape.EndPoint.X;
        xmin = System.Math.Min(xmin, w);
        xmax = System.Math.Max(xmax, w);
        w = shape.EndPoint.Y;
        ymin = System.Math.Min(ymin, w);
        ymax = System.Math.Max(ymax, w);
      }
      // Lines make the flags true only when there are some; they are never cleared here.
      if (Count > 0) {
        xscaled = yscaled = true;
      }
    }
    //.........................................................................................................

    /// <summary>
    /// draw the contained DLines as lines
    /// </summary>
    public void Draw(System.Drawing.Graphics gc) {
      Plot2D p = Plot as Plot2D;
      if (p != null) {
        foreach (DLine shape in Values) {
          if (shape.Pen != null) {
            // Both ends go through the plot's axes, so the line follows the current scale.
            float xp = p.XAxis.P(shape.StartPoint.X);
            float yp = p.YAxis.P(shape.StartPoint.Y);
            float x2p = p.XAxis.P(shape.EndPoint.X);
            float y2p = p.YAxis.P(shape.EndPoint.Y);
            gc.DrawLine(shape.Pen, xp, yp, x2p, y2p);
          }
        }
      }
    }
  }

  /// <summary>
  /// Circles with coordinates and radius
  /// </summary>
  public class ScaledCircles: ScaledShapes {
    /// <summary>
    /// Default Constructor
    /// </summary>
    public ScaledCircles () {}

    internal ScaledCircles(Plot2D plot)
      : base(plot) {
    }
    /// <summary>
    /// Add a shape with a name
    /// if a shape with the name exists nothing is added
    /// </summary>
    public override object Add(string name) {
      // A name already present returns null and leaves the existing circle in place.
      if (! _list.Contains(name)) {
        DCircle s = new DCircle();
        Add(name, s);
        return s; 
      }
      return null;
    }

    //.........................................................................................................
    /// <summary>
    /// Add a shape with a name
    /// if a shape with the name exists it is overwritten
    /// return true if the item was overwritten
    /// </summary>
    public bool Add(string name, DCircle circ) {
      bool wasReplaced = _list.Contains(name);
      if (wasReplaced) {
        _list.Remove(name);
      }
      _list.Add(name, circ);
      FireChangedEvent(CollectionOpCode.Insert, circ);
      return wasReplaced;
    }

    //.........................................................................................................

    public void GetRScale(ref float rmin, ref float rmax, ref bool scaled) {
      float r;
      foreach (DCircle shape in Values) {
        // Only the radius goes into the radial range; the centre position is not counted.
        r = shape.Radius;
        rmin = System.Math.Min(rmin, r);
        rmax = System.Math.Max(rmax, r);
      }
      if (Count > 0) {
        scaled = true;
      }
    }
    //.........................................................................................................

    /// <summary>
    /// draw the contained DCircles as circles
    /// </summary>
    public void DrawPolar(System.Drawing.Graphics gc) {
      PolarPlot p = Plot as PolarPlot;
      if (Count > 0 && p != null) {
        foreach (DCircle shape in Values) {
          if (shape.Pen != null) {
            // The centre is an offset from the plot centre on the radial scale; y is negated
            // because paper y grows downward.
            float xp = p.YAxis.PDis(shape.X);
            float yp = p.YAxis.PDis(shape.Y);
            // The radius is mapped through P, so it includes the inner ring offset PLeft.
            float dr = p.YAxis.P(shape.Radius);
            float dx = 2 * dr;
            float x1p = p.XAxis.PMid - dx / 2 + xp;
            float y1p = p.YAxis.PMid - dx / 2 - yp;
            gc.DrawEllipse(shape.Pen, x1p, y1p, dx, dx);
          }
        }
      }
    }

    //.........................................................................................................

    /// <summary>
    /// draw the contained DCircles as circles
    /// </summary>
    public void DrawLinear(System.Drawing.Graphics gc) {
      LinearPlot p = Plot as LinearPlot;
      if (Count > 0 && p != null) {
        foreach (DCircle shape in Values) {
          if (shape.Pen != null) {
            float xp = p.XAxis.P(shape.X);
            float yp = p.YAxis.P(shape.Y);
            float r = shape.Radius;
            // On a linear plot each axis has its own scale, so the circle can be drawn as an
            // ellipse.
            float dx = 2 * p.XAxis.PDis(r);
            float dy = 2 * p.YAxis.PDis(r);
            float x1p = xp - dx / 2;
            float y1p = yp - dy / 2;
            gc.DrawEllipse(shape.Pen, x1p, y1p, dx, dy);
          }
        }
      }
    }
  }

  //=========================================================================================================

  /// <summary>
  /// Coordinate Labels
  /// </summary>
  public class ScaledLabels: ScaledShapes {
    /// <summary>
    /// Default Constructor
    /// </summary>
    public ScaledLabels () {}

    internal ScaledLabels(Plot2D plot)
      : base(plot) {
    }
    /// <summary>
    /// Add a shape with a name
    /// if a shape with the name exists nothing is added
    /// </summary>
    public override object Add(string name) {
      if (! _list.Contains(name)) {
        DTextShapeBase s;
        // A leading '#' makes a number shape and is removed from the stored name, e.g. "#v" is
        // stored as "v".
        if (name.Length > 0 && name[0] == '#') {
          name = name.Substring(1);
          s = new DNumberShape();
        } else {
          s = new DTextShape();
        }
        Add(name, s);
        return s;
      } 
      return null;
    }
    //.........................................................................................................
    /// <summary>
    /// Add a shape with a name
    /// if a shape with the name exists it is overwritten
    /// return true if the item was overwritten
    /// </summary>
    public bool Add(string name, DTextShapeBase shape) {
      bool wasReplaced = _list.Contains(name);
      if (wasReplaced) {
        _list.Remove(name);
      }
      _list.Add(name, shape);
      FireChangedEvent(CollectionOpCode.Insert, shape);
      return wasReplaced;
    }

    //.........................................................................................................

    /// <summary>
    /// draw the contained ScaledText as text
    /// </summary>
    public void DrawPolar(System.Drawing.Graphics gc) {
      PolarPlot plot = Plot as PolarPlot;
      if (Count > 0 && plot != null) {
        foreach (DTextShapeBase shape in Values) {
          if (shape.Font != null) {
            float x = shape.X;
            float y = shape.Y;
            // The shape's X and Y are replaced by paper positions only while it is drawn and are put
            // back afterwards, so later draws see plot coordinates.
            shape.X = plot.XAxis.PMid + plot.YAxis.PDis(shape.X);
            shape.Y = plot.YAxis.PMid - plot.YAxis.PDis(shape.Y);
            shape.Draw(gc, null);
            shape.X = x;
            shape.Y = y;
          }
        }
      }
    }

    //.........................................................................................................

    /// <summary>
    /// draw the contained ScaledText as text
    /// </summary>
    public void DrawLinear(System.Drawing.Graphics gc) {
      LinearPlot plot = Plot as LinearPlot;
      if (Count > 0 && plot != null) {
        foreach (DTextShapeBase shape in Values) {
          if (shape.Font != null) {
            float x = shape.X;
            float y = shape.Y;
            // Same temporary swap, this time through the linear axes.
            shape.X = plot.XAxis.P(x);
            shape.Y = plot.YAxis.P(y);
            shape.Draw(gc, null);
            shape.X = x;
            shape.Y = y;
          }
        }
      }
    }
  }
}
