/*
 * Stores a bar: a pen, an offset from a reference point, a tick length, and a value held in a
 * FloatRef that also serves as the alias value. DrawX and DrawY draw an H-shaped bar of span dp
 * centered on the offset point, lying horizontally or vertically. DrawColorBar fills a gradient
 * bar split at min's share of the span. Nothing is drawn when Pen is null. The cleared state from
 * Set(null) has TickLen 1 and everything else 0 or null.
 */
namespace Drareno.Plotting
{
using MpcMath = System.Math;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Drareno.Util;
using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Drawing.Design;

[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class BarAttrib: AttribBase, IAliasLeaf {

public BarAttrib()
{
   // The FloatRef must exist before Set(null) runs, because the Value setter writes through it.
   _value = new FloatRef();
   Set(null);
}

public BarAttrib(Pen pen, float x, float y, float val, float len)
{
   Pen = pen;
   X   = x;
   Y   = y;
   _value = new FloatRef(val);
   TickLen = len;
}

[Editor(typeof(PenEditor), typeof(UITypeEditor))]
[TypeConverter(typeof(PenConverterNoStd))]
public Pen Pen { get { return _pen; } set { _pen = value; } }

public float X { get { return _posX; } set { _posX = value; } }

public float Y { get { return _posY; } set { _posY = value; } }

public float Value { get { return _value.Value; } set { _value.Value = value; } }

public float TickLen { get { return _len; } set { _len = value; } }

/// <summary>
/// The values tested here are exactly the ones Set(null) writes.
/// </summary>
public bool IsEmpty
{
   get {
      return IsEmptyString(AliasKey)
             && Pen == null && X == 0 && Y == 0 && Value == 0 && TickLen == 1;
   }
}


public void Set(BarAttrib a)
{
   if (a != null) {
      Pen = a.Pen;
      X   = a.X;
      Y   = a.Y;
      // Only the number is copied into this object's own FloatRef; the FloatRef of a is not
      // shared.
      Value = a.Value;
      TickLen = a.TickLen;
      AliasKey = a.AliasKey;
   } else {
      Pen = null;
      X = 0;
      Y = 0;
      Value = 0;
      TickLen = 1;
      AliasKey = null;
   }
}

/// <summary>
/// Example: with x0 + X = 10, dp = 4 and TickLen 2, ticks stand at x = 8 and x = 12 from y - 1 to y
/// + 1, joined by a line at y.
/// </summary>
public void DrawX(Graphics g, float x0, float y0, float dp)
{
   if (Pen != null) {
      float len = 0.5f * TickLen;
      float x   = x0 + X;
      float y   = y0 + Y;
      float x1  = x - 0.5f * dp, x2 = x1 + dp;
      float y1  = y - len,       y2 = y + len;

      g.DrawLine(Pen, x1, y1, x1, y2);
      g.DrawLine(Pen, x1, y,  x2,  y);
      g.DrawLine(Pen, x2, y1, x2, y2);
   }
}

/// <summary>
/// The same H shape as DrawX, turned upright: the ticks are horizontal at y ± dp/2 and the joining
/// line is vertical.
/// </summary>
public void DrawY(Graphics gc, float x0, float y0, float dp)
{
   if (Pen != null) {
      float len = 0.5f * TickLen;
      float x   = x0 + X;
      float y   = y0 + Y;
      float x1  = x -  len, x2 = x + len;
      float y1  = y - 0.5f * dp, y2 = y1 + dp;

      gc.DrawLine(Pen, x1, y1, x2, y1);
      gc.DrawLine(Pen, x, y1, x, y2);
      gc.DrawLine(Pen, x1, y2, x2, y2);
   }
}

public void DrawColorBar(Graphics g, float x0, float y0, float dp, float min, float max, ColorRange cr)
{
   // Skipped when min and max are equal within EqualsEps, which also covers both being 0 and a
   // zero denominator below.
   if (Pen != null && !Util.Math.EqualsEps(max, min)) {
      // Example: min = -2, max = 6 and dp = 8 give x1 = 8 * 2 / 8 = 2. The left 2 units shade from
      // Dark to Base, the remaining 6 from Base to Bright, and a divider line is drawn at 2.
      float x1  = dp * MpcMath.Abs(min) / (MpcMath.Abs(min)+MpcMath.Abs(max));

      float len = 0.5f * TickLen;
      float x   = x0 + X;
      float y   = y0 + Y;
      float x1a = x - dp / 2.0f;
      float y1  = y - len;
      float y2  = y + len;

      RectangleF rect1;
      Brush brush;

      if (x1 > 0) {
         rect1 = new RectangleF(x1a, y1, x1, TickLen);
         brush = new LinearGradientBrush(rect1, cr.Dark, cr.Base, LinearGradientMode.Horizontal);
         g.FillRectangle(brush, rect1);
         // Each gradient brush is disposed right after its fill, since a new one is made on every
         // call.
         brush.Dispose();
      }

      if (dp-x1 > 0) {
         rect1 = new RectangleF(x1a+x1, y1, dp-x1, TickLen);
         brush = new LinearGradientBrush(rect1, cr.Base, cr.Bright, LinearGradientMode.Horizontal);
         g.FillRectangle(brush, rect1);
         brush.Dispose();
      }

      g.DrawRectangle(Pen, x1a, y1, dp, TickLen);
      g.DrawLine(Pen, x1a+x1, y1, x1a+x1, y2);
   }
}

public override string ToString()
{
   return "pen="+Format(Pen)+"; x="+Format(X)+"; y="+Format(Y)+"; val="+Format(Value);
}


#region IAlias
public string AliasId { get { return "[BarAttrib]"; } }

[ReadOnly(true)]
public string AliasKey
{
   get { return _aliasKey; }
   set { _aliasKey = value; }
}

public object AliasValue
{
   get { return _value; }
   // The incoming value is copied into the existing FloatRef instead of replacing it, so
   // references already handed out stay valid.
   set { _value.Set(value as FloatRef); }
}
#endregion

private Pen   _pen;
private float _posX;
private float _posY;
private float _len;
private FloatRef _value;
private string _aliasKey;
}
}
