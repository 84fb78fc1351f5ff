/*
 * Font helpers plus a sortable name-and-style pair. ScaleFont rescales a font for pixel or display
 * page units. CreateFont falls back through other styles when the requested one cannot be built.
 * FontInfo orders by name, then by style value, and builds fonts with ToFont, defaulting to
 * millimeters.
 */
namespace Drareno.Drawing
{
using System;
using System.ComponentModel ;
using System.Drawing;
using System.Text ;
using Drareno.Util ;
using Drareno.Services;

[ TypeConverter(typeof(ExpandableObjectConverter)) ]
public class FontInfo : IComparable
{
    // static

    public static bool FontEqual(Font f1, Font f2)
    { 
        // Two null fonts count as equal; a single null compares unequal.
        return f1 != null && f2 != null ? f1.Equals(f2) : f1 == f2 ;
    }

    public static int Compare(FontInfo a, FontInfo b)
    { 
        // A null first argument returns 0 only when the second is also null; otherwise it throws,
        // and CompareTo throws for a null second argument.
        return a == null ? (b == null ? 0 : throw new ArgumentException("can't compare object to null")) : a.CompareTo(b);
    }

    public static Font ScaleFont(Graphics g, Font font)
    { 
	// Only Display and Pixel page units are rescaled; any other unit returns the font unchanged.
	if(g.PageUnit == GraphicsUnit.Display || g.PageUnit == GraphicsUnit.Pixel)
	{
	    // Example: DpiX 120 gives logScale 0.8; with ScreenScale 1 and PageScale 1, scale is 0.8,
	    // which differs from 1 by more than 0.01, so a new font is built.
	    float logScale = 96/g.DpiX ;

	    float scale = Scaling.ScreenScale / g.PageScale * logScale;
	    
	    bool isScaled = font != null && (System.Math.Abs(scale - 1) > 0.01f) ;

	    if(isScaled)
	    { 
		scale = font.GetHeight() / (font.GetHeight(g) * Scaling.ScreenScale) * logScale ;
		// The new em size is at least 0.1; CreateFont can return null here.
		scale = System.Math.Max(font.Size * scale, 0.1f) ;
		font = CreateFont(font.FontFamily.Name, scale, font.Style, font.Unit) ;
	    }
	}

	return font;
    }

    /// <summary>
    /// Tries the requested style, then Regular, Italic and Bold, skipping whichever was already
    /// tried. If every constructor throws, it logs the failure and returns null.
    /// </summary>
    private static Font CreateFont(string family, float emSize, FontStyle style, GraphicsUnit unit)
    { 
	// try different styles to hopefully get something that will work

	try { return new Font(family, emSize, style, unit) ; } catch(Exception) { }

	if(style != FontStyle.Regular)
	{ 
	    try { return new Font(family, emSize, FontStyle.Regular, unit) ; } catch (Exception) { }
	}

	if(style != FontStyle.Italic)
	{
	    try { return new Font(family, emSize, FontStyle.Italic, unit) ; } catch (Exception) { }
	}

	if(style != FontStyle.Bold)
	{ 
	    try { return new Font(family, emSize, FontStyle.Bold, unit) ; } catch (Exception) { }
	}

	Logger.LogError(null, "FontInfo.CreateFont", "Can't create font '" + family + "' (" + style + ")", null) ;
	return null ;
    }

    public static string FormatFont(Font f)
    { 
	if(f == null)
	    return "<No Font>" ;
	else
	{ 
	    StringBuilder bld = new StringBuilder(64);

	    bld.Append('('); 
	    bld.Append(f.Name); 
	    if(f.Style != FontStyle.Regular)
	    {
		bld.Append(", "); 
		bld.Append(f.Style) ;
	    }
	    bld.Append(", "); 
	    bld.Append(Strings.Format(f.Size)); 
	    bld.Append(" "); 
	    bld.Append(f.Unit); 
	    bld.Append(')'); 

	    return bld.ToString() ;
	}
    }

    // non static

    string    _name ;
    FontStyle _style;

    // ctors 

    public FontInfo(string name)
    {
	_name  = name;
	_style = FontStyle.Regular;
    }

    public FontInfo(string name, FontStyle style)
    {
	_name  = name;
	_style = style ;
    }

    public string Name { get { return _name ; } }
    public FontStyle Style { get { return _style ; } }

    public Font ToFont(float size)
    {
	return ToFont(size, GraphicsUnit.Millimeter) ;
    }

    public Font ToFont(float size, GraphicsUnit unit)
    {
	// The Font constructor rejects a zero or negative em size, so the size is raised to at least
	// 0.001.
	size = System.Math.Max(size, 0.001f) ;

	return CreateFont(_name, size, _style, unit) ;
    }

    // IComparable

    public int CompareTo(object obj) 
    {
	if(obj == null)
	    throw new ArgumentException("Can't compare object to null") ;

	if(obj.GetType() != this.GetType())
	    throw new ArgumentException("Can't compare objects of different types") ;

	FontInfo other = obj as FontInfo ;
	
	// Names compare with culture-sensitive string.Compare; equal names fall back to the numeric
	// FontStyle values.
	int cmp = string.Compare(_name, other._name) ;
	if(cmp != 0)
	    return cmp ;

	if(_style == other._style)
	    return 0 ;

	return _style <= other._style ? -1 : 1 ;
    }

    public override string ToString()
    { 
	return string.Format("'{0}' ({1})", _name, _style);
    }

}
}
