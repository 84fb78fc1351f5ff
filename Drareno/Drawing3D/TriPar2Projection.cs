using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Drawing3D
{
	/// <summary>
	/// Encapsulates a parallel projection on a 2d-display with
	/// two rotations: First along the x-axis and then along the 
	/// z-axis.
	/// </summary>
	public class TriPar2Projection : ProjectionBase, IParallelProjection
	{
		public TriPar2Projection() : this(0.0f, 0.0f) {}
		public TriPar2Projection(float rotX, float rotZ)
			: this(rotX, rotZ, 1.0f, 1.0f, 1.0f) {}
		public TriPar2Projection(float rotX, float rotZ,
			float scaleX, float scaleY, float scaleZ)
		{
			RotateX = rotX;
			RotateZ = rotZ;
			ScaleX = scaleX;
			ScaleY = scaleY;
			ScaleZ = scaleZ;
		}

		public TriPar2Projection(IParallelProjection copy)
		{
			RotateX = copy.RotateX;
			RotateZ = copy.RotateZ;
			ScaleX = copy.ScaleX;
			ScaleY = copy.ScaleY;
			ScaleZ = copy.ScaleZ;
		}

		public float RotateX
		{
			get {return _rotX;}
			set 
			{
				// Angle, sine, cosine and the cached products are updated together under one lock
				// so a reader never sees a mix.
				lock(this)
				{
					// Sines and cosines take degrees.
					_rotX = (float)Math.NormAngle(value);
					_sinX = Math.SinD(_rotX);
					_cosX = Math.CosD(_rotX);
					// A new angle makes the old window extent wrong, so the cache update also
					// resets the window.
					UpdateCache();
				}
			}
		}

		/// <summary>
		/// This projection has no y rotation; setting it is ignored.
		/// </summary>
		public float RotateY
		{
			get {return 0.0f;}	// invalid
			set {}
		}

		public float RotateZ
		{
			get {return _rotZ;}
			set
			{
				lock(this)
				{
					_rotZ = (float)Math.NormAngle(value);
					_sinZ = Math.SinD(_rotZ);
					_cosZ = Math.CosD(_rotZ);
					UpdateCache();
				}
			}
		}

		public float ScaleX
		{
			get {return _scaleX;}
			set 
			{
				lock(this)
				{
					// A scale near zero would collapse an axis, so it falls back to 1.
					_scaleX = Math.AbsGreaterEps(value) ? value : 1.0f;
				}
			}
		}
		public float ScaleY
		{
			get {return _scaleY;}
			set 
			{
				lock(this)
				{
					_scaleY = Math.AbsGreaterEps(value) ? value : 1.0f;
				}
			}
		}

		public float ScaleZ
		{
			get {return _scaleZ;}
			set 
			{
				lock(this)
				{
					_scaleZ = Math.AbsGreaterEps(value) ? value : 1.0f;
				}
			}
		}

		private void UpdateCache()
		{
			_sinXsinZ = _sinX * _sinZ;
			_sinXcosZ = _sinX * _cosZ;
			_cosXsinZ = _cosX * _sinZ;
			_cosXcosZ = _cosX * _cosZ;
			ResetWindow();
		}


		/// <summary>
		/// Every projected point widens the window, so all points must be projected before
		/// MapWindowToScreen.
		/// </summary>
		public override System.Drawing.PointF ProjectToWindow(IPoint3D p)
		{
			// scale points
			float x = p.X * _scaleX;
			float y = p.Y * _scaleY;
			float z = p.Z * _scaleZ;
			
			// rotate points along z (before x!)
			float xt = (float)(_cosZ * x - _sinZ * y);
			// Screen y is the depth row of the view rotation, which ProjectToViewZ also returns.
			float yt = (float)(_sinXsinZ * x + _sinXcosZ * y
				+ _cosX * z);
			UpdateWindow(xt, yt);
			return new PointF(xt, yt);
		}
		
		/// <summary>
		/// Overwrites the point in place with its full view coordinates.
		/// </summary>
		public override void ProjectToView(IPoint3D p)
		{
			// scale points
			float x = p.X * _scaleX;
			float y = p.Y * _scaleY;
			float z = p.Z * _scaleZ;
			
			// rotate points along z (before x!)
			p.X = (float)(_cosZ * x - _sinZ * y);
			p.Y = (float)(_cosXsinZ * x + _cosXcosZ * y
				- _sinX * z);
			p.Z = (float)(_sinXsinZ * x + _sinXcosZ * y
				+ _cosX * z);
		}

		public override float ProjectToViewX(IPoint3D p)
		{
			// scale points
			float x = p.X * _scaleX;
			float y = p.Y * _scaleY;
			
			// rotate points along z (before x!)
			return (float)(_cosZ * x - _sinZ * y);
		}
		public override float ProjectToViewY(IPoint3D p)
		{
			// scale points
			float x = p.X * _scaleX;
			float y = p.Y * _scaleY;
			float z = p.Z * _scaleZ;
			
			// rotate points along z (before x!)
			return (float)(_cosXsinZ * x + _cosXcosZ * y
				- _sinX * z);
		}
		public override float ProjectToViewZ(IPoint3D p)
		{
			// scale points
			float x = p.X * _scaleX;
			float y = p.Y * _scaleY;
			float z = p.Z * _scaleZ;
			
			// rotate points along z (before x!)
			return (float)(_sinXsinZ * x + _sinXcosZ * y
				+ _cosX * z);
		}

		/// <summary>
		/// formats the internal state into a chracter string
		/// in the format:
		///	[rot: x=sss.ss;z=sss.ss; scale: x=s.sss;y=s.sss;z=s.sss]
		/// </summary>
		/// <returns>a string representing the internal state</returns>
		public override string ToString()
		{
			System.Text.StringBuilder b = 
				new System.Text.StringBuilder(100);
			b.Append("[rot: x=");
			b.Append(Strings.Format(_rotX));
			b.Append(";z=");
			b.Append(Strings.Format(_rotZ));
			b.Append("; scale: x=");
			b.Append(Strings.Format(_scaleX));
			b.Append(";y=");
			b.Append(Strings.Format(_scaleY));
			b.Append(";z=");
			b.Append(Strings.Format(_scaleZ));
			b.Append("]");
			return b.ToString();
		}

		private float _rotX;
		private float _rotZ;
		private float _scaleX;
		private float _scaleY;
		private float _scaleZ;
		private double _sinX;
		private double _cosX;
		private double _sinZ;
		private double _cosZ;
		private double _sinXsinZ;
		private double _sinXcosZ;
		private double _cosXsinZ;
		private double _cosXcosZ;
	}
} // namespace Drareno.Drawing3D
