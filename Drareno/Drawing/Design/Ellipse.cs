using System.Drawing;

namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for Ellipse.
  /// </summary>
  public class Ellipse : Rectangle
  {
    /// <summary>
    /// Creates a new DEllipse.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      // Ellipse control: Rectangle behaviour with a DEllipse shape.
      return new DEllipse();
    }

    public Ellipse() : base()
    {
    }
  }
}
