/*
 * Defines plot points that carry a position, an angle, a deviation length, and integer class and
 * attribute tags, with 2D and 3D variants. Setting Phi normalizes the angle and caches its cosine
 * and sine. DevX, DevY, GetDevX, GetDevY and the first Project overload all read those cached
 * values. Both Project overloads map a point and its deviation endpoint into drawing coordinates
 * through IPlotAxis.P.
 */
using System;
using System.ComponentModel;
using Drareno.Drawing.Design;
using MM = Drareno.Util.Math;
using SM = Drareno.Util.Strings;

namespace Drareno.Drawing
{
	public abstract class PlotPoint : IPoint
	{
		/// <summary>
		/// _sinPhi and _cosPhi are written only by the Phi setter and the default constructor,
		/// which keep them matching _phi; assigning _phi directly would leave the deviation
		/// endpoints stale.
		/// </summary>
		float _phi;
		double _sinPhi;
		double _cosPhi;
		protected float _x;
		protected float _y;
		protected float _dev;
		protected int _class;
		protected int _crvAtt;
		protected int _devAtt;

		/// <summary>
		/// Skips the Phi setter, so the cache is seeded by hand: _phi and _sinPhi stay 0 and
		/// _cosPhi is 1, giving DevX = X + Deviation and DevY = Y. For example, X 2 and Deviation 3
		/// give DevX 5.
		/// </summary>
		public PlotPoint() {
			_cosPhi = 1;
		}

		public PlotPoint(float x, float y)
			: this(x, y, 0, 0, 0, 0, 0) {
		}

		public PlotPoint(float x, float y, float phi, float dev)
			: this(x, y, phi, dev, 0, 0, 0) {
		}

		public PlotPoint(float x, float y, float phi, float dev,
						int cls, int catt, int datt)
		{
			X = x;
			Y = y;
			Phi = phi;
			Deviation = dev;
			Class = cls;
			CurveAttrib = catt;
			DevAttrib = datt;
		}

		/// <summary>
		/// Copies through the setters, so Phi is normalized again and this instance rebuilds its
		/// own cached cosine and sine.
		/// </summary>
		public PlotPoint(PlotPoint pt) {
			X = pt.X; Y = pt.Y;
			Phi = pt.Phi; Deviation = pt.Deviation;
			Class = pt.Class;
			CurveAttrib = pt.CurveAttrib; DevAttrib = pt.DevAttrib;
		}

		public float X {
			get { return _x; }
			set { _x = value; }
		}

		public float Y {
			get { return _y; }
			set { _y = value; }
		}

		public float Phi {
			get { return _phi; }
			set {
				_phi = RectF.NormAngle(value);
				_cosPhi = MM.CosD(_phi);
				_sinPhi = MM.SinD(_phi);
			}
		}

		public float Deviation {
			get { return _dev; }
			set { _dev = value; }
		}

		public bool IsGood {
			get { return _class == 0; }
		}

		[TypeConverter(typeof(BadPlotAttribConverter))]
		public int Class {
			get { return _class; }
			set { _class = value; }
		}

		[TypeConverter (typeof(PlotAttribConverter))]
		public int CurveAttrib {
			get { return _crvAtt; }
			set { _crvAtt = value; }
		}

		[TypeConverter (typeof(PlotAttribConverter))]
		public int DevAttrib {
			get { return _devAtt; }
			set { _devAtt = value; }
		}

		/// <summary>
		/// The deviation endpoint starts at X and moves Deviation along the cached cosine of Phi;
		/// DevY does the same with the sine.
		/// </summary>
		public float DevX {
			get { return (float)(_x + _dev * _cosPhi); }
		}

		public float DevY {
			get { return (float)(_y + _dev * _sinPhi); }
		}

		public float GetDevX(float dev) {
			return (float)(_x + dev * _cosPhi);
		}

		public float GetDevY(float dev) {
			return (float)(_y + dev * _sinPhi);
		}

		public void SetAttribs(int crva, int deva) {
			_crvAtt = crva;
			_devAtt = deva;
		}

		/// <summary>
		/// Maps the point and the endpoint of its deviation scaled by fac through the two axes:
		/// x20, y20 is the base and x2, y2 the endpoint. For example, fac 2 with Deviation 1.5
		/// places the endpoint 3 units along Phi before projection.
		/// </summary>
		public void Project(IPlotAxis xAxis, IPlotAxis yAxis, float fac,
							out float x20, out float y20,
							out float x2, out float y2)
		{
			float phi = Phi;
			float dev = fac*Deviation;
			x20 = xAxis.P(X);
			y20 = yAxis.P(Y);
			x2 = xAxis.P(GetDevX(dev));
			y2 = yAxis.P(GetDevY(dev));
		}


		/// <summary>
		/// Treats X as an angle and Y as a radius. The radius, and then the radius plus dev, are
		/// each turned into a vector whose magnitude from MM.SqrAqBq is mapped through yAxis.P and
		/// laid back along the negated MM.Atan2 angle, offset from the incoming x20, y20. Returns
		/// true when 360 minus the angle of the endpoint offset is within 1 of phi according to
		/// MM.DiffAngles.
		/// </summary>
		public bool Project( IPlotAxis yAxis, float dev, // single plot may have own axis
							ref float x20, ref float y20,
							out float x2, out float y2, out float phi)
		{
			// project from polar to cartesian first (x,y)
			phi = X;
			float cosPhi = MM.CosF(phi);
			float sinPhi = MM.SinF(phi);
			// Keeps the incoming base, because x20 and y20 are overwritten below and the deviation
			// endpoint must still be offset from the original position.
			float x1 = x20;
			float y1 = y20;
			float h = Y;
			float x = h*cosPhi;
			float y = h*sinPhi;
			// project this vector along y axis
			// no fac at base
			float h2 = (float)MM.SqrAqBq(x,y);
			float yy0 = yAxis.P(h2);
			double phix = - MM.Atan2(y,x);
			float xx0 = (float)(yy0*MM.CosD(phix));
			float yy = (float)(yy0*MM.SinD(phix));
			x20 = x1 + xx0;
			y20 = y1 + yy;
			// and project this + dev vector along y2 axis
			h = h + dev;
			x = h*cosPhi;
			y = h*sinPhi;
			h2 = (float)MM.SqrAqBq(x,y);
			yy0 = yAxis.P(h2);
			phix = - MM.Atan2(y,x);
			xx0 = (float)(yy0*MM.CosD(phix));
			yy = (float)(yy0*MM.SinD(phix));
			x2 = x1 + xx0;
			y2 = y1 + yy;
			double phi2 = 360 - MM.Atan2(yy,xx0);
			return
				Math.Abs(MM.DiffAngles(phi2, phi)) < 1;
		}
		

		public override string ToString() {
			return FormatCoord() + FormatAttributes();
		}

		protected virtual string FormatCoord() {
			return "[Pt2d x=" + SM.Format(_x) + "; y=" + SM.Format(_y) + "]";
		}

		/// <summary>
		/// Appends only fields that differ from zero, so a bare point prints as just its
		/// coordinates; phi is shown through Phi, which holds the normalized angle.
		/// </summary>
		protected string FormatAttributes() {
			return	((_phi != 0) ? "; phi=" + SM.Format(Phi) : "") +
					((_class != 0) ? "; cls=" + _class : "") +
					((_dev != 0) ? "; dev=" + SM.Format(_dev) : "") +
					((_devAtt != 0) ? "; devAtt=" + _devAtt : "") +
					((_crvAtt != 0) ? "; crvAtt=" + _crvAtt : "");
		}
	}


	public class Pt2d : PlotPoint
	{
		public Pt2d() : base() {}
		public Pt2d(float x, float y) : base(x,y) {}
		public Pt2d(float x, float y, float phi, float dev)
			: base(x, y, phi, dev) {}
		public Pt2d(float x, float y, float phi, float dev,
						int cls, int catt, int datt)
			: base(x, y, phi, dev, cls, catt, datt) {}
		public Pt2d(PlotPoint pt) : base(pt) {}
	}


	public class Pt3d : PlotPoint, IPoint3D
	{
	#region members

		float _z;

	#endregion members

		public Pt3d() : base() {
			_z = 0;
		}

		public Pt3d(float x, float y, float z)
			: base(x, y) {
			_z = z;
		}

		public Pt3d(float x, float y, float z, float phi, float dev)
			: base(x, y, phi, dev) {
			_z = z;
		}

		public Pt3d(float x, float y, float z, float phi, float dev,
			int cls, int catt, int datt)
			: base(x, y, phi, dev, cls, catt, datt) {
			_z = z;
		}

		public Pt3d(PlotPoint pt) : base(pt) {}

		public float Z {
			get { return _z; }
			set { _z = value; }
		}

		protected override string FormatCoord() {
			return "[Pt3d x=" + SM.Format(_x) +
				"; y=" + SM.Format(_y) +
				"; z=" + SM.Format(_z) + "]";
		}
	}

}
