/*
 * A text shape backed by a plain TextAttrib. All text state and drawing come from DTextShapeBase;
 * this class only picks the attrib type and exposes AliasValue.
 */
using System.Drawing.Drawing2D;
using Drareno.Alias;
using Drareno.Util;
using Drareno.Xml;


namespace Drareno.Drawing
{
  [XmlFormatter(typeof(Xml.TextShapeFormatter))]
  ////////////////////////
  // Class: DTextShape
  ////////////////////////
  public class DTextShape : DTextShapeBase, ITextShape
  {
    public DTextShape() : base()
    {
    }
    public DTextShape(float x, float y, float phi, string text)
           : base(x, y, phi)
    {
      Text = text;
    }
    public DTextShape(float x, float y, float w, float h, float phi, string text)
           : base(x, y, w, h, phi)
    {
      Text = text;
    }
    public DTextShape(RectF r, string text)
           : base(r)
    {
      Text = text;
    }
    /// <summary>
    /// The base stores its own TextAttrib and fills it from attrib with Set, rather than keeping
    /// attrib itself.
    /// </summary>
    public DTextShape(float x, float y, float phi, TextAttrib attrib)
           : base(x, y, phi, attrib)
    {
    }
    public DTextShape(float x, float y, float w, float h, float phi, TextAttrib attrib)
           : base(x, y, w, h, phi, attrib)
    {
    }
    public DTextShape(RectF r, TextAttrib attrib)
           : base(r, attrib)
    {
    }
    public DTextShape(DTextShape t) : base(t)
    {
    }

    ////////////////////////////////////////////////////////
    
    public object AliasValue 
    { 
      // This throws InvalidCastException unless the attrib is an AlignedAlias.
      get { return ((AlignedAlias)TextAttrib).AliasValue; }
      set { ((AlignedAlias)TextAttrib).AliasValue = value; }
    }

    protected override TextAttrib InitAttrib()
    {
      return new TextAttrib();
    }
  }
}
