/*
 * Abstract base for rectangle shapes that show text. Every constructor gets its attribute object
 * from the subclass's InitAttrib. When an attrib or a source shape is given, the constructor fills
 * that object with TextAttrib.Set rather than sharing the given one. The font, colour, style,
 * text, alignment and layout properties all read and write that object, and drawing hands it the
 * clipped size to render into.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Drareno.Util;


namespace Drareno.Drawing
{
  /////////////////////////////
  // Class: DTextShapeBase
  /////////////////////////////
  public abstract class DTextShapeBase : DRect
  {
    private TextAttrib _attrib;

    /// <summary>
    /// This runs from the base constructors, before the subclass constructor bodies, so overrides
    /// must not depend on subclass fields.
    /// </summary>
    protected abstract TextAttrib InitAttrib();

    public DTextShapeBase()
    {
      _attrib = InitAttrib();
    }

    public DTextShapeBase(float x, float y, float phi)
           : base(x, y, phi)
    {
      _attrib = InitAttrib();
    }

    public DTextShapeBase(float x, float y, float w, float h, float phi)
           : base(x, y, w, h, phi)
    {
      _attrib = InitAttrib();
    }

    public DTextShapeBase(RectF r)
           : base(r)
    {
      _attrib = InitAttrib();
    }

    public DTextShapeBase(float x, float y, float phi, TextAttrib attrib)
           : base(x, y, phi)
    {
      _attrib = InitAttrib();
      _attrib.Set(attrib);
    }

    public DTextShapeBase(float x, float y, float w, float h, float phi, TextAttrib attrib)
           : base(x, y, w, h, phi)
    {
      _attrib = InitAttrib();
      _attrib.Set(attrib);
    }

    public DTextShapeBase(RectF r, TextAttrib attrib)
           : base(r)
    {
      _attrib = InitAttrib();
      _attrib.Set(attrib);
    }

    public DTextShapeBase(DTextShapeBase t) : base(t)
    {
      _attrib = InitAttrib();
      _attrib.Set(t.TextAttrib);
    }

    ////////////////////////////////////////////////////////

    internal TextAttrib TextAttrib
    {
      get { return _attrib; }
      set { _attrib = value; }
    }

    public Font Font
    {
      get { return _attrib.Font; }
      set { _attrib.Font = value; }
    }

    public Color TextColor
    {
      get { return _attrib.TextColor; }
      set { _attrib.TextColor = value; }
    }

    public TextStyle TextStyle
    {
      get { return _attrib.TextStyle; }
      set { _attrib.TextStyle = value; }
    }

    public string Text
    {
      get { return _attrib.Text; }
      set { _attrib.Text = value; }
    }

    public Align Align
    {
      // The alignment properties cast the attrib to AlignedAttrib and throw InvalidCastException
      // if it is not one.
      get { return ((AlignedAttrib)_attrib).Align; }
      set { ((AlignedAttrib)_attrib).Align = value; }
    }

    public HorAlign HorAlign
    {
      get { return ((AlignedAttrib)_attrib).HorAlign; }
      set { ((AlignedAttrib)_attrib).HorAlign = value; }
    }

    public VertAlign VertAlign
    {
      get { return ((AlignedAttrib)_attrib).VertAlign; }
      set { ((AlignedAttrib)_attrib).VertAlign = value; }
    }

    public bool Clip
    {
      get { return _attrib.Clip; }
      set { _attrib.Clip = value; }
    }

    public bool Wrap
    {
      get { return _attrib.Wrap; }
      set { _attrib.Wrap = value; }
    }

    public bool Vertical
    {
      get { return _attrib.Vertical; }
      set { _attrib.Vertical = value; }
    }

    public override void Scale(float factor)
    {
      // The font is replaced, not resized, keeping family, style and unit: a 10-point font scaled
      // by 1.5 becomes a 15-point font. Font must be non-null here.
      Font f = Font;
      Font = new Font(f.FontFamily, f.Size * factor, f.Style, f.Unit);
      base.Scale(factor);
    }

    protected override void DrawForeground(Graphics g, object dc)
    {
      Matrix matrix = Transform(g);
      // The clip is saved before ClipForeground runs and restored after the text is drawn, and the
      // transform after that, so the Graphics is left as it was found.
      Region clip = g.Clip;
      SizeF size = ClipForeground(g);
      _attrib.Draw(g, size.Width, size.Height, dc);
      g.Clip = clip;
      g.Transform = matrix;
    }

    // for debug purpose only
    public override string ToString()
    {
      // Casts to AlignedAttrib, so it needs the same attrib type as the alignment properties; the
      // align part is added only for a non-default Align.
      AlignedAttrib aligned = (AlignedAttrib)_attrib;
      return base.ToString() + "; text=\"" + _attrib.ToString() + "\"" +
             ((aligned.Align != default(Align)) ? "; align=(" + aligned.Align + ")" : "");
    }
  }
}
