/*
 * PlotCurve keeps a list of plot points and draws them on either linear or polar axes. The
 * CurveStyle bit flags choose what is drawn: bar or step charts, a polyline, a deviation curve
 * offset from each point with optional hill and valley fills, and peak strokes. It also works out
 * the data extent used to scale the axes, and it interpolates the curve's value at an axis
 * position so that legends can sit on the curve. The points and legends are also exposed as alias
 * elements. Pens and markers come from the attribute proxy, which both Draw overloads store
 * through PlotAttribProxy before drawing. The per-point lookups then use _proxy without a null
 * check, so those helpers rely on Draw having run first.
 */
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Drareno.Util;
using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Collections;
using Drareno.Drawing.Design;

namespace Drareno.Plotting
{
	public class PlotCurve : BaseCurve, IAliasCollection
	{
		/// <summary>
		/// The closed flag given to this collection decides whether the interpolation searches also
		/// try the segment from the last point back to the first.
		/// </summary>
		PlotPointCollection	_points;

        /// <summary>
        /// Attribute id for the deviation curve. It supplies DefaultDevPen and the fallback
        /// deviation marker for points that carry no attribute of their own.
        /// </summary>
        int _devAtt;
        /// <summary>
        /// Attribute id for the peak strokes, resolved into DefaultPeakPen.
        /// </summary>
        int _peakAtt;
        /// <summary>
        /// Half of this length in pixels sets the bar half-width in the chart drawers. When
        /// Math.AbsGreaterDelta accepts it, it also replaces each point's Deviation as the peak
        /// length.
        /// </summary>
        float _peakLen = 0;

        /// <summary>
        /// Bit set of CurveStyle flags, tested with HasStyle.
        /// </summary>
        CurveStyle _drawFlags = CurveStyle.DrawCurve;

		public PlotCurve() 
            : this(false)
        {
		}

        /// <summary>
        /// The closed flag goes only to the point collection. The remaining fields get the same
        /// values as their initializers.
        /// </summary>
        public PlotCurve(bool closed)
        {
			_points = new PlotPointCollection(closed);

            _devAtt = 0;
            _peakAtt = 0;
            _peakLen = 0;

            _drawFlags = CurveStyle.DrawCurve;
		}

		// Properties
		public override PlotPointCollection Points {get { return _points;}}

        /// <summary>
        /// When true, bad points also add their Y (and, for polar scaling, their deviation radius)
        /// to the scale range. When false, only good points count.
        /// </summary>
        public bool UseForScaleBad
        {
            get { return GetUseForScale(UseForScaleMode.Bad); }
            set { SetUseForScale(UseForScaleMode.Bad,value);  }
        }

        public CurveStyle CurveStyle
        {
            get { return _drawFlags; }
            set { _drawFlags = value; }
        }

        public float		PeakLen		{get { return _peakLen; }set{ _peakLen = value; }}

		
        [TypeConverter(typeof(PlotAttribConverter))]
        public int PeakAttrib	{get{return _peakAtt;}set{_peakAtt=value;}}
        [TypeConverter(typeof(PlotAttribConverter))]
        public int DevAttrib{get{return _devAtt;}set{_devAtt=value;}}
        [TypeConverter(typeof(PenConverterNoStd))]
        [Editor(typeof(PenEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public Pen			DefaultPeakPen
        {
            // Falls back to the shared default pen when there is no proxy yet, when the peak
            // attribute id is unknown, or when that attribute has no pen.
            get
            {
                if (_proxy!=null)
                {
                    PlotAttrib pa = _proxy.GetPointAttrib(_peakAtt);
                    if (pa!=null && pa.Pen!=null)
                        return pa.Pen;
                }
                return PenContainer.Instance.Default;
            }
        }
        [TypeConverter(typeof(PenConverterNoStd))]
        [Editor(typeof(PenEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public Pen			DefaultDevPen
        {
            // Resolved the same way as DefaultPeakPen, but from _devAtt. The chart drawers also
            // use it as the outline pen whenever FillChart is set.
            get
            {
                if (_proxy!=null)
                {
                    PlotAttrib pa = _proxy.GetPointAttrib(_devAtt);
                    if (pa!=null && pa.Pen!=null)
                        return pa.Pen;
                }
                return PenContainer.Instance.Default;
            }
        }

        /// <summary>
        /// True when any bit of style is set, not all of them. For example,
        /// HasStyle(DrawDevCurve|FillNegative|FillPositive) is true when only FillPositive is on.
        /// </summary>
        public bool HasStyle(CurveStyle style)
        {
            return ((_drawFlags&style) != 0);
        }

		/// <summary>
		/// A bad point always uses the bad-point attribute for its Class and ignores its own
		/// DevAttrib. A good point uses its DevAttrib only when that id is non-zero. Null tells the
		/// callers to use the curve-level default.
		/// </summary>
		private PlotAttrib	GetDevAttrib(PlotPoint pt)
		{
            if (pt.IsGood)
            {
                if (pt.DevAttrib != 0)
                {
                    return _proxy.GetPointAttrib(pt.DevAttrib);
                }
            }
            else
            {
                return _proxy.GetBadPointAttrib(pt.Class);
            }
			return null;
		}

		/// <summary>
		/// Same rules as GetDevAttrib, but for the point's CurveAttrib, which picks the pen and
		/// marker of the main curve.
		/// </summary>
		private PlotAttrib	GetCrvAttrib(PlotPoint pt)
		{
            if (pt.IsGood)
            {
                if (pt.CurveAttrib != 0)
                {
                    return _proxy.GetPointAttrib(pt.CurveAttrib);
                }
            }
            else
            {
                return _proxy.GetBadPointAttrib(pt.Class);
            }
            return null;
		}

        private Pen GetCurvePen(PlotPoint pt)
        {
            PlotAttrib pa = GetCrvAttrib(pt);
            // DefaultCurvePen covers both a missing attribute and an attribute without a pen.
            return pa == null || pa.Pen == null ? DefaultCurvePen : pa.Pen;
        }

        private Pen GetDevPen(PlotPoint pt)
        {
            PlotAttrib pa = GetDevAttrib(pt);
            return pa == null || pa.Pen == null ? DefaultDevPen : pa.Pen;
        }

        /// <summary>
        /// Returns null when the proxy knows no attribute for id, so DrawMarker may receive a null
        /// marker.
        /// </summary>
        private IMarker GetMarker(int id)
        {
            PlotAttrib pa = _proxy.GetPointAttrib(id);
            return pa == null ? null : pa.Marker;
        }

		/// <summary>
		/// Starts from inverted limits so the first point overwrites them. With no points, xmin
		/// stays above xmax and the caller has to detect that. X bounds take in every point, good
		/// or bad. Y bounds take in only good points unless UseForScaleBad is set. Whenever any
		/// deviation style is on, the deviation end points (Deviation scaled by _devFac) widen the
		/// bounds too.
		/// </summary>
		public override void GetScale(out float xmin, out float xmax, out float ymin, out float ymax)
		{
			xmin = ymin = float.MaxValue;
			xmax = ymax = float.MinValue;

            bool	showdev =HasStyle(CurveStyle.DrawDevCurve|CurveStyle.FillNegative|CurveStyle.FillPositive);

			for(int i=0;i<_points.Count;i++)
			{
				PlotPoint pp = _points[i];

				float	x	= pp.X;
				if (x < xmin)
					xmin = x;
				if (x > xmax)
					xmax = x;

				if (showdev)
				{
					// The deviation X is included even for bad points. Only the Y side is gated by
					// IsGood.
					float	xd = pp.GetDevX(_devFac*pp.Deviation);
					if (xd < xmin)
						xmin = xd;
					if (xd > xmax)
						xmax = xd;
				}
				if (pp.IsGood || UseForScaleBad)
				{
					float	y	= pp.Y;
					if (y < ymin)
						ymin = y;
					if (y > ymax)
						ymax = y;

					if (showdev)
					{
						float	yd = pp.GetDevY(_devFac*pp.Deviation);
						if (yd < ymin)
							ymin = yd;
						if (yd > ymax)
							ymax = yd;
					}
				}
			}
		}

		/// <summary>
		/// Walks the segments in order and stops at the first one whose X span holds mx. At a
		/// shared vertex the earlier segment therefore wins. An empty list, or a single point on an
		/// open curve, returns false and leaves y unchanged. A closed curve also tries the segment
		/// from the last point to the first.
		/// </summary>
		public bool GetYForM(float mx, ref float y, bool usedev)
		{
			bool	found = false;
			if (_points.Count > 0)
			{
				for(int i=0;!found && i<_points.Count-1;i++)
				{
					found = GetYForM(i, mx, ref y, usedev);
				}
				if (!found && _points.Closed)
				{
					found = GetYForM(_points.Count-1, mx, ref y, usedev);
				}
			}
			return found;
		}

		/// <summary>
		/// Segment p1 runs to the next point, wrapping through modulo so the closing segment of a
		/// closed curve ends at point 0. With usedev, both ends move to their deviation positions
		/// before the test.
		/// </summary>
		private bool GetYForM(int p1, float m, ref float y, bool usedev)
		{
			PlotPoint	pt = _points[p1];
			float	x1	= pt.X;
			float	y1	= pt.Y;

			if (usedev)
			{			
				x1 = pt.GetDevX(_devFac*pt.Deviation);
				y1 = pt.GetDevY(_devFac*pt.Deviation);
			}

			pt = _points[(p1+1)%_points.Count];
			float	x2	= pt.X;
			float	y2	= pt.Y;			

			if (usedev)
			{			
				x2 = pt.GetDevX(_devFac*pt.Deviation);
				y2 = pt.GetDevY(_devFac*pt.Deviation);
			}

			// A segment matches only when x1 <= m <= x2, so the test needs the segment's start X
			// to be the smaller one.
			bool	found = m>=x1 && m<=x2;

			if (found)
			{
				y = (float)Math.InterpolateLinear(m,x1,y1,x2,y2);
			}

			return found;
		}


		/// <summary>
		/// Treats X as an angle and Y as a radius around (XOffset, YOffset). It tracks the smallest
		/// and largest Math.SqrAqBq value over the resulting positions. The plain position of every
		/// point counts, good or bad. The radially extended deviation position counts only when a
		/// deviation style is on and the point is good or UseForScaleBad is set.
		/// </summary>
		public override void GetRScale(out float	rmin, out float rmax)
		{
			rmin = float.MaxValue;
			rmax = float.MinValue;

			bool		showdev =HasStyle(CurveStyle.DrawDevCurve|CurveStyle.FillNegative|CurveStyle.FillPositive);

			float	xpo = XOffset;
			float	ypo = YOffset;

			for(int i=0;i<_points.Count;i++)
			{
				PlotPoint	pp = _points[i];

				float	x		= pp.X;
				float	y		= pp.Y;
				float	dev		= pp.Deviation;

				float	cos_	= (float)Math.CosF(x);
				float	sin_	= (float)Math.SinF(x);

				float	xm		= xpo + y*cos_;
				float	ym		= ypo + y*sin_;

				float	rsq		= (float)Math.SqrAqBq(xm,ym);
				if (rsq < rmin)
					rmin = rsq;
				if (rsq > rmax)
					rmax = rsq;

				if (showdev)
				{
					if (pp.IsGood || UseForScaleBad)
					{
						// The deviation moves only the radius. The angle's cos_ and sin_ are
						// reused unchanged.
						y += _devFac*dev;

						xm		= xpo + y*cos_;
						ym		= ypo + y*sin_;

						rsq		= (float)Math.SqrAqBq(xm,ym);
						if (rsq < rmin)
							rmin = rsq;
						if (rsq > rmax)
							rmax = rsq;
					}
				}
			}
		}

		/// <summary>
		/// Polar counterpart of GetYForM: m is matched against the X (angle) span of each segment,
		/// and rad receives the interpolated Y (radius). The search order, the first-match rule and
		/// the closing-segment rule are the same.
		/// </summary>
		public bool GetRForA(float m, ref float rad, bool usedev)
		{
			bool	found = false;
			if (_points.Count > 0)
			{
				for(int i=0;!found && i<_points.Count-1;i++)
				{
					found = GetRForA(i, m, ref rad, usedev);
				}
				if (!found && _points.Closed)
				{
					found = GetRForA(_points.Count-1, m, ref rad, usedev);
				}
			}
			return found;
		}

		private bool GetRForA(int p1, float m, ref float rad, bool usedev)
		{
			PlotPoint	pt = _points[p1];
			float	x1	= pt.X;
			float	y1	= pt.Y;

			if (usedev)
			{			
				// Unlike the linear version, deviation here only adds to the radius and leaves the
				// angle of each end as it is.
				y1 += _devFac*(pt.Deviation);
			}

			pt = _points[(p1+1)%_points.Count];
			float	x2	= pt.X;
			float	y2	= pt.Y;			

			if (usedev)
			{			
				y2 += _devFac*(pt.Deviation);
			}

			bool	found = m>=x1 && m<=x2;

			if (found)
			{
				rad = (float)Math.InterpolateLinear(m,x1,y1,x2,y2);
			}

			return found;
		}

        #region Drawing of curve and deviation functions
        /// <summary>
        /// A point with its own attribute uses that attribute's marker, even when that marker is
        /// null. Only a point without an attribute falls back to the curve-level _crvAtt marker.
        /// </summary>
        private void DrawCurveMarker(Graphics g, PlotPoint pt, float x, float y)
        {
            PlotAttrib pa = GetCrvAttrib(pt);
            IMarker m = pa != null ? pa.Marker : GetMarker(_crvAtt);
            DrawMarker(g, m, x,y );
        }

        private void DrawDeviationMarker(Graphics g, PlotPoint pt, float x, float y)
        {
            PlotAttrib pa = GetDevAttrib(pt);
            IMarker m = pa != null ? pa.Marker : GetMarker(_devAtt);
            DrawMarker(g, m, x,y );
        }

        /// <summary>
        /// Layers are painted in a fixed order: bar or step chart, then the polyline, then the
        /// deviation curve, then the peaks. Each later layer covers the earlier ones. The proxy is
        /// stored before the empty check, so later lookups see it even when nothing is drawn.
        /// </summary>
        public void Draw(
            Graphics				gc, 
            PlotAttribProxy			proxy,
            LinearPlotXAxis		xAxis, 
            LinearPlotYAxis		yAxis, 
            IMarker				smb,
            IMarker				sme)
        {
            PlotAttribProxy = proxy;

            if (Points.Count < 1)
                return;

            if (HasStyle(CurveStyle.BarChart) || HasStyle(CurveStyle.StepCurve)) 
            {
                if (!HasStyle(CurveStyle.DrawVertChart))
                    DrawHorChart(gc,xAxis,yAxis);
                else
                    DrawVertChart(gc,xAxis,yAxis);
            }
            if (HasStyle(CurveStyle.DrawCurve))
            {
                DrawCurve(gc,xAxis,yAxis,smb,sme);
            }
            if (HasStyle(CurveStyle.DrawDevCurve))
            {
                DrawDevCurve(gc, xAxis, yAxis, smb, sme);
            }
            Pen	pp = DefaultPeakPen;
            if (HasStyle(CurveStyle.DrawPeaks) && pp!=null)
            {
                DrawPeaks(gc, xAxis, yAxis, pp);
            }
        }

        /// <summary>
        /// Horizontal bar and step charts. dxdp starts at xAxis.PDiff, shrinks to the smallest
        /// pixel gap between consecutive points, and is then halved. Example: points at pixels 100,
        /// 140 and 160 give gaps of 40 and 20, so dxdp is 10. A PeakLen of 30 px gives peakpix 15,
        /// so defwidth is 10. The baseline of every bar is the pixel of xAxis.Position on the Y
        /// axis.
        /// </summary>
        private void DrawHorChart(Graphics gc, LinearPlotXAxis xAxis, LinearPlotYAxis yAxis)
        {
            bool		openchart = HasStyle(CurveStyle.DrawOpenChart);
            bool		fill = HasStyle(CurveStyle.FillChart);

            float	dxdp	= xAxis.PDiff;

            PlotPoint	pp = Points[0];
            for(int i=1;i<Points.Count;i++)
            {
                PlotPoint	np = Points[i];
                dxdp = System.Math.Min(dxdp,(float)System.Math.Abs(xAxis.P(pp.X)-xAxis.P(np.X)));
                pp = np;
            }
            dxdp /= 2;

            float	peakpix = xAxis.PDis(PeakLen) / 2;
            float	defwidth = System.Math.Min(dxdp,peakpix);

            // Step cells reach from the midpoint with the previous point to the midpoint with the
            // next. Only the first and last cells use peakpix for their outer edge. Fills are
            // painted before outlines so the outlines stay visible.
            if (HasStyle(CurveStyle.StepCurve))
            {
                if (fill)
                {
                    for(int i=0;i<Points.Count;i++)
                    {
                        PlotPoint	p = Points[i];

                        float	y0 = yAxis.P(xAxis.Position);
                        float	y1 = yAxis.P(p.Y);
                        float	x0 = xAxis.P(p.X)-peakpix;
                        float	x1 = x0+peakpix+peakpix;

                        if (i>0)
                        {
                            PlotPoint prev = Points[i-1];
                            x0 = (xAxis.P(prev.X) + xAxis.P(p.X))/2;
                        }
                        if (i < Points.Count-1)
                        {
                            PlotPoint	next = Points[i+1];
                            x1 = (xAxis.P(next.X) + xAxis.P(p.X))/2;
                        }

                        Pen	pen = GetCurvePen(p);

                        gc.FillRectangle(pen.Brush,x0,System.Math.Min(y0,y1),x1-x0,System.Math.Abs(y1-y0));
                    }
                }

                for(int i=0;i<Points.Count;i++)
                {
                    PlotPoint	p = Points[i];

                    float	y0 = yAxis.P(xAxis.Position);
                    float	y1 = yAxis.P(p.Y);
                    float	y2 = y0;
                    float	x0 = xAxis.P(p.X)-peakpix;
                    float	x1 = x0+peakpix+peakpix;

                    if (i>0)
                    {
                        PlotPoint prev = Points[i-1];
                        x0 = (xAxis.P(prev.X) + xAxis.P(p.X))/2;
                        // In an open chart the left edge stops halfway between the two point
                        // heights instead of at the baseline, so neighbouring steps join into one
                        // stair outline. The right edge does the same through y2.
                        if (openchart)
                            y0 = (yAxis.P(prev.Y) + yAxis.P(p.Y))/2;
                    }
                    if (i < Points.Count-1)
                    {
                        PlotPoint	next = Points[i+1];
                        x1 = (xAxis.P(next.X) + xAxis.P(p.X))/2;
                        if (openchart)
                            y2 = (yAxis.P(next.Y) + yAxis.P(p.Y))/2;
                    }
				
                    // With a fill, the outline uses the deviation default pen so it stands apart
                    // from the fill colour, which comes from the per-point curve pen.
                    Pen	pen = fill ? DefaultDevPen : GetCurvePen(p);

                    PointF[] ptar = new PointF[]
                                        {
                                            new PointF(x0,y0)
                                            ,new PointF(x0,y1)
                                            ,new PointF(x1,y1)
                                            ,new PointF(x1,y2)
                                        };

                    DrawLines(gc, pen, ptar);
                }
            }
            else if (defwidth < dxdp || !openchart)
            {
                if (fill)
                {
                    for(int i=0;i<Points.Count;i++)
                    {
                        PlotPoint	p = Points[i];

                        float	y0 = yAxis.P(xAxis.Position);
                        float	x0 = xAxis.P(p.X);
                        float	y1 = yAxis.P(p.Y);

                        Pen	pen = GetCurvePen(p);

                        gc.FillRectangle(pen.Brush,x0-defwidth,System.Math.Min(y0,y1),defwidth+defwidth,System.Math.Abs(y1-y0));
                    }
                }

                for(int i=0;i<Points.Count;i++)
                {
                    PlotPoint	p = Points[i];

                    float	y0 = yAxis.P(xAxis.Position);
                    float	x0 = xAxis.P(p.X);
                    float	y1 = yAxis.P(p.Y);

                    Pen	pen = fill ? DefaultDevPen : GetCurvePen(p);


                    PointF[] ptar = new PointF[]
                                        {
                                            new PointF(x0-defwidth,y0)
                                            ,new PointF(x0-defwidth,y1)
                                            ,new PointF(x0+defwidth,y1)
                                            ,new PointF(x0+defwidth,y0)
                                        };

                    DrawLines(gc, pen, ptar);
                }
            }
            else
            {
                if (fill)
                {
                    for(int i=0;i<Points.Count;i++)
                    {
                        PlotPoint	p = Points[i];

                        float	y0 = yAxis.P(xAxis.Position);
                        float	x0 = xAxis.P(p.X);
                        float	y1 = yAxis.P(p.Y);

                        Pen	pen = GetCurvePen(p);

                        gc.FillRectangle(pen.Brush,x0-defwidth,System.Math.Min(y0,y1),defwidth+defwidth,System.Math.Abs(y1-y0));
                    }
                }

                // Open chart with touching bars. Each side edge drops to the midpoint of the two
                // heights only when the neighbour lies within 2.1*dxdp pixels. Otherwise it drops
                // to the baseline. Example: with dxdp 10, a neighbour 21 px away joins and one 25
                // px away does not. Here y1 is the left edge end and y0 the right edge end.
                for(int i=0;i<Points.Count;i++)
                {
                    PlotPoint	p = Points[i];

                    float	y0 = yAxis.P(xAxis.Position);
                    float	y1 = y0;
                    float	yt = yAxis.P(p.Y);
                    float	x0 = xAxis.P(p.X);

                    if (i>0)
                    {
                        PlotPoint prev = Points[i-1];
                        if (System.Math.Abs(xAxis.P(prev.X)-x0) <= 2.1*dxdp)
                            y1 = (yAxis.P(prev.Y) + yt)/2;
                    }
                    if (i < Points.Count-1)
                    {
                        PlotPoint next = Points[i+1];
                        if (System.Math.Abs(xAxis.P(next.X)-x0) <= 2.1*dxdp)
                            y0 = (yAxis.P(next.Y) + yt)/2;
                    }
				
                    Pen	pen = fill ? DefaultDevPen : GetCurvePen(p);

                    PointF[] ptar = new PointF[]
                                        {
                                            new PointF(x0-defwidth,y1)
                                            ,new PointF(x0-defwidth,yt)
                                            ,new PointF(x0+defwidth,yt)
                                            ,new PointF(x0+defwidth,y0)
                                        };

                    DrawLines(gc, pen, ptar);
                }
            }
        }

        /// <summary>
        /// Mirror of DrawHorChart with the axes swapped. Bars grow horizontally from the pixel of
        /// yAxis.Position on the X axis. Widths come from the gaps between point Y pixels and from
        /// PeakLen on the Y axis.
        /// </summary>
        private void DrawVertChart(Graphics gc, LinearPlotXAxis xAxis, LinearPlotYAxis yAxis)
        {
            bool		openchart = HasStyle(CurveStyle.DrawOpenChart);
            bool		fill = HasStyle(CurveStyle.FillChart);

            float	dydp	= yAxis.PDiff;

            PlotPoint	pp = Points[0];
            for(int i=1;i<Points.Count;i++)
            {
                PlotPoint	np = Points[i];
                dydp = System.Math.Min(dydp,(float)System.Math.Abs(yAxis.P(pp.Y)-yAxis.P(np.Y)));
                pp = np;
            }
            dydp /= 2;

            float	peakpix = yAxis.PDis(PeakLen) / 2;
            float	defwidth = System.Math.Min(dydp,peakpix);
            if (HasStyle(CurveStyle.StepCurve))
            {
                if (fill)
                {
                    for(int i=0;i<Points.Count;i++)
                    {
                        PlotPoint	p = Points[i];

                        float	x0 = xAxis.P(yAxis.Position);
                        float	x1 = xAxis.P(p.X);
                        float	y0 = yAxis.P(p.Y)+peakpix;
                        float	y1 = y0-peakpix-peakpix;

                        if (i>0)
                        {
                            PlotPoint prev = Points[i-1];
                            y0 = (yAxis.P(prev.Y) + yAxis.P(p.Y))/2;
                        }
                        if (i < Points.Count-1)
                        {
                            PlotPoint	next = Points[i+1];
                            y1 = (yAxis.P(next.Y) + yAxis.P(p.Y))/2;
                        }

                        Pen	pen = GetCurvePen(p);

                        gc.FillRectangle(pen.Brush,System.Math.Min(x0,x1),y1,System.Math.Abs(x1-x0),y0-y1);
                    }
                }

                for(int i=0;i<Points.Count;i++)
                {
                    PlotPoint	p = Points[i];

                    float	x0 = xAxis.P(yAxis.Position);
                    float	x1 = xAxis.P(p.X);
                    float	x2 = x0;
                    float	y0 = yAxis.P(p.Y)+peakpix;
                    float	y1 = y0-peakpix-peakpix;

                    if (i>0)
                    {
                        PlotPoint prev = Points[i-1];
                        y0 = (yAxis.P(prev.Y) + yAxis.P(p.Y))/2;
                        if (openchart)
                            x0 = (xAxis.P(prev.X) + xAxis.P(p.X))/2;
                    }
                    if (i < Points.Count-1)
                    {
                        PlotPoint	next = Points[i+1];
                        y1 = (yAxis.P(next.Y) + yAxis.P(p.Y))/2;
                        if (openchart)
                            x2 = (xAxis.P(next.X) + xAxis.P(p.X))/2;
                    }
				
                    Pen	pen = fill ? DefaultDevPen : GetCurvePen(p);

                    PointF[] ptar = new PointF[]
                                        {
                                            new PointF(x0,y0)
                                            ,new PointF(x1,y0)
                                            ,new PointF(x1,y1)
                                            ,new PointF(x2,y1)
                                        };

                    DrawLines(gc, pen, ptar);
                }
            }
            else if (defwidth < dydp || !openchart)
            {
                if (fill)
                {
                    for(int i=0;i<Points.Count;i++)
                    {
                        PlotPoint	p = Points[i];

                        float	x0 = xAxis.P(yAxis.Position);
                        float	y0 = yAxis.P(p.Y);
                        float	x1 = xAxis.P(p.X);

                        Pen	pen = GetCurvePen(p);

                        gc.FillRectangle(pen.Brush,System.Math.Min(x0,x1),y0-defwidth,System.Math.Abs(x1-x0),defwidth+defwidth);
                    }
                }

                for(int i=0;i<Points.Count;i++)
                {
                    PlotPoint	p = Points[i];

                    float	x0 = xAxis.P(yAxis.Position);
                    float	y0 = yAxis.P(p.Y);
                    float	x1 = xAxis.P(p.X);

                    Pen	pen = fill ? DefaultDevPen : GetCurvePen(p);

                    PointF[] ptar = new PointF[]
                                        {
                                            new PointF(x0,y0-defwidth)
                                            ,new PointF(x1,y0-defwidth)
                                            ,new PointF(x1,y0+defwidth)
                                            ,new PointF(x0,y0+defwidth)
                                        };

                    DrawLines(gc, pen, ptar);
                }
            }
            else
            {
                if (fill)
                {
                    for(int i=0;i<Points.Count;i++)
                    {
                        PlotPoint	p = Points[i];

                        float	x0 = xAxis.P(yAxis.Position);
                        float	x1 = xAxis.P(p.X);
                        float	y1 = yAxis.P(p.Y);

                        Pen	pen = GetCurvePen(p);

                        gc.FillRectangle(pen.Brush,System.Math.Min(x0,x1),y1-defwidth,System.Math.Abs(x1-x0),defwidth+defwidth);
                    }
                }

                for(int i=0;i<Points.Count;i++)
                {
                    PlotPoint	p = Points[i];

                    float	x0 = xAxis.P(yAxis.Position);
                    float	x1 = x0;
                    float	xt = xAxis.P(p.X);
                    float	y1 = yAxis.P(p.Y);

                    if (i>0)
                    {
                        PlotPoint prev = Points[i-1];
                        if (System.Math.Abs(yAxis.P(prev.Y)-y1) <= 2.1*dydp)
                            x1 = (xAxis.P(prev.X) + xt)/2;
                    }
                    if (i < Points.Count-1)
                    {
                        PlotPoint next = Points[i+1];
                        if (System.Math.Abs(yAxis.P(next.Y)-y1) <= 2.1*dydp)
                            x0 = (xAxis.P(next.X) + xt)/2;
                    }
				
                    Pen	pen = fill ? DefaultDevPen : GetCurvePen(p);

                    PointF[] ptar = new PointF[]
                                        {
                                            new PointF(x1,y1-defwidth)
                                            ,new PointF(xt,y1-defwidth)
                                            ,new PointF(xt,y1+defwidth)
                                            ,new PointF(x0,y1+defwidth)
                                        };

                    DrawLines(gc, pen, ptar);
                }
            }
        }

        /// <summary>
        /// Feeds every point, with its own curve pen, into one LineBuffer and draws each point's
        /// curve marker. Section markers are drawn only when smb is given and none of the
        /// CurveStyle.Any bits are set.
        /// </summary>
        private void DrawCurve(Graphics gc,
            LinearPlotXAxis		xAxis, 
            LinearPlotYAxis		yAxis, 
            IMarker				smb,
            IMarker				sme)
        {
            bool	bOnce = smb!=null && !HasStyle(CurveStyle.Any);

            LineBuffer lb = new LineBuffer(gc);

            int		preClass = 0;

            for(int n=0;n<Points.Count;n++)
            {
                PlotPoint	p = Points[n];
                float		x1 = xAxis.P(p.X);
                float		y1 = yAxis.P(p.Y);
                int			nClass = p.Class;
                Pen			pen = GetCurvePen(p);

                lb.Add(pen,x1,y1);

                DrawCurveMarker(gc,p,x1,y1);

                // preClass starts at 0, so the first point never gets a section marker. Neither
                // does any point that follows a class-0 point.
                if (preClass != 0)
                {
                    if (bOnce)
                    {
                        DrawSecMarker(gc,preClass,nClass,smb,sme,x1,y1,0);
                    }
                }
                preClass = nClass;
            }
            lb.Close();
        }

        /// <summary>
        /// Linear deviation curve. For each point, Project yields the base pixel (xm, ym) and the
        /// deviation end pixel (x, y). The polyline joins the deviation ends. Each segment uses the
        /// pen of the point it starts from, because pen is updated only after the Add.
        /// </summary>
        private void DrawDevCurve(
            Graphics				gc, 
            LinearPlotXAxis		xAxis,
            LinearPlotYAxis		yAxis,
            IMarker				smb,
            IMarker				sme)
        {
            LineBuffer	linebuffer = new LineBuffer(gc);

            float	devfac		= DeviationFactor;

            bool	fillDev		= HasStyle(CurveStyle.FillDev);

            PlotPoint	p = Points[0];

            Pen		pen = GetDevPen(p);

            int		nClass1 = p.Class;
            float	dev = p.Deviation;

            float	xm1, ym1, x1, y1;
            p.Project(xAxis,yAxis,devfac,out xm1,out ym1, out x1, out y1);

            DrawDeviationMarker(gc,p,x1,y1);

            // With FillDev on, partBuffer collects base points and diffBuffer collects deviation
            // ends for one run of equal-sign deviations. Each point adds at most one entry to each
            // buffer, plus one crossing point, so Count+1 entries always fit.
            if (Points.Count>1)
            {
                int		partCount = 0;
                int		diffCount = 0;

                PointF[]	partBuffer = new PointF[Points.Count+1];
                PointF[]	diffBuffer = new PointF[Points.Count+1];

                partBuffer[partCount].X = xm1;
                partBuffer[partCount].Y = ym1;
                partCount++;

                diffBuffer[diffCount].X = x1;
                diffBuffer[diffCount].Y = y1;
                diffCount++;

                float	lenmax = (float)Math.SqrAqBq(x1-xm1,y1-ym1);
                linebuffer.Add(pen,x1,y1);
				
                for (int n=1;n<Points.Count;n++)
                {
                    PlotPoint p2 = Points[n];

                    float	x, y, x2, y2, dv;
                    int	nClass2 = p2.Class;
                    dv	= p2.Deviation;

                    p2.Project(xAxis,yAxis,devfac, out x,out y, out x2, out y2);

                    if (fillDev)
                    {
                        // A sign change closes the current run at cs, the intersection of the base
                        // segment and the deviation segment, where the deviation passes through
                        // zero. cs is appended to diffBuffer and also becomes the first base point
                        // of the next run. System.Math.Sign(0) is 0, so a zero deviation also
                        // starts a new run.
                        if (System.Math.Sign(dev) != System.Math.Sign(dv))
                        {
                            PointF	a1 = new PointF(xm1,ym1);
                            PointF	a2 = new PointF(x,y);
                            PointF	b1 = new PointF(x1,y1);
                            PointF	b2 = new PointF(x2,y2);

                            PointF	cs = Math.Intersect(a1,a2,b1,b2);

                            // lenmax is the largest base-to-end pixel distance in the run. Runs
                            // where it never exceeds 0.2 are dropped without filling.
                            if (lenmax > 0.2)
                            {
                                diffBuffer[diffCount].X = cs.X;
                                diffBuffer[diffCount].Y = cs.Y;
                                diffCount++;

                                // The run's fill is chosen by the sign of its last deviation. Zero
                                // counts as positive here.
                                bool fill = dev>=0 && HasStyle(CurveStyle.FillPositive)
                                    || dev < 0 && HasStyle(CurveStyle.FillNegative);

                                if (fill)
                                {
                                    FillDev(gc,partBuffer,partCount,diffBuffer,diffCount,dev);
                                }
                            }

                            partCount = 0;
                            diffCount = 0;
                            lenmax = 0;

                            partBuffer[partCount].X = cs.X;
                            partBuffer[partCount].Y = cs.Y;
                            partCount++;
                        }

                        partBuffer[partCount].X = x;
                        partBuffer[partCount].Y = y;
                        partCount++;
				
                        diffBuffer[diffCount].X = x2;
                        diffBuffer[diffCount].Y = y2;
                        diffCount++;

                        lenmax = System.Math.Max(lenmax,(float)Math.SqrAqBq(x2-x,y2-y));
                    }

                    DrawDeviationMarker(gc, p2, x2,y2);

                    linebuffer.Add(pen,x2,y2);

                    if (smb != null)
                    {
                        DrawSecMarker(gc,nClass1,nClass2,smb,sme,x2,y2,0);
                    }

                    pen = GetDevPen(p2);
                    xm1 = x;
                    x1 = x2;
                    ym1 = y;
                    y1 = y2;
                    dev = dv;
                    nClass1 = nClass2;
                }
				
                // The last run has no sign change to close it, so it is filled here under the same
                // 0.2 threshold.
                if (fillDev && lenmax > 0.2)
                {
                    bool	fill = dev>=0 && HasStyle(CurveStyle.FillPositive) || dev<0 && HasStyle(CurveStyle.FillNegative);

                    if (fill)
                    {
                        FillDev(gc,partBuffer,partCount,diffBuffer,diffCount,dev);
                    }
                }
            }

            linebuffer.Close();
        }

        /// <summary>
        /// On polar axes only the deviation curve and the peaks are drawn. The chart and polyline
        /// flags have no effect. The centre pixel is the axis midpoint shifted by the radial pixel
        /// size of the offsets. Y is subtracted because screen Y grows downward.
        /// </summary>
        public void Draw(
            Graphics				gc, 
            PlotAttribProxy			proxy,
            PolarPlotXAxis			xAxis, 
            PolarPlotYAxis			yAxis,
            IMarker					smb,
            IMarker					sme)
        {
            PlotAttribProxy = proxy;

            if (Points.Count < 1)
                return;

            float	xpo = xAxis.PMid + yAxis.PDis(XOffset);
            float	ypo = yAxis.PMid - yAxis.PDis(YOffset);
			
            if (HasStyle(CurveStyle.DrawDevCurve))
            {
                DrawDevCurve(gc, yAxis, smb, sme, xpo, ypo);
            }
            Pen			pp = DefaultPeakPen;
            if (HasStyle(CurveStyle.DrawPeaks) && pp!=null)
            {
                DrawPeaks(gc, yAxis, pp, xpo,ypo);
            }
        }

        /// <summary>
        /// Polar deviation curve. Project starts from the centre (x, y by ref) and returns the base
        /// point in x, y, the deviation end in xpo1, ypo1, the direction in alpha, and a success
        /// flag. The run, fill and threshold rules are the same as in the linear DrawDevCurve.
        /// </summary>
        private void DrawDevCurve(
            Graphics			gc, 
            PolarPlotYAxis		yAxis,
            IMarker				smb,
            IMarker				sme,
            float		xpo,
            float		ypo)
        {
            bool	_fillDev = HasStyle(CurveStyle.FillDev);

            LineBuffer	linebuffer = new LineBuffer(gc);

            float	xpo1 = XOffset;
            float	ypo1 = YOffset;

            bool	fillDev		= _fillDev;

            float	devfac		= DeviationFactor;

            PlotPoint	p = Points[0];

            float	dev	= p.Deviation;

            int		nClass1 = p.Class;

            float	x,y;

            x	= xpo;
            y	= ypo;
            float alpha = 0;

            bool	ok1 = p.Project(yAxis,devfac*dev,ref x,ref y, out xpo1, out ypo1, out alpha);

            DrawDeviationMarker(gc,p, xpo1,ypo1);


            if (Points.Count>1)
            {
                int		partCount = 0;
                int		diffCount = 0;

                PointF[]	partBuffer = new PointF[Points.Count+1];
                PointF[]	diffBuffer = new PointF[Points.Count+1];

                float	lenmax = 0;

                // A failed projection of the first point leaves both buffers empty, so that point
                // adds nothing to the first fill polygon.
                if (ok1)
                {
                    partBuffer[partCount].X = x;
                    partBuffer[partCount].Y = y;
                    partCount++;
					
                    diffBuffer[diffCount].X = xpo1;
                    diffBuffer[diffCount].Y = ypo1;
                    diffCount++;

                    lenmax = (float)Math.SqrAqBq(xpo1 - x,ypo1 - y);
                }

                Pen	pen = GetDevPen(p);

                linebuffer.Add(pen,xpo1,ypo1);

                for (int n=1;n<Points.Count;n++)
                {
                    PlotPoint p2 = Points[n];
                    float	x2,y2,x3,y3;

                    float	devn	= p2.Deviation;

                    int		nClass2 = p2.Class;

                    x2	= xpo;
                    y2	= ypo;

                    bool	gd	= p2.Project(yAxis,devfac*devn,ref x2, ref y2, out x3,out y3, out alpha);

                    if (fillDev)
                    {
                        if (System.Math.Sign(dev) != System.Math.Sign(devn))
                        {
                            PointF	a1 = new PointF(x,y);
                            PointF	a2 = new PointF(x2,y2);
                            PointF	b1 = new PointF(xpo1,ypo1);
                            PointF	b2 = new PointF(x3,y3);

                            PointF	cs = Math.Intersect(a1,a2,b1,b2);

                            if (lenmax > 0.2)
                            {
                                diffBuffer[diffCount].X = cs.X;
                                diffBuffer[diffCount].Y = cs.Y;
                                diffCount++;

                                bool fill = dev>=0 && HasStyle(CurveStyle.FillPositive)
                                    || dev < 0 && HasStyle(CurveStyle.FillNegative);

                                if (fill)
                                {
                                    FillDev(gc,partBuffer,partCount,diffBuffer,diffCount,dev);
                                }
                            }

                            partCount = 0;
                            diffCount = 0;
                            lenmax = 0;

                            partBuffer[partCount].X = cs.X;
                            partBuffer[partCount].Y = cs.Y;
                            partCount++;
                        }

                        partBuffer[partCount].X = x2;
                        partBuffer[partCount].Y = y2;
                        partCount++;
				
                        diffBuffer[diffCount].X = x3;
                        diffBuffer[diffCount].Y = y3;
                        diffCount++;

                        lenmax = System.Math.Max(lenmax,(float)Math.SqrAqBq(x3-x2,y3-y2));
                    }

                    DrawDeviationMarker(gc, p2, x3, y3);

                    // When either end of the segment failed to project, the buffer is closed
                    // instead of receiving the point, so no line is drawn through it.
                    if (HasStyle(CurveStyle.DrawDevCurve) && ok1 && gd)
                    {
                        linebuffer.Add(pen,x3,y3);
                    }
                    else
                    {
                        linebuffer.Close();
                    }

                    // Section markers are rotated 90 degrees from the projected direction of the
                    // point.
                    alpha += 90;

                    if (smb != null)
                        DrawSecMarker(gc,nClass1,nClass2,smb,sme,x3,y3, alpha);

                    pen = GetDevPen (p2);

                    x		= x2;
                    xpo1	= x3;
                    y		= y2;
                    ypo1	= y3;
                    dev		= devn;
                    nClass1	= nClass2;
                    ok1		= gd;
                }

                if (_fillDev && lenmax > 0.2)
                {
                    bool	fill = dev>=0 && HasStyle(CurveStyle.FillPositive) || dev<0 && HasStyle(CurveStyle.FillNegative);

                    if (fill)
                    {
                        FillDev(gc,partBuffer,partCount,diffBuffer,diffCount,dev);
                    }
                }
                linebuffer.Close();
            }
            linebuffer.Close();
        }

        /// <summary>
        /// Builds one closed polygon: the base points in order, then the deviation ends in reverse,
        /// then the first point again. Since both chains run the same way, reversing one makes them
        /// form a ring. Nothing is drawn unless there are at least two base points. dv1 &gt; 0
        /// selects the Hill brush, and zero or negative selects Valley.
        /// </summary>
        private void FillDev(
            Graphics gc, 
            PointF[] midcrv, int mcount, PointF[] devcrv, int dcount, float dv1)
        {
            if (midcrv!=null && mcount > 1)
            {
                int 		ptCount   = mcount+dcount;

                PointF[] polygon = new PointF[ptCount+1];

                int	nr = 0;

                for (int i1=0;i1<mcount;i1++)
                {
                    polygon[nr] = midcrv[i1];
                    nr++;
                }
                for (int i1=0;i1<dcount;i1++)
                {
                    polygon[nr] = devcrv[dcount-i1-1];
                    nr++;
                }
                polygon[ptCount] = polygon[0];

                Brush	fillBrush = dv1>0 ? BrushContainer.Instance.Hill : BrushContainer.Instance.Valley;

                gc.FillPolygon(fillBrush,polygon,FillMode.Alternate);
            }
        }

        /// <summary>
        /// Each peak is a stroke from the point along its angle Phi, of length DeviationFactor
        /// times either PeakLen (when Math.AbsGreaterDelta accepts it) or the point's own
        /// Deviation.
        /// </summary>
        private void DrawPeaks(
            Graphics				gc,
            LinearPlotXAxis		xAxis,
            LinearPlotYAxis		yAxis,
            Pen						peak)
        {
            float	devfac = DeviationFactor;

            float	lng = PeakLen;

            bool		rc = Math.AbsGreaterDelta(lng);

            for (int n=0;n<Points.Count;n++)
            {
                PlotPoint p = Points[n];

                float	xmp;
                float	ymp;
                float	phi;

                float	x = p.X;
                float	y = p.Y;
                phi = p.Phi;

                float dev	= rc ? lng : p.Deviation;

                float	len	= devfac*dev;

                // The end point is computed in data units and only then mapped to pixels, so the
                // angle on screen follows the ratio of the two axis scales.
                xmp = x + len*Math.CosF(phi);
                ymp = y + len*Math.SinF(phi);

                x = xAxis.P(x);
                y = yAxis.P(y);
                xmp = xAxis.P(xmp);
                ymp = yAxis.P(ymp);

                DrawLine(gc,peak,x,y,xmp,ymp);
            }
        }

        /// <summary>
        /// Polar peaks: Project starts from the centre pixel and returns both stroke ends, using
        /// the same length rule as the linear DrawPeaks.
        /// </summary>
        private void DrawPeaks(
            Graphics				gc,
            PolarPlotYAxis			yAxis,
            Pen						peak,
            float xpo, float ypo
            )
        {
            float	devfac = DeviationFactor;

            float	lng = PeakLen;

            bool		rc = Math.AbsGreaterDelta(lng);

            for (int n=0;n<Points.Count;n++)
            {
                PlotPoint p = Points[n];

                float	xmp;
                float	ymp;
                float alpha;

                float dev	= rc ? lng : p.Deviation;

                float x=xpo, y=ypo;
                p.Project(yAxis,devfac*dev,ref x,ref y, out xmp, out ymp, out alpha);

                DrawLine(gc,peak,x,y,xmp,ymp);
            }
        }
        #endregion

        #region Drawing of legends
        /// <summary>
        /// Places each legend on the curve at xAxis.M(leg.Position). If the Y found on the
        /// deviation curve (when AtDev is set) lies outside the Y scale, it retries on the plain
        /// curve. If that also fails, it uses the scale midpoint. A legend whose position lies
        /// outside every segment's X span is not drawn. The angle is 0 on a reversed Y axis and 180
        /// otherwise.
        /// </summary>
        public void DrawLegends(Graphics gc, IFrame root, LinearPlotXAxis xAxis, LinearPlotYAxis yAxis)
        {
            for(int i=0;i<Legends.Count;i++)
            {
                Legend	leg = Legends[i];
                float			m		= xAxis.M(leg.Position);
                float			yoffs	= 0;
                bool		found	= GetYForM(m,ref yoffs,leg.AtDev);

                if (found)
                {
                    float		xoffs	= xAxis.P(m);
			
                    found = yAxis.IsInMScale(yoffs);
                    if (!found)
                    {
                        found = GetYForM(m,ref yoffs,false);
                        if (found)
                        {
                            found = yAxis.IsInMScale(yoffs);
                        }
                    }
                    if (!found)
                    {
                        yoffs = yAxis.MMid;
                    }

                    yoffs = yAxis.P(yoffs);

                    int		anglegrad = yAxis.IsReversed ? 0 : 180;

                    leg.Draw(gc, root, xoffs,yoffs, anglegrad);
                }
            }
        }

        /// <summary>
        /// Polar legends use leg.Position directly as the angle. The radius is found with the same
        /// fallbacks as the linear version, and the position is the centre plus the pixel radius
        /// along that angle. The angle 270-m is negated on a non-reversed axis. For example, m=30
        /// gives -240. EndMarker modes 1 and 2 replace it with 90+m or 270+m.
        /// </summary>
        public void DrawLegends(Graphics gc, IFrame root, PolarPlotXAxis xAxis, PolarPlotYAxis yAxis)
        {
            for(int i=0;i<Legends.Count;i++)
            {
                Legend	leg = Legends[i];
                float			m		= leg.Position;
                float			yoffs	= 0;
                bool		found	= GetRForA(m,ref yoffs, leg.AtDev);

                float	min	= yAxis.PLeft;
                float	max	= yAxis.PRight;

                float _xpo = xAxis.PMid + yAxis.PDis(XOffset);
                float _ypo = yAxis.PMid - yAxis.PDis(YOffset);

                if (found)
                {
                    found = yAxis.IsInMScale(yoffs);
                    if (!found)
                    {
                        found = GetRForA(m,ref yoffs,false);
                        if (found)
                        {
                            found = yAxis.IsInMScale(yoffs);
                        }
                    }
                    if (!found)
                    {
                        yoffs = yAxis.MMid;
                    }

                    yoffs = yAxis.P(yoffs);

                    float	xo = _xpo + yoffs*Math.CosF(m);
                    float	yo = _ypo - yoffs*Math.SinF(m);

                    float	alfa = 270-m;

                    if (!yAxis.IsReversed)
                        alfa = -alfa;

                    switch (leg.EndMarker.Mode)
                    {
                        case 1:
                            alfa = 90 + m;
                            break;
                        case 2:
                            alfa = 270 + m;
                            break;
                    }
                    // Drawn only when the pixel radius lies inside the axis' PLeft..PRight span.
                    if (yoffs >= min && yoffs <= max)
                    {
                        leg.Draw(gc, root, xo,yo, alfa);
                    }
                }
            }
        }
        #endregion

        #region IAliasCollection Members

        /// <summary>
        /// Builds a new list on every read. The whole point collection is one element, followed by
        /// each legend on its own.
        /// </summary>
        public System.Collections.ICollection AliasElements
        {
            get
            {
                System.Collections.ArrayList	aa = new System.Collections.ArrayList();
                aa.Add(Points);
                aa.AddRange(Legends);
                return aa;
            }
        }
        #endregion

    }
}
