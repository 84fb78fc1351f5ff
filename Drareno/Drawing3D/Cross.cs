/*
 * Draws up to three axis-parallel segments through the centre of the bounding box, one for each
 * axis flag set in Axes, each as its own two-point polyline.
 */
namespace Drareno.Drawing3D {
  public class Cross : Shape3D {
    private AxisSet3D _axes;

    public Cross()
      : base() {
      _axes = AxisSet3D.XYZ;
    }

    public Cross(AxisSet3D axes)
      : base() {
      _axes = axes;
    }

    public Cross(float x0, float x1, float y0, float y1, float z0, float z1)
      : base(x0, x1, y0, y1, z0, z1) {
      _axes = AxisSet3D.XYZ;
    }

    public Cross(AxisSet3D axes, float x0, float x1, float y0, float y1, float z0, float z1)
      : base(x0, x1, y0, y1, z0, z1) {
      _axes = axes;
    }

    public AxisSet3D Axes {
      get { return _axes; }
      set {
	if (_axes != value) {
	  _axes = value;
	  // Resets rather than just invalidating, because the array sizes depend on how many axes are
	  // set.
	  ResetPoints();
	}
      }
    }

    public override Point3D[] Points {
      get {
	if (!_valid || !HasPoints) {
	  if (!HasPoints) {
	    // A value matching none of the cases leaves lineCount at 0, giving empty arrays and
	    // nothing drawn.
	    int lineCount = 0;
	    switch (_axes) {
	    case (AxisSet3D.X):
	    case (AxisSet3D.Y):
	    case (AxisSet3D.Z):
	      lineCount = 1;
	      break;

	    case (AxisSet3D.XY):
	    case (AxisSet3D.XZ):
	    case (AxisSet3D.YZ):
	      lineCount = 2;
	      break;

	    case (AxisSet3D.XYZ):
	      lineCount = 3;
	      break;
	    }

	    // Each segment takes two points plus its null terminator.
	    InitPoints(3 * lineCount, lineCount);
	  }

	  InitCounter();
	  float xc = (_x0 + _x1) / 2.0f;
	  float yc = (_y0 + _y1) / 2.0f;
	  float zc = (_z0 + _z1) / 2.0f;

	  // setting points to be drawn!
	  if ((_axes & AxisSet3D.X) != 0) {
	    SetPoint(_x0, yc, zc);
	    SetPoint(_x1, yc, zc);
	    SetPoint();
	  }
	  if ((_axes & AxisSet3D.Y) != 0) {
	    SetPoint(xc, _y0, zc);
	    SetPoint(xc, _y1, zc);
	    SetPoint();
	  }
	  if ((_axes & AxisSet3D.Z) != 0) {
	    SetPoint(xc, yc, _z0);
	    SetPoint(xc, yc, _z1);
	    SetPoint();
	  }
	  _valid = true;
	}

	return base.Points;
      }
    }
  }
}
