/*
 * Base for wireframe shapes held in an axis-aligned box. Derived shapes fill a point array through
 * InitPoints, InitCounter and SetPoint; a null entry ends each polyline and allocates its 2D
 * buffer in Lines. ProjectToWindow reads Points, which lets derived shapes rebuild, and fills
 * those buffers; Draw then projects the buffers to the screen and strokes them. Bound setters only
 * clear _valid, so the arrays survive and are refilled in place.
 */
using System;
using System.Drawing;

using Drareno.Util;

namespace Drareno.Drawing3D {
  public abstract class Shape3D : IShape3D {
    protected float _x0;
    protected float _x1;

    protected float _y0;
    protected float _y1;

    protected float _z0;
    protected float _z1;

    /// <summary>
    /// False once any bound or shape option changes; the Points overrides rebuild while it is
    /// false.
    /// </summary>
    protected bool _valid;

    private Point3D[] _points;
    private PointF[][] _lines;
    private int _lineLen;
    private int _lineIndex;
    private int _pointIndex;

    public Shape3D()
      : this(0, 1, 0, 1, 0, 1) {
    }

    public Shape3D(float x0, float x1, float y0, float y1, float z0, float z1) {
      Set(x0, x1, y0, y1, z0, z1);
    }

    public float X0 {
      get { return _x0; }
      set {
	if (_x0 != value) {
	  _x0 = value;
	  _valid = false;
	}
      }
    }

    public float X1 {
      get { return _x1; }
      set {
	if (_x1 != value) {
	  _x1 = value;
	  _valid = false;
	}
      }
    }

    public float Y0 {
      get { return _y0; }
      set {
	if (_y0 != value) {
	  _y0 = value;
	  _valid = false;
	}
      }
    }

    public float Y1 {
      get { return _y1; }
      set {
	if (_y1 != value) {
	  _y1 = value;
	  _valid = false;
	}
      }
    }

    public float Z0 {
      get { return _z0; }
      set {
	if (_z0 != value) {
	  _z0 = value;
	  _valid = false;
	}
      }
    }

    public float Z1 {
      get { return _z1; }
      set {
	if (_z1 != value) {
	  _z1 = value;
	  _valid = false;
	}
      }
    }

    public virtual Point3D[] Points {
      get { return _points; }
    }

    protected bool HasPoints {
      get { return _points != null; }
    }

    protected PointF[][] Lines {
      get { return _lines; }
    }

    public void ProjectToWindow(IProjection project) {
      int lineIndex = 0;
      int pointIndex = 0;
      Point3D[] pts = Points;
      // The trailing null of the last polyline advances to the extra slot that InitPoints adds, so
      // the index stays in range.
      PointF[] line = _lines[lineIndex++];
      foreach (Point3D pt in pts) {
	if (pt == null) {
	  line = _lines[lineIndex++];
	  pointIndex = 0;
	} else {
	  line[pointIndex++] = project.ProjectToWindow(pt);
	}
      }
    }

    public virtual void Draw(Graphics g, Pen p, IProjection project) {
      int lineIndex = 0;
      foreach (PointF[] line in _lines) {
	// Skips that extra last slot, which SetPoint() leaves empty when the line count given to
	// InitPoints is exact. ProjectToWindow must run first so each buffer holds window coordinates.
	if (lineIndex < _lines.Length - 1) {
	  project.ProjectToScreen(line);
	  g.DrawLines(p, line);
	}
	lineIndex++;
      }
    }

    public void Set(float x0, float x1, float y0, float y1, float z0, float z1) {
      _x0 = x0;
      _x1 = x1;
      _y0 = y0;
      _y1 = y1;
      _z0 = z0;
      _z1 = z1;
      _valid = false;
    }

    public override string ToString() {
      string fmt = "[{0}] x={1:E2}..{2:E2},y={3:E2}..{4:E2},z={5:E2}..{6:E2}";
      object[] args = new object[] {
          GetType().Name,
	  _x0, _x1,
	  _y0, _y1,
	  _z0, _z1};
      return String.Format(fmt, args);
    }

    protected void SetPoint(float x, float y, float z) {
      // Reuses the Point3D already in the slot, so a rebuild after a bound change allocates only
      // where a null separator stood before.
      if (_points[_pointIndex] == null) {
	_points[_pointIndex] = new Point3D(x, y, z);
      } else {
	_points[_pointIndex].Set(x, y, z);
      }

      _pointIndex++;    // prepare next point
      _lineLen++;       // length of current line
    }

    protected void SetPoint() {
      _points[_pointIndex++] = null;         // prepare next point
      // The buffer is sized by the points counted since the previous terminator, so
      // ProjectToWindow fills it exactly.
      _lines[_lineIndex++] = new PointF[_lineLen];	// prepare next polyline
      _lineLen = 0;
    }

    protected void ResetPoints() {
      _valid = false;
      _points = null;
      _lines = null;
    }

    protected void InitCounter() {
      _pointIndex = 0;
      _lineIndex = 0;
      _lineLen = 0;
    }

    protected void InitPoints(int points, int lines) {
      _points = new Point3D[points];
      _lines = new PointF[lines + 1][];
    }
  }
}
