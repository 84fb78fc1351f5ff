/*
 * Alignment attribute extended with text, number and image formatting. The constructors and Set
 * assign through the properties, so ImageScale clamping applies to every path. AliasValue copies
 * from another FullAlignedAttrib, and Copy builds a new instance through the copy constructor.
 */
namespace Drareno.Drawing
{
using System;
using System.Drawing ;
using Drareno.Util ;

public class FullAlignedAttrib : AlignedAlias, IFullAlignable
{
    private Font      _font ;
    private TextStyle _textStyle ;
    private Color     _color ;
    private int       _digits ;
    private NumberStyle _numStyle ;
    private ImageAlign _imAlign ;
    private float     _imScale;

    public FullAlignedAttrib()
    { 
	Align       = Align.None ;
	Font        = null ;
	TextColor   = Color.Empty;
	TextStyle   = TextStyle.None ;
	NumberStyle = NumberStyle.None ;
	FractDigits = NumberFormat.UnusedFractDigits ;
	ImageAlign  = ImageAlign.None ;
	// NaN marks the image scale as unset; the setter keeps NaN as it is.
	ImageScale  = float.NaN ;
    }

    public FullAlignedAttrib(Align a, Font f, Color c, TextStyle ts, NumberStyle ns, int fd, ImageAlign ia, float sc) 
    {
	Align       = a ;
	Font        = f ;
	TextColor   = c ;
	TextStyle   = ts ;
	NumberStyle = ns ;
	FractDigits = fd ;
	ImageAlign  = ia ;
	ImageScale  = sc ;
    }

    public FullAlignedAttrib(FullAlignedAttrib attrib)
    { 
	// The copy constructor goes through Set, so base alignment and every format field are copied.
	Set(attrib);
    }

    // ITextFormat

    public TextStyle TextStyle { get { return _textStyle; } set { _textStyle = value; } }

    public Color TextColor { get { return _color; } set { _color = value; } }

    public Font Font { get { return _font; } set { _font = value; } }

    // INumberFormat

    public NumberStyle NumberStyle { get { return _numStyle; } set { _numStyle = value; } }

    public int FractDigits { get { return _digits; } set { _digits = value; } }

    // IImageFormat

    public ImageAlign ImageAlign { get { return _imAlign; } set { _imAlign = value; } }

    /// <summary>
    /// A non-NaN scale below ImageAttrib.MinImageScale is raised to that minimum.
    /// </summary>
    public float ImageScale { get { return _imScale; } set 
	{ 
	    _imScale = ! float.IsNaN(value) ? System.Math.Max(value, ImageAttrib.MinImageScale) : float.NaN;
	}
    }

    // IContextAlias

    public override object AliasValue { set 
    { 
	// Values that are not a FullAlignedAttrib, including null, are ignored.
	FullAlignedAttrib attrib = value as FullAlignedAttrib ;
	if(attrib != null)
	    Set(attrib);
    }
    get { return this ; }
    }

    // ISettable

    public void Set(IFullAlignable attr)
    {
	// The base part is copied first, then each format property through its setter.
	base.Set(attr);

	Font        = attr.Font ;
	TextColor   = attr.TextColor ;
	TextStyle   = attr.TextStyle ;
	NumberStyle = attr.NumberStyle ;
	FractDigits = attr.FractDigits ;
	ImageAlign  = attr.ImageAlign ;
	ImageScale  = attr.ImageScale ;
    }

    public override AlignedAttrib Copy()
    { 
	return new FullAlignedAttrib(this);
    }

    public override string ToString()
    { 
	string font = (_font == null) ? "<no Font>" : _font.Name + " (" + Strings.Format(_font.Size) + ")";

	// Non-negative FractDigits print with a leading plus, for example 2 prints as +2.
	return base.ToString() + ", " + _textStyle.ToString() + ", " + font + ", " +
	    _color + ", " + _numStyle.ToString() + (_digits >= 0 ? "+" : "") + _digits.ToString() + ", " +
	    _imAlign.ToString() + ", scale=" + Strings.Format(_imScale);
    }
}
}
