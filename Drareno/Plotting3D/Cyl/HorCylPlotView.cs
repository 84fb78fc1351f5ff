/*
 * Base for the horizontal cylinder views. It adds an abstract axis selection and an arrow length
 * fraction, which the basis view multiplies by its smaller drawing side.
 */
using System;
using Drareno.Drawing;
using Drareno.Plotting;
using Drareno.Drawing3D;

namespace Drareno.Plotting3D.Cyl {
  public abstract class HorCylPlotView: CylPlotView {

    protected float _arrLen = 0.1f;
    

    public HorCylPlotView() { }
    public HorCylPlotView(CylPlotViews views): base(views) { }

    public abstract AxisSet3D Axes {
      get;
      set;
    }

    public float ArrowLength {
      get {
        return _arrLen;
      }
      set {
        // Clamped to 0 .. 0.25; setting 0.4 stores 0.25, and a negative value stores 0.
        float v = Math.Max(Math.Min(value,0.25f),0f);
        if(_arrLen != v) {
          _arrLen = v;
          FireChangedEvent();
        }
      }
    }

  }  // END -  HorCylPlotView

}
