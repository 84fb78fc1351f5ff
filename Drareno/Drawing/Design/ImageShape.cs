using System.Drawing;
using System.Drawing.Design;

namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for ImageShape.
  /// </summary>
  public class ImageShape : Rectangle
  {
    /// <summary>
    /// Creates a new DImageShape.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      // Image control: Rectangle bounds and layout, with a DImageShape as the shape.
      return new DImageShape();
    }

    public ImageShape() : base()
    {
    }

  }
}
