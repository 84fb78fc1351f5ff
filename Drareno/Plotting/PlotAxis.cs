using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

using Drareno.Alias;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Util;
using Math = Drareno.Util.Math;

namespace Drareno.Plotting
{
	/// <summary>
	/// A plot window's axis.
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class PlotAxis : IPlotAxis, IAliasCollection, IAlias
	{
		#region fields

		/// <summary>
		/// Name of this object, can be used as key in a hashtable.
		/// </summary>
		private string _key;

        /// <summary>
        /// Scale method.
        /// </summary>
        private ScaleMode _scale;

		/// <summary>
		/// Axis drawing tool.
		/// </summary>
        private Pen _pen;

		/// <summary>
        /// Array of three ticmarks. May contain null elements.
		/// </summary>
		protected Tick[] _tics;

		/// <summary>
		/// Reversed coordinate system is allowed, if true.
		/// </summary>
        private bool _AllowRev;

		/// <summary>
		/// This coordinate system is reversed, if -1, or normal, if 1.
		/// </summary>
        private int _Rev;

		/// <summary>
		/// The first point of this axis in physical units.
		/// </summary>
		/// <remarks>Units may be millimeters, pixels, etc.</remarks>
        protected float _p1;

		/// <summary>
		/// The second point of this axis in physical units.
		/// </summary>
		/// <remarks>Units may be millimeters, pixels, etc.</remarks>
        protected float _p2;

		/// <summary>
		/// The first point of this axis in logical coordinates.
		/// </summary>
        protected float _m1;

		/// <summary>
        /// The second point of this axis in logical units.
		/// </summary>
        protected float _m2;

        /// <summary>
        /// Reference factor for value limit shrinking.
        /// </summary>
        private float _ShrinkRef;

        /// <summary>
        /// Shrink value.
        /// </summary>
        private float _ShrinkVal;

		/// <summary>
		/// The position of the axis in the other axis coordinate system.
		/// </summary>
		/// <remarks>
        /// Both m1 and m2 can be easily set with the AutoScale routine.
        /// See autoscale for details.
		/// </remarks>
        private float _position;

        /// <summary>
        /// Automatic scaling, if true.
        /// </summary>
        private bool _autoScale;

        /// <summary>
        /// Fixed scale property, if true.
        /// </summary>
        private bool _fixedScale;

        /// <summary>
        /// Paper scale attribute proxy.
        /// </summary>
        private PaperScaleAttrib _pscale;

        /// <summary>
        /// Bar attribute.
        /// </summary>
        protected BarAttrib _bar;

        /// <summary>
        /// Marker attribute.
        /// </summary>
        protected MarkerAttrib _marker;

        /// <summary>
        /// Unit attrib.
        /// </summary>
        protected UnitAttrib _unit;

		#endregion fields


		#region constructors

		/// <summary>
		/// Create an axis.
		/// </summary>
        public PlotAxis()
		{
			// Three slots, one per tick order; null slots are skipped by every loop that reads
			// them.
			_tics = new Tick[3];
            _scale = ScaleMode.Lin;

            _autoScale = false;
            _fixedScale = false;
            _pen = null;
            _p1 = 0.0f;
            _p2 = 0.0f;
            _m1 = 0.0f;
			_m2 = 0.0f;
            // Reversal is allowed by default, and the direction starts as normal (1).
            _AllowRev = true;
            _Rev = 1;

            _unit = new UnitAttrib ();
            _marker = new MarkerAttrib ();
            _bar = new BarAttrib ();
            _pscale = new PaperScaleAttrib ();
		}

		#endregion constructors


		#region properties

        /// <summary>
        /// Tick marks.
        /// </summary>
        public Tick[] Ticks
        {
            get
            {
                return _tics;
            }
        }

		/// <summary>
        /// The position of the axis in the other axis' coordinate system.
		/// </summary>
        /// <remarks>
        /// Both min and max will be set by the AutoScale method.
        /// </remarks>
        public float Position
		{
			get
			{
                return _position;
			}
			set
			{
                _position = value;
			}
		}

        /// <summary>
        /// Automatic axis scaling property.
        /// </summary>
		public bool AutoScale
		{
			get
			{
                return _autoScale;
			}
			set
			{
                _autoScale = value;
			}
		}

        /// <summary>
        /// Fixed axis scale, internal property.
        /// </summary>
        internal bool FixedScale
		{
			get
			{
                return _fixedScale;
			}
			set
			{
                _fixedScale = value;
			}
		}

        /// <summary>
        /// Paper-scale attribute proxy object.
        /// </summary>
        public PaperScaleAttrib PScale
        {
            get
            {
                return _pscale;
            }
            set
            {
                // The proxy instance is kept and only its values are copied, so references held
                // elsewhere stay valid.
                _pscale.Set (value);
            }
        }

		/// <summary>
		/// This axis' scale mode.
		/// </summary>
        public ScaleMode ScaleMode
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
            }
        }

		/// <summary>
		/// This axis' drawing attributes.
		/// </summary>
        [Editor (typeof (PenEditor), typeof (UITypeEditor))]
        [TypeConverter(typeof(PenConverterNoStd))]
        public Pen Pen
        {
            get
            {
                return _pen;
            }
            set
            {
                _pen = value;
            }
        }

        /// <summary>
        /// The axis first marker value in logical units.
        /// </summary>
        public float M1
        {
            get
            {
                return _m1;
            }
            set
            {
                SetM (value, _m2);
            }
        }

        /// <summary>
        /// The axis second marker value in logical units.
        /// </summary>
        public float M2
        {
            get
            {
                return _m2;
            }
            set
            {
                SetM(_m1, value);
            }
        }

        /// <summary>
        /// Middle of M1 and M2 values in logical units.
        /// </summary>
        public float MMid
        {
            get
            {
                return (_m1 + _m2) / 2;
            }
        }

        /// <summary>
        /// Difference between M2 and M1 values, signed.
        /// </summary>
        public float MDiff
        {
            get
            {
                return _m2 - _m1;
            }
        }

        /// <summary>
        /// Difference between M2 and M1 values, unsigned.
        /// </summary>
        public float MDelta
        {
            get
            {
                return System.Math.Abs(_m2 - _m1);
            }
        }

        /// <summary>
        /// The P1 value, i.e. the first value in physical dimensions.
        /// </summary>
        public float P1
        {
            get
            {
                return _p1;
            }
        }

        /// <summary>
        /// The P2 value, i.e. the second value in physical dimensions.
        /// </summary>
        public float P2
        {
            get
            {
                return _p2;
            }
        }

        /// <summary>
        /// Middle of P1 and P2 values in logical units.
        /// </summary>
        public float PMid
        {
            get
            {
                return (_p1 + _p2) / 2;
            }
        }

        /// <summary>
        /// Difference between P2 and P1 values, signed.
        /// </summary>
        public virtual float PDiff
        {
            get
            {
                return _p2 - _p1;
            }
        }

        /// <summary>
        /// Difference between P2 and P1 values, unsigned.
        /// </summary>
		public float PDelta
		{
			get
			{
                return System.Math.Abs(_p2 - _p1);
			}
		}

        /// <summary>
        /// True if physical scale is valid.
        /// </summary>
        public bool IsPScaleOk
        {
            get
            {
                // A zero or near-zero physical span would make the physical-per-logical factor
                // degenerate, so drawing is skipped until this holds.
                return Math.GreaterDelta (PDelta);
            }
        }

        /// <summary>
        /// True if logical scale is valid.
        /// </summary>
        public bool IsMScaleOk
        {
            get
            {
                return Math.GreaterDelta(MDelta);
            }
        }

        /// <summary>
        /// True if both physical and logical scale is valid.
        /// </summary>
        public bool IsScaleOk
        {
            get
            {
                return IsPScaleOk && IsMScaleOk;
            }
        }

        /// <summary>
        /// True if the axis is reversed (i.e. to coordinate).
        /// </summary>
        public bool IsReversed
        {
            get
            {
                return _Rev < 0;
            }
        }

        /// <summary>
        /// The reverse direction parameter.
        /// </summary>
        public int Rev
        {
            get
            {
                return _Rev;
            }
            set
            {
                // Any negative value maps to -1 and anything else, including 0, maps to 1, so the
                // sign can be multiplied in directly.
                _Rev = (value < 0) ? -1 : 1;
            }
        }

        /// <summary>
        /// Whether both reversed or normal axis direction are allowed.
        /// </summary>
        public bool AllowRev
        {
            get
            {
                return _AllowRev;
            }
            set
            {
                if (_AllowRev != value)
                {
                    _AllowRev = value;
                    // Re-applying the current limits normalizes them: when reversal is switched
                    // off, m1 and m2 are reordered ascending and Rev is reset to 1.
                    SetM (_m1, _m2);
                }
            }
        }

        /// <summary>
        /// Reference factor for value limit shrinking.
        /// </summary>
        public float ShrinkRef
        {
            get
            {
                return _ShrinkRef;
            }
            set
            {
                _ShrinkRef = value;
            }
        }

        /// <summary>
        /// Shrink limit value.
        /// </summary>
        public float ShrinkValue
        {
            get
            {
                return _ShrinkVal;
            }
            set
            {
                _ShrinkVal = value;
            }
        }

        /// <summary>
        /// Limit shrink decision variable.
        /// </summary>
        public bool Shrink
        {
            get
            {
                // Shrinking is active only when the shrink value is non-zero beyond the tolerance,
                // whatever its sign.
                return Math.AbsGreaterDelta(_ShrinkVal);
            }
        }

        /// <summary>
        /// Unit attributes proxy.
        /// </summary>
        public UnitAttrib Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit.Set(value);
            }
        }

        /// <summary>
        /// Marker attributes proxy.
        /// </summary>
        public MarkerAttrib Marker
        {
            get
            {
                return _marker;
            }
            set
            {
                _marker.Set(value);
            }
        }

        /// <summary>
        /// Bar attributes proxy.
        /// </summary>
        public BarAttrib Bar
        {
            get
            {
                return _bar;
            }
            set
            {
                _bar.Set(value);
            }
        }

        #endregion properties


        #region internal public assistant methods

		/// <summary>
		/// Returns true if m is on raster.
		/// </summary>
		/// <param name="ord">Tic's order.</param>
		/// <param name="m">Logical axis unit.</param>
        internal bool CheckOnRaster(int ord, float m)
        {
            // Checks only the first ord orders and stops at the first empty slot, so a null in
            // slot 1 also hides slot 2.
            for (int indx = 0; indx < ord && _tics[indx] != null; ++indx)
            {
                if (_tics[indx].OnRaster(m))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get limit shrink value including sign due to reverse coordinates.
        /// </summary>
        /// <returns>Relative (percentage) float value.</returns>
        public float GetShrinkValue ()
        {
            // The sign flips with direction. For example, Rev 1 and value 0.1 give -0.1, and Rev
            // -1 gives 0.1.
            return -_Rev * _ShrinkVal;
        }

        /// <summary>
        /// Set both physical axis limits.
        /// </summary>
        /// <param name="p1">New p1 value.</param>
        /// <param name="p2">New p2 value.</param>
        /// <returns>True if new phyisical scale differs from old one, false otherwise.</returns>
        internal bool SetP (float p1, float p2)
        {
            // Limits that are equal within the tolerance are rejected and the old ones are kept.
            // The result means "accepted", not "equal".
            bool eq = Math.AbsGreaterDelta(p1 - p2);
            if (eq)
            {
                _p1 = p1;
                _p2 = p2;
            }
            return eq;
        }

        #endregion internal public assistant methods


        #region public methods

        /// <summary>
        /// Set both logical axis limits.
        /// </summary>
        /// <param name="m1">New m1 value.</param>
        /// <param name="m2">New m2 value.</param>
        /// <returns>True if new logical scale differs from old one, false otherwise.</returns>
        public bool SetM (float m1, float m2)
        {
            // Unchanged min/max sentinels (MaxValue for m1, MinValue for m2) mean no data was
            // found, so such limits are refused as well as empty spans.
            bool eq = m1 != float.MaxValue && m2 != float.MinValue && Math.AbsGreaterDelta(m1 - m2);

            if (eq)
            {
                if (_AllowRev)
                {
                    _m1 = m1;
                    _m2 = m2;
                    // With reversal allowed, the order of the arguments defines the direction. For
                    // example, m1=10 and m2=0 give Rev -1.
                    _Rev = (m2 > m1) ? 1 : -1;
                }
                else
                {
                    _m1 = System.Math.Min(m1, m2);
                    _m2 = System.Math.Max(m1, m2);
                    _Rev = 1;
                }
            }

            return eq;
        }

        /// <summary>
        /// Force reverse flag, adjust m limits.
        /// </summary>
        /// <param name="allowRev">Whether both reversed or normal axis direction are allowed.</param>
        /// <param name="mr">can be 0 (do not change m limits), 2 (m2 &lt; m1 required), or 1 (m1 &lt; m2).</param>
		public void SetRev(bool allowRev, int mr)
		{
            _AllowRev = allowRev;
			
            // Modes other than 1 and 2 leave the limits and Rev unchanged.
            if (_AllowRev)
			{
                switch (mr)
                {
                    default:
                        return;
                    case 1:
				        if (_m1 > _m2)
				        {
					        float h = _m1;
					        _m1 = _m2; 
					        _m2 = h;
					        _Rev = 1;
				        }
                        return;
                    case 2:
                        if (_m1 < _m2)
				        {
					        float h = _m1;
					        _m1 = _m2; 
					        _m2 = h;
					        _Rev = -1;
				        }
                        return;
                }
			}
			else
			{
				// Without reversal the limits are forced ascending and the direction is forced
				// normal.
				if (_m1 > _m2)
				{
					float h = _m1;
					_m1 = _m2;
					_m2 = h;
				}
				_Rev = 1;
			}
		}

        /// <summary>
        /// Test whether logical value is within axis limits.
        /// </summary>
        /// <param name="m">Logical value.</param>
        /// <returns>True if the value can be found, false otherwise.</returns>
        public bool IsInMScale (float m)
        {
            // A reversed axis stores m1 > m2, so the bounds are swapped for the test. Both ends
            // are inclusive.
            if (_Rev >= 0)
                return m >= _m1 && m <= _m2;
            else
                return m >= _m2 && m <= _m1;
        }

        /// <summary>
        /// Adjust scale to inherited paper size scale (with optional current overwriting).
        /// </summary>
        /// <param name="inh">Context paper-size scale.</param>
        public void SetPaperSizeScale (PaperScaleAttrib inh)
        {
            // The axis's own paper scale takes precedence, and the inherited one applies only when
            // the own scale is 0.
            if (inh.Scale != 0 || _pscale.Scale != 0)
            {
                float scale = _pscale.Scale;
                float pos = _pscale.Position;
                float r = _pscale.Ref;
                if (scale == 0)
                {
                    scale = inh.Scale;
                    pos = inh.Position;
                    r = inh.Ref;
                }
                // A negative scale passes the check above but changes nothing here.
                if (scale > 0)
                {
                    float m1 = _m1;
                    float m2 = _m2;
                    float dm = System.Math.Abs (PDiff);
                    // The logical span is scale times physical length divided by 10. For example,
                    // scale 5 over 100 physical units gives a span of 50.
                    float dsc = scale * dm / 10;
                    // A negative position keeps the current centre. Otherwise pos is a percentage
                    // of the span placed before the reference r: pos 20, r 0, span 50 gives m1 -10
                    // and m2 40.
                    if (pos < 0)
                    {
                        float m = (m1 + m2) / 2;
                        dsc *= 0.5f;
                        m1 = m - dsc;
                        m2 = m + dsc;
                    }
					else
					{
						m1 = r - 0.01f * pos * dsc;
						m2 = m1 + dsc;
					}
                    // The limits are computed ascending and then swapped, so the axis keeps its
                    // direction.
                    if (_Rev < 0)
                    {
                        float r1 = m1;
                        m1 = m2;
                        m2 = r1;
                    }
                    _m1 = m1;
                    _m2 = m2;
                }
            }
        }

		/// <summary>
		/// Calculate the number of displayed digits of x.
		/// </summary>
		/// <param name="val">Value.</param>
		/// <param name="nk">Number of fractal digits in x [1...6].</param>
		/// <returns>Number of digits.</returns>
		private static int Digits (double val, int nk)
		{
			double ax = System.Math.Abs (val);
			// Integer digits are counted, with at least 1. For example, 123.4 gives 3 and 0.5
			// gives 1.
			int dxl = (ax > 1) ? (1 + (int) System.Math.Log10 (ax)) : 1;
			
            // The one for the minus sign.
			if (val < 0.0)
			{
				++dxl;
			}
			
            // Check ...
			if (nk > 0) 
			{
				// .XXXXXXX+1 - format
				dxl += nk + 1;
			}
			
            // We're done.
			return dxl;
		}

        /// <summary>
        /// Determine the factional significance.
        /// </summary>
        /// <param name="g">Graphic object.</param>
        /// <param name="font">Font structure.</param>
        /// <returns>A SizeF object.</returns>
        public SizeF GetMaxLabelSize(Graphics g, Font font)
        {
            int nk = 0;
            if (_tics[0] != null)
                nk = _tics[0].GetFractDigits(_unit.Factor);
            if (_tics[1] != null)
                nk = System.Math.Max(nk, _tics[1].GetFractDigits(_unit.Factor));
            if (_tics[2] != null)
                nk = System.Math.Max(nk, _tics[2].GetFractDigits(_unit.Factor));

            // The larger limit in magnitude sets the width. Every digit is '5', which gives a
            // typical glyph width for the measurement.
            int dxl = System.Math.Max(Digits(_m2, nk), Digits(_m1, nk));
            return g.MeasureString(new string('5', dxl), font);
        }

        /// <summary>
        /// Create new logical scaling.
        /// </summary>
        /// <param name="min">Lowest logical value.</param>
        /// <param name="max">Highest logical value.</param>
		public void GetScale(ref float min, ref float max)
		{
            if (AutoScale && !FixedScale)
            {
                // On a reversed axis min and max are swapped first, so the shrink and SetM keep
                // the reversed direction. Unchanged sentinels (no data) are not swapped, so SetM
                // still refuses them.
                if (IsReversed && min != float.MaxValue)
                {
                    float h = min;
                    min = max;
                    max = h;
                }

                if (Shrink)
                {
                    // The shrink is split between the two ends by ShrinkRef. For example, span
                    // 100, shrink value 0.1 and Rev 1 give delta -10; with ShrinkRef 0.3, min
                    // moves by -3 and max by +7, so the range widens.
                    float delta = GetShrinkValue() * System.Math.Abs(max - min);
                    float d1 = delta * ShrinkRef;
                    min += d1;
                    delta -= d1;
                    max -= delta;
                }

                // Unchanged sentinel limits or an empty span are refused here, and the previous
                // limits remain.
                SetM(min, max);
            }
		}

		/// <summary>
		/// Common information in string format.
		/// </summary>
		/// <returns>A string</returns>
		public override string ToString()
		{
			return "[" + GetType ().Name + "]";
		}

		#endregion public methods


		#region public abstract methods

		/// <summary>
		/// Draw a scale.
		/// </summary>
		/// <param name="gc">Graphics context.</param>
		/// <param name="yr">depends on the child overload</param>
        public abstract void DrawAxis (Graphics gc, float yr);

		/// <summary>
		/// Draw bar.
		/// </summary>
		/// <param name="gc">Graphics context.</param>
		/// <param name="x">Shift in x-direction or Max y-translation.</param>
		/// <param name="y">Y-translation or min x-translation.</param>
        public abstract void DrawBar(Graphics gc, float x, float y);

        /// <summary>
        /// Determine corresponding physical point.
        /// </summary>
        /// <param name="m">Logical coordinate value.</param>
        /// <returns>The corresponding physical coordinates.</returns>
        public abstract float P(float m);

        /// <summary>
        /// Determine corresponding physical distance.
        /// </summary>
        /// <param name="dr">Logical distance.</param>
        /// <returns>The corresponding physical coordinates.</returns>
        public abstract float PDis(float dr);

		#endregion public abstract methods


        #region IAlias implementation

        public string AliasId
        {
            get
            {
                return this.ToString();
            }
        }

        [ReadOnly(true)]
        public string AliasKey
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

        public ICollection AliasElements
        {
            get
            {
                // A new list is built on every call, so callers can change it freely. Null tick
                // slots are left out.
                ArrayList list = new ArrayList();
                list.Add(_bar);
                list.Add(_unit);
                if (_tics[0] != null)
                    list.Add(_tics[0]);
                if (_tics[1] != null)
                    list.Add(_tics[1]);
                if (_tics[2] != null)
                    list.Add(_tics[2]);

                return list;
            }
        }

        #endregion IAlias implementation
    }

	/// <summary>
    /// A plot area's linear axis.
	/// </summary>
    public abstract class LinearAxis : PlotAxis
    {
        #region fields

        private float _gridDist;
        private Pen _gridPen;

        #endregion fields


		#region constructors

		/// <summary>
		/// Create an axis.
		/// </summary>
        public LinearAxis()
		{
		}

		#endregion constructors


        #region properties

        /// <summary>
        /// AxesGrid distance in logical units.
        /// </summary>
        /// <remarks>Rasters are drawn also.</remarks>
        public float GridDistance
        {
            get
            {
                return _gridDist;
            }
            set
            {
                _gridDist = value;
            }
        }

        /// <summary>
        /// This axis' grid pen object.
        /// </summary>
        [Editor(typeof(PenEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PenConverterNoStd))]
        public Pen GridPen
        {
            get
            {
                return _gridPen;
            }
            set
            {
                _gridPen = value;
            }
        }

        /// <summary>
        /// Factor between physical and logical units.
        /// </summary>
        protected float DpDivByDm
        {
            get
            {
                // This divides by the logical span without a guard. Callers check IsScaleOk first
                // because an empty span gives infinity or NaN.
                return (_p2 - _p1) / (_m2 - _m1);
            }
        }

        #endregion properties


		#region public operations

		/// <summary>
		/// Translate logical value into world coordinate system.
		/// </summary>
		/// <param name="m">Logical value.</param>
		/// <returns>Physical value in the scaling axis.</returns>
        public override float P (float m)
		{
            // The mapping is linear and passes through (m1,p1) and (m2,p2). Reversed logical
            // limits produce a negative factor, which mirrors the axis.
            return _p1 + (m - _m1) * DpDivByDm;
		}

		/// <summary>
		/// Translate world coordinate value into logical value.
		/// </summary>
		/// <param name="p">World coordinate value.</param>
		/// <returns>Value as specified by the axis limits.</returns>
        public virtual float M (float p)
		{
            return _m1 + (p - _p1) / DpDivByDm;
		}

		/// <summary>
		/// Translate logical distance into world coordinate system.
		/// </summary>
		/// <param name="dm">Logical distance.</param>
		/// <returns>Physical distance.</returns>
        public override float PDis (float dm)
		{
            return dm * DpDivByDm;
		}

		#endregion public operations


        #region protected drawing operations

        /// <summary>
        /// Translate tic value into grid axis delta value.
        /// </summary>
        /// <param name="tic">Tic value</param>
        /// <param name="delta">Raw delta value</param>
        /// <returns>Corrected delta value</returns>
        protected abstract float GetGridDelta(Tick tic, float delta);

        /// <summary>
        /// Draw a grid line.
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="c0">Physical center units</param>
        /// <param name="c1">Physical axis other units</param>
        /// <param name="c2">Physical axis other units</param>
        protected abstract void DrawGridLine(Graphics gc, float c0, float c1, float c2);

        /// <summary>
        /// Draw grid with given distance within limits specified by the tic.
        /// </summary>
        /// <param name="gc">Graphics context.</param>
        /// <param name="tic">Tic value.</param>
        /// <param name="y0">Other physical axis</param>
        /// <param name="y1">Other physical axis</param>
        protected void DrawGrid(Graphics gc, Tick tic, float y0, float y1)
        {
            // A positive grid distance is in logical units and a negative one in physical units,
            // and zero draws no grid.
            if (Math.AbsGreaterDelta(GridDistance))
            {
                float delta = System.Math.Abs(GridDistance);
                int num;
                if (GridDistance > 0)
                {
                    // Number of lines: span 100 with distance 20 gives 5. The count is truncated,
                    // so a partial last cell gets no line.
                    num = (int) (MDelta / delta);
                    delta = GetGridDelta(tic, delta);
                }
                else
                {
                    num = (int) (PDelta / delta);
                }
                // Lines always start at P1 and step toward P2, whichever direction the physical
                // axis runs.
                if (P1 > P2)
                    delta = -delta;
                float pos = P1;
                for (int cnt = 1; cnt <= num; cnt++)
                {
                    DrawGridLine(gc, pos, y0, y1);
                    pos += delta;
                }
            }
        }

        #endregion protected drawing operations
    }
}
