/*
 * Stores three corners and serves them as one closed polyline of four points, rebuilt only after a
 * corner changes or before the first read.
 */
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// Encapsulates an arbitrary triangle in 3d-space
	/// </summary>
	public class Triangle : Shape3D
	{
		public Triangle(IPoint3D a, IPoint3D b, IPoint3D c)
		{
			// A null corner leaves its coordinates as they were, so a null third corner stays at
			// the origin.
			if (a != null)
			{
				_x0 = a.X; _y0 = a.Y; _z0 = a.Z;
			}
			if (b != null)
			{
				_x1 = b.X; _y1 = b.Y; _z1 = b.Z;
			}
			if (c != null)
			{
				_x2 = c.X; _y2 = c.Y; _z2 = c.Z;
			}
		}

		public float X2 
		{
			get {return _x2;}
			set 
			{
				if (_x2 != value)
				{
					_x2 = value;
					// Marks the cached points stale; assigning an equal value keeps them.
					_valid = false;
				}
			}
		}
		public float Y2 
		{
			get {return _y2;}
			set 
			{
				if (_y2 != value)
				{
					_y2 = value;
					_valid = false;
				}
			}
		}
		public float Z2 
		{
			get {return _z2;}
			set 
			{
				if (_z2 != value)
				{
					_z2 = value;
					_valid = false;
				}
			}
		}

		public override Point3D[] Points 
		{
			get 
			{
				if (!_valid || (!HasPoints))
				{
					if (!HasPoints)
						InitPoints(4, 1);
					InitCounter();
					SetPoint(_x0, _y0, _z0);
					SetPoint(_x1, _y1, _z1);
					SetPoint(_x2, _y2, _z2);
					SetPoint(); // close line loop
					_valid = true;
				}
				return base.Points;
			}
		}

		public override string ToString()
		{
			return "[Triangle] a=(" + Format(_x0, _y0, _z0) 
				+ "); b=(" + Format(_x1, _y1, _z1)
				+ "); c=(" + Format(_x2, _y2, _z2)
				+ ")";
		}

		private string Format(float x, float y, float z)
		{
			return Strings.Format(x) + "," + Strings.Format(y)
				+ "," + Strings.Format(z);
		}

		private float _x2;
		private float _y2;
		private float _z2;
	}
}
