/*
 * Abstract base for the panels of a cylinder plot. Each view keeps its own axis pen and text
 * attributes, while plots, shared draw attributes, projection and centring come from the
 * CylPlotViews that owns it. Changing a view's bounds by hand switches the owner's auto layout
 * off. The drawing helpers skip the call when the pen or brush is null, and they catch and log any
 * exception, so a failing primitive does not end the rest of a paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Util;
using Drareno.Services;

using Drareno.Plotting;

namespace Drareno.Plotting3D.Cyl {

  public abstract class CylPlotView: PlotView3D {

    /// <summary>
    /// Owning views, which stay null for a view built with the parameterless constructor until
    /// Views is assigned.
    /// </summary>
    private CylPlotViews        _views;
    protected Pen               _axisPen;
    protected TextAttrib        _attrib;

    public CylPlotView() {
      Init();
    }
    public CylPlotView(CylPlotViews views) {
    _views = views;
      Init();
    }

    private void Init() {
      _attrib = new TextAttrib();
      _attrib.Font = FontContainer.Instance.DefaultFont;
      _attrib.Align = Align.DEFAULT;
      // Default axis pen, thin black with round joins. The basis view draws its grid, centre dot
      // and fallback arrows with it.
      _axisPen = new Pen(Color.Black, 0.175f);
      _axisPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
    }

    //========================================================================
    #region PROPERTIES
    //- AxisPen ---------------------------------------------
    [Editor(typeof(PenEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen AxisPen {
      get{ return _axisPen;
      }
      set{
        // Fires only when PenContainer.Equals reports a difference.
        if(!PenContainer.Equals(_axisPen,value)) {
          _axisPen = value;
          FireChangedEvent();
        }
      }
    }

    //- Font ------------------------------------------------
    public Font Font {
      get{ return _attrib.Font;
      }
      set {
        // Calls Equals on the current font, so a font must already be set; Init assigns the
        // default font.
        if(!_attrib.Font.Equals(value)) { 
          _attrib.Font = value;
          FireChangedEvent();
        }
      }
    }

    //- TextColor ---------------------------------------
    public Color TextColor {
      get { return _attrib.TextColor;
      }
      set { 
        if(!_attrib.TextColor.Equals(value)) { 
          _attrib.TextColor = value;
          FireChangedEvent();
        }
      }
    }

    //- TextStyle --------------------------------------
    public TextStyle TextStyle {
      get { return _attrib.TextStyle;
      }
      set { 
        if(_attrib.TextStyle != value) { 
          _attrib.TextStyle = value;
          FireChangedEvent();
        }
      }
    }
    

    //- Plots ----------------------------------------------
    protected PlotCollection Plots {
      get {
        // Plots and Attributes read as null when there is no owner.
        if(_views == null) { return null; }
        return _views.Plots;
      }
    }

    //- Attributes ------------------------------------------
    protected CylPlotDrawAttributes Attributes {
      get {
        if(_views == null) { return null; }
        return _views.Attributes;
      }
    }

    //- Projection -------------------------------------------
    protected override Drareno.Drawing3D.IParallelProjection Projection {
      get {
        // Projection and Centered read the owner directly, so they need it to be set.
        return _views.Projection;
      }
    }

//- Centered --------------------------------
    internal bool Centered {
      get{ return _views.Centered;
      }
    }

    // I N T E R N A L   P R O P E R T I E S

    //- Views ------------------------------------------------------
    internal CylPlotViews Views {
      set { _views = value; }
    }


    #endregion


    //========================================================================
    #region METHODS
//***********************************
    protected override void OnBoundsChanged() {
      if(_views != null) { 
        // A view moved or resized by hand disables auto layout, so a later DoLayout, which checks
        // Enabled, leaves the manual bounds alone.
        _views.AutoLayout.Enabled = false;
      }
      base.OnBoundsChanged();
    }

//- DrawLine ----------------------------------
    protected void DrawLine(Graphics g, Pen p, 
                            float x0, float y0, 
                            float x1, float y1
    ) {
      if(p != null) {
        try {
          g.DrawLine(p,x0,y0,x1,y1);
        }
        catch(Exception e) {
          // Logs the four coordinates with the exception; nothing is rethrown.
          Logger.LogError(this,"DrawLine",
            "args=(" + Strings.Format(x0) + 
            "," + Strings.Format(y0) + 
            "," + Strings.Format(x1) + 
            "," + Strings.Format(y1) + ")",e);
        }
      }
    }


//- DrawPolygon ------------------------------------
    protected void DrawPolygon(Graphics g, Pen p, PointF[] pts) {
      if(p != null) {
        try {
          g.DrawPolygon(p,pts);
        }
        catch(Exception e) {
          Logger.LogError(this,"DrawPolygon","",e);
        }
      }
    }

//- FillPolygon ------------------------------
    protected void FillPolygon(Graphics g, Brush b, PointF[] pts) {
      if(b != null) { 
        try {
          g.FillPolygon(b,pts);
        }
        catch(Exception e) {
          Logger.LogError(this,"FillPolygon","",e);
        }
      }
    }

//- DrawEllipse ------------
    protected void DrawEllipse(Graphics g, Pen p, 
                               float x, float y,
                               float rx, float ry
    ) {
      if(p != null) {
        try {
          // x and y are the top-left of the bounding rectangle, and rx and ry are its width and
          // height, as Graphics.DrawEllipse takes them. The basis view's centre dot passes 1 x 1
          // at the centre minus 0.5.
          g.DrawEllipse(p, x,y, rx,ry);
        }
        catch(Exception e) {
          Logger.LogError(this,"DrawEllipse",
            "args=(" + Strings.Format(x) + 
            "," + Strings.Format(y) + 
            "," + Strings.Format(rx) + 
            "," + Strings.Format(ry) + ")",e);
        }
      }
    }

//- FillEllipse ----------------
    protected void FillEllipse(Graphics g, Brush b, 
                               float x, float y,
                               float rx, float ry
    ) {
      if(b != null) {
        try {
          g.FillEllipse(b, x,y, rx,ry);
        }
        catch(Exception e) {
          Logger.LogError(this,"FillEllipse",
            "args=(" + Strings.Format(x) + 
            "," + Strings.Format(y) + 
            "," + Strings.Format(rx) + 
            "," + Strings.Format(ry) + ")",e);
        }
      }
    }
    

    #endregion

  }  // END -  CylPlotView

}
