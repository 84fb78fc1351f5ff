/*
 * Adapts a DPolygon for on-screen editing and describes its points for a property grid.
 * ConvertCoord saves the shape's X, Y and Phi when called with true and writes them back when
 * called with false. ConvertToScreen rotates every vertex by Phi around the shape origin and takes
 * their bounding box, which also includes the origin. It then shifts the origin so the box's
 * top-left corner becomes zero and passes the box to SetScreenBounds. PointDescriptor holds a
 * string and, when that string names a type in this assembly with a parameterless constructor,
 * creates an instance and adds it to a DShapeCollection.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Drareno.Drawing.Design
{
  /// <summary>
  /// Summary description for Polygon.
  /// </summary>
  public class Polygon : ShapeControl
  {

    /// <summary>
    /// Creates a new DPolygon.
    /// </summary>
    /// <returns></returns>
    protected override IShape CreateShape()
    {
      return new DPolygon();
    }

    //
    // override DShape methods
    //

    private float _sx, _sy, _sphi;

    // to system of units
    protected override void ConvertCoord(bool val)
    {
      // With true the current position and angle are stored, and with false they are put back; a
      // false call before any true call writes zeros, the fields' default values.
      if (val)
      {
        _sx = Shape.X;
        _sy = Shape.Y;
        _sphi = Shape.Phi;
      }
      else
      {
        Shape.X = _sx;
        Shape.Y = _sy;
        Shape.Phi = _sphi;
      }
    }

    // for control space
    protected override void ConvertToScreen()
    {
      DPolygon p = Shape as DPolygon;
      // An empty polygon leaves both the shape and the screen bounds unchanged.
      if (p.Count < 1)
        return;

      // rotation parts
      double sn = Drareno.Util.Math.SinD(p.Phi);
      double cs = Drareno.Util.Math.CosD(p.Phi);

      // Starting min and max at the origin keeps the origin inside the box. For example, with Phi
      // 0, origin (10,20) and points (0,0) and (5,-3), the box is x 10..15 and y 17..20, so it has
      // width 5 and height 3. The origin becomes (0,3), and SetScreenBounds gets (10,17,5,3).
      float minX = p.X, maxX = p.X;
      float minY = p.Y, maxY = p.Y;
      float x;
      float y;
      foreach(DPoint point in p)
      {
        // rotate clockwise
        x = (float)(p.X + point.X * cs + point.Y * sn);
        y = (float)(p.Y - point.X * sn + point.Y * cs);
        // compute new bounding rect
        minX = Math.Min(minX, x);
        maxX = Math.Max(maxX, x);
        minY = Math.Min(minY, y);
        maxY = Math.Max(maxY, y);
      }
      // compute screen size
      float width = maxX - minX;
      float height = maxY - minY;
      // adjust screen position
      p.X -= minX;
      p.Y -= minY;
      SetScreenBounds(minX, minY, width, height);
    }

  }

  /// <summary>
  /// Collection converter for polygons.
  /// </summary>
  public class PolygonConverter : CollectionConverter
  {
  }

  /// <summary>
  /// Describes the attributes of a point
  /// </summary>
  internal class PointDescriptor : PropertyDescriptor
  {
    public PointDescriptor() : base("DPoint", null) {}

    /// <summary>
    /// This is what GetValue returns; ResetValue empties it again.
    /// </summary>
    private string val = "";

    ///////////////////////////////////////////////////////////////////////////
    #region Property Descriptor Methods

    public override bool IsReadOnly 
    {
      // read and write Point as a string
      get { return false; }
    }
    public override Type ComponentType
    {
      get { return typeof(DPolygon); }
    }
    public override Type PropertyType
    {
      get { return typeof(IPoint); }
    }
    public override System.ComponentModel.TypeConverter Converter
    {
      get { return new ExpandableObjectConverter(); }
    }
    public override bool ShouldSerializeValue(object component)
    {
      return true;
    }
    public override bool CanResetValue(object component)
    {
      return true;
    }
    public override void ResetValue(object component)
    {
      val = "";
    }
    public override object GetValue(object component)
    {
      return val;
    }
    public override void SetValue(object component, object v)
    {
      DShapeCollection d = component as DShapeCollection;
      string value = v as string;
      if (value != null)
      {
        val = value;
        if (d != null)
        {
          // Looks up the type by its full name in this assembly. If there is no such type or it
          // has no parameterless constructor, nothing is added, but val still keeps the new
          // string.
          Type t = this.GetType().Assembly.GetType(val);
          System.Reflection.ConstructorInfo c = (t != null) ? t.GetConstructor(Type.EmptyTypes) : null;
          if (c != null)
          {
            // If the new object is not an IShape, the cast gives null and null is what gets added.
            d.Add(c.Invoke(Type.EmptyTypes) as IShape);
          }
        }
      }
    }

    #endregion
  }

}
