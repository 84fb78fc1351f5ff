/*
 * Holds a cylinder plot's drawing settings: pens for axis arrows, edges, origin, peaks, curves,
 * tolerance and deviation, a fill colour range and a light direction. Border, font, text and
 * axis-pen properties keep no state here and forward to the owning views, reading as null or a
 * default when there are none. The class's own settings report changes to those views. Per-point
 * pens come from the plot-attribute proxy and fall back to the plot-wide pens. SetDefaults fills
 * in a starting palette, and Set copies another instance.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;

using Drareno.Util;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Plotting3D;
using Drareno.Services.Drawing;
using Drareno.Plotting;
using Drareno.Plotting.Design;
using Drareno.Services;
using Drareno.Drawing3D;

namespace Drareno.Plotting3D.Cyl {
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class CylPlotDrawAttributes {

    #region DATA MEMBERS
    private System.Drawing.Pen    _xArrowPen;
    private System.Drawing.Pen    _yArrowPen;
    private System.Drawing.Pen    _zArrowPen;
    private System.Drawing.Pen    _edgePen;
    private System.Drawing.Pen    _origPen;
    private System.Drawing.Pen    _peakPen;
    private System.Drawing.Pen    _curvePen;
    private System.Drawing.Pen    _tolPen;
    private System.Drawing.Pen    _devPen;
    private Pen                   _default;
    private ColorRange            _fillCols;
    private Direction3D           _light;

    private PlotAttribProxy       _proxy;
    private CylPlotViews          _views;
    #endregion

    /// <summary>
    /// Without views, forwarded properties read as null or defaults, their setters do nothing, and
    /// changes are not reported.
    /// </summary>
    public CylPlotDrawAttributes() : this(null) { }
    public CylPlotDrawAttributes(CylPlotViews views) {
      _views = views;
      // This is the fallback pen that the peak, curve and deviation getters return while their own
      // pen is unset.
      _default = PenContainer.Instance.Default;
      _fillCols = new ColorRange();
      _light = new Direction3D(0,0);
      _proxy = new PlotAttribProxy();
    }

    [TypeConverter(typeof(PlotAttribProxyConverter))]
    public PlotAttribProxy PlotAttribs {
      get { return _proxy;
      }
    }

    //- BorderPen -----------------------------------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen BorderPen {
      get {
        // The border pen is stored on the owning views; setting it without views is dropped.
        if(_views == null) { return null; }
        return _views.Pen;
      }
      set {
        if(_views != null) { 
          _views.Pen = value;
        }
      }
    }

    //- BorderStyle ------------------------------
    public BorderStyle BorderStyle {
      get {
        if(_views == null) { return default(BorderStyle); }
        return _views.BorderStyle;
      }
      set {
        if(_views != null) { 
          _views.BorderStyle = value;
        }
      }
    }

      //- BorderRadius -------------------------------
        public float BorderRadius {
          get{
            if(_views != null) { return _views.BorderRadius;}
            return 0;
          }
          set{
            if(_views != null) { _views.BorderRadius = value;}
          }
        }
    
    //- Font -------------------------------------------
    public Font Font {
      get { 
        if(_views == null) { return null; }
        return _views.Font;
      }
      set {
        if(_views != null) { 
          _views.Font = value; }
      }
    }
          
    //- TextColor -------------------------------------
    public Color TextColor {
      get {
        if(_views == null) { return Color.Empty; }
        return _views.TextColor;
      }
      set {
        if(_views != null) { _views.TextColor = value;
        }
      }
    }

    //- TextStyle --------------------------------------
    public TextStyle TextStyle {
      get { 
        if(_views == null) { return default(TextStyle); }
        return _views.TextStyle;
      }
      set {
        if(_views != null) { _views.TextStyle = value;
        }
      }
    }

    //- AxisPen -------------------------------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen AxisPen {
      get {
        if(_views == null) { return null; }
        return _views.AxisPen;
      }
      set {
        if(_views != null) { 
          _views.AxisPen = value;
        }
      }
    }

    //- Fill Colors -----------------------------------------
    public ColorRange FillColors {
      get { return _fillCols;
      }
      set {
        // Passes the value to the existing range's Set instead of replacing the reference, and
        // fires even when nothing changed.
        _fillCols.Set(value);
        FireChangedEvent();
      }
    }
    
//-XArrowPen -------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen XArrowPen {
      get {
        return _xArrowPen; 
      }
      set {
        // Arrow pens have no fallback here and stay null until set; the basis view then draws that
        // arrow with its axis pen.
        if(_xArrowPen != value) {
          _xArrowPen = value;
          FireChangedEvent();
        }
      }
    }

//-YArrowPen -------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen YArrowPen {
      get { return _yArrowPen; 
      }
      set {
        if(_yArrowPen != value) {
          _yArrowPen = value;
          FireChangedEvent();
        }
      }
    }

//- ZArrowPen -------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen ZArrowPen {
      get { return _zArrowPen; 
      }
      set {
        if(_zArrowPen != value) {
          _zArrowPen = value;
          FireChangedEvent();
        }
      }
    }

//- EdgePen -------------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen EdgePen {
      get { 
        return _edgePen;
      }
      set {
        if(_edgePen != value) {
          _edgePen = value;
          FireChangedEvent();
        }
      }
    }

//- OriginPen ---------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen OriginPen {
      get { 
        return _origPen;
      }
      set {
        if(_origPen != value) {
          _origPen = value;
          FireChangedEvent();
        }
      }
    }

//- PeakPen --------------------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen PeakPen {
      get {
        // Unset peak, curve and deviation pens read as the default pen, so these getters return
        // null only if the default pen is null.
        if(_peakPen == null) {
          return _default;
        }
        return _peakPen;
      }
      set {
        if(_peakPen != value) {
          _peakPen = value;
          FireChangedEvent();
        }
      }
    }

//- CurvePen --------------------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen CurvePen {
      get {
        if(_curvePen == null) {
          return _default;
        }
        return _curvePen;
      }
      set {
        if(_curvePen != value) {
          _curvePen = value;
          FireChangedEvent();
        }
      }
    }

//- DeviationPen ----
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen DeviationPen {
      get {
        if(_devPen == null) {
          return _default;
        }
        return _devPen;
      }
      set {
        if(_devPen != value) {
          _devPen = value;
          FireChangedEvent();
        }
      }
    }

//- TolerancePen -------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen TolerancePen {
      get {
        // Unlike the peak, curve and deviation pens, the tolerance, edge and origin pens read as
        // null while unset.
        return _tolPen;
      }
      set {
        if(_tolPen != value) {
          _tolPen = value;
          FireChangedEvent();
        }
      }
    }

//- DefaultPen ----------
    [Editor(typeof(PenEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PenConverterNoStd))]
    public Pen DefaultPen {
      get {
        return _default;
      }
      set {
        // Null is ignored, so the fallback used by the other pens cannot be cleared through this
        // property.
        if(value != null) { 
          if(_default != value) {
            _default = value;
            FireChangedEvent();
          }
        }
      }
    }
//- Light Source -----------------------------------------
    public Direction3D LightSource {
      get {
        return _light;
      }
      set {
        // Updates the existing direction through its Set and fires even if the value is unchanged.
        _light.Set(value);
        FireChangedEvent();
      }
    }

#region METHODS
//- PlotAttrib -------------
    private PlotAttrib GetDevAttrib(PlotPoint pt) {
      // A good point uses its deviation attribute index. Index 0 means none and yields null, which
      // sends the caller to the plot-wide pen. A bad point takes the attribute for its class
      // whatever the index is.
      if(pt.IsGood) {
        if(pt.DevAttrib != 0) { 
          return _proxy.GetPointAttrib(pt.DevAttrib);
        }
        return null;
      }
      return _proxy.GetBadPointAttrib(pt.Class);
    }

    private PlotAttrib GetCrvAttrib(PlotPoint pt) {
      // Makes the same choice as GetDevAttrib, but with the curve attribute index.
      if(pt.IsGood) {
        if(pt.CurveAttrib != 0) { 
          return _proxy.GetPointAttrib(pt.CurveAttrib);
        }
        return null;
      }
      return _proxy.GetBadPointAttrib(pt.Class);
    }

//- CurvePen --------------
    public Pen GetCurvePen(PlotPoint pt) {
      PlotAttrib a = GetCrvAttrib(pt);
      // A missing attribute, or one without a pen, falls back to CurvePen, which in turn falls
      // back to the default pen.
      if(a == null || a.Pen == null) { return CurvePen; }
      return a.Pen;
    }

//- DeviationPen
    public Pen GetDevPen(PlotPoint pt) {
      PlotAttrib a = GetDevAttrib(pt);
      // Same fallback chain, ending in DeviationPen and then the default pen.
      if(a == null || a.Pen == null) { return DeviationPen; }
      return a.Pen;
    }

//- SetDefaults ------------------------------
    public void SetDefaults() {
      IPenService ps = PenContainer.Instance;
     
      // Each arrow pen is built with a bevel join and then replaced by whatever the pen service's
      // Get returns for it.
      this._xArrowPen = new Pen(Color.Red, 0.175f);
      this._xArrowPen.LineJoin = LineJoin.Bevel;
      this._xArrowPen = ps.Get(this._xArrowPen);
      this._yArrowPen = new Pen(Color.YellowGreen, 0.175f);
      this._yArrowPen.LineJoin = LineJoin.Bevel;
      this._yArrowPen = ps.Get(this._yArrowPen);
      this._zArrowPen = new Pen(Color.Blue, 0.175f);
      this._zArrowPen.LineJoin = LineJoin.Bevel;
      this._zArrowPen = ps.Get(this._zArrowPen);

      _fillCols.Set(Color.Orange, Color.WhiteSmoke, Color.DimGray);

      // The remaining pens are looked up by name from the same service.
      this._edgePen = ps.Get("LightGray");
      this._origPen = ps.Get("Ivory");
      this._peakPen = ps.Get("Yellow");
      this._curvePen = ps.Get("Black");
      this._tolPen = ps.Get("P52");
      _devPen = ps.Get("Red");
     
      // A single change event follows once all fields are set.
      FireChangedEvent();
    }

//- Set ------------------------
    public void Set(CylPlotDrawAttributes attrib) {
      // Reads the source through its public getters. A peak, curve or deviation pen the source
      // left unset therefore arrives as the source's default pen and is stored here as an explicit
      // pen.
      if(attrib != null) {
        this._xArrowPen = attrib.XArrowPen;
        this._yArrowPen = attrib.YArrowPen;
        this._zArrowPen = attrib.ZArrowPen;
        _default = attrib.DefaultPen;
        _peakPen = attrib.PeakPen;
        _curvePen = attrib.CurvePen;
        _devPen = attrib.DeviationPen;
        _origPen = attrib.OriginPen;
        _edgePen = attrib.EdgePen;
        _tolPen = attrib.TolerancePen;
        // Copies the source's colour range and light into this object's own instances, so the
        // two objects stay independent.
        _fillCols.Set(attrib.FillColors);
        _light.Set(attrib.LightSource);
      } else {
        // A null source resets to defaults. SetDefaults also fires, so this path raises two change
        // events.
        SetDefaults();
      }
      FireChangedEvent();
    }

//- ToString ------
    public override string ToString() {
      // Empty summary text for the expandable property.
      return "";
    }

//- Fire Event -------------------------
    private void FireChangedEvent() {
      // Changes are reported to the owning views with this object as sender; without views nothing
      // is raised.
      if(_views != null) {
        _views.FireChangedEvent(this);
      }
    }


#endregion

   }   // END -  CylPlotDrawAttributes
}
