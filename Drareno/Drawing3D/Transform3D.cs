using System;
using Drareno.Util;
using System.Text;
using System.ComponentModel;
using Math = Drareno.Util.Math;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// Implements a 3d affine transformation by means of a 4x3 matrix.
	/// Attention: Normally the matrix defined in this class works with
	/// 4d-vectors where the 4.th component is constant, but this is 
	/// not the case here.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Transform3D
	{
		/// <summary>
		/// Creates a transformation from the given axes.
		/// Attention: The given array is interpreted as a 
		/// 3x3-matrix, not as a 4x3.
		/// </summary>
		/// <param name="elem">the axes as matrix 3x3</param>
		/// <returns>the calculated transformation</returns>
		public static Transform3D CreateFromAxes(double[] elem)
		{
			// Each row is read as one axis; the cross product of two of them supplies the missing
			// axis.
			if (elem.Length != 9)
				throw new ArgumentException("Invalid array length (has to be 9)");
			double m11 = elem[0];
			double m12 = elem[1];
			double m13 = elem[2];
			double m21 = elem[3];
			double m22 = elem[4];
			double m23 = elem[5];
			double m31 = elem[6];
			double m32 = elem[7];
			double m33 = elem[8];
			double x = m32*m23 - m33*m22;
			double y = m33*m21 - m31*m23;
			double z = m31*m22 - m32*m21;
			// The result's rotation columns take the given axes in permuted order, and the offsets
			// are taken from the first column of the input.
			return new Transform3D(new double[]
				{m31, x, m21, m11, 
				 m32, y, m22, m12,
				 m33, z, m23, m13});
		}

		/// <summary>
		/// Creates the 4x3 transformation-matrix from the 6 values
		/// seen as euler coordinates
		/// </summary>
		/// <param name="elem">array of 6 doubles,
		/// with offsets (rx,ry,rz) and angles (alpha, beta, gamma)</param>
		/// <returns>the created transformation-matrix</returns>
		public static Transform3D CreateFromEuler(double[] elem)
		{
			if (elem.Length != 6)
				throw new ArgumentException("Invalid array length (has to be 6)");
			double rx = elem[0];
			double ry = elem[1];
			double rz = elem[2];
			double alpha = elem[3];
			double beta = elem[4];
			double gamma = elem[5];
			// Angles are in degrees; the matrix rotates about z by beta, then x by alpha, then z
			// by gamma.
			double ca = Math.CosD(alpha);
			double sa = Math.SinD(alpha);
			double cb = Math.CosD(beta);
			double sb = Math.SinD(beta);
			double cg = Math.CosD(gamma);
			double sg = Math.SinD(gamma);
			return new Transform3D(new double[] 
				{
					cb*cg-ca*sb*sg, sb*cg+ca*cb*sg, sa*sg,rx,
					-cb*sg-ca*sb*cg, -sb*sg+ca*cb*cg, sa*cg,ry,
					sa*sb, -sa*cb, ca, rz
				});
		}

		/// <summary>
		/// Calculates the result of applying the given transform to the
		/// given point: T(a)*b.
		/// </summary>
		/// <param name="a">the transformation</param>
		/// <param name="b">the point</param>
		/// <returns>the applied transformation</returns>
		public static Point3D operator *(Transform3D a, Point3D b)
		{
			// The point is copied first so the operand is left unchanged.
			Point3D res = new Point3D(b);
			a.Mult(res);
			return res;
		}

		/// <summary>
		/// Composes a·b, so b is applied to a point first and a after it; b's offset is rotated by
		/// a before a's offset is added.
		/// </summary>
		public static Transform3D operator *(Transform3D a, Transform3D b)
		{
			return new Transform3D(new double[]
			{
				a.m11 * b.m11 + a.m12 * b.m21 + a.m13 * b.m31,
				a.m11 * b.m12 + a.m12 * b.m22 + a.m13 * b.m32,
				a.m11 * b.m13 + a.m12 * b.m23 + a.m13 * b.m33,
				a.m11 * b.mx + a.m12 * b.my + a.m13 * b.mz + a.mx,
				
				a.m21 * b.m11 + a.m22 * b.m21 + a.m23 * b.m31,
				a.m21 * b.m12 + a.m22 * b.m22 + a.m23 * b.m32,
				a.m21 * b.m13 + a.m22 * b.m23 + a.m23 * b.m33,
				a.m21 * b.mx + a.m22 * b.my + a.m23 * b.mz + a.my,
				
				a.m31 * b.m11 + a.m32 * b.m21 + a.m33 * b.m31,
				a.m31 * b.m12 + a.m32 * b.m22 + a.m33 * b.m32,
				a.m31 * b.m13 + a.m32 * b.m23 + a.m33 * b.m33,
				a.m31 * b.mx + a.m32 * b.my + a.m33 * b.mz + a.mz
			});
		}

		bool _transp = false;

		/// <summary>
		/// Creates the identitiy matrix.
		/// </summary>
		public Transform3D()
		{
			// A null argument selects the identity matrix.
			Set((Transform3D)null);
		}
		
		public Transform3D(double[] val)
		{
			Set(val);
		}
			
		public Transform3D(Transform3D copy)
		{
			Set(copy);
		}

		/// <summary>
		/// The value at the indexed position.
		/// </summary>
		public double this[int row, int col] 
		{
			get 
			{
				// Indices are 1-based, from 1 to 3; offsets cannot be reached through the indexer.
				CheckIndices(row, col);  
				if (row == 1)
					switch (col)
					{
						case 2: return m12;
						case 1: return m11;
						default: return m13;
					}
				else if (row == 2)
					switch (col)
					{
						case 2: return m22;
						case 1: return m21;
						default: return m23;
					}
				else
					switch (col)
					{
						case 2: return m32;
						case 1: return m31;
						default: return m33;
					}
			}
			set 
			{
				CheckIndices(row, col); 
				if (row == 1)
				{
					if (col == 1) 
						m11 = value;
					else if (col == 2)
						m12 = value;
					else
						m13 = value;
				}
				else if (row == 2)
				{
					if (col == 1) 
						m21 = value;
					else if (col == 2)
						m22 = value;
					else
						m23 = value;
				}
				else
				{
					if (col == 1) 
						m31 = value;
					else if (col == 2)
						m32 = value;
					else
						m33 = value;
				}
			}
		}

		public Point3D Offset
		{
			get {return new Point3D((float)mx, (float)my, (float)mz);}
			set
			{
				mx = value.X;
				my = value.Y;
				mz = value.Z;
			}
		}

		public double XOffset
		{
			get {return mx;}
			set {mx = value;}
		}

		public double YOffset
		{
			get {return my;}
			set {my = value;}
		}

		public double ZOffset
		{
			get {return mz;}
			set {mz = value;}
		}
		
		/// <summary>
		/// Returns wheter this transformation leaves the calculated
		/// point unchanged.
		/// </summary>
		public bool IsIdentity
		{
			get 
			{
				// Each entry is compared within a tolerance, so a matrix built by rotation still
				// counts as identity.
				return Is1(m11) && Is0(m12) && Is0(m13) && Is0(mx) &&
					Is0(m21) && Is1(m22) && Is0(m23) && Is0(my) &&
					Is0(m31) && Is0(m32) && Is1(m33) && Is0(mz);
			}
		}

		/// <summary>
		/// Every assignment transposes the rotation part and turns the offset into the negated
		/// rotated offset, whatever the value; for a pure rotation this gives the inverse. Setting
		/// true twice undoes itself, yet the flag stays true.
		/// </summary>
		public bool Transpose
		{
			get {return _transp;}
			set
			{
				double tm11 = m11;
				double tm21 = m21;
				double tm31 = m31;
				double tm12 = m12;
				double tm22 = m22;
				double tm32 = m32;
				double tm13 = m13;
				double tm23 = m23;
				double tm33 = m33;
				// The offset uses the old rotation columns, so it must be computed before any
				// entry is overwritten.
				double tmx = tm11*mx + tm21*my + tm31*mz;
				double tmy = tm12*mx + tm22*my + tm32*mz;
				double tmz = tm13*mx + tm23*my + tm33*mz;

				m11 = tm11;
				m12 = tm21;
				m13 = tm31;
				mx = -tmx;

				m21 = tm12;
				m22 = tm22;
				m23 = tm32;
				my = -tmy;

				m31 = tm13;
				m32 = tm23;
				m33 = tm33;
				mz = -tmz;
				_transp = value;
			}
		}

		private static bool Is0(double m)
		{
			return Math.EqualsEps(m, 0.0);
		}
		private static bool Is1(double m)
		{
			return Math.EqualsEps(m, 1.0);
		}

		/// <summary>
		/// Copies the value from the given matrix. Internal state is discarded.
		/// If null the identical matrix is created.
		/// </summary>
		public void Set(Transform3D org)
		{
			if (org != null)
			{
				m11 = org.m11;
				m12 = org.m12;
				m13 = org.m13;
				mx = org.mx;
				m21 = org.m21;
				m22 = org.m22;
				m23 = org.m23;
				my = org.my;
				m31 = org.m31;
				m32 = org.m32;
				m33 = org.m33;
				mz = org.mz;
			}
			else
			{
				m11 = 1.0;
				m12 = 0.0;
				m13 = 0.0;
				mx = 0.0;
				m21 = 0.0;
				m22 = 1.0;
				m23 = 0.0;
				my = 0.0;
				m31 = 0.0;
				m32 = 0.0;
				m33 = 1.0;
				mz = 0.0;
			}
		}

		public void Set(double[] val)
		{
			// Expects rows laid out as m11 m12 m13 mx, the same order ToArray returns.
			if (val.Length != 12)
				throw new ArgumentException("Invalid array length (has to be 12)");
			m11 = val[0];
			m12 = val[1];
			m13 = val[2];
			mx = val[3];
			m21 = val[4];
			m22 = val[5];
			m23 = val[6];
			my = val[7];
			m31 = val[8];
			m32 = val[9];
			m33 = val[10];
			mz = val[11];
		}

		/// <summary>
		/// Calculates the result of applying this transformation to
		/// the given point. The result is in the form this*b.
		/// </summary>
		/// <param name="b">the source point</param>
		public void Mult(Point3D b)
		{
			double x = m11 * b.X + m12 * b.Y + m13 * b.Z + mx;
			double y = m21 * b.X + m22 * b.Y + m23 * b.Z + my;
			double z = m31 * b.X + m32 * b.Y + m33 * b.Z + mz;
			// Computation runs in double and is narrowed to float only on storing.
			b.X = (float)x;
			b.Y = (float)y;
			b.Z = (float)z;
		}

		private void CheckIndices(int row, int col)
		{
			if ((row < 1) || (row > 3)) 
				throw new ArgumentException("Row Index " + row + " out of Range");
			if ((col < 1) || (col > 3)) 
				throw new ArgumentException("Column Index " + col + " out of Range");
		}

		public void Translate(Point3D offset)
		{
			mx += offset.X;
			my += offset.Y;
			mz += offset.Z;
		}

		public void Translate(double x, double y, double z)
		{
			mx += x;
			my += y;
			mz += z;
		}

		public void Scale(Point3D scale) 
		{
			// Only the diagonal is scaled, so this equals post-scaling only while the rotation
			// part is diagonal.
			m11 *= scale.X;
			m22 *= scale.Y;
			m33 *= scale.Z;
		}

		public void Scale(double scaleX, double scaleY, double scaleZ)
		{
			m11 *= scaleX;
			m22 *= scaleY;
			m33 *= scaleZ;
		}

		/// <summary>
		/// Each assignment rotates the current matrix further by the given angle; it is not an
		/// absolute setting, and the getter only returns the last value set.
		/// </summary>
		public double RotateX
		{ // somewhat expensive
			get {return _rotX;}
			set 
			{
				_rotX = Math.NormAngle(value);
				double cx = Math.CosD(_rotX);
				double sx = Math.SinD(_rotX);
				// Temporaries are needed because each new column depends on both old columns.
				double t12 = cx * m12 + sx * m13;
				double t13 = -sx * m12 + cx * m13;
				double t22 = cx * m22 + sx * m23;
				double t23 = -sx * m22 + cx * m23;
				double t32 = cx * m32 + sx * m33;
				double t33 = -sx * m32 + cx * m33;
				m12 = t12; m13 = t13;
				m22 = t22; m23 = t23;
				m32 = t32; m33 = t33;
			}
		}

		public double RotateY
		{ // somewhat expensive
			get {return _rotY;}
			set 
			{
				_rotY = Math.NormAngle(value);
				double cy = Math.CosD(_rotY);
				double sy = Math.SinD(_rotY);
				double t11 = cy * m11 - sy * m13;
				double t13 = sy * m11 + cy * m13;
				double t21 = cy * m21 - sy * m23;
				double t23 = sy * m21 + cy * m23;
				double t31 = cy * m31 - sy * m33;
				double t33 = sy * m31 + cy *  m33;
				m11 = t11; m13 = t13;
				m21 = t21; m23 = t23;
				m31 = t31; m33 = t33;
			}
		}

		public double RotateZ
		{ // somewhat expensive
			get {return _rotZ;}
			set 
			{
				_rotZ = Math.NormAngle(value);
				double cz = Math.CosD(_rotZ);
				double sz = Math.SinD(_rotZ);
				double t11 = cz * m11 + sz * m12;
				double t12 = -sz * m11 + cz * m12;
				double t21 = cz * m21 + sz * m22;
				double t22 = -sz * m21 + cz * m22;
				double t31 = cz * m31 + sz * m32;
				double t32 = -sz * m31 + cz * m32;
				m11 = t11; m12 = t12;
				m21 = t21; m22 = t22;
				m31 = t31; m32 = t32;
			}
		}

		/// <summary>
		/// returns the transformation matrix as array of 12 elements
		/// </summary>
		public double[] ToArray()
		{
			return new double[] {m11, m12, m13, mx,
				m21, m22, m23, my,
				m31, m32, m33, mz};
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(128);
			sb.Append("M: ");
			sb.Append(Format(m11, m12, m13));
			sb.Append(Format(m21, m22, m23));
			sb.Append(Format(m31, m32, m33));
			sb.Append("T: ");
			sb.Append(Format(mx, my, mz));
			return sb.ToString();
		}

		private static string Format(double m1, double m2, double m3)
		{
			return "[" + Strings.Format(m1) + " " + Strings.Format(m2) + " "
				+ Strings.Format(m3) + "] ";
		}

		private double m11;
		private double m12;
		private double m13;
		private double mx;
		private double m21;
		private double m22;
		private double m23;
		private double my;
		private double m31;
		private double m32;
		private double m33;
		private double mz;
		private double _rotX;
		private double _rotY;
		private double _rotZ;
	}
}
