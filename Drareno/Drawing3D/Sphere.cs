/*
 * Generates an ellipsoid fitted to the base box as a wire mesh of latitude circles and meridians
 * spaced GridSize degrees apart, rebuilt lazily when Points is read.
 */
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// Encapsulates a sphere object.	
	/// </summary>
	public class Sphere : GridShape3D
	{
		public Sphere()
		{
		}

		public Sphere(float x0, float x1, float y0, float y1, float z0, float z1)
			: base (x0, x1, y0, y1, z0, z1)
		{
		}

		/// <summary>
		/// The array of generated points.
		/// </summary>
		public override Point3D[] Points 
		{ // this may be somewhat expensive
			get 
			{
				if (!_valid || (base.Points == null))
				{
					int n = this.GridSize;
					if (base.Points == null)
					{
						int d0 = 360 / n + 1;
						int d1 = 180 / n + 1;
						// Each of the d1-2 latitude circles holds d0 points plus one slot for the
						// parameterless SetPoint, and each of the d0-1 meridians d1 points plus
						// one; n = 30 gives 5*14 + 12*8 = 166 slots in 17 lines.
						int nt = (d1 - 2) * (d0 + 1) 
							+ (d1 + 1) * (d0 - 1);
						InitPoints(nt, d1 + d0 - 3);
					}
					InitCounter();
					float x = (_x0 + _x1) / 2.0f;
					float y = (_y0 + _y1) / 2.0f;
					float z = (_z0 + _z1) / 2.0f;
					float rx = System.Math.Abs(_x1 - _x0) / 2.0f;
					float ry = System.Math.Abs(_y1 - _y0) / 2.0f;
					float rz = System.Math.Abs(_z1 - _z0) / 2.0f;

					// Skips the poles, where a latitude circle would shrink to a point.
					for (int i = -90 + n; i <= 90 - n; i += n)
					{
						float xi = z + rz * Math.SinF(i);
						float xic = Math.CosF(i);
						for (int j = 0; j <= 360; j += n)
						{
							float yi = x + rx * xic * 
								Math.SinF(j);
							float zi = y + ry * xic *
								Math.CosF(j);
							SetPoint(yi, zi, xi);
						}
						SetPoint();
					}

					for (int k = 0; k < 360; k += n)
					{
						float ys = Math.SinF(k);
						float yc = Math.CosF(k);
						for (int j = -90; j <= 90; j += n)
						{
							float xc = Math.CosF(j);
							float xi = x + rx * xc * ys;
							float yi = y + ry * xc * yc;
							float zi = z + rz * Math.SinF(j);
							SetPoint(xi, yi, zi);
						}
						SetPoint();
					}
					_valid = true;
				}
				return base.Points;
			}
		}
		protected override int NormGridSize(int value)
		{
			int i = System.Math.Min(System.Math.Max(value, 1), 90);
			// Steps down to a divisor of 180 so latitudes land exactly on ±90, e.g. 50 becomes 45;
			// the loop stops at 1 at the latest.
			while ((180 % i) != 0)
				--i;
			return i;
		}
	}
}
