/*
 * Provides the abstract plot frame base and a cylinder plot frame control. The cylinder control
 * passes grid settings to its CylPlotFrame. While any of its five rotation flags is on, it keeps
 * RotXYZ registered with the shared RotatableControl.Rotater. Each call of RotXYZ adds
 * RotateOffset to the enabled projection angles and light source angles. Each flag setter calls
 * CheckAdd before storing the value and CheckRemove after it, so registration happens only when
 * the first flag turns on, and removal only when the last one turns off.
 */
namespace Drareno.Pages.Design
{
  using Drareno.Drawing;
  using Drareno.Drawing.Design;
  using Drareno.Drawing3D;
  using Drareno.Plotting3D;

  public abstract class PlotFrameControl : FrameControl
  {
    #region CONSTRUCTORS AND DESTRUCTORS
    protected PlotFrameControl() : base()
    {
    }
    #endregion
  }

  public class CylPlotFrameControl : PlotFrameControl
  {
    #region CONSTRUCTORS AND DESTRUCTORS
    public CylPlotFrameControl() : base()
    {
    }
    #endregion

    #region DATA
    private bool _rotX;
    private bool _rotY;
    private bool _rotZ;
    private bool _rotLat;
    private bool _rotLon;
    /// <summary>
    /// The grid point count starts at 0 and the interpolation mode at its default until set.
    /// </summary>
    private int _pointsOnGrid;
    private InterpolationMode _imode;
    #endregion

    #region ATTRIBUTES
    [System.ComponentModel.Category("Cylinder")]
    public int PointsOnGrid {
      get { return _pointsOnGrid; }
      set {
        // Both grid values are passed together, so changing one rebuilds the grid with the current
        // value of the other.
        if (_pointsOnGrid != value) {
          _pointsOnGrid = value;
          CylPlotFrame cp = (CylPlotFrame)Shape;
          cp.SetGrid(_pointsOnGrid, _imode);
        }
      }
    }

    [System.ComponentModel.Category("Cylinder")]
    public InterpolationMode InterpolationMode
    {
      get { return _imode; }
      set {
        if (_imode != value) {
          _imode = value;
          CylPlotFrame cp = (CylPlotFrame)Shape;
          cp.SetGrid(_pointsOnGrid, _imode);
        }
      }
    }

    [System.ComponentModel.Category("Design")]
    public bool RotateX {
      get { return _rotX; }
      set {
        if (_rotX != value) {
          // CheckAdd must see the old flags and CheckRemove the new ones; swapping them around the
          // assignment would skip the add or the removal.
          CheckAdd(value);
          _rotX = value;
          CheckRemove();
        }
      }
    }

    [System.ComponentModel.Category("Design")]
    public bool RotateY {
      get { return _rotY; }
      set {
        if (_rotY != value) {
          CheckAdd(value);
          _rotY = value;
          CheckRemove();
        }
      }
    }

    [System.ComponentModel.Category("Design")]
    public bool RotateZ {
      get { return _rotZ; }
      set {
        if (_rotZ != value) {
          CheckAdd(value);
          _rotZ = value;
          CheckRemove();
        }
      }
    }

    [System.ComponentModel.Category("Design")]
    public bool RotateLat {
      get { return _rotLat; }
      set {
        if (_rotLat != value) {
          CheckAdd(value);
          _rotLat = value;
          CheckRemove();
        }
      }
    }

    [System.ComponentModel.Category("Design")]
    public bool RotateLon {
      get { return _rotLon; }
      set {
        if (_rotLon != value) {
          CheckAdd(value);
          _rotLon = value;
          CheckRemove();
        }
      }
    }
    #endregion

    #region IMPLEMENTIONS
    protected override IShape CreateShape()
    {
      return new CylPlotFrame();
    }

    protected override void Dispose(bool disp)
    {
      // Unregisters whatever the flags are; a new ThreadStart over the same method and instance
      // compares equal to the one added.
      RotatableControl.Rotater.Remove(new System.Threading.ThreadStart(RotXYZ));
      base.Dispose (disp);
    }
    #endregion
    #region UTILITIES

    private void CheckAdd(bool val)
    {
      bool c = this.RotateX || RotateY || RotateZ || RotateLat || RotateLon;
      if (val && !c)
        RotatableControl.Rotater.Add(new System.Threading.ThreadStart(RotXYZ));
    }
    private void CheckRemove()
    {
      bool c = this.RotateX || RotateY || RotateZ || RotateLat || RotateLon;
      if (!c)
        RotatableControl.Rotater.Remove(new System.Threading.ThreadStart(RotXYZ));
    }

    private void RotXYZ()
    {
      CylPlotFrame frame = (CylPlotFrame) Shape;
      IParallelProjection proj = frame.Views.Projection;
      if (this.RotateX)
        proj.RotateX += RotateOffset;
      if (this.RotateY)
        proj.RotateY += RotateOffset;
      if (this.RotateZ)
        proj.RotateZ += RotateOffset;
      if (this.RotateLon)
        frame.Views.Attributes.LightSource.Lon += RotateOffset;
      if (this.RotateLat)
        frame.Views.Attributes.LightSource.Lat += RotateOffset;
      // While RotatePhi is set, no repaint is requested here.
      if (!RotatePhi)
        RequestRepaint();
    }
    #endregion
  }
}
