/*
 * Reserves a minimum layout size of width by height without drawing anything: both Draw overloads
 * are empty, so GetMinimumSize is the only effect.
 */
namespace Drareno.Drawing
{
using System;
using System.Drawing ;
using Drareno.Util ;

public class FillAttrib : IScaledDrawable
{
    private float _w;
    private float _h;

    public FillAttrib()
    { 
        _w = 0 ;
        _h = 0 ;
    }

    public FillAttrib(float width)
    { 
       _w = width ;
       _h = 0 ;
    }

    public FillAttrib(float width, float height)
    { 
       _w = width ;
       _h = height ;
    }

    /// <summary>
    /// The setters clamp negative values to zero, for example -3 becomes 0; the constructors store
    /// their arguments as given.
    /// </summary>
    public float Width { get { return _w ; } set { _w = System.Math.Max(value, 0f) ; } }
    public float Height { get { return _h ; } set { _h = System.Math.Max(value, 0f) ; } }

    public SizeF GetMinimumSize(Graphics g, object context)
    {
	return new SizeF(_w, _h);
    }

    // IScaledDrawable implementation

    public void Draw(Graphics g, float width, float height)
    { 
    }

    public void Draw(Graphics g, float width, float height, object context)
    { 
    }

    public override string ToString()
    { 
	return "[" + Strings.Format(_w) + "; " + Strings.Format(_h) + "]" ;
    }
}
}
