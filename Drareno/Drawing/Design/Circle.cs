using System;


namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for Circle.
  /// </summary>
  public class Circle : ShapeControl
  {
    /// <summary>
    /// Creates a new DCircle.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      // Design control for a circle; the control is kept square, and its side is the diameter in
      // pixels.
      return new DCircle();
    }

    private int _size;

    public Circle() : base()
    {
      // default size
      _size = Math.Min(Width, Height);
      // Begins as a square using the smaller of the default width and height.
      Width = Height = _size;
    }

    // get radius of circle in control space
    private float ScreenRadius
    {
      get 
      { 
        // Radius in scene units for the pixel size; one pixel is subtracted so the outline fits.
        // Example: size 21 at scale 2 gives 5.
        return (_size - 1) / (2.0f * ScreenScale); 
      }
    }

    // to system of units
    protected override void ConvertCoord(bool val)
    {
      DCircle s = Shape as DCircle;

      // set radius
      s.Radius = (float)(_ww / 2.0);

      if (val)
      {
        // set center point to make it the origin
        s.X = s.Radius;
        s.Y = s.Radius;
      }
    }

    // for control space
    protected override void ConvertToScreen()
    {
      DCircle circle = Shape as DCircle;
      float r = circle.Radius;
      // compute the screen bounds
      float screenX = circle.X - r;
      float screenY = circle.Y - r;


      // set new origin to left-top
      circle.X = r;
      circle.Y = r;

      float diameter = r + r;
      // The bounds are the circle's square, with the top-left corner at the center minus r.
      SetScreenBounds(screenX, screenY, diameter, diameter);

      // adopt width and height to form a square
      _size = Width;
      // convert radius to scene units
      r = ScreenRadius;
      circle.X = r;
      circle.Y = r;
      circle.Radius = r;
    }

    // for Graphics context
    protected override void Translate(System.Drawing.Graphics g)
    {
      // use same size
      if (Width == _size)
      {
        // The unchanged side shows which side the user resized; the changed side is copied to the
        // other one so the control stays square.
        _size = Width = Height;
      }
      // use same size
      else if (Height == _size)
      {
        _size = Height = Width;
      }
      // resolve ambigue
      else
      {
        _size = Math.Min(Width, Height);
        Width = Height = _size;
      }

      // convert radius to scene units
      float r = ScreenRadius;
      DCircle circle = Shape as DCircle;
      circle.X = r;
      circle.Y = r;
      circle.Radius = r;
    }
  }


  /// <summary>
  /// Summary description for CircleSegment.
  /// </summary>
  public class CircleSegment : Circle
  {

    /// <summary>
    /// Creates a new DCircleSegment.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      return new DCircleSegment();
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public CircleSegment() : base()
    {
    }

  }
}
