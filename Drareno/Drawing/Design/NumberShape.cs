using System.Drawing;

namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for NumberShape.
  /// </summary>
  public class NumberShape : Rectangle
  {
    /// <summary>
    /// Creates a new DNumberShape.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      // see DNumberShape definition
      return new DNumberShape();
    }

    /// <summary>
    /// Number control: Rectangle behaviour with a DNumberShape as the shape.
    /// </summary>
    public NumberShape() : base()
    {
    }
  }
}
