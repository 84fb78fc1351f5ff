/*
 * Adds a grid step, 15 by default, that derived shapes use as the increment of their sampling
 * loops.
 */
using System;

namespace Drareno.Drawing3D {
  public abstract class GridShape3D : Shape3D {
    private int _grid;

    public GridShape3D() {
      _grid = 15;
    }

    public GridShape3D(float x0, float x1, float y0, float y1, float z0, float z1)
      : base(x0, x1, y0, y1, z0, z1) {
      _grid = 15;
    }

    public int GridSize {
      get { return _grid; }
      set {
	int grid = NormGridSize(value);
	if (grid != _grid) {
	  _grid = grid;
	  _valid = false;
	  // Resets the arrays because their sizes are derived from the grid size.
	  ResetPoints();
	}
      }
    }

    //============================================================
    // protected.
    //============================================================
    protected virtual int NormGridSize(int value) {
      // Clamps to 1..180, then lowers the value until it divides 360: 7 becomes 6, 50 becomes 45
      // and 0 becomes 1; the loop stops at 1 at worst.
      int grid = Math.Min(Math.Max(value, 1), 180);
      while ((360 % grid) != 0) {
	grid--;
      }

      return grid;
    }
  }
}
