/*
 * A single straight segment joining the box corners (_x0,_y0,_z0) and (_x1,_y1,_z1).
 */
namespace Drareno.Drawing3D {
  public class Line : Shape3D {
    public Line()
      : base() {
    }

    public Line(float x0, float x1, float y0, float y1, float z0, float z1)
      : base(x0, x1, y0, y1, z0, z1) {
    }

    public override Point3D[] Points {
      get {
	if (!_valid || !HasPoints) {
	  if (!HasPoints) {
	    // Two endpoints plus the null terminator, one polyline.
	    InitPoints(3, 1);
	  }

	  InitCounter();
	  SetPoint(_x0, _y0, _z0);
	  SetPoint(_x1, _y1, _z1);
	  SetPoint();
	  _valid = true;
	}

	return base.Points;
      }
    }
  }
}
