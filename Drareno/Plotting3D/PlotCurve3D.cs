/*
 * Keeps one named curve of plot points with its 3D transform and pens, and on request resamples it
 * onto evenly spaced angles around the origin. GridPoints builds Interval objects from consecutive
 * points, finds the interval covering each grid angle, and interpolates a point plus a deviation
 * direction and length, either along a straight chord or by blending radii. The result is cached
 * in _gridPoints under a monitor on this object. The cache is dropped whenever the points, the
 * grid count or the interpolation mode change. Changes to the points, transform, peak length or
 * pens raise Changed.
 */
using System;
using Drareno.Alias;
using Drareno.Util;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Drawing3D;
using Drareno.Services;

using System.Drawing;
using System.Collections;
using System.Threading;
using Math = Drareno.Util.Math;

namespace Drareno.Plotting3D
{
	public class PlotCurve3D : IAliasCollection
	{
		/// <summary>
		/// One angular span between two neighbouring points, holding their angles, their radii and
		/// the points themselves so their deviations can be read.
		/// </summary>
		private class Interval : IComparable
		{
			private double _phi0, _phi1;
			private double _rad0, _rad1;
			private PlotPoint _pt0, _pt1;
				
			public static ArrayList CreateIntervals(PlotPointCollection points)
			{
				ArrayList res = new ArrayList();
				
				int count = points.Count;
				
				for (int i=0 ; i<count ;)
				{
					PlotPoint pt0=null;
					PlotPoint pt1=null;
					double rad0 = 0;
					double rad1 = 0;
					
					// Skips ahead until both ends of a pair have a radius above the library
					// epsilon, so no interval starts or ends at the origin.
					for (; i<count ; i++)
					{
						pt0 = points[i];
						rad0 = PlotCurve3D.GetRad(pt0);
						pt1 = points[i+1];
						rad1 = PlotCurve3D.GetRad(pt1);
						
						if (Math.GreaterEps(rad0) && Math.GreaterEps(rad1))
							break;					
					}
					if (i < count)
					{
						double phi0 = PlotCurve3D.GetPhi(pt0);
						double phi1 = PlotCurve3D.GetPhi(pt1);
						Interval ivl = new Interval(phi0, rad0, pt0,
													phi1, rad1, pt1);					
						res.Add(ivl);
						// Only one step is taken after an interval is stored, so the end point of
						// one interval becomes the start of the next.
						i++;
					}
				}
				return res;
			}
			
			public Interval(double phi0, double rad0, PlotPoint pt0, double phi1, double rad1, PlotPoint pt1)
			{
				_phi0 = phi0;
				_rad0 = rad0;
				_pt0 = pt0;
					
				_phi1 = phi1;
				_rad1 = rad1;
				_pt1 = pt1;
			}
			/// <summary>
			/// Forward angular width from the start angle to the end angle. 360 is added before
			/// NormAngle so a negative difference is not passed in.
			/// </summary>
			public double Delta
			{
				get
				{
					return Math.NormAngle(_phi1 - _phi0 + 360);
				}
			}
			/// <summary>
			/// When the start angle is not below the end angle, the interval wraps past zero, so
			/// for 350 and 10 both 355 and 5 count as inside.
			/// </summary>
			public bool Contains(double phi)
			{
				if (_phi0 < _phi1)
					return phi >= _phi0 && phi <= _phi1;
				else
					return phi >= _phi0 || phi <=_phi1;						
			}	
			public Pt3d InterpolateRad(double alpha)
			{
				// This is an incorrect approach to radial interpolation.
				// The proper way is to find a circle with one tangent
				// point in point (_rad0, _phi0) and another tangent point
				// in (_rad1, _phi1), then adjust for hard slopes, the
				// loose end of the circle (i.e. the tangent points)
				// may not be points at all, but instead points alongs
				// the slopes of the sample...
				
				double phi0 = Math.NormAngle(alpha - _phi0 + 360);
				// k is the fraction of the span already covered at alpha, and the radius is
				// blended by it, so an alpha halfway between the ends gets the average radius.
				double k = phi0 / Delta;
				// Interpolate length of tangent radium
				double len = _rad0 + k*(_rad1 - _rad0);
				float x = (float)(Math.CosD(alpha) * len);
				float y = (float)(Math.SinD(alpha) * len);
				
				
				// Correct tangent-length for "hard slopes" and
				// derive arrow direction at interpolated point:
				double x0 = _pt0.X + Math.CosD(_pt0.Phi) * _pt0.Deviation;
				// Each end is pushed out along its own Phi by its Deviation, which gives the tip
				// of its deviation marker. The tips' radii are then blended by their own angular
				// fraction s.
				double y0 = _pt0.Y + Math.SinD(_pt0.Phi) * _pt0.Deviation;
				double r0 = Math.SqrAqBq(x0, y0);
				double p0 = Math.Atan2(y0, x0);
				
				double x1 = _pt1.X + Math.CosD(_pt1.Phi) * _pt1.Deviation;
				double y1 = _pt1.Y + Math.SinD(_pt1.Phi) * _pt1.Deviation;
				double r1 = Math.SqrAqBq(x1, y1);
				double p1 = Math.Atan2(y1, x1);
	
				double s = Math.NormAngle(alpha - p0 + 360)
							 / Math.NormAngle(p1 - p0 + 360);
				
				double rad = r0 + s * (r1 - r0);
						
				float x2 = (float)(Math.CosD(alpha) * rad);
				float y2 = (float)(Math.SinD(alpha) * rad);
				
				// The vector from the interpolated curve point to the blended tip gives the
				// direction phi and the length rho that are stored with the point.
				float phi = (float) Math.Atan2(y2-y, x2-x);
				
				float rho = (float) Math.SqrAqBq(y2-y, x2-x);
				
				return new Pt3d(x, y, 0, phi, rho); 
			}
			public Pt3d InterpolateLin(double alpha)
			{
				// Super problem! The lines in the 2D curve are not straight!
				// Short time elapsed, OK straight them out
				
				double phi0 = Math.NormAngle(_phi0);
				double phi1 = Math.NormAngle(_phi1);
				
				// Calculate original points
				double x0a = _rad0 * Math.CosD(phi0);
				// Both ends are turned into Cartesian coordinates, and the point is placed on the
				// straight line between them at the angular fraction k instead of at a blended
				// radius.
				double x0b = _rad1 * Math.CosD(phi1);
				double y0a = _rad0 * Math.SinD(phi0);
				double y0b = _rad1 * Math.SinD(phi1);
			
				// in the following, "k" is a normalized value [0...1]
				double theta = Math.NormAngle(alpha - phi0);
				double k = theta / Delta;
				// Interpolate length of tangent radium
				float x = (float)(x0a + k*(x0b - x0a));
				float y = (float)(y0a + k*(y0b - y0a));
				
				// Correct tangent-length for "hard slopes" and
				// derive arrow direction at interpolated point:
				double x1 = _pt0.X + Math.CosD(_pt0.Phi) * _pt0.Deviation;
				double y1 = _pt0.Y + Math.SinD(_pt0.Phi) * _pt0.Deviation;
				double p1 = Math.Atan2(y1, x1);
				
				double x2 = _pt1.X + Math.CosD(_pt1.Phi) * _pt1.Deviation;
				double y2 = _pt1.Y + Math.SinD(_pt1.Phi) * _pt1.Deviation;
				double p2 = Math.Atan2(y2, x2);
				
				double theta1 = Math.NormAngle(alpha - p1 + 360)
							 / Math.NormAngle(p2 - p1 + 360);
				
				// The deviation tips are blended in Cartesian coordinates by their own angular
				// fraction theta1, and the offset from the curve point gives phi and rho.
				double dy = y1 + theta1 * (y2 - y1);
				double dx = x1 + theta1 * (x2 - x1);
				
				float xp = (float)(dx - x);
				float yp = (float)(dy - y);
				
				float phi = (float)Math.Atan2(yp, xp);				
				float rho = (float)Math.SqrAqBq(yp, xp);
	
				return new Pt3d(x, y, 0, phi, rho); 
			}
			
			public int CompareTo(object obj)
			{
				Interval ivl = obj as Interval;
				
				if (ivl == null)
					throw new ArgumentException("Can't compare different types");
				
				if (_phi0 < ivl._phi0)
					return -1;
				if (_phi0 > ivl._phi0)
					return 1;
				
				double delta = _phi1 - _phi0;
				double tdelta = ivl._phi1 - ivl._phi0;
				return delta.CompareTo(tdelta);
			}
		}
		
		private InterpolationMode _imode;
		private PlotPointCollection _points;
		/// <summary>
		/// Cached resampled curve. Null means it must be rebuilt on the next GridPoints read.
		/// </summary>
		private PlotPointCollection _gridPoints;
		private Transform3D _transform;
		
		/// <summary>
		/// Number of grid angles, clamped to 0..1440. A value of 0 turns resampling off.
		/// </summary>
		private int _pointsOnGrid;
		private float _peakLen;
			
		private Pen _peakPen;
		private Pen _curvePen;
		private Pen _devPen;
		
		private String _name;
		private String _key;
		
		public EventHandler Changed;
		

		public void ConvertLinearToPolar()
		{
			bool isClosed = _points.Closed;
			// The Closed setting is saved and put back so it survives the coordinate rewrite.
			_points.Closed = false;
			
			foreach (PlotPoint pt in _points)
			{
				float phi = (float) GetPhi(pt);
				float rad = (float) GetRad(pt);
				// In polar form X holds the angle and Y the radius, which is the layout
				// ConvertPolarToLinear reads back.
				pt.X = phi;
				pt.Y = rad;
			}
			_points.Closed = isClosed;
		}
				
		public void ConvertPolarToLinear()
		{
			bool isClosed = _points.Closed;
			_points.Closed = false;
			
			foreach (PlotPoint pt in _points)
			{
				float phi = pt.X;
				float rad = pt.Y;
				pt.X = rad * Math.CosF(phi);
				pt.Y = rad * Math.SinF(phi);
			}
			_points.Closed = isClosed;
		}
				
		public static double GetPhi(IPoint p)
		{
			return Math.Atan2(p.Y, p.X);
		}
		
		public static double GetRad(IPoint p)
		{
			return Math.SqrAqBq(p.X, p.Y);
		}
		
		public PlotCurve3D()
		{
			this._transform = new Transform3D();
			_points = new PlotPointCollection();
			_points.Changed += new CollectionEvent(OnPointsChanged);
			// A curve starts in linear mode. A PlotCurves3D that adopts the curve overwrites this
			// with its own mode.
			_imode = InterpolationMode.Linear;
		}
		
		internal String Name
		{
			get
			{
				return _name;
			}
			set
			{	
				_name = value;
			}
		}
		
		public String AliasId
		{
			get
			{
				return "[" + GetType().Name + "] " + _name;
			}
		}
		[System.ComponentModel.ReadOnly(true)]
		public String AliasKey
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}
		
		public System.Collections.ICollection AliasElements
		{
			get
			{
				return new IAlias[]{_points};
			}
		}			

		
		public Transform3D Transform
		{
			get
			{
				return _transform;
			}
			set
			{	
				// The held Transform3D object stays the same and is updated through Set, so code
				// elsewhere that references it keeps seeing current values.
				_transform.Set(value);
				FireChangedEvent();
			}
		}
		
		public PlotPointCollection Points
		{
			get
			{
				return _points;
			}
		}

		
		public float PeakLen
		{
			get
			{
				return _peakLen;
			}
			set
			{
				if (_peakLen != value)
				{
					_peakLen = value;		
					FireChangedEvent();
				}
			}
		}
		
		[System.ComponentModel.TypeConverter( typeof(Drareno.Drawing.Design.PenConverterNoStd) )]
		[System.ComponentModel.Editor( typeof( Drareno.Drawing.Design.PenEditor ),
			                           typeof (System.Drawing.Design.UITypeEditor))]
		public Pen PeakPen
		{
			get
			{
				return _peakPen;
			}
			set
			{
				// Changed fires only when a different Pen reference is assigned, not for edits
				// made inside the same Pen object.
				if (_peakPen != value)
				{
					_peakPen = value;			
					FireChangedEvent();
				}
			}
		}
		[System.ComponentModel.Editor( typeof( Drareno.Drawing.Design.PenEditor ),
			                           typeof (System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter( typeof(Drareno.Drawing.Design.PenConverterNoStd) )]
		public Pen CurvePen
		{
			get
			{
				return _curvePen;
			}
			set
			{
				if (_curvePen != value)
				{
					_curvePen = value;			
					FireChangedEvent();
				}
			}
		}
		
		[System.ComponentModel.Editor( typeof( Drareno.Drawing.Design.PenEditor ),
			                           typeof (System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter( typeof(Drareno.Drawing.Design.PenConverterNoStd) )]
		public Pen DeviationPen
		{
			get
			{
				return _devPen;
			}
			set
			{
				if (_devPen != value)
				{
					_devPen = value;
					FireChangedEvent();
				}
			}
		}
		
		internal int PointsOnGrid
		{
			set
			{
			    // Clamps to 0..1440, so 2000 becomes 1440 and -5 becomes 0. Only a real change
			    // drops the cache, and no Changed event is raised here.
			    int pg = System.Math.Max(System.Math.Min(value, 1440), 0);
			    
			    if (_pointsOnGrid != pg)
			    {
			        _pointsOnGrid = pg;
					ResetGridPoints();
			    }
			}
		}

		internal InterpolationMode InterpolationMode
		{
			set
			{
			    if (_imode != value)
			    {
					_imode = value;
					ResetGridPoints();
			    }
			}
		}
		
		public PlotPointCollection GridPoints
		{
			get
			{
				// With the grid off or fewer than three points, the raw point collection is
				// returned instead of a resampled copy.
				if (_pointsOnGrid <= 0 || _points.Count < 3)
					return _points;
				

				// Create the "hard copy" of the line from the points
				// NOTE! I tried to do this during add point only but
				// forgot that they are also deleted, thus no event is fired.
				// Hence the Magic is performed upon request of the curve
				// points and the updates are presumebly not that often.
				
								
				Monitor.Enter(this);
				try
				{
					if (_gridPoints == null)
					{
						
						_gridPoints = new PlotPointCollection();
						
						// Create intervals
						ArrayList intervals = Interval.CreateIntervals(_points);
		
						// on each grid point, find the suitable interval and interpolate
						
						float inc = 360f / _pointsOnGrid;
						
						// With 8 grid points inc is 45, so the angles are 0, 45, and so on up to
						// 315.
						for (int i=0 ; i<_pointsOnGrid ; i++)
						{
							float alpha = i * inc;
						
							// Find the correct interval
							int j=0;
							bool r = false;
							Interval ivl = null;
													
							// The first interval in list order that contains alpha is used, even
							// if a later one also does.
							for (; !r && j<intervals.Count ; j++)
							{
								ivl = intervals[j] as Interval;
								r = ivl.Contains(alpha);							
							}
							if (r)
							{
								if (_imode == InterpolationMode.Linear)
									_gridPoints.Add(ivl.InterpolateLin(alpha));
								else
								    _gridPoints.Add(ivl.InterpolateRad(alpha));
							}
							else
							{
								// Angles that no interval covers still get a default point, so the
								// grid always has _pointsOnGrid entries before closing.
								_gridPoints.Add(new Pt3d());							
							}
						}
						PlotPoint pt0 = _gridPoints[0];
						// A copy of the first grid point is appended to close the loop, which
						// gives _pointsOnGrid + 1 points.
						_gridPoints.Add(new Pt3d(pt0));
					}
					
					return _gridPoints;
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		
		protected void FireChangedEvent()
		{
			if (Changed != null)
			    Changed(this, EventArgs.Empty);
		}

		private void OnPointsChanged(Object source, CollectionEventArgs args)
		{
			// The cache is cleared before listeners are told, so a listener that reads GridPoints
			// gets a rebuilt curve.
			ResetGridPoints();
			FireChangedEvent();
		}
		
		public void ResetGridPoints()
		{
			// Takes the same monitor as GridPoints, so the cache cannot be cleared while it is
			// being built.
			Monitor.Enter(this);
			try
			{
				_gridPoints = null;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		
		public override string ToString()
		{
			return _transform.Offset.ToString();
		}
	}
}
