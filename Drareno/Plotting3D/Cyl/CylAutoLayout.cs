/*
 * Computes where the four cylinder sub-views go inside one frame. A top row holds the project,
 * main-axis and excenter views side by side, and a bottom row holds the basis view under the
 * project view's column. Column widths and the top row height are kept as percentages. DoLayout
 * turns them into pixel rectangles after taking out the padding between shown cells, and hands
 * each rectangle to its view through Set. The alignment settings choose the column order and
 * whether the top row lies above or below the basis row, and setters raise Changed only on a real
 * change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Drareno.Drawing;

namespace Drareno.Plotting3D.Cyl {
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class CylAutoLayout {

    private float           _leftWidth; //- percent
    private float           _topHeight; //- percent
    private float           _rightWidth; //- percent
    /// <summary>
    /// User switch for auto layout. Enabled also needs a views object, and a view whose bounds are
    /// changed by hand sets this to false.
    /// </summary>
    private bool            _state;
    private CylPlotViews    _views;
    private CylHorAlign     _horAlign;
    private CylVertAlign    _vertAlign;

    internal CylAutoLayout() { Init(); }
    internal CylAutoLayout(CylPlotViews views) {
      _views = views;
      Init();
    }

    private void Init() { 
      // Defaults give the project column 60%, the excenter column 20% and the main axis the
      // remaining 20%. The top row gets 90%, leaving 10% for the basis row.
      _state = true;
      _leftWidth = 60;
      _rightWidth = 20;
      _topHeight = 90;
    }

    //****************************************************
    #region EVENTS
    public event EventHandler Changed;
    #endregion
    //****************************************************
    #region PROPERTIES
    //- Enabled -----------------------------------------
    public bool Enabled {
      get{ return _state && _views != null;
      }
      set{ _state = value;
      }
    }
    //- ShowProjectView ------------------------------
      public bool ShowProjectView {
        get{ return _topHeight > 0 && _leftWidth > 0;
        }
      }
    //- ShowMainAxisView --------------------------
      public bool ShowMainAxisView {
        // The main-axis view gets whatever width the two outer columns leave, so it shows only
        // while they sum to less than 100%.
        get{ return _topHeight > 0 && _leftWidth + _rightWidth < 100;
        }
      }
    //- ShowExcenterView --------------------------
      public bool ShowExcenterView {
        get{ return _topHeight > 0 && _rightWidth > 0;
        }
      }
    //- ShowBasisView ---------------------------
      public bool ShowBasisView {
        // The basis view shares the project column's width, so it needs that column and some
        // height left below the top row.
        get{ return _topHeight < 100 && _leftWidth > 0;
        }
      }
    //- VertAlign ------------------------------
      public CylVertAlign VertAlign {
        get{ return _vertAlign;
        }
        set{
          if(_vertAlign != value) {
            _vertAlign = value;
            FireChangedEvent();
          }
        }
      }
    //- HorAlign -------------------------------
      public CylHorAlign HorAlign {
        get { return _horAlign;
        }
        set{ 
          if(_horAlign != value) { 
            _horAlign = value;
            FireChangedEvent();
          }
        }
      }
    //- LeftColumnWidth -------------------------------
      public float LeftColumnWidth {
        get{ return _leftWidth;
        }
        set{
          // Clamped to 0 .. 100 minus the right column, so the outer columns never sum past 100.
          // For example, with the right column at 20, setting 95 stores 80.
          float w = Math.Max(Math.Min(value, 100-_rightWidth),0f);
          if(_leftWidth != w) {
            _leftWidth = w;
            FireChangedEvent();
          }
        }
      }
    //- RightColumnWidth -------------------------------
      public float RightColumnWidth {
        get{ return _rightWidth;
        }
        set{
          // Same clamp, taken against the left column.
          float w = Math.Max(Math.Min(value, 100-_leftWidth),0);
          if(_rightWidth != w) {
            _rightWidth = w;
            FireChangedEvent();
          }
        }
      }
    //- TopRowHeight -------------------------------
      public float TopRowHeight {
        get{ return _topHeight;
        }
        set{ 
          float h = Math.Max(Math.Min(value, 100),0);
          if(_topHeight != h) {
            _topHeight = h;
            FireChangedEvent();
          }
        }
      }


    // I N T E R N A L   P R O P E R T I E S

    //- Views ------------------------------------------------------
    internal CylPlotViews Views {
      set { _views = value; }
    }


    #endregion
    //****************************************************
    #region METHODS

    public void Set(CylAutoLayout layout) {
      // Copies every layout setting but keeps this object's own views, then fires a single change.
      _rightWidth = layout._rightWidth;
      _horAlign = layout._horAlign;
      _topHeight = layout._topHeight;
      _leftWidth = layout._leftWidth;
      _state = layout._state;
      _vertAlign = layout._vertAlign;
      FireChangedEvent();
    }

    /// <summary>
    /// With all sizes zero none of the Show properties is true, and a later DoLayout gives each
    /// view either zero width or zero height.
    /// </summary>
    public void Clear() {
      _state = true;
      _leftWidth = 0;
      _rightWidth = 0;
      _topHeight = 0;
      FireChangedEvent();
    }

    //------------------------------------------------------------
    //- Fire Event                                               -
    //------------------------------------------------------------
    private void FireChangedEvent() {
      if(Changed != null) { Changed(this, EventArgs.Empty);}
    }

    // We need to figure out the frame size.
    // We know total size which can be fixed by the user or may be 100% by default.
    // We know how many cells we will present on a VERTICAL line: Project & Basis.
    // We know how many cells we will present on a HORIZONTAL line: Project & Main Axis & Excenter.

    public void DoLayout(SizeF frameSize, Padding pad) {
      if(Enabled) {
        // One padding goes between each pair of shown cells, so each count is the number of shown
        // cells in that direction minus one.
        int ny = (ShowProjectView?1:0) + (ShowBasisView?1:0) - 1;
        int nx = (ShowProjectView?1:0) + (ShowMainAxisView?1:0) + (ShowExcenterView?1:0) - 1;
        float cw = frameSize.Width - nx*pad.X;
        float ch = frameSize.Height - ny*pad.Y;
        // With the defaults, a 1000 x 500 frame and 10 px padding, all four views show, so nx = 2
        // and ny = 1. Then cw = 980 and ch = 490, giving widths 588, 196 and 196, with height 441
        // for the top row and 49 for the basis row.
        float w0 = cw*_leftWidth/100f;
        float wp = cw*_rightWidth/100f;
        float w1 = cw-w0-wp;

        float h0 = ch*_topHeight/100f;
        float h1 = ch-h0;

        float y0,y1;
        // TopBottom puts the top row at y 0 and the basis row under it; any other value puts the
        // basis row first. A zero-height row adds no padding. In the example, BottomTop gives y0 =
        // 59 and y1 = 0.
        switch(_vertAlign) {
          case CylVertAlign.TopBottom:
            y0 = 0;
            y1 = h0 > 0 ? h0 + pad.Y : 0;
          break;
          default: // BottomTop
            y0 = h1 > 0 ? h1 + pad.Y : 0;
            y1 = 0;
          break; 
        }

        float x0,x1,xp;
        // Each case fixes a left-to-right column order; ProExcAxis, for example, places project,
        // then excenter, then main axis. The default case uses project, main axis, excenter. A
        // zero-width column takes no padding, so the next one starts at its position. In the
        // example the default gives x0 = 0, x1 = 598 and xp = 804.
        switch(_horAlign) {
          default:
            x0 = 0;
            x1 = w0 > 0 ? w0 + pad.X : 0;
            xp = w1 > 0 ? x1 + w1 + pad.X : x1;
          break;
          case  CylHorAlign.ProExcAxis:
            x0 = 0;
            xp = w0 > 0 ? w0 + pad.X : 0;
            x1 = wp > 0 ? xp + wp + pad.X : xp;
          break;
          case CylHorAlign.AxisProExc:
            x1 = 0;
            x0 = w1 > 0 ? w1 + pad.X : 0;
            xp = w0 > 0 ? x0 + w0 + pad.X : x0;
          break;
          case CylHorAlign.AxisExcPro:
            x1 = 0;
            xp = w1 > 0 ? w1 + pad.X : 0;
            x0 = wp > 0 ? xp + wp + pad.X : xp;
          break;
          case CylHorAlign.ExcProAxis:
            xp = 0;
            x0 = wp > 0 ? wp + pad.X : 0;
            x1 = w0 > 0 ? x0 + w0 + pad.X : x0;
          break;
          case CylHorAlign.ExcAxisPro:
            xp = 0;
            x1 = wp > 0 ? wp + pad.X : 0;
            x0 = w1 > 0 ? x1 + w1 + pad.X : x1;
          break;
        }

        // All three top-row views are set even when hidden, receiving their zero width or height.
        _views.ProjectView.Set(x0,y0,w0,h0);
        _views.MainAxisView.Set(x1,y0,w1,h0);
        _views.ExcenterView.Set(xp,y0,wp,h0);

        // The basis view reuses the project column's x and width.
        _views.BasisView.Set(x0,y1,w0,h1);

        _state = true;
      }
    }

    /// <summary>
    /// The summary text of the expandable property is just the Enabled value.
    /// </summary>
    public override string ToString() {
      return Enabled.ToString();
    }

    #endregion

  }   // END -  CylAutoLayout
}
