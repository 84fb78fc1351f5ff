using System.Drawing;

namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for PlotPoint.
  /// </summary>
  public class Point : ShapeControl
  {
    #region Methods and Properties

    /// <summary>
    /// Creates a new DPoint.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      // see DPoint definition
      return new DPoint();
    }

    /// <summary>
    /// Updates the default shapes position
    /// </summary>
    private void UpdateShapeLocation()
    {
      IShape shape = Shape;
      // Puts the point in the middle of a 3-pixel control, 1.5 px converted to scene units.
      shape.X = 3.0F / (2.0F * ScreenScale);
      shape.Y = 3.0F / (2.0F * ScreenScale);
    }
    /// <summary>
    /// Adjust Maximum of X- and Y-axis to this Point using Shape HH and WW
    /// </summary>
    protected override void ConvertToScreen()
    {
      IShape shape = Shape;
      // adjust the shape position
      UpdateShapeLocation();
      // compute screen size
      SetScreenBounds(shape.X, shape.Y, 0.0, 0.0);
    }
    /// <summary>
    /// Adjust GraphicsContext according to Shape X, Y and Phi
    /// </summary>
    protected override void Translate(System.Drawing.Graphics g)
    {
      // The point control is always fixed at 3 × 3 pixels.
      Width = Height = 3;
      // adjust the shape position
      UpdateShapeLocation();
    }

    #endregion Methods and Properties
  }
}
