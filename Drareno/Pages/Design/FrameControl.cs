/*
 * Lets a frame shape own child shape controls and moves them between two forms. ConvertCoord(true)
 * puts each child ShapeControl's shape into Frame.Shapes in frame-local, unrotated coordinates and
 * empties Controls. ConvertCoord(false) reverses this from the array kept in _contrls. The angle
 * used is the sum of Frame.Phi over this control and its FrameControl ancestors.
 */
namespace Drareno.Pages.Design
{
  using System.Drawing;
  using System.Windows.Forms;
  using Drareno.Util;
  using Drareno.Drawing;
  using Drareno.Drawing.Design;

  [Attributes.Named("Leaf", false)]
  public class FrameControl : Drawing.Design.Rectangle
  {

    #region IMPLEMENTIONS
    internal Frame Frame {
      get { return Shape as Frame; }
      set { Shape = value; }
    }

    internal override DrawContext DrawContext {
      get
      {
        // When nested in another shape control, drawing uses the parent's context wrapped for this
        // frame.
        System.Windows.Forms.Control ctrl = Parent;
        if (ctrl is ShapeControl)
          return new FrameDrawContext (((ShapeControl)Parent).DrawContext, Frame);
        return base.DrawContext;
      }
    }
    #endregion

    #region IMPLEMENTATIONS
    protected override IShape CreateShape()
    {
      return new Frame();
    }

    protected override void ConvertCoord(bool val)
    {
      PageBase _page = (PageBase)Frame.Page;
      float phi = GetRelativePhi(this);
      if (val)
      {
        // Kept so the false call can restore these exact controls, including children that are not
        // shape controls.
        _contrls = new Control[Controls.Count];
        Controls.CopyTo(_contrls, 0);
        double cosphi = Math.CosD(phi);
        double sinphi = Math.SinD(phi);
        foreach (Control c in this._contrls)
        {
          if (c is ShapeControl)
          {
            ShapeControl sc = (ShapeControl)c;
            IShape shape = sc.Shape;
            shape.Phi -= phi;
            ShapeControl.ConvertCoord(sc, true);
            // Adds the control's pixel offset, divided by ScreenScale, and makes the position
            // frame-relative before rotating by phi in the opposite sense to PageControl.Parse.
            double x = shape.X + sc.Left / ScreenScale - this.Frame.X;
            double y = shape.Y + sc.Top / ScreenScale - this.Frame.Y;
            float xc = (float)(cosphi * x - sinphi * y);
            float yc = (float)(sinphi * x + cosphi * y);
            shape.X = xc - Frame.Spacing.Left;
            shape.Y = yc - Frame.Spacing.Top;
            Frame.Shapes.Add(shape);
          }
        }
        Controls.Clear();
      }
      else
      {
        // Requires a preceding call with true to have filled _contrls.
        foreach (Control c in this._contrls)
        {
          if (c is ShapeControl)
          {
            ShapeControl sc = (ShapeControl)c;
            IShape shape = sc.Shape;
            shape.Phi += phi;
            Frame.Shapes.Remove(shape);
            ShapeControl.ConvertCoord(sc, false);
            // A coordinate is reset to zero when the control is under a pixel wide or high.
            if (sc.Width < 1)
              shape.X = 0;
            if (sc.Height < 1)
              shape.Y = 0;
          }
        }
        Controls.Clear();
        Controls.AddRange(this._contrls);
        _contrls = null;
      }
      base.ConvertCoord(val);
    }

    public override void InitShape()
    {
      Name = Frame.Name;
    }

    #endregion
    #region VARIABLES
    Control[] _contrls ;
    #endregion
    #region CONSTRUCTORS AND DESTRUCTORS
    public FrameControl() :base()
    {
    }
    #endregion

    #region NON-STATIC UTILITIES
    private static float GetRelativePhi (Control c)
    {
      // E.g. a frame at 30 degrees inside one at 15 yields 45; ancestors that are not frames add
      // nothing.
      float phi = c.Parent == null ? 0 :
        GetRelativePhi (c.Parent);
      if (c is FrameControl)
        phi += ((FrameControl)c).Frame.Phi;
      return phi;
    }
    #endregion
  }
}
