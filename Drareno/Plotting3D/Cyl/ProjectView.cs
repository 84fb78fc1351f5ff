/*
 * Renders the cylindrical plots of the view through a parallel projection. DrawPlot first
 * transforms every curve point, projects it into window coordinates and gathers the shapes into
 * the instance lists lines, polygons, circles and triangles. It then maps the window onto the
 * client bounds and draws the gathered shapes in a fixed order: hull, origins, axes, deviation
 * polygons, tolerance lines, curve lines, the design cube and the bar. Those lists are shared
 * between calls and are cleared at the end of each completed DrawPlot.
 */
namespace Drareno.Plotting3D.Cyl
{
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Threading;
   
  using Drareno.Alias;
  using Drareno.Collections;
  using Drareno.Drawing;
  using Drareno.Drawing3D;

  using Drareno.Util;
  using Math = Drareno.Util.Math;

  using Drareno.Plotting;

  public class ProjectView : Drareno.Plotting3D.Cyl.HorCylPlotView
  {
    /// <summary>
    /// Reused in design mode to outline the box that spans all transformed points.
    /// </summary>
    private Cube _cube = new Cube();
    /// <summary>
    /// One cone per axis. ArrowGrid keeps their GridSize values equal.
    /// </summary>
    private Cone _xArrow = new Cone(Axis3D.XAxis);
    private Cone _yArrow = new Cone(Axis3D.YAxis);
    private Cone _zArrow = new Cone(Axis3D.ZAxis);
    private Line _xLine = new Line();
    private Line _yLine = new Line();
    private Line _zLine = new Line();
    /// <summary>
    /// Reused for every curve origin in DrawOrigins, because Set gives it new bounds before each
    /// draw.
    /// </summary>
    private Cross _cross = new Cross(AxisSet3D.XY,
      -1.0f,1.0f,-1.0f,1.0f,-1.0f,1.0f);

    /// <summary>
    /// Used in place of the plot transform when Centered is set.
    /// </summary>
    private static readonly Transform3D EMT = new Transform3D();
    /// <summary>
    /// Hull quads, which are enumerated in order of decreasing Distance.
    /// </summary>
    private Drareno.Plotting3D.Cyl.Triangles triangles = 
      new Drareno.Plotting3D.Cyl.Triangles();
    /// <summary>
    /// Holds FillLine objects: whole curve lines, deviation lines and single peak segments.
    /// </summary>
    private ArrayList lines = new ArrayList();
    /// <summary>
    /// Holds the FillPoly objects that PeakPairs.ConvertToPolygons appends.
    /// </summary>
    private ArrayList polygons = new ArrayList();
    /// <summary>
    /// Holds PointF arrays, added two per curve: the minimum tolerance line, then the maximum one.
    /// </summary>
    private ArrayList circles = new ArrayList();

    private CurveStyle3D _drawStyle;
    private FillStyle3D _fillStyle;

    /// <summary>
    /// Holds the grid size read back from _xArrow after it was set.
    /// </summary>
    private int  _arrowGrid;
    
    /// <summary>
    /// Full length of each axis, which is centred on _axPos.
    /// </summary>
    private float _axLen;
    private Point3D _axPos;
    private AxisSet3D _axes;

    private float _origLen;

    private BarAttrib _barAttr;
    private UnitAttrib _unitAttr;

    public ProjectView()
    {
      Init();
    }

    public ProjectView(Drareno.Plotting3D.Cyl.CylPlotViews views):base(views)
    {
      Init();
    }

    private void Init()
    {
      _axes = AxisSet3D.XYZ;
      _axPos = new Point3D();
      _axLen = 1.0f;
      _origLen = 1.0f;
      ArrowLength = 0.1f;
      ArrowGrid = 15;

      // By default only the deviation curve and the deviation hull are drawn.
      _drawStyle = CurveStyle3D.DrawDevCurve | CurveStyle3D.DrawDevHull;
      _fillStyle = FillStyle3D.OnlyVertEdges;

      _barAttr = new BarAttrib();
      _barAttr.Value = 1.0f;

      _unitAttr = new UnitAttrib();
      // A factor of 1 draws deviations at their raw size.
      _unitAttr.Factor = 1.0f;
    }

    public override AxisSet3D Axes
    {
      get { return _axes; }
      set
      {
        if(_axes!=value)
        {
          _axes = value;
          FireChangedEvent();
        }
      }
    }

    public IPoint3D AxesPosition
    {
      get { return _axPos; }
      set
      {
        // The new value is copied into the existing _axPos, so the view keeps its own Point3D
        // instance.
        if(!Point3D.Equals(_axPos, value))
        {
          _axPos.Set(value);
          FireChangedEvent();
        }
      }
    }

    public float AxesLength
    {
      get { return _axLen; }
      set
      {
        // Negative lengths are clamped, so -2 is stored as 0.
        float len = System.Math.Max(value,0);
        if(_axLen!=len)
        {
          _axLen = len;
          FireChangedEvent();
        }
      }
    }

    public float OriginLength
    {
      get { return _origLen; }
      set
      {
        float len = System.Math.Max(value,0);
        if(_origLen!=len)
        {
          _origLen = len;
          FireChangedEvent();
        }
      }
    }

    public int ArrowGrid
    {
      get { return _arrowGrid; }
      set
      {
        // The comparison is made against the X cone. All three cones get the value, and the stored
        // value is read back from the cone rather than taken from value.
        if(_xArrow.GridSize!=value)
        {
          _xArrow.GridSize = _yArrow.GridSize = _zArrow.GridSize = value;
          _arrowGrid = _xArrow.GridSize;
          FireChangedEvent();
        }
      }
    }

    public BarAttrib Bar
    {
      get { return _barAttr; }
      set
      {
        // Copies into the existing attribute object and fires the change event every time, even
        // when nothing differs.
        _barAttr.Set(value);
        FireChangedEvent();
      }
    }

    public UnitAttrib Unit
    {
      get { return _unitAttr; }
      set
      {
        _unitAttr.Set(value);
        FireChangedEvent();
      }
    }

    public CurveStyle3D CurveStyle
    {
      get { return _drawStyle; }
      set
      {
        if(_drawStyle!=value)
        {
          _drawStyle = value;
          FireChangedEvent();
        }
      }
    }

    public FillStyle3D FillStyle
    {
      get { return _fillStyle; }
      set
      {
        if(_fillStyle!=value)
        {
          _fillStyle = value;
          FireChangedEvent();
        }
      }
    }

    public override ICollection AliasElements
    {
      get { return new IAlias[] {_barAttr, _unitAttr}; }
    }

    public bool HasCurveStyle(CurveStyle3D st)
    {
      // True if any bit of st is set. HasFillStyle, by contrast, needs all bits of its flag.
      return (_drawStyle & st)!=0;
    }

    public void SetCurveStyle(CurveStyle3D st, bool val)
    {
      // Unlike the CurveStyle setter, this does not fire a change event.
      if(val)
        _drawStyle |= st;
      else
        _drawStyle &= ~st;
    }

    public bool HasFillStyle(FillStyle3D st)
    {
      return (_fillStyle & st)==st;
    }

		/// <summary>
		/// Works in two stages under the projection lock. The first stage projects points into
		/// window coordinates and fills the shape lists. After MapWindowToScreen, the second stage
		/// converts each shape to screen coordinates and draws it.
		/// </summary>
		protected override void DrawPlot(System.Drawing.Graphics g, object context, IParallelProjection project)
		{
			// With an empty client area nothing is drawn and the lists are left as they are.
			if(Math.LessEps(ClientWidth) || Math.LessEps(ClientHeight)) return;
			DrawContext dc = context as DrawContext;
			// In design mode the 3D bounds of every transformed point are gathered, so the clip
			// cube can be drawn.
			bool isDesign = dc!=null && dc.GetBool("Design.DesignMode");

			Range xRange = Drareno.Drawing3D.Range.CreateMaxMinRange();
      Range yRange = Drareno.Drawing3D.Range.CreateMaxMinRange();
      Range zRange = Drareno.Drawing3D.Range.CreateMaxMinRange();
      // Starts at 0..0 and is adjusted with deviation values. DrawHull divides by its ends, and
      // DrawBar labels the colour bar with them.
      Range dRange = new Drareno.Drawing3D.Range(0,0);

			Brush fillBrush = new SolidBrush(Attributes.FillColors.Base);

      Pen tolPen = this.Attributes.TolerancePen;

      	Direction3D light = Attributes.LightSource;

			// Holds the projection from ResetWindow through MapWindowToScreen and the screen
			// conversions. Another caller that locks the same projection cannot interleave with
			// these steps.
			Monitor.Enter(project);
			try
			{
      project.ResetWindow();

      bool fillPeaks = HasCurveStyle(CurveStyle3D.FillDev);
      bool drawCurves = HasCurveStyle(CurveStyle3D.DrawCurve);
      bool drawDevs = HasCurveStyle(CurveStyle3D.DrawDevCurve);
      bool drawPeaks = HasCurveStyle(CurveStyle3D.DrawPeaks);
      bool drawHull = HasCurveStyle(CurveStyle3D.DrawHull);
      bool drawDevHull = HasCurveStyle(CurveStyle3D.DrawDevHull);
      // Tolerance lines need a pen, so a missing TolerancePen turns them off here.
      bool drawTol = HasCurveStyle(CurveStyle3D.DrawTolerance) && tolPen!=null;
      bool fillDev = HasFillStyle(FillStyle3D.ShadedDeviations);

			Point3D p = new Point3D();

			for(int i=0; i<Plots.Count; i++)
			{
				CylPlot plot = Plots[i] as CylPlot;
				Transform3D tr = plot.Transform;

        PlotCurve3D[] curves = plot.Curves.SortedCurves;
        // The transforms are worked out before any point is drawn, because the hull pass needs the
        // transforms of two neighbouring curves at once.
        Transform3D[] sTr = new Transform3D[curves.Length];

        for(int m=0; m<curves.Length; m++)
        {
          PlotCurve3D curve = curves[m];
          Transform3D t = new Transform3D(curve.Transform);

          // The curve's X and Y offsets are dropped and the rest of its transform is kept. When
          // not Centered, the plot transform is combined with it (tr*t).
          t.XOffset = 0;
          t.YOffset = 0;

          sTr[m] = this.Centered ? t : (tr*t);
        }

        for(int m=0; m<curves.Length; m++)
        {
          PlotCurve3D curve = curves[m];
          Transform3D t = sTr[m];

          float peakLen = curve.PeakLen;
          Pen peakPen = curve.PeakPen;

          if(peakPen==null)
            peakPen = Attributes.PeakPen;

          FillLine drawLine = null;
          FillLine drawDev = null;
          PeakPairs devs = null;
          PointF[] ctPts = null;
          PointF[] ctPts1 = null;

          // Each enabled style gets its own buffer, sized by the curve's point count.
          if(drawCurves) drawLine = new FillLine(curve.Points.Count);
          if(drawDevs) drawDev = new FillLine(curve.Points.Count);
          if(fillPeaks) devs = new PeakPairs();
          if(drawTol) 
          {
            ctPts = new PointF[curve.Points.Count];
            ctPts1 = new PointF[curve.Points.Count];
          }
				
          for(int l=0; l<curve.Points.Count; l++)
          {
            Pt3d pd = curve.Points[l] as Pt3d;
            // t.Mult changes p in place, so p is reloaded from pd before each transform.
            p.Set(pd);
						
            t.Mult(p);

            if(isDesign)
						{
							xRange.Adjust(p.X); yRange.Adjust(p.Y); zRange.Adjust(p.Z);
						}

            PointF scr = project.ProjectToWindow(p);
            if(drawCurves)
              drawLine.Add(scr, Attributes.GetCurvePen(pd));

            if(drawPeaks || fillPeaks)
            {
              p.Set(pd);
              // A peak length near zero means the point's own deviation is used; otherwise every
              // peak has the fixed length. For example, peakLen 0, Deviation 0.02 and Factor 10
              // give a radial offset of 0.2 along Phi.
              float dev = !Math.AbsGreaterEps(peakLen) ? pd.Deviation : peakLen;
              dev *= _unitAttr.Factor;
              // The offset is applied radially in curve coordinates, before the transform.
              p.X += Math.CosF(pd.Phi)*dev;
              p.Y += Math.SinF(pd.Phi)*dev;
						
              t.Mult(p);

              if(isDesign)
						  {
							  xRange.Adjust(p.X); yRange.Adjust(p.Y); zRange.Adjust(p.Z);
              }

              PointF devPts = project.ProjectToWindow(p);
              if(drawPeaks && peakPen!=null)
                lines.Add(new FillLine(scr, devPts, peakPen));
              if(fillPeaks)
                devs.Add(new PointF[]{scr,devPts}, pd.Deviation);
            }
            if(drawDevs)
            {
              p.Set(pd);
              float dev = !Math.AbsGreaterEps(peakLen) ? pd.Deviation : peakLen;
              dev *= _unitAttr.Factor;
              p.X += Math.CosF(pd.Phi)*dev;
              p.Y += Math.SinF(pd.Phi)*dev;

              t.Mult(p);

              drawDev.Add(project.ProjectToWindow(p), Attributes.GetDevPen(pd));

              // The colour range uses the raw deviation, without the unit factor.
              dRange.Adjust(pd.Deviation);
				
              if(isDesign)
						  {
							  xRange.Adjust(p.X); yRange.Adjust(p.Y); zRange.Adjust(p.Z);
						  }
            }
            if(drawTol)
            {
              // The angle comes from the point's own X and Y. The radius is Diameter/2 plus the
              // scaled tolerance: Diameter 20, Tolerance.Min -0.1 and Factor 10 give 9. Only the
              // curve's Z offset and the plot transform, or EMT when Centered, are used, not the
              // curve transform.
              double phi = Math.Atan2(pd.Y,pd.X);

              float f = _unitAttr.Factor;

              float min = plot.Diameter/2+(float)(f*plot.Tolerance.Min);
              float xmin = (float)(min*Math.CosD(phi));
              float ymin = (float)(min*Math.SinD(phi));
              float max = plot.Diameter/2+(float)(f*plot.Tolerance.Max);
              float xmax = (float)(max*Math.CosD(phi));
              float ymax = (float)(max*Math.SinD(phi));
              float z = (float)curve.Transform.ZOffset;
              Transform3D tt = Centered ? EMT : tr;
              Point3D a = new Point3D(xmin, ymin, z);
              Point3D b = new Point3D(xmax, ymax, z);

              tt.Mult(a); tt.Mult(b);

              ctPts[l] = project.ProjectToWindow(a);
              ctPts1[l] = project.ProjectToWindow(b);
            }
          }
          if(drawLine!=null) lines.Add(drawLine);
          if(drawDev!=null) lines.Add(drawDev);
          if(devs!=null) devs.ConvertToPolygons(polygons);
          if(ctPts!=null) 
          {
            // Added as a pair, and the tolerance drawing draws each array as its own polyline.
            circles.Add(ctPts);
            circles.Add(ctPts1);
          }
        }
        // The hull needs at least two curves and grid points on the first one. Every later curve
        // must hold at least as many grid points as the first, because it is indexed up to cnt-1.
        if(drawHull && curves.Length>1 && curves[0].GridPoints.Count>0)
        {
          Point3D a = new Point3D();
          Point3D b = new Point3D();
          Point3D c = new Point3D();
          Point3D d = new Point3D();
          // Indices wrap modulo cnt, so the last grid point is never read.
          int cnt = curves[0].GridPoints.Count-1;
          // The start index follows the projection's Z rotation. The cast truncates toward zero:
          // RotateZ 30 gives -30+90+360+360 = 780, so with cnt 360 the first id0 is 60. Adding
          // cnt+360 keeps st non-negative, so % does not yield negative indices.
          int st = (int)-(project.RotateZ+0.5f)+90+cnt+360;

          for(int l=0; l<cnt; l++)
          {
            for(int m=0; m<curves.Length-1; m++)
            {
              int id0 = (st+l)%cnt;
              int id1 = (st+l+1)%cnt;
              PlotCurve3D c1 = curves[m];
              PlotCurve3D c2 = curves[m+1];

              Pt3d p0 = c1.GridPoints[id0] as Pt3d;
              Pt3d p1 = c1.GridPoints[id1] as Pt3d;
              Pt3d p2 = c2.GridPoints[id0] as Pt3d;
              Pt3d p3 = c2.GridPoints[id1] as Pt3d;
              double dist = 0;

              a.Set(p0);
              if(drawDevHull || fillDev)
              {
                // The deviation offset is unscaled. The fillDev block runs before a is shifted, so
                // d0 and d1 are measured from the undeviated point. Swapping the two blocks would
                // change dist.
                float dx = Math.CosF(p0.Phi)*p0.Deviation;
                float dy = Math.SinF(p0.Phi)*p0.Deviation;
                if(fillDev)
                {
                  double d0 = Math.SqrAqBq(a.X, a.Y);
                  double d1 = Math.SqrAqBq(a.X+dx, a.Y+dy);
                  dist += d1-d0;
                }
                if(drawDevHull)
                {
                  a.X += dx*_unitAttr.Factor;
                  a.Y += dy*_unitAttr.Factor;
                }
              }
              // Corners a and b lie on curve m and are transformed with its transform; c and d lie
              // on curve m+1.
              sTr[m].Mult(a);

              b.Set(p1);
              if(drawDevHull || fillDev)
              {
                float dx = Math.CosF(p1.Phi)*p1.Deviation;
                float dy = Math.SinF(p1.Phi)*p1.Deviation;
                if(fillDev)
                {
                  double d0 = Math.SqrAqBq(b.X, b.Y);
                  double d1 = Math.SqrAqBq(b.X+dx, b.Y+dy);
                  dist += d1-d0;
                }
                if(drawDevHull)
                {
                  b.X += dx*_unitAttr.Factor;
                  b.Y += dy*_unitAttr.Factor;
                }
              }
              sTr[m].Mult(b);

              c.Set(p2);
              if(drawDevHull || fillDev)
              {
                float dx = Math.CosF(p2.Phi)*p2.Deviation;
                float dy = Math.SinF(p2.Phi)*p2.Deviation;
                if(fillDev)
                {
                  double d0 = Math.SqrAqBq(c.X, c.Y);
                  double d1 = Math.SqrAqBq(c.X+dx, c.Y+dy);
                  dist += d1-d0;
                }
                if(drawDevHull)
                {
                  c.X += dx*_unitAttr.Factor;
                  c.Y += dy*_unitAttr.Factor;
                }
              }
              sTr[m+1].Mult(c);

              d.Set(p3);
              if(drawDevHull || fillDev)
              {
                float dx = Math.CosF(p3.Phi)*p3.Deviation;
                float dy = Math.SinF(p3.Phi)*p3.Deviation;
                if(fillDev)
                {
                  double d0 = Math.SqrAqBq(d.X, d.Y);
                  double d1 = Math.SqrAqBq(d.X+dx, d.Y+dy);
                  dist += d1-d0;
                }
                if(drawDevHull)
                {
                  d.X += dx*_unitAttr.Factor;
                  d.Y += dy*_unitAttr.Factor;
                }
              }
              sTr[m+1].Mult(d);

              // The quad's diagonals d-a and c-b give the normalized vector v that is compared
              // with the light direction.
              Point3D diff = d-a;
              Point3D diff2 = c-b;

              Point3D v = diff*diff2;
              v.Normalize();

              // The sign flips when curve m has the larger Z offset.
              float sg = sTr[m].ZOffset>sTr[m+1].ZOffset ? -1:1;
              float orientation = sg*Point3D.SProduct(v, light.Point);

              Point3D ps = new Point3D((a.X+b.X+c.X+d.X)/4, (a.Y+b.Y+c.Y+d.Y)/4, (a.Z+b.Z+c.Z+d.Z)/4);
              // The projected view Y of the quad's centre is the key by which the triangles are
              // sorted.
              float distance = project.ProjectToViewY(ps);

              // The order c, a, b, d goes around the quad. Edges 0-1 and 2-3 are then the ones
              // joining the two curves, which OnlyVertEdges draws.
              PointF[] pts = new PointF[4];
              pts[0] = project.ProjectToWindow(c);
              pts[1] = project.ProjectToWindow(a);
              pts[2] = project.ProjectToWindow(b);
              pts[3] = project.ProjectToWindow(d);

              // This is the mean of the four corner contributions, and it stays 0 when fillDev is
              // off.
              float dev = (float)(dist/4);
              dRange.Adjust(dev);

              triangles.Add(pts, orientation, distance, dev);
            }
          }
        }
			}
			// Must come after all ProjectToWindow calls, because every later ProjectToScreen
			// depends on this mapping.
			project.MapWindowToScreen(ClientBounds);

      // Shapes drawn later paint over earlier ones, so this order sets the layering.
      if(triangles.Count>0)
        DrawHull(g, project, fillBrush, dRange);

      if(HasCurveStyle(CurveStyle3D.DrawCrvOrigins))
        DrawOrigins(g, project);
      if(HasCurveStyle(CurveStyle3D.DrawCoordAxes))
        DrawAxes(g, project);

      if(polygons.Count>0)
        FillPolygons(g, project);
    
      if (circles.Count >0)
      {
        tolPen = this.Attributes.TolerancePen;

        if (tolPen!= null)        
        {
          foreach(PointF[] arr in circles)
          {
            ((IProjection)project).ProjectToScreen(arr);
            g.DrawLines(tolPen, arr);
          }
        }
      }

      for(int i=0; i<lines.Count; i++)
      {
        FillLine line = (FillLine)lines[i];
        ((IProjection)project).ProjectToScreen(line.Points);
        line.Draw(g);
      }

			if(isDesign)
			{
				// The cube is drawn only if a clip pen exists and all three ranges were filled.
				Pen pen = dc.GetPen("Design.ClipPen");
				if(pen!=null &&  xRange.IsValid && yRange.IsValid && zRange.IsValid)
				{
					_cube.Set(xRange.Min, xRange.Max, yRange.Min, yRange.Max, zRange.Min, zRange.Max);
					_cube.ProjectToWindow(project);
					_cube.Draw(g, pen, project);
				}
			}
			}
			finally
			{
				Monitor.Exit(project);
			}

      // Runs after the lock is released and uses the deviation range gathered above.
      DrawBar(g, project, dRange, dc);

      // The lists are instance fields, so they are emptied for the next draw.
      lines.Clear();
      triangles.Clear();
      polygons.Clear();
      circles.Clear();
		
			fillBrush.Dispose();
		}

		
		/// <summary>
		/// Picks one fill per quad, with ShadedDeviations first, then Shaded, then Solid. With none
		/// of these set, only the edges are drawn.
		/// </summary>
		private void DrawHull(Graphics g, IParallelProjection project, Brush b, Drareno.Drawing3D.Range dRange)
		{
			ColorRange colors = Attributes.FillColors;
			Pen edgePen = Attributes.EdgePen;
      
      foreach(FillTriangle ft in triangles)
			{
        ((IProjection)project).ProjectToScreen(ft.Points);

        if(HasFillStyle(FillStyle3D.ShadedDeviations))
        {
          double val = ft.Deviation;
          // Scales the deviation to -1..1 separately per sign. With Min -0.2 and Max 0.5, -0.1
          // becomes -0.5 and 0.25 becomes 0.5.
          if(val<0) val /= System.Math.Abs(dRange.Min);
          else if(dRange.Max>0)
            val /= dRange.Max;
          SolidBrush sb = new SolidBrush(colors.GetColor(val));
          FillPolygon(g, sb, ft.Points);
          sb.Dispose();		
        }
        else if(HasFillStyle(FillStyle3D.Shaded))
        {
          double cos = ft.Orientation;
          double sign = System.Math.Sign(cos);
          // Squares the light factor but keeps its sign: 0.5 gives 0.25 and -0.5 gives -0.25.
          cos = System.Math.Abs(cos*cos)*sign;
          SolidBrush sb = new SolidBrush(colors.GetColor(cos));
          FillPolygon(g, sb, ft.Points);
          sb.Dispose();		
        }
        else if(HasFillStyle(FillStyle3D.Solid))
        {
				  FillPolygon(g, b, ft.Points);
        }
        if(edgePen!=null)
        {
          // Draws only edges c-a and b-d, which run between neighbouring curves.
          if(HasFillStyle(FillStyle3D.OnlyVertEdges))
          {
            float x1, y1, x2, y2;
            x1 = ft.Points[0].X; y1 = ft.Points[0].Y;
            x2 = ft.Points[1].X; y2 = ft.Points[1].Y;
            DrawLine(g, edgePen, x1, y1, x2, y2);
            x1 = ft.Points[2].X; y1 = ft.Points[2].Y;
            x2 = ft.Points[3].X; y2 = ft.Points[3].Y;
            DrawLine(g, edgePen, x1, y1, x2, y2);
          }
          else
            DrawPolygon(g, edgePen, ft.Points);
        }
			}
		}

    /// <summary>
    /// Each axis line runs from pos-h to pos+h-l, and its cone runs from there to pos+h, 2*tail
    /// wide. With _axLen 1 and _arrLen 0.1 this gives h 0.5, l 0.1 and tail 0.025, so the X line
    /// ends at X+0.4.
    /// </summary>
    private void DrawAxes(Graphics g, IParallelProjection project)
    {
      float h = _axLen*0.5f;
      float l = _axLen*_arrLen;
      float tail = l*0.25f;

      if(this._axisPen!=null)
      {
        if((_axes & AxisSet3D.X)!=0)
        {
          _xLine.Set(_axPos.X-h,_axPos.X+h-l,_axPos.Y, _axPos.Y,_axPos.Z,_axPos.Z);
          _xLine.ProjectToWindow(project);
          _xLine.Draw(g, _axisPen, project);
        }
        if((_axes & AxisSet3D.Y)!=0)
        {
          _yLine.Set(_axPos.X,_axPos.X,_axPos.Y-h, _axPos.Y+h-l,_axPos.Z,_axPos.Z);
          _yLine.ProjectToWindow(project);
          _yLine.Draw(g, _axisPen, project);
        }
        if((_axes & AxisSet3D.Z)!=0)
        {
          _zLine.Set(_axPos.X,_axPos.X,_axPos.Y,_axPos.Y,_axPos.Z-h, _axPos.Z+h-l);
          _zLine.ProjectToWindow(project);
          _zLine.Draw(g, _axisPen, project);
        }
      }

      Pen p = this.Attributes.XArrowPen;
      if((_axes & AxisSet3D.X)!=0 && p!=null)
      {
        _xArrow.Set(_axPos.X+h-l,_axPos.X+h, _axPos.Y-tail,_axPos.Y+tail,
          _axPos.Z-tail,_axPos.Z+tail);
        _xArrow.ProjectToWindow(project);
        _xArrow.Draw(g, p, project);
      }
      p = this.Attributes.YArrowPen;
      if((_axes & AxisSet3D.Y)!=0 && p!=null)
      {
        _yArrow.Set(_axPos.X-tail,_axPos.X+tail,_axPos.Y+h-l, _axPos.Y+h,
          _axPos.Z-tail,_axPos.Z+tail);
        _yArrow.ProjectToWindow(project);
        _yArrow.Draw(g, p, project);
      }
      p = this.Attributes.ZArrowPen;
      if((_axes & AxisSet3D.Z)!=0 && p!=null)
      {
        _zArrow.Set(_axPos.X-tail,_axPos.X+tail,_axPos.Y-tail, _axPos.Y+tail,
          _axPos.Z+h-l,_axPos.Z+h);
        _zArrow.ProjectToWindow(project);
        _zArrow.Draw(g, p, project);
      }
      // Marks the axes position with a one-pixel dot, projected first to window and then to screen
      // coordinates.
      if(_axisPen!=null && _axes!=0)
      {
        PointF p0 = project.ProjectToWindow(new Point3D(_axPos.X,_axPos.Y,_axPos.Z));
        p0 = ((IProjection)project).ProjectToScreen(p0);
        FillEllipse(g, _axisPen.Brush,p0.X-0.5f, p0.Y-0.5f,1.0f,1.0f);
      }
    }

		/// <summary>
		/// Draws a cross of size _origLen at each curve's full offset. Unlike DrawPlot, this keeps
		/// the X and Y offsets.
		/// </summary>
		private void DrawOrigins(Graphics g, IParallelProjection project)
    {
      Pen p = this.Attributes.OriginPen;
      float h = _origLen/2;

      if(p!=null)
      {
        Point3D pos = new Point3D();

        for(int i=0; i<Plots.Count; i++)
        {
          CylPlot plot = Plots[i] as CylPlot;
          Transform3D tr = this.Centered ? EMT : plot.Transform;

          for(int k=0; k<plot.Curves.Count; k++)
          {
            PlotCurve3D curve = plot.Curves.GetByIndex(k);
          
            pos.Set(curve.Transform.Offset);
            tr.Mult(pos);

            _cross.Set(pos.X-h, pos.X+h, pos.Y-h, pos.Y+h, pos.Z-h, pos.Z+h);
            _cross.ProjectToWindow(project);
            _cross.Draw(g, p, project);
          }
        }
      }
    }

    /// <summary>
    /// Polygons of positive deviation use the Hill brush and the others use Valley, each only when
    /// its fill style bit is set.
    /// </summary>
    private void FillPolygons(Graphics g, IParallelProjection project)
    {
      bool fillPos = HasCurveStyle(CurveStyle3D.FillPositive);
      bool fillNeg = HasCurveStyle(CurveStyle3D.FillNegative);
      for(int k=0; k<polygons.Count; k++)
      {
        FillPoly poly = (FillPoly)polygons[k];
        if(fillPos && poly.Pos || fillNeg && !poly.Pos)
        {
          ((IProjection)project).ProjectToScreen(poly.Points);
          Brush b = poly.Pos ? BrushContainer.Instance.Hill : 
            BrushContainer.Instance.Valley;
          FillPolygon(g, b, poly.Points);
        }
      }
    }

    private void DrawBar(Graphics g, IParallelProjection project,
      Drareno.Drawing3D.Range dRange, DrawContext dc)
    {
      Font font = _attrib.Font;
      if(font!=null) font = FontInfo.ScaleFont(g, font);

      float u = _unitAttr.Factor;
      // The bar length is scaled by the unit factor: Value 2 and Factor 10 give 20.
      float len = _barAttr.Value*u;

      if(HasFillStyle(FillStyle3D.ShadedDeviations) && dRange.IsValid)
      {
        _barAttr.DrawColorBar(g, 0, 0, len, dRange.Min, dRange.Max, 
          Attributes.FillColors);
      }
      else
      {
        _barAttr.DrawX(g, 0, 0, len);
      }

      bool paint = dc!=null && !dc.GetBool("DrawBackground");
      
      // The factor is set to 1/Value only while the unit label is drawn, so Value 2 gives 0.5, and
      // the old factor is restored afterwards.
      _unitAttr.Factor = 1/_barAttr.Value;
      _unitAttr.Draw(g, font, _attrib.Brush, GetFillBrush(false, paint));
      _unitAttr.Factor = u;
      // Disposes the font only when ScaleFont returned a new object.
      if(font!=null && font!=_attrib.Font)
        font.Dispose();
		}
	}
}
