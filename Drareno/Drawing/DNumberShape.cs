/*
 * A text shape whose attribute object is a NumberAttrib, created through the InitAttrib override.
 * Value, NumberStyle and FractDigits read and write that object, so the shape keeps no number of
 * its own. The constructors that take a NumberAttrib let the base copy it, then copy the three
 * number settings from it as well.
 */
using System.Drawing.Drawing2D;
using Drareno.Util;
using Drareno.Alias;
using Drareno.Xml;


namespace Drareno.Drawing
{
  [XmlFormatter(typeof(Xml.NumberShapeFormatter))]
  /////////////////////////
  // Class: DNumberShape
  /////////////////////////
  public class DNumberShape : DTextShapeBase, INumberShape
  {
    public DNumberShape() : base()
    {
    }

    public DNumberShape(float x, float y, float phi, double val)
           : base(x, y, phi)
    {
      Value = val;
    }

    public DNumberShape(float x, float y, float w, float h, float phi, double val)
           : base(x, y, w, h, phi)
    {
      Value = val;
    }

    public DNumberShape(RectF r, double val)
           : base(r)
    {
      Value = val;
    }

    public DNumberShape(float x, float y, float phi, NumberAttrib attrib)
           : base(x, y, phi, attrib)
    {
      // The base constructor has already filled the new attrib from this one through
      // TextAttrib.Set; the number settings are assigned again from it here.
      Value = attrib.Value;
      NumberStyle = attrib.NumberStyle;
      FractDigits = attrib.FractDigits;
    }

    public DNumberShape(float x, float y, float w, float h, float phi, NumberAttrib attrib)
           : base(x, y, w, h, phi, attrib)
    {
      Value = attrib.Value;
      NumberStyle = attrib.NumberStyle;
      FractDigits = attrib.FractDigits;
    }

    public DNumberShape(RectF r, NumberAttrib attrib)
           : base(r, attrib)
    {
      Value = attrib.Value;
      NumberStyle = attrib.NumberStyle;
      FractDigits = attrib.FractDigits;
    }

    public DNumberShape(DNumberShape t) : base(t)
    {
      Value = t.Value;
      NumberStyle = t.NumberStyle;
      FractDigits = t.FractDigits;
    }

    ////////////////////////////////////////////////////////

    private NumberAttrib NumberAttrib { get { return TextAttrib as NumberAttrib; } }

    /// <summary>
    /// The accessors read TextAttrib as a NumberAttrib; if TextAttrib is replaced with another kind
    /// of attrib, the cast yields null and they throw NullReferenceException.
    /// </summary>
    public double Value
    {
      get { return NumberAttrib.Value; }
      set { NumberAttrib.Value = value; }
    }

    public NumberStyle NumberStyle
    {
      get { return NumberAttrib.NumberStyle; }
      set { NumberAttrib.NumberStyle = value; }
    }

    public int FractDigits
    {
      get { return NumberAttrib.FractDigits; }
      set { NumberAttrib.FractDigits = value; }
    }
    
    public object AliasValue 
    { 
      // This throws InvalidCastException unless the attrib object is also an AlignedAlias.
      get { return ((AlignedAlias)NumberAttrib).AliasValue; }
      set { ((AlignedAlias)NumberAttrib).AliasValue = value; }
    }

    protected override TextAttrib InitAttrib()
    {
      // This is called from the base constructors, before this class's constructor bodies run.
      return new NumberAttrib();
    }
  }
}
