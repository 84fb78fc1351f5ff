/*
 * Builds a wireframe elliptic cylinder in the bounding box along the chosen axis, which defaults
 * to Z here rather than X. Points sizes the shared buffers from GridSize only when none exist,
 * then refills them through the InitX, InitY or InitZ variant for the axis. Each variant emits two
 * end rings followed by one straight side line per grid step.
 */
using Drareno.Util;

namespace Drareno.Drawing3D {
  public class Cylinder : AxisGridShape3D {
    public Cylinder()
     : base(Axis3D.ZAxis) {
    }

    public Cylinder(Axis3D axis)
     : base(axis) {
    }

    public Cylinder(float x0, float x1, float y0, float y1, float z0, float z1)
     : base(Axis3D.ZAxis, x0, x1, y0, y1, z0, z1) {
    }

    public Cylinder(Axis3D axis, float x0, float x1, float y0, float y1, float z0, float z1)
     : base(axis, x0, x1, y0, y1, z0, z1) {
    }

    public override Point3D[] Points {
      get {
	if (!_valid || !HasPoints) {
	  if (!HasPoints) {
	    // With GridSize 15: 360/15 = 24 and step = 26; each ring has 25 points plus a null (52
	    // entries for both), the 24 side lines take three entries each (72), so 124 entries in 26
	    // polylines.
	    int step = 360 / GridSize + 2;
	    int points = 2 * step + 3 * (step - 2);
	    int lines = step;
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

      // The inclusive bound samples both i = 0 and i = 360, so each ring polyline has 360/GridSize
      // + 1 points.
      for (int i = 0; i <= 360; i += GridSize) {
	float ycur = yc + rady * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);
	SetPoint(_x0, ycur, zcur);
      }
      SetPoint();

      for (int i = 0; i <= 360; i += GridSize) {
	float ycur = yc + rady * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);
	SetPoint(_x1, ycur, zcur);
      }
      SetPoint();

      // The exclusive bound gives exactly 360/GridSize side lines, matching step - 2 in the
      // sizing; an inclusive bound here would write past the end of the point array.
      for (int i = 0; i < 360; i += GridSize) {
	float ycur = yc + rady * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);
	// Each side line joins the same angle on both end faces and is closed off as its own polyline.
	SetPoint(_x0, ycur, zcur);
	SetPoint(_x1, ycur, zcur);
	SetPoint();
      }
    }

    private void InitY() {
      float xc = (_x0 + _x1) / 2.0f;
      float yc = (_y0 + _y1) / 2.0f;
      float zc = (_z0 + _z1) / 2.0f;
      float radx = System.Math.Abs(_x1 - _x0) / 2.0f;
      float rady = System.Math.Abs(_y1 - _y0) / 2.0f;
      float radz = System.Math.Abs(_z1 - _z0) / 2.0f;

      // Same as InitX, with x and z tracing the ring and y running along the axis.
      for (int i = 0; i <= 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);
	SetPoint(xcur, _y0, zcur);
      }
      SetPoint();

      for (int i = 0; i <= 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);
	SetPoint(xcur, _y1, zcur);
      }
      SetPoint();

      for (int i = 0; i < 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float zcur = zc + radz * Math.CosF(i);
	SetPoint(xcur, _y0, zcur);
	SetPoint(xcur, _y1, zcur);
	SetPoint();
      }
    }

    private void InitZ() {
      float xc = (_x0 + _x1) / 2.0f;
      float yc = (_y0 + _y1) / 2.0f;
      float zc = (_z0 + _z1) / 2.0f;
      float radx = System.Math.Abs(_x1 - _x0) / 2.0f;
      float rady = System.Math.Abs(_y1 - _y0) / 2.0f;
      float radz = System.Math.Abs(_z1 - _z0) / 2.0f;

      for (int i = 0; i <= 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float ycur = yc + rady * Math.CosF(i);
	SetPoint(xcur, ycur, _z0);
      }
      SetPoint();

      for (int i = 0; i <= 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float ycur = yc + rady * Math.CosF(i);
	SetPoint(xcur, ycur, _z1);
      }
      SetPoint();

      for (int i = 0; i < 360; i += GridSize) {
	float xcur = xc + radx * Math.SinF(i);
	float ycur = yc + rady * Math.CosF(i);
	SetPoint(xcur, ycur, _z0);
	SetPoint(xcur, ycur, _z1);
	SetPoint();
      }
    }
  }
}
