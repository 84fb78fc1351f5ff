/*
 * Builds a wireframe cone inside the bounding box as one polyline: a tip at the centre of one box
 * face and an elliptical ring on the opposite face, sampled every GridSize steps. Points rebuilds
 * the shared point buffer on demand and sizes it only when none exists. It then dispatches on the
 * axis to InitX, InitY or InitZ, which differ only in which coordinate runs along the axis. Upward
 * picks which face holds the tip.
 */
using Drareno.Util;

namespace Drareno.Drawing3D {
  public class Cone : AxisGridShape3D {
    private bool _upward = true;

    public Cone()
      : base() {
    }

    public Cone(Axis3D axis)
      : base(axis) {
    }

    public Cone(float x0, float x1, float y0, float y1, float z0, float z1)
      : base(x0, x1, y0, y1, z0, z1) {
    }

    public Cone(Axis3D axis, float x0, float x1, float y0, float y1, float z0, float z1)
      : base(axis, x0, x1, y0, y1, z0, z1) {
    }

    public bool Upward {
      get { return _upward; }
      set {
	// Like Axis, this only invalidates, since the point count does not depend on the flag.
	if (_upward != value) {
	  _upward = value;
	  _valid = false;
	}
      }
    }

    public override Point3D[] Points {
      get {
	if (!_valid || !HasPoints) {
	  if (!HasPoints) {
	    // GridSize always divides 360, so step is exact; e.g. GridSize 15 gives step 24 and 3*24+2
	    // = 74 entries: one starting point, three per step and the closing null.
	    int step = 360 / GridSize;
	    int points = 3 * step + 2;
	    int lines = 1;
	    InitPoints(points, lines);
	  }

	  InitCounter();
	  switch (_axis) {
	  case Axis3D.XAxis: InitX(); break;
	  case Axis3D.YAxis: InitY(); break;
	  default: InitZ(); break;
	  }

	  _valid = true;
	}

	return base.Points;
      }
    }

    //============================================================
    // private.
    //============================================================
    private void InitX() {
      float xc = (_x0 + _x1) / 2.0f;
      float yc = (_y0 + _y1) / 2.0f;
      float zc = (_z0 + _z1) / 2.0f;
      float radx = System.Math.Abs(_x1 - _x0) / 2.0f;
      float rady = System.Math.Abs(_y1 - _y0) / 2.0f;
      float radz = System.Math.Abs(_z1 - _z0) / 2.0f;

      // Starts at the tip; with Upward the tip lies on _x1 and the ring on _x0, otherwise the
      // reverse.
      SetPoint(_upward ? _x1 : _x0, yc, zc);
      float pole = _upward ? _x0 : _x1;
      float cente = _upward ? _x1 : _x0;
      // Matches the loop formula at i = 0, where SinF gives 0 and CosF gives 1.
      float ylast = yc;
      float zlast = zc + radz;
      for (int i = GridSize; i <= 360; i += GridSize) {
	float ycur = yc + rady * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);

	// Each step draws the ring edge from the previous sample to the current one, then a slant line
	// back to the tip, so the single polyline zig-zags around the cone.
	SetPoint(pole, ylast, zlast);
	SetPoint(pole, ycur, zcur);

	SetPoint(cente, yc, zc);
	ylast = ycur;
	zlast = zcur;
      }
      SetPoint();
    }

    private void InitY() {
      float xc = (_x0 + _x1) / 2.0f;
      float yc = (_y0 + _y1) / 2.0f;
      float zc = (_z0 + _z1) / 2.0f;
      float radx = System.Math.Abs(_x1 - _x0) / 2.0f;
      float rady = System.Math.Abs(_y1 - _y0) / 2.0f;
      float radz = System.Math.Abs(_z1 - _z0) / 2.0f;

      SetPoint(xc, _upward ? _y1 : _y0, zc);
      float pole = _upward ? _y0 : _y1;
      float cente = _upward ? _y1 : _y0;
      float xlast = xc;
      float zlast = zc + radz;
      for (int i = GridSize; i <= 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);

	SetPoint(xlast, pole, zlast);
	SetPoint(xcur, pole, zcur);

	SetPoint(xc, cente, zc);
	xlast = xcur;
	zlast = zcur;
      }
      SetPoint();
    }

    private void InitZ() {
      float xc = (_x0 + _x1) / 2.0f;
      float yc = (_y0 + _y1) / 2.0f;
      float zc = (_z0 + _z1) / 2.0f;
      float radx = System.Math.Abs(_x1 - _x0) / 2.0f;
      float rady = System.Math.Abs(_y1 - _y0) / 2.0f;
      float radz = System.Math.Abs(_z1 - _z0) / 2.0f;

      SetPoint(xc, yc, _upward ? _z1 : _z0);
      float pole = _upward ? _z0 : _z1;
      float cente = _upward ? _z1 : _z0;
      float xlast = xc;
      float ylast = yc + rady;
      for (int i = GridSize; i <= 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float ycur = yc + rady * Math.CosF(i);

	SetPoint(xlast, ylast, pole);
	SetPoint(xcur, ycur, pole);

	SetPoint(xc, yc, cente);
	xlast = xcur;
	ylast = ycur;
      }
      SetPoint();
    }
  }
}
