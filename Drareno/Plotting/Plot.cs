using System;
using System.Collections;
using System.Drawing;

using Drareno.Alias;
using Drareno.Collections;
using Drareno.Drawing;
using Drareno.Pages;
using Drareno.Util;
using Math = Drareno.Util.Math;

namespace Drareno.Plotting
{
	/// <summary>
	/// A plot entity.
	/// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public abstract class Plot : IAlignable, IAliasCollection, IAlias
	{
		#region fields

		private float _x;
		private float _y;
		private bool _clip;
        private AlignedAttrib _attrib;
		private string _key;

		#endregion fields


		#region constructors

		/// <summary>
		/// Create a new plot.
		/// </summary>
		public Plot ()
		{
            // Clipping is on by default.
            _clip = true;
            _attrib = new AlignedAttrib ();
		}

		#endregion constructors

        #region events

        /// <summary>
        /// Raised when the plot changes.
        /// </summary>
        public event PlotEventHandler Changed;

        /// <summary>
        /// Entry point for collection child's change notification.
        /// </summary>
        /// <param name="source">change source</param>
        /// <param name="args">change event argument object</param>
        internal void OnCollectionChanged(object source, CollectionEventArgs args)
        {
            FireChangedEvent();
        }

        /// <summary>
        /// Fire changed event for update notification.
        /// </summary>
        protected void FireChangedEvent()
        {
            if (Changed != null)
            {
                Changed(this);
            }
        }

        #endregion events

		#region properties

		/// <summary>
		/// x-Coordinate of the plot.
		/// </summary>
        public float X
		{
			get
			{
                return _x;
			}
			set
			{
                // The event fires only on a real change, so setting the same coordinate twice
                // notifies once.
                if (_x != value)
                {
                    _x = value;
                    FireChangedEvent ();
                }
			}
		}

		/// <summary>
		/// y-Coordinate of the plot.
		/// </summary>
        public float Y
		{
			get
			{
                return _y;
			}
			set
			{
                if (_y != value)
                {
                    _y = value;
                    FireChangedEvent();
                }
			}
		}

        /// <summary>
        /// Total plot size.
        /// </summary>
        public abstract SizeF Size
        {
            get;
        }

        /// <summary>
        /// Clip content flag. Default value true.
        /// </summary>
        public bool Clip
		{
			get
			{
				return _clip;
			}
			set
			{
				_clip = value;
			}
		}

        /// <summary>
        /// Complete aligning attribute.
        /// </summary>
        public Align Align
        {
            get
            {
                return _attrib.Align;
            }
            set
            {
                _attrib.Align = value;
            }
        }

        /// <summary>
        /// Horizontal aligning attribute.
        /// </summary>
        public HorAlign HorAlign
        {
            get
            {
                return _attrib.HorAlign;
            }
            set
            {
                _attrib.HorAlign = value;
            }
        }

        /// <summary>
        /// Vertical aligning attribute.
        /// </summary>
        public VertAlign VertAlign
        {
            get
            {
                return _attrib.VertAlign;
            }
            set
            {
                _attrib.VertAlign = value;
            }
        }

		#endregion properties


        #region IAlias

        public string AliasId
        {
            get
            {
                return this.ToString();
            }
        }

        [System.ComponentModel.ReadOnly(true)]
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

        /// <summary>
        /// Reference children between two plots, e.g. common curve data.
        /// </summary>
        public virtual ICollection AliasElements
        {
            get
            {
                // One shared empty array. Overrides return a new ArrayList instead, and LinearPlot
                // casts the base result to ArrayList.
                return EMPTY;
            }
        }

        #endregion IAlias

        /// <summary>
        /// Common plot information in string format.
        /// </summary>
        /// <returns>A string</returns>
        public override string ToString()
        {
            return "[" + GetType().Name + "] x=" + Strings.Format(_x) + "; y=" + Strings.Format(_y);
        }

        protected static readonly object[] EMPTY = new object[0];
    }

    public abstract class Plot2D : Plot
    {
        #region fields

        /// <summary>
        /// Section markers.
        /// </summary>
        private SectionMarkers _secMark;

        private ScaledLines _lines;
        private ScaledCircles _circles;
        private ScaledLabels _labels;
        private Curves _curves;
        private ShiftedCurves _shifted;

        #endregion fields


        #region constructors

        /// <summary>
        /// Create a two-dimensional plot.
        /// </summary>
        public Plot2D()
        {
            // The child collections are created once and never replaced; the property setters copy
            // into them.
            _secMark = new SectionMarkers();

            _lines = new ScaledLines(this);
            _circles = new ScaledCircles(this);
            _labels = new ScaledLabels(this);
            _curves = new Curves(this);
            _shifted = new ShiftedCurves(this);
        }

        #endregion constructors


        #region properties

        /// <summary>
        /// X axis's child object.
        /// </summary>
        public abstract PlotAxis XAxis
        {
            get;
            set;
        }

        /// <summary>
        /// Y axis's child object.
        /// </summary>
        public abstract PlotAxis YAxis
        {
            get;
            set;
        }

        /// <summary>
        /// The plot's curve section markers.
        /// </summary>
        public SectionMarkers SectionMarkers
        {
            get
            {
                return _secMark;
            }
            set
            {
                _secMark.Set(value);
            }
        }

        /// <summary>
        /// List of lines.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Drareno.Plotting.Design.NamedListConverter))]
        public ScaledLines ScaledLines
        {
            get
            {
                return _lines;
            }
            set
            {
                _lines.Set(value);
            }
        }

        /// <summary>
        /// List of circles.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Drareno.Plotting.Design.NamedListConverter))]
        public ScaledCircles ScaledCircles
        {
            get
            {
                return _circles;
            }
            set
            {
                _circles.Set(value);
            }
        }

        /// <summary>
        /// List of labels.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Drareno.Plotting.Design.NamedListConverter))]
        public ScaledLabels ScaledLabels
        {
            get
            {
                return _labels;
            }
            set
            {
                _labels.Set(value);
            }
        }

        /// <summary>
        /// List of curves.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Drareno.Plotting.Design.NamedListConverter))]
        public Curves Curves
        {
            get
            {
                return _curves;
            }
            set
            {
                _curves.Set(value);
            }
        }

        /// <summary>
        /// List of shifted curves.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Drareno.Plotting.Design.NamedListConverter))]
        public ShiftedCurves ShiftedCurves
        {
            get
            {
                return _shifted;
            }
            set
            {
                _shifted.Set(value);
            }
        }

        /// <summary>
        /// Scale is OK if both linear axes are scale-okay.
        /// </summary>
        public bool IsScaleOk
        {
            get
            {
                return XAxis.IsScaleOk && YAxis.IsScaleOk;
            }
        }

        /// <summary>
        /// Reference children of plot, e.g. common curve data.
        /// </summary>
        public override System.Collections.ICollection AliasElements
        {
            get
            {
                ArrayList list = new ArrayList(this.Curves.Values);
                list.AddRange(this.ScaledLabels.Values);
                return list;
            }
        }

        #endregion properties

        /// <summary>
        /// Force floating scales.
        /// </summary>
        public void SetFloatScales()
        {
            if (this.XAxis != null && this.YAxis != null)
            {
                // The fixed flags are cleared only when both axes exist, so auto-scaling can move
                // both of them again.
                this.XAxis.FixedScale = this.YAxis.FixedScale = false;
            }
        }
    }

    public class LinearPlot : Plot2D
	{
		#region fields

        private LinearPlotXAxis _xAxis;
		private LinearPlotYAxis _yAxis;
        private bool _scaleEven;
        private float _w;
        private float _h;

        #endregion fields


		#region constructors

		/// <summary>
		/// Create a linear plot.
		/// </summary>
		public LinearPlot ()
		{
			_xAxis = new LinearPlotXAxis ();
			_yAxis = new LinearPlotYAxis ();
		}

		#endregion constructors


        #region properties

        /// <summary>
        /// Total plot size.
        /// </summary>
        public override SizeF Size
        {
            get
            {
                return new SizeF (_w, _h);
            }
        }

        /// <summary>
        /// Total plot width.
        /// </summary>
        public float Width
        {
            get
            {
                return _w;
            }
            set
            {
                _w = value;
            }
        }

        /// <summary>
        /// Total plot height.
        /// </summary>
        public float Height
        {
            get
            {
                return _h;
            }
            set
            {
                _h = value;
            }
        }

        /// <summary>
        /// X axis's child object.
        /// </summary>
        public override PlotAxis XAxis
        {
            get
            {
                return _xAxis;
            }
            set
            {
                // A value of the wrong axis type, or null, is ignored and the current axis is
                // kept.
                LinearPlotXAxis axis = value as LinearPlotXAxis;
                if (axis != null)
                    _xAxis = axis;
            }
        }

        /// <summary>
        /// Y axis's child object.
        /// </summary>
        public override PlotAxis YAxis
        {
            get
            {
                return _yAxis;
            }
            set
            {
                LinearPlotYAxis axis = value as LinearPlotYAxis;
                if (axis != null)
                    _yAxis = axis;
            }
        }
        
        /// <summary>
        /// Equi scaling flag.
        /// </summary>
        public bool ScaleEven
        {
            get
            {
                return _scaleEven;
            }
            set
            {
                _scaleEven = value;
            }
        }

        public override ICollection AliasElements
        {
            get
            {
                // This relies on Plot2D returning a new ArrayList each time, so adding the axes
                // does not affect later calls.
                ArrayList list = (ArrayList)base.AliasElements;
                list.Add(_xAxis);
                list.Add(_yAxis);
                return list;
            }
        }

        #endregion properties

        #region auto scaling operations

        /// <summary>
        /// Scan scale of each curve, in order to reach a consistent logical axes scale.
        /// </summary>
        /// <remarks>
        /// This method doesn't do anything if neither axis is auto-scaled
        /// or if both axes have a fixed scale.
        /// </remarks>
        private void AutoScale()
        {
            // Nothing is done when both axes are fixed, or when neither axis is auto-scaled.
            bool fs = XAxis.FixedScale && YAxis.FixedScale;
            bool si = XAxis.AutoScale || YAxis.AutoScale;

            if (si && !fs)
            {
                bool all_x = false;
                bool all_y = false;

                // Sentinels: the collections are expected to narrow them. If they are left
                // unchanged, SetM rejects the limits and the minx/miny checks below skip even
                // scaling.
                float minx = float.MaxValue;
                float maxx = float.MinValue;
                float miny = float.MaxValue;
                float maxy = float.MinValue;

                // All simple curves:

                this.Curves.GetScale(ref minx, ref maxx, ref miny, ref maxy, ref all_x, ref all_y);
                this.ShiftedCurves.GetScale(ref minx, ref maxx, ref miny, ref maxy, ref all_x, ref all_y);
                this.ScaledLines.GetScale(ref minx, ref maxx, ref miny, ref maxy, ref all_x, ref all_y);

                // The all_x and all_y flags from the collections decide whether each axis accepts
                // the collected range.
                if (all_x)
                    XAxis.GetScale(ref minx, ref maxx);
                if (all_y)
                    YAxis.GetScale(ref miny, ref maxy);

                // Caution: the following two lines require absolute precision! They are based
                // on pure given data, no computing round-off errors at all. There is
                // no relative precision window EPSRel checking. Any floating point modification
                // in X or Y physical scaling leads to even phenomenological untypical values.

                if (ScaleEven)
                {
                    if (IsScaleOk)
                    {
                        if (minx != float.MaxValue && miny != float.MaxValue)
                        {
                            float dpx = _xAxis.PDelta;
                            float dpy = _yAxis.PDelta;
                            float dmx = System.Math.Abs(maxx - minx);
                            float dmy = System.Math.Abs(maxy - miny);
                            float fx = dmx / dpx;
                            float fy = dmy / dpy;
                            // The axis with the smaller logical-per-physical ratio is widened
                            // about its centre to match the other. For example, fx=2 and fy=1 over
                            // a physical height of 50 make the y span 100. Multiplying by Rev
                            // keeps a reversed axis reversed.
                            if (Math.AbsGreaterDelta(fy - fx))
                            {
                                if (fy < fx)
                                {
                                    dmy = fx * dpy * YAxis.Rev / 2;
                                    float m = (miny + maxy) / 2;
                                    miny = m - dmy;
                                    maxy = m + dmy;
                                    YAxis.SetM(miny, maxy);
                                }
                                else
                                {
                                    dmx = fy * dpx * XAxis.Rev / 2;
                                    float m = (minx + maxx) / 2;
                                    minx = m - dmx;
                                    maxx = m + dmx;
                                    XAxis.SetM(minx, maxx);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extend the logical x- and y-axis limits.
        /// </summary>
        /// <param name="xmin">Current x-axis minimum.</param>
        /// <param name="xmax">Current x-axis maximum.</param>
        /// <param name="ymin">Current y-axis minimum.</param>
        /// <param name="ymax">Current y-axis maximum.</param>
        public void AutoScaleAll(ref float xmin, ref float xmax, ref float ymin, ref float ymax)
        {
            if (this.Curves.Count > 0 || this.ShiftedCurves.Count > 0)
            {
                float m1, m2;
                AutoScale();
                m1 = _xAxis.M1;
                m2 = _xAxis.M2;
                // Reversed limits are swapped so that the running min and max compare ascending
                // values.
                if (_xAxis.IsReversed)
                {
                    float h = m1;
                    m1 = m2;
                    m2 = h;
                }
                xmin = System.Math.Min(xmin, m1);
                xmax = System.Math.Max(xmax, m2);

                m1 = _yAxis.M1;
                m2 = _yAxis.M2;
                if (_yAxis.IsReversed)
                {
                    float h = m1;
                    m1 = m2;
                    m2 = h;
                }
                ymin = System.Math.Min(ymin, m1);
                ymax = System.Math.Max(ymax, m2);
            }
        }

        /// <summary>
        /// Setup a scale relative to a paper size.
        /// </summary>
        /// <param name="xscale">X-scale value in mm/[10cm] else 0 (=no scaling at all).</param>
        /// <param name="yscale">Y-scale value in mm/[10cm] else 0 (=no scaling at all).</param>
        /// <param name="xaxp">X-axis position parameter relative to Y-axis [0..1.0] or -1.0 (do not change the position).</param>
        /// <param name="yaxp">Y-axis position parameter relative to X-axis [0..1.0] or -1.0 (do not change the position).</param>
        public void SetScale(PaperScaleAttrib xscale, PaperScaleAttrib yscale, float xaxp, float yaxp)
        {
            // Without curves, only the paper scale is applied and the axis positions are left
            // unchanged.
            if (this.Curves.Count < 1 && this.ShiftedCurves.Count < 1)
            {
                XAxis.SetPaperSizeScale (xscale);
                YAxis.SetPaperSizeScale (yscale);
                return;
            }

            // Auto-scaling must run first; the paper scale then overrides the span, and positions
            // are derived from the final limits.
            AutoScale ();
            XAxis.SetPaperSizeScale (xscale);
            YAxis.SetPaperSizeScale (yscale);
            SetAxisPos (YAxis, xaxp);
            SetAxisPos (XAxis, yaxp);
        }

        private void SetAxisPos (PlotAxis axis, float pos)
        {
            // Values outside 0..1 (such as -1) keep the current position.
            if (pos >= 0.0 && pos <= 1.0)
            {
                PlotAxis other = (axis == XAxis) ? YAxis : XAxis;
                float m1 = other.M1;
                float m2 = other.M2;
                float d = pos * System.Math.Abs (m2 - m1);
                // Pos is measured from the axis's visual start. For example, limits 0..10 with pos
                // 0.25 give 2.5, or 7.5 when reversed.
                axis.Position = other.IsReversed ? m1 - d : m1 + d;
            }
        }

        #endregion auto scaling operations

        #region public drawing functions

        /// <summary>
        /// Draw the plot's axes.
        /// </summary>
        /// <param name="gc">Graphics context.</param>
        /// <param name="x0">Origin's parent x-value.</param>
        /// <param name="y0">Origins's parent y-value.</param>
        public void DrawAxes(System.Drawing.Graphics gc, float x0, float y0)
        {
            if (IsScaleOk)
            {
                float xp = this.YAxis.P(this.XAxis.Position);
                float yp = this.XAxis.P(this.YAxis.Position);

                // An axis without a pen passes MinValue, which marks that no axis line was drawn.
                float x1 = (this.YAxis.Pen != null) ? this.YAxis.Position : float.MinValue;
                float y1 = (this.XAxis.Pen != null) ? this.XAxis.Position : float.MinValue;

                // Ticks are drawn before the axis lines and the bars come last, so later strokes
                // lie on top.
                this._xAxis.DrawAndLabelTics(gc, xp, x1, this.YAxis.P1, this.YAxis.P2);
                this._yAxis.DrawAndLabelTics(gc, yp, y1, this.XAxis.P1, this.XAxis.P2);
                this._xAxis.DrawAxis(gc, xp);
                this._yAxis.DrawAxis(gc, yp);
                this._xAxis.DrawBar(gc, x0, y0);
                this._yAxis.DrawBar(gc, x0, y0);
            }
        }

		/// <summary>
		/// Draw the plot.
		/// </summary>
        /// <param name="g">Graphics context.</param>
        /// <param name="area">The surrounding plot area.</param>
        public void Draw (Graphics g, PlotArea area)
		{
			if (IsScaleOk)
			{
				// Lines
                this.ScaledLines.Draw(g);

				// Circles
                this.ScaledCircles.DrawLinear(g);

				// Labels
                this.ScaledLabels.DrawLinear(g);

                // Curves
                DrawCurves (g, area);
			}
		}

		/// <summary>
		/// Draw all curves.
		/// </summary>
        /// <param name="gc">Graphics context.</param>
        /// <param name="area">The surrounding plot area.</param>
        private void DrawCurves (Graphics gc, PlotArea area)
		{
			if (IsScaleOk && this.Curves.Count + this.ShiftedCurves.Count > 0)
			{
                // The plot's own markers are resolved against the area's markers, where the area
                // can filter or force them.
                IMarker beginMarker = SectionMarkers.GetBegin (area.SectionMarkers);
                IMarker endMarker = SectionMarkers.GetEnd (area.SectionMarkers);

				for (int indx = 0; indx < this.Curves.Count; indx++)
				{
					PlotCurve curve = this.Curves [indx];
					curve.Draw (gc, area.PlotAttribs, _xAxis, _yAxis, beginMarker, endMarker);
				}
                for (int indx = 0; indx < this.ShiftedCurves.Count; indx++)
                {
                    PlotShiftedCurve curve = this.ShiftedCurves[indx];
                    curve.Draw(gc, area.PlotAttribs, _xAxis, _yAxis);
                }
			}
		}

		/// <summary>
		/// Draw legends of all curves.
		/// </summary>
        /// <param name="gc">Graphicx context.</param>
        /// <param name="root">Parent frame object reference.</param>
		public void DrawLegends (Graphics gc, IFrame root)
		{
			if (IsScaleOk && this.Curves.Count > 0)
			{
				for (int indx = 0; indx < this.Curves.Count; indx++)
				{
					PlotCurve curve = this.Curves [indx];
					curve.DrawLegends (gc, root, _xAxis, _yAxis);
				}
			}
		}

		#endregion public drawing functions
	}

	/// <summary>
	/// A plot area collection object with its children as its attributes.
	/// </summary>
    public abstract class PlotArea : IScaledDrawable
	{
		#region fields

        private PlotAttribProxy _proxy;
        private PlotCollection _plots;
        private SectionMarkers _secMark;
        private ScaleAttrib _scaleY;
        private PaperScaleAttrib _pscaleY;

		#endregion fields


		#region constructors

		/// <summary>
		/// Create a plot area.
		/// </summary>
		public PlotArea ()
		{
            _secMark = new SectionMarkers();
            _pscaleY = new PaperScaleAttrib();
            _scaleY = new ScaleAttrib(false, -1);

			_proxy = new PlotAttribProxy ();
			_plots = new PlotCollection ();
		}

		#endregion constructors


		#region properties

        /// <summary>
        /// Enclosed child plot windows.
        /// </summary>
        public PlotCollection Plots
        {
            get
            {
                return _plots;
            }
        }

        /// <summary>
        /// Attribute proxy.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Drareno.Plotting.Design.PlotAttribProxyConverter))]
        public PlotAttribProxy PlotAttribs
        {
            get
            {
                return _proxy;
            }
        }

		/// <summary>
		/// Plot area section markers - childs may be filtered or foreced.
		/// </summary>
        public SectionMarkers SectionMarkers
        {
            get
            {
                return _secMark;
            }
            set
            {
                _secMark.Set(value);
            }
        }

        /// <summary>
        /// Paper scale for y-axis for multiple plots.
        /// </summary>
        public PaperScaleAttrib YPScale
        {
            get
            {
                return _pscaleY;
            }
            set
            {
                _pscaleY.Set(value);
            }
        }

        /// <summary>
        /// Y-scale unification relative to maximum curve range.
        /// </summary>
        public ScaleAttrib YScale
        {
            get
            {
                return _scaleY;
            }
            set
            {
                _scaleY.Set(value);
                // When unification is off, every plot's y-axis becomes floating. The cast assumes
                // that every plot is a Plot2D.
                if (!_scaleY.Unify)
                {
                    for (int indx = 0; indx < this.Plots.Count; ++indx)
                    {
                        Plot2D plot = this.Plots[indx] as Plot2D;
                        plot.YAxis.FixedScale = _scaleY.Unify;
                    }
                }
            }
        }

        #endregion properties


        /// <summary>
		/// Determine minimum drawing area of curves in plot area.
		/// </summary>
		/// <param name="g">Graphics context.</param>
        /// <param name="context">Optional context object.</param>
		/// <returns>A 2-tupel SizeF object.</returns>
        public SizeF GetMinimumSize(Graphics g, object context)
		{
			float hMax = 0;
			float wMax = 0;
			
            // Each dimension takes its maximum separately, so the width and height can come from
            // different plots. An empty area gives 0x0.
            foreach (Plot plot in this.Plots)
			{
                SizeF curSize = plot.Size;
                if (wMax < curSize.Width)
				{
					wMax = curSize.Width;
				}
                if (hMax < curSize.Height)
				{
					hMax = curSize.Height;
				}
			}

			return new SizeF (wMax, hMax);
		}

        /// <summary>
        /// Draw the plot area.
        /// </summary>
        /// <param name="g">Graphics context.</param>
        /// <param name="width">Required width.</param>
        /// <param name="height">Required height.</param>
        public void Draw(Graphics g, float width, float height)
        {
            Draw(g, width, height, null);
        }

        #region helpers - drawing interface frame object handling

        protected IFrame GetContextAttributes(object context, out bool design, out float padX, out float padY)
        {
            IFrame frame = null;
            DrawContext drawCtx = context as DrawContext;
            if (drawCtx != null)
            {
                // Design mode is read only from a DrawContext. Any other context means non-design
                // mode with zero padding.
                design = drawCtx.GetBool("Design.DesignMode");
                FrameDrawContext fraCtx = context as FrameDrawContext;
                if (fraCtx != null)
                {
                    frame = fraCtx.Frame;
                }
                else
                {
                    Drareno.Collections.TableDrawContext tblCtx = context as Drareno.Collections.TableDrawContext;
                    if (tblCtx != null)
                    {
                        frame = tblCtx.Frame;
                    }
                }
            }
            else
            {
                design = false;
            }
            if (frame != null)
            {
                padX = frame.Padding.X;
                padY = frame.Padding.Y;
            }
            else
            {
                padX = 0;
                padY = 0;
            }
            return frame;
        }

        #endregion helpers - drawing interface frame object handling

        #region public virtual methods

        /// <summary>
        /// Common plot area information in string format.
        /// </summary>
        /// <returns>A string</returns>
        public override string ToString()
        {
            return "[" + GetType().Name + "]";
        }

        /// <summary>
        /// Scaled drawing operation.
        /// </summary>
        /// <param name="g">Graphics context.</param>
        /// <param name="width">Required width.</param>
        /// <param name="height">Required height.</param>
        /// <param name="context">Optional context object.</param>
        public abstract void Draw(Graphics g, float width, float height, object context);

        #endregion public virtual methods
    }
}
