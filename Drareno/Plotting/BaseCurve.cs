/*
 * Holds the shared state and drawing helpers for plot curves. Subclasses supply the points and the
 * x/y and radial ranges. This base class keeps offsets, legends, the attribute and marker proxies,
 * and a flag set saying which axes the curve may widen. Owning collections read UseForScaleX and
 * UseForScaleY to decide whether to call GetScale or GetRScale. The protected helpers place
 * markers and draw lines; the line helpers log drawing exceptions instead of passing them on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Drareno.Util;
using Drareno.Services;
using Drareno.Collections;
using Drareno.Drawing.Xml;
using Drareno.Drawing;
using Drareno.Drawing.Design;
using Drareno.Alias;

namespace Drareno.Plotting 
{
	#region class BaseCurve
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public abstract class BaseCurve: IAlias {
		private LegendCollection _legends = new LegendCollection();	
		private float _xOfs, _yOfs;
    /// <summary>
    /// Bit set of UseForScaleMode flags; UseForScaleX and UseForScaleY each read or write one bit
    /// of it.
    /// </summary>
    private UseForScaleMode _useForScale;
    #region implementation
    protected PlotAttribProxy _proxy;
    protected MarkerProxy _marker;
    protected int _crvAtt;
    protected float _devFac;
    protected string _name;
    #endregion

    private string _aliasKey;
		public abstract PlotPointCollection Points {
			get;
		}
    public abstract void GetScale(out float xmin, out float xmax, out float ymin, out float ymax);
    public abstract void GetRScale(out float rmin, out float rmax);
    internal string Name {
      get { return _name; }
      set { _name = value; }
    }
    public LegendCollection Legends {
			get { return _legends; }
		}
    internal PlotAttribProxy PlotAttribProxy {
      get {
        return _proxy;
      }
      set {
        _proxy = value;
      }
    }
    [TypeConverter(typeof(Drareno.Drawing.Design.MarkerConverter))]
    public int MarkerId {
      get { 
        return _marker.Id; 
      }
      set { 
        _marker.Id = value;
      }
    }
    public IMarker Marker {
      get {
        return _marker.Marker;
      }
    }
    internal  MarkerProxy MarkerProxy {
      get {
        return _marker;
      }
      set {
        _marker = value;
      }
    }
    public float DeviationFactor {
      get {
        return _devFac;
      }
      set {
        // Any value that LessEps flags is stored as 1 instead of the given value.
        if (Drareno.Util.Math.LessEps(value)) {
          _devFac = 1f;
        } else {
          _devFac = value;
        }
      }
    }
    [TypeConverter (typeof(Drareno.Drawing.Design.PlotAttribConverter))]
    public int CurveAttrib {
      get {
        return _crvAtt;
      }
      set {
        _crvAtt = value;
      }
    }
    internal UseForScaleMode UseForScale {
      get { return _useForScale; }
      set { _useForScale = value; }
    }
    public bool UseForScaleX {
      get {
        return GetUseForScale(UseForScaleMode.X);
      }
      set {
        SetUseForScale(UseForScaleMode.X, value);
      }
    }
    public bool UseForScaleY {
      get {
        return GetUseForScale(UseForScaleMode.Y);
      }
      set {
        SetUseForScale(UseForScaleMode.Y, value);
      }
    }
    public float XOffset {
      get { return _xOfs; }
      set { _xOfs = value; }
    }
    public float YOffset {
      get { return _yOfs; }
      set { _yOfs = value;}
    }

    [TypeConverter(typeof(PenConverterNoStd))]
    [Editor(typeof(Drareno.Drawing.Design.PenEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public System.Drawing.Pen DefaultCurvePen {
      // Looks up the attribute at index CurveAttrib through the proxy. With no proxy, no such
      // attribute, or an attribute without a pen, it falls back to the shared default pen from
      // PenContainer.
      get {
        if (_proxy!=null) {
          PlotAttrib attrib=_proxy.GetPointAttrib(_crvAtt);
          if (attrib!=null && attrib.Pen!=null) {
            return attrib.Pen;
          }
        }
        return PenContainer.Instance.Default;
      }
    }

    /// <summary>
    /// Built from the runtime type name, so a PlotCurve named c1 reads "[PlotCurve] c1"; ToString
    /// returns the same text.
    /// </summary>
    public string AliasId { 
      get { 
        return "["+GetType().Name+"] "+_name; 
      }
    }
    [ReadOnly(true)]
    public string AliasKey { 
      get {
        return _aliasKey; 
      }
      set {
        _aliasKey=value; 
      }
    }

    protected bool GetUseForScale(UseForScaleMode mode) {
      return (_useForScale & mode)!=0;
    }
    /// <summary>
    /// Setting ORs the bit in and clearing masks it out, so with X and Y both set,
    /// SetUseForScale(X, false) leaves only Y.
    /// </summary>
    protected void SetUseForScale(UseForScaleMode mode, bool val) {
      if (val) {
        _useForScale |= mode;
      } else {
        _useForScale = (UseForScaleMode)(_useForScale & ~mode);
      }
    }


    /// <summary>
    /// Positions the marker by writing its X and Y before drawing, so the marker object keeps that
    /// position afterwards.
    /// </summary>
    protected void DrawMarker(Graphics g, IMarker m, float x, float y) {
      if (m!=null) {
			  m.X = x; m.Y = y;
        m.Draw(g, null);
      }
		}
		public void DrawOffsetMarker(Graphics g, float x, float y) {
      DrawMarker(g, _marker.Marker, x, y);
		}

		/// <summary>
		/// Picks at most one marker: with a1 0 and a2 3 it draws smb, with a1 3 and a2 0 it draws
		/// sme. When a1 equals a2, or neither is 0, nothing is drawn; phi is handed on to
		/// MarkerContainer.DrawMarker.
		/// </summary>
		protected void DrawSecMarker(Graphics gc, int a1, int a2,
			IMarker smb, IMarker sme, float x, float y, float phi) {
			if (a1!=a2) {
        IMarker mark=null;
				if (a1==0) {
					mark = smb;
				} else if (a2==0) {
					mark = sme;
				}
				if (mark!=null) {
          MarkerContainer.DrawMarker(gc, null, mark, x, y, phi);
				}
			}
		}

		/// <summary>
		/// A null pen draws nothing. A failing DrawLine is logged with the pen's name and the four
		/// formatted coordinates and then swallowed, so one bad segment does not stop the caller's
		/// drawing.
		/// </summary>
		protected void DrawLine(Graphics g, System.Drawing.Pen p,
			float x0, float y0, float x1, float y1) {
			if (p!=null) {
				try {
					g.DrawLine(p, x0, y0, x1, y1);
				} catch (Exception exc) {
					Logger.LogError(this, "DrawLine", "pen="+PenContainer.Instance.ToName(p)+", args=("
            +Strings.Format(x0)+","+Strings.Format(y0)+","+Strings.Format(x1)+","+Strings.Format(y1)+")", exc);
				}
			}
		}

    /// <summary>
    /// Same pattern as DrawLine, but the log records only the number of points.
    /// </summary>
    protected void DrawLines(Graphics g, System.Drawing.Pen p, PointF[] pts) {
			if (p!=null) {
				try {
					g.DrawLines(p, pts);
				} catch(Exception exc) {
          Logger.LogError(this, "DrawLines", "pen="+PenContainer.Instance.ToName(p)+", args=("
            +pts.Length+")", exc);
				}
			}
    }

		public override string ToString() {
			return AliasId;
		}
	}

	#endregion 
}
