using System;
using System.Drawing;
using Drareno.Drawing3D;
using Drareno.Drawing;
using Drareno.Plotting3D;

namespace Drareno.Plotting3D.Cyl {
  public partial class BasisView: HorCylPlotView {

    private static StringFormat _format;
    private static Point3D NORM_X;
    private static Point3D NORM_Y;
    private static Point3D NORM_Z;

    static BasisView() {
      NORM_X = new Point3D(1f,0f,0f);
      NORM_Y = new Point3D(0f,1f,0f);
      NORM_Z = new Point3D(0f,0f,1f);
      _format = new StringFormat();
      _format.Alignment = StringAlignment.Center;
      _format.LineAlignment = StringAlignment.Center;
    }

    private TriCircle _tc;
    
    public BasisView() { Init(); }
    public BasisView(CylPlotViews views): base(views) { Init(); }

    private void Init() { 
      // Unit cube from -1 to 1 on every axis, so the unit vectors NORM_X/Y/Z end on its faces.
      _tc = new TriCircle(-1f,1f, -1f,1f, -1f,1f);
      _tc.GridSize = 5;
      _attrib.Align = Align.DEFAULT;
    }

    //============================================
    #region PROPERTIES
    public override AxisSet3D Axes {
      get{ return _tc.Axes;
      }
      set{
        if(_tc.Axes != value) {
          _tc.Axes = value;
          FireChangedEvent();
        }
      }
    }

    #endregion
    
    //==============================================
    #region METHODS
//----------------------------------------------------
    protected override void DrawPlot(Graphics surface, 
      object context, IParallelProjection project
    ) {
      // Margin of 1.2 font heights around the drawing area leaves room for the axis labels. A 10
      // pt font gives a 12 px margin, and a panel must be wider and taller than 24 px to draw at
      // all.
      float hb = 1.2f * (_attrib.Font != null ? _attrib.Font.Size : 0f);
      RectangleF r = new RectangleF(hb,hb, ClientWidth-hb-hb, ClientHeight-hb-hb);
      // Nothing is drawn when the margins leave no usable area. Mapping to an empty rectangle
      // would otherwise divide by near zero.
      if(Drareno.Util.Math.LessEps(r.Width) || Drareno.Util.Math.LessEps(r.Height)) { return; }

      TriPar2Projection pj = new TriPar2Projection(project);
      Pen zp = Attributes.XArrowPen;
      if(zp == null) { zp = _axisPen; }
      Pen yp = Attributes.YArrowPen;
      if(yp == null) { yp = _axisPen; }
      Pen xp = Attributes.ZArrowPen;
      if(xp == null) { xp = _axisPen; }

      float centerX = ClientWidth/2f;
      float centerY = ClientHeight/2f;

      // Order matters. The window is reset, widened to the cube's projected extent, and only then
      // mapped onto r, so that the whole cube fits the panel.
      pj.ResetWindow();
      _tc.ProjectToWindow(pj);
      pj.MapWindowToScreen(r);

      if(_axisPen != null) { 
        _tc.Draw(surface,_axisPen,pj);
      }

      // Arrow length in pixels. For example, a 200x150 area with ArrowLength 0.1 gives 15 px.
      float len = Math.Min(r.Width,r.Height)*_arrLen;
      // From here on hb is half the margin, 0.6 font heights, and is passed to DrawArrow.
      hb *= 0.5f;

      PointF pt;
      Font font = this._attrib.Font;
      if(font != null) { 
        // The font is scaled to the surface. A newly created font is disposed at the end, but the
        // shared attribute font never is.
        font = FontInfo.ScaleFont(surface,font);
      }

      if((Axes & AxisSet3D.X) != 0) {
        pt = pj.ProjectToScreen(pj.ProjectToWindow(NORM_X));
        DrawArrow(surface,"X",pt,zp,font,hb,len);
      }

      if((Axes & AxisSet3D.Y) != 0) {
        pt = pj.ProjectToScreen(pj.ProjectToWindow(NORM_Y));
        DrawArrow(surface,"Y",pt,yp,font,hb,len);
      }

      if((Axes & AxisSet3D.Z) != 0) {
        pt = pj.ProjectToScreen(pj.ProjectToWindow(NORM_Z));
        DrawArrow(surface,"Z",pt,xp,font,hb,len);
      }
      
      // Marks the centre with a one-pixel dot. Like the guarded draw above, this needs _axisPen
      // to be set.
      if(_axisPen != null) {
        this.FillEllipse(surface,this._axisPen.Brush, centerX-0.5f,centerY-0.5f, 1f,1f);
      }

      if(font != null && font != _attrib.Font) { 
        font.Dispose();
      }

    }

    /// <summary>
    /// Draws one axis of the basis: a line from the centre of the view to pt, the end point of
    /// the projected unit vector, with an arrow head len pixels long (a quarter of that wide)
    /// ending at pt, and the label centred hb pixels beyond pt in the same direction. An axis
    /// that points straight at the viewer has no direction on screen and gets only its label.
    /// </summary>
    private void DrawArrow(Graphics g, string text, PointF pt, Pen pen, Font font, float hb, float len) {
      if(pen == null) { return; }
      float cx = ClientWidth/2f;
      float cy = ClientHeight/2f;
      float dx = pt.X-cx;
      float dy = pt.Y-cy;
      float dist = (float)System.Math.Sqrt(dx*dx+dy*dy);
      if(Drareno.Util.Math.GreaterEps(dist)) {
        dx /= dist;
        dy /= dist;
        float l = System.Math.Min(len,dist);
        float tail = l*0.25f;
        PointF b = new PointF(pt.X-dx*l, pt.Y-dy*l);
        DrawLine(g,pen,cx,cy,b.X,b.Y);
        PointF[] head = new PointF[] {
          pt,
          new PointF(b.X-dy*tail, b.Y+dx*tail),
          new PointF(b.X+dy*tail, b.Y-dx*tail)
        };
        FillPolygon(g,pen.Brush,head);
        DrawPolygon(g,pen,head);
      } else {
        dx = 0;
        dy = 0;
      }
      if(font != null) {
        try {
          g.DrawString(text,font,pen.Brush,pt.X+dx*hb,pt.Y+dy*hb,_format);
        }
        catch(Exception e) {
          Drareno.Services.Logger.LogError(this,"DrawArrow","text="+text,e);
        }
      }
    }

    #endregion

  }  // END - BasisView

}
