namespace Drareno.Drawing3D {
  public class Cube : Shape3D {
    public Cube()
      : base() {
    }

    public Cube(float x0, float x1, float y0, float y1, float z0, float z1)
      : base(x0, x1, y0, y1, z0, z1) {
    }

    public override Point3D[] Points {
      get {
	if (!_valid || !HasPoints) {
	  if (!HasPoints) {
	    // 주의! 꼭지점을 돌아가면서 그려야 의도되는 view값이 된다.
	    // MoveTo()로 옮길 경우, 첫점으로 돌아가는 최소의 법칙을 찾을 수 없다.
	    InitPoints(5 * 4, 4);
	    //현재로서는 각 꼭지점간을 직선으로만 그리므로(??),
	    //점을 20개, 선을 4개만 표시하도록 함.
	  }

	  InitCounter();
	  // The first polyline walks the bottom square, climbs the x0,y0 edge and walks the top
	  // square, 10 points in all. The other three vertical edges follow as separate lines, for 20
	  // entries in total.
	  SetPoint(_x0, _y0, _z0);
	  SetPoint(_x1, _y0, _z0);
	  SetPoint(_x1, _y1, _z0);
	  SetPoint(_x0, _y1, _z0);
	  SetPoint(_x0, _y0, _z0);

	  SetPoint(_x0, _y0, _z1);
	  SetPoint(_x1, _y0, _z1);
	  SetPoint(_x1, _y1, _z1);
	  SetPoint(_x0, _y1, _z1);
	  SetPoint(_x0, _y0, _z1);
	  SetPoint();

	  SetPoint(_x1, _y1, _z0);
	  SetPoint(_x1, _y1, _z1);
	  SetPoint();

	  SetPoint(_x1, _y0, _z0);
	  SetPoint(_x1, _y0, _z1);
	  SetPoint();

	  SetPoint(_x0, _y1, _z0);
	  SetPoint(_x0, _y1, _z1);
	  SetPoint();

	  _valid = true;
	}

	return base.Points;
      }
    }
  }
}
