namespace Drareno.Drawing
{
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing ;
using System.Drawing.Drawing2D;
using System.Text;
using Drareno.Drawing.Design;
using Drareno.Services;
using Drareno.Services.Drawing ;
using Drareno.Util ;

// DrawContext (Properties)
//
// well-known names:
//
// "ShadowBrush"		Brush	offset brush
//
// "TextStyle.Offset"		float	offset for offsetting text (e.g. 0.15f)
// "TextStyle.PenWidth"		float	width of pen for emphasizing text (e.g. 0.03f)
// "TextStyle.HatchStyle"	HatchStyle	HatchStyle for Hatching
//
// "Design.DesignMode"		bool	global design mode of Diagram
// "Design.ClipPen"		Pen	visualization of ClipRegion
// "Design.AreaPen"		Pen	visualization of DefAreas
// "Design.TextFont"		Font	visualization of Text
// "Design.TextBrush"		Brush	visualization of Text
//
// "Page.PaperOffset"		Size	Offset for paper to simulate margins
// "Page.Grid.Pen"		pen	drawing style for grid lines
// "Page.Grid.Major.Style"	int	drawing style for major grid lines (0, 1, 2)
// "Page.Grid.Major.Size"	float	grid size in world coordinates for major grid size (Or zero!)
// "Page.Grid.Minor.Style"	int	drawing style for minor grid lines (0, 1, 2)
// "Page.Grid.Minor.Size"	float	grid size in world coordinates for minor grid size (Or zero!)
// "Page.Grid.Metric"		bool	flag indicating whether to draw metric grid
// "Page.Title.Attrib"		TextAttrib
//					tex style for title section text
// "Page.Title.Margin"		float	distance from top
// "Page.Title.ShowFileName"	bool	show filename in title section
// "Page.Title.ShowUserName"	bool	show user name in title section
// "Page.Title.ShowMachineName"	bool	show machine name in title section
// "Page.Title.ShowDate"	bool	show date in title section
//
// "Page.Hpgl.Font.Scale"	int	hpgl font size as percentage of 0.19in (e.g. 100, 120, ...)
// "Page.Hpgl.Font.Name"	string	hpgl font name (e.g. "Arial")
// "Page.Hpgl.IgnoreColors"	bool	hpgl ignore colors flag
//

[ TypeConverter(typeof(DrawContextConverter)) ]
public class DrawContext
{ 
    // delegate class Evaluator

    public delegate object Evaluator();

    // static

    static DrawContext _instance = new DrawContext(true);
    public static DrawContext DefaultContext { get { return _instance ; } }

    // implementation

    protected Hashtable   _table ;
    private DrawContext _parent ;

    public DrawContext() : this(false) 
    { 
    }

    public DrawContext(bool initialize) : this(initialize, null)
    { 
    }

    public DrawContext(bool initialize, DrawContext parent)
    { 
	_parent = parent ;
	_table = new Hashtable();

	if(initialize)
	    Init() ;
    }

    /// <summary>
    /// Reading falls back to the parent chain when the name is unset here. An Evaluator value is
    /// invoked on each read, and its result is returned.
    /// </summary>
    public object this[string name]		// access to Properties
    { 
	get
	{
	    object val = _table[name] ;
	    if(val == null && _parent != null)
		val = _parent[name] ;
	    if(val is Evaluator)
		val = ((Evaluator)val)() ;
	    return val;
	}
	// Setting null removes the local value, so later reads fall back to the parent.
	set
	{
	    lock(this)
	    { 
		object old = _table[name] ;
		if(old != null)
		    _table.Remove(name) ;
		if(value != null)
		    _table.Add(name, value);
	    }
	}
    }

    public DrawContext Parent			// parent context
    { 
	get { return _parent ; } 
	set
	{ 
	    // Walks the proposed parent chain so that a cycle, which would make lookups recurse
	    // forever, is refused.
	    for(DrawContext p = value; p != null; p = p.Parent)
	    { 
		if(p == this)
		    throw new System.ArgumentException
			("DrawContext can not refer to itself");
	    }

	    _parent = value ; 
	}
    }

    public IDictionary Elements			// access to Properties map
    { 
	set
	{ 
	    // A non-empty map first resets to defaults and then overrides them. Null values are
	    // skipped, so those names keep their defaults. An empty map changes nothing.
	    if(value.Count > 0)
	    {
		Init();

		foreach(DictionaryEntry e in value)
		{
		    // ensure we set to defaults if null if not found!

		    if(e.Value != null)
			this[(string)(e.Key)] = e.Value ;
		}
	    }
	}
	get { return _table ; }
    }

    /// <summary>
    /// This is a shallow copy: values such as pens and fonts are shared with dc, and so is the
    /// parent reference. A null dc resets to defaults.
    /// </summary>
    public void Set(DrawContext dc)		// set context to dc
    { 
	if(dc != null)
	{
	    _table.Clear() ;
	    foreach(DictionaryEntry de in dc._table)
		_table.Add(de.Key, de.Value);
	    _parent = dc.Parent ;
	}
	else 
	{
	    Init();
	}
    }

    public DrawContext Copy()			// create copy
    {
	DrawContext copy = new DrawContext(false) ;
	copy.Set(this) ;

	return copy ;
    }

    public void Reset()
    {
	Init();
    }

    /// <summary>
    /// Clears all local values. Only a root context receives defaults; a child context stays empty
    /// and inherits everything from its parent.
    /// </summary>
    protected virtual void Init()		// initialize default values
    { 
	_table.Clear();

	if(_parent == null)			// only when no parent!
	{
	    IPenService   pens   = PenContainer.Instance ;
	    IBrushService brushs = BrushContainer.Instance ;
	    IFontService  fonts  = FontContainer.Instance ;
	    IColorService colors = ColorContainer.Instance ;

	    // The pens are cloned before their width and dash style are changed, so the instances
	    // obtained from the pen service are left unmodified.
	    Pen p1 = (Pen)pens.Get("DarkGreen").Clone() ;
	    p1.Width = 0.1f ;
	    p1.DashStyle = DashStyle.Dash ;
	    Pen p2 = (Pen)pens.Get("ForestGreen").Clone() ;
	    p2.Width = 0.1f ;
	    p2.DashStyle = DashStyle.DashDot ;

	    TextAttrib watermark = new TextAttrib("",
	        fonts.Get("A").ToFont(24),
		Color.FromArgb(128, 192, 192, 192), Align.MiddleCenter);
	    watermark.Clip = false ;
	    watermark.Wrap = true ;

	    TextAttrib title     = new TextAttrib("",
	        fonts.Get("A").ToFont(4.5f),
		Color.Gainsboro, Align.TopCenter);
	    title.Clip = false ;
	    title.Wrap = true ;

	    this["DrawBackground"]	   = true ;

	    this["ShadowBrush"]		   = new SolidBrush
		(Color.LightGray) ;

	    this["TextStyle.Offset"]	   = 0.1f ;
	    this["TextStyle.PenWidth"]	   = 0.02f ;
	    this["TextStyle.HatchStyle"]   = HatchStyle.Trellis ;

	    this["Design.DesignMode"]	   = false ;
	    this["Design.ClipPen"]	   = p1 ;
	    this["Design.AreaPen"]	   = p2 ;
    	    this["Design.TextFont"]	   = fonts.Get("B").ToFont(2.5f) ;
	    this["Design.TextBrush"]	   = brushs.Get("Tomato") ;

	    this["Page.PaperOffset"]	   = new PointF(-4.5f, -4.5f) ;
	    this["Page.Watermark"]	   = watermark ;
	    this["Page.Grid.Pen"]	   = pens.Get("Gainsboro;0.1") ;
	    this["Page.Grid.Major.Size"]   = 0f ;	// 10.0 or 1.0
	    this["Page.Grid.Major.Style"]  = 0 ;
	    this["Page.Grid.Minor.Size"]   = 0f ; 	// 1.0
	    this["Page.Grid.Minor.Style"]  = 0 ;
	    this["Page.Grid.Metric"]       = true ;

	    this["Page.Title.Attrib"]      = title ;
	    this["Page.Title.Margin"]      = 5.0f ;
	    this["Page.Title.ShowFileName"]= false ;
	    this["Page.Title.ShowUserName"]= false ;
	    this["Page.Title.ShowMachineName"]= false ;
	    this["Page.Title.ShowDate"]	   = false ;

	    this["Page.Hpgl.Font.Scale"]   = 100 ;
	    this["Page.Hpgl.Font.Name"]	   = "" ;
	    this["Page.Hpgl.IgnoreColors"] = false ;
	    this["Page.Hpgl.PaperScale"]   = 1.0f ;
	}
    }

    public bool IsReadOnly(string name)
    {
	// we suppose Evaluator type to be read only

	object val = _table[name] ;
	// A name with no local value counts as read-only too, because only local entries are checked,
	// not the parent.
	return val == null || val is Evaluator ; 
    }

    /// <summary>
    /// The typed getters return a neutral default when the value is missing or of another type, so
    /// they do not throw on a mismatch.
    /// </summary>
    public bool GetBool(string name)
    { 
	object val = this[name] ;
	return (val != null && val is bool) ? (bool)val : false ;
    }

    public int GetInt(string name)
    { 
	object val = this[name] ;
	return (val != null && val is int) ? (int)val : 0 ;
    }

    public float GetFloat(string name)
    { 
	object val = this[name] ;
	return (val != null && val is float) ? (float)val : 0 ;
    }

    public double GetDouble(string name)
    { 
	object val = this[name] ;
	return (val != null && val is double) ? (double)val : 0 ;
    }
 
    public Size GetSize(string name)
    { 
	object val = this[name] ;
	return (val != null && val is Size) ? (Size)val : Size.Empty ;
    }
 
    public SizeF GetSizeF(string name)
    { 
	object val = this[name] ;
	return (val != null && val is SizeF) ? (SizeF)val : SizeF.Empty ;
    }

    public string GetString(string name)
    { 
	object val = this[name] ;
	return (val != null && val is string) ? (string)val : string.Empty ;
    }

    public Color GetColor(string name)
    { 
	object val = this[name] ;
	return (val != null && val is Color) ? (Color)val : Color.Empty ;
    }

    public Pen GetPen(string name)
    { 
	object val = this[name] ;
	return (val != null && val is Pen) ? (Pen)val : Pens.Transparent ;
    }
	
    public Brush GetBrush(string name)
    { 
	object val = this[name] ;
	return (val != null && val is Brush) ? (Brush)val : Brushes.Transparent ;
    }

    public Font GetFont(string name)
    { 
	object val = this[name] ;
	return (val != null && val is Font) ? (Font)val : FontContainer.Instance.DefaultFont;
    }

    public Image GetImage(string name)
    { 
	object val = this[name] ;
	return (val != null && val is Image) ? (Image)val : ImageContainer.Instance.NotFound ;
    }

    public override string ToString() 
    {
	StringBuilder all = new StringBuilder(256);
	all.Append('{') ;
	all.Append(" parent=") ;
	all.Append(_parent != null ? "0x" + _parent.GetHashCode().ToString("X"):"<null>") ;
	all.Append(", ") ;
	bool fst = true ;
	foreach(string name in _table.Keys)
	{
	    if(!fst)
		all.Append(", ") ;
	    fst = false ;
	    all.Append(name) ;
	}
	    
	all.Append('}') ;
	return all.ToString();
    }
}
}
