/*
 * A mutable 3D point kept in three float fields that every member reads directly. The operators
 * return new points, while Set and Normalize change this one in place. Static Equals compares
 * points through the tolerance test of MM.AbsGreaterDelta instead of exact equality.
 */
using System;
using System.ComponentModel;
using Drareno.Drawing;
using MM = Drareno.Util.Math;
using SM = Drareno.Util.Strings;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// A point or vector in 3D; the 3D sibling of Point2D.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Point3D : IPoint3D
	{
		#region operators and stuff

		public static Point3D operator-(Point3D a, Point3D b) {
			return new Point3D(a._x - b._x, a._y - b._y, a._z - b._z);
		}

		/// <summary>
		/// The cross product a x b.
		/// </summary>
		public static Point3D operator*(Point3D a, Point3D b) {
			// For example, (1,0,0)*(0,1,0) gives (0*0-0*1, 0*0-1*0, 1*1-0*0) = (0,0,1).
			return new Point3D(a._y*b._z - a._z*b._y,
				a._z*b._x - a._x*b._z,
				a._x*b._y - a._y*b._x);
		}

		/// <summary>
		/// This is the dot product, e.g. (1,2,3) and (4,5,6) give 4+10+18 = 32.
		/// </summary>
		public static float SProduct(Point3D a, Point3D b) {
			return a._x*b._x + a._y*b._y + a._z*b._z;
		}

		/// <summary>
		/// Two nulls are equal; otherwise all three coordinates must be within the delta tolerance.
		/// </summary>
		public static bool Equals(IPoint3D a, IPoint3D b) {
			if (a == null || b == null) {
				// One null against a point is unequal.
				return a == b;
			}
			return !MM.AbsGreaterDelta(a.X - b.X) &&
				!MM.AbsGreaterDelta(a.Y - b.Y) &&
				!MM.AbsGreaterDelta(a.Z - b.Z);
		}

		#endregion

		float _x;
		float _y;
		float _z;

		public Point3D() {}

		public Point3D(float x, float y, float z) {
			Set(x,y,z);
		}

		public Point3D(IPoint3D p) {
			Set(p);
		}

		public float X {
			get { return _x; }
			set { _x = value; }
		}

		public float Y {
			get { return _y; }
			set { _y = value; }
		}

		public float Z {
			get { return _z; }
			set { _z = value; }
		}

		public float Length {
			// For example, (3,4,0) has length sqrt(9+16) = 5.
			get { return (float)System.Math.Sqrt(_x*_x + _y*_y + _z*_z); }
		}

		public void Set(IPoint3D p) {
			_x = p.X; _y = p.Y; _z = p.Z;
		}

		public void Set(float x, float y, float z) {
			_x = x; _y = y; _z = z;
		}

		public void Normalize() {
			float len = Length;
			// Only a length that passes MM.GreaterEps divides the coordinates; otherwise the
			// vector stays as it is.
			if (MM.GreaterEps(len)) {
				_x /= len; _y /= len; _z /= len;
			}
		}

		public override string ToString() {
			return "[x=" + SM.Format(_x) + "; y=" + SM.Format(_y) + "; z=" + SM.Format(_z) + "]";
		}
	}
}
