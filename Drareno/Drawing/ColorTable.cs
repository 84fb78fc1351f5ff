/*
 * Maps double keys to colors through a SortedList, with a min and a max color for keys outside the
 * stored range. GetColor walks the ascending keys to find the entries on either side of a key,
 * then interpolates between them or snaps to one side according to Mode. Add, Remove and Contains
 * all match keys within a tolerance through Lookup, so near-equal keys replace one another.
 * EntryList gives a list snapshot whose Add and Clear write back into the table. Set either copies
 * another table or restores the defaults: black min and max colors and Interpolate mode.
 */
namespace Drareno.Drawing
{
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Drareno.Services.Drawing;
using Drareno.Util;

public class ColorTable : IColorTable
{
    public enum MapMode
    {
        Interpolate = 0, // color interpolation
	ToLower = 1,	 // to lower key
	ToUpper = 2	 // to upper key
    }

    /// <summary>
    /// SortedList keeps keys ascending; GetColor's early break depends on that order.
    /// </summary>
    private SortedList _map ;		// mapping: double -> Color
    private MapMode    _mode;		// map mode
    private Color	_minColor;	// min color
    private Color	_maxColor;	// max color

    #region Constructors

    public ColorTable()			// construct table using default values
    { 
	_map = new SortedList() ;
	Set(null) ;
    }

    public ColorTable(ColorTable table)	// clone another table
    { 
	_map = new SortedList() ;
	Set(table) ;
    }

    #endregion

    #region Public Properties

    public bool IsEmpty			// table is empty ?
    { get { return _map.Count == 0 ; } }

    public Color MinColor		// min color
    { get { return _minColor; } set { _minColor = value ; } }

    public Color MaxColor		// max color
    { get { return _maxColor; } set { _maxColor = value ; } }

    public MapMode Mode			// store mode
    { get { return _mode; } set { _mode = value ; } }

    public string Id			// id representing contents
    {
	get
	{
	    IColorService colors = ColorContainer.Instance ;

	    StringBuilder id = new StringBuilder() ;

	    id.Append("(min, ") ;
	    id.Append(colors.ToName(_minColor)) ;
	    id.Append(") ");
	
	    foreach(DictionaryEntry e in _map)
	    {
		id.Append('(') ;
		id.Append(Strings.Format((double)(e.Key))) ;
		id.Append(", ") ;
		id.Append(colors.ToName((Color)(e.Value))) ;
		id.Append(") ") ;
	    }

	    id.Append("(max, ") ;
	    id.Append(colors.ToName(_maxColor)) ;
	    id.Append(')') ;

	    return id.ToString() ;
	}
    }
    
    public IDictionary Elements
    { 
	get { return _map ; }
	// Adds without clearing first, so a key already present makes SortedList.Add throw; Set clears
	// the map before assigning.
	set
	{
	    foreach(DictionaryEntry e in value)
	    {
		_map.Add(e.Key, e.Value);
	    }
	}
    }
    
    public EntryList Entries
    { 
        // note: entries don't recognize the current MapMode!
	get { return new EntryList(this); }
    }

    #endregion

    #region Public Methods

    public void Clear()
    { 
	_map.Clear();
    }

    /// <summary>
    /// Removing first means adding a key within the tolerance of an existing one replaces that
    /// entry instead of throwing.
    /// </summary>
    public void Add(double key, Color val)
    { 
	Remove(key);
	_map.Add(key, val);
    }

    public void Remove(double key)
    {
	double find = Lookup(key);

	if(!double.IsNaN(find))
	    _map.Remove(find);
    }

    public bool Contains(double key)
    { 
	return !double.IsNaN(Lookup(key));
    }

    /// <summary>
    /// Linear scan that returns the stored key matching within the AbsGreaterEps tolerance, or NaN
    /// when nothing matches; callers test the result with IsNaN.
    /// </summary>
    private double Lookup(double key)
    { 
	foreach(DictionaryEntry e in _map)
	{ 
	    double k = (double)e.Key;

	    if(!Drareno.Util.Math.AbsGreaterEps(k - key))
		return k;
	}

	return double.NaN;
    }

    /// <summary>
    /// Example: map {0: (255,0,0,0), 10: (255,200,100,0)}, key 2.5 gives lower 0 and upper 10, dk
    /// 0.25, R = (int)(0+50+.5) = 50, G = (int)(25+.5) = 25, so the result is (255,50,25,0).
    /// </summary>
    public Color GetColor(double key) // main method: get color for key
    {
	// find region

	DictionaryEntry lower = new DictionaryEntry 
	    (double.NegativeInfinity, _minColor) ;
	DictionaryEntry upper = new DictionaryEntry 
	    (double.PositiveInfinity, _maxColor) ;

	// After the loop, lower is the last entry with k <= key and upper the first with k > key. The
	// infinite sentinels carrying the min and max colors stand in when the key lies before the
	// first entry or at or after the last one.
	foreach(DictionaryEntry e in _map)
	{ 
	    double k = (double)e.Key;
	    if(k > key) 
	    { 
		upper = e ;
		break;
	    }
	    lower = e ;
	}

	// ensure Mode

	Color c = _minColor ;
	switch(_mode ) 
	{
	case MapMode.Interpolate : // color interpolation

	    double kl = (double)lower.Key;
	    Color  cl = (Color)lower.Value;
	    double ku = (double)upper.Key;
	    Color  cu = (Color)upper.Value;

	    // A key below the first entry gets that entry's color only if it equals it within the
	    // tolerance, otherwise MinColor. A key at or after the last entry gets the last color on a
	    // match, otherwise MaxColor. An empty map leaves lower at negative infinity and lands in
	    // the first branch.
	    if(double.IsNegativeInfinity(kl))
		c = Drareno.Util.Math.EqualsEps(key, ku) ? cu : MinColor;
	    else if(double.IsPositiveInfinity(ku))
		c = Drareno.Util.Math.EqualsEps(key, kl) ? cl : MaxColor;
	    else
	    { 
		// interpolation 
		
		int   al = cl.A, rl = cl.R, gl = cl.G, bl = cl.B ;
		int   da = cu.A - al, dr = cu.R - rl, dg = cu.G - gl, db = cu.B - bl ;
		double dk = (key - kl)/(ku - kl);

		// Adding .5 before truncating rounds non-negative values to the nearest integer.
		int   a = (int)(al + dk*da + .5);
		int   r = (int)(rl + dk*dr + .5);
		int   g = (int)(gl + dk*dg + .5);
		int   b = (int)(bl + dk*db + .5);

		// Color.FromArgb throws for components outside 0..255, so each one is clamped.
		a = System.Math.Min(System.Math.Max(a, 0), 255) ;
		r = System.Math.Min(System.Math.Max(r, 0), 255) ;
		g = System.Math.Min(System.Math.Max(g, 0), 255) ;
		b = System.Math.Min(System.Math.Max(b, 0), 255) ;
		
		c = Color.FromArgb(a, r, g, b);
	    }
	    break ;

	// .. to Lower
	case MapMode.ToLower : 
	    // A key exactly on an entry makes that entry lower, so ToLower returns its own color and
	    // ToUpper returns the next one, or MaxColor after the last entry.
	    c = (Color)lower.Value;
	    break ;

	// ... to Upper
	case MapMode.ToUpper : 
	    c = (Color)upper.Value;
	    break ;
	}

	return c ;
    }

    public void Set(ColorTable s)
    { 
	// Elements only adds, so the map is cleared before another table's entries are copied in.
	_map.Clear();

	if(s != null)
	{ 
	    MinColor = s.MinColor;
	    MaxColor = s.MaxColor ;
	    Mode     = s.Mode;

	    Elements = s.Elements;
	}
	else
	{
	    MinColor = Color.Black ;
	    MaxColor = Color.Black ;
	    Mode     = MapMode.Interpolate;
	}
    }

    public override string ToString()
    { 
	return "[ColorTable]" ;
    }

    #endregion
	
    // inner class Entry
    
    [ TypeConverter(typeof(ExpandableObjectConverter)) ]
    public class Entry
    { 
	private double _key ;
	/// <summary>
	/// Remembers the key given at construction so EntryList.Add can remove the table entry under
	/// that key after Key has been edited; NaN from the default constructor means there is nothing
	/// to remove.
	/// </summary>
	private double _origKey ;
	private Color  _val ;

	public Entry()
	{ 
	    _key = 0 ;
	    _origKey = double.NaN ;
	    _val    = Color.Transparent ;
	}
	public Entry(double key, Color val) 
	{ 
	    _origKey = _key = key ;
	    _val    = val ;
	}

	public double Key
	{ 
	    set { _key = value ; }
	    get { return _key ; } 
	}
	public Color Value
	{ 
	    set { _val = value ; }
	    get { return _val ; } 
	}

	internal double OriginalKey
	{ 
	    get { return _origKey ; }
	}
	    
	public override string ToString()
	{ 
	    return "<" + Drareno.Util.Strings.Format(_key) + ": " + _val.Name + ">" ;
	}
    }

    // inner class EntryList

    public class EntryList : ArrayList
    {
	ColorTable _table ;

	/// <summary>
	/// Copies the table's entries once. Later changes through the indexer stay in the list; only
	/// Add and Clear reach the table.
	/// </summary>
	internal EntryList(ColorTable table)
	{ 
	    _table = table ;

	    foreach(DictionaryEntry e in table.Elements)
	    { 
		base.Add(new Entry((double)e.Key, (Color)e.Value));
	    }
	}

	public new Entry this[int index]
	{
	    get { return base[index] as Entry ; }
	    set { base[index] = value ; }
	}

	/// <summary>
	/// Example: an entry created with key 1 and then edited to key 2 removes 1 from the table, adds
	/// 2, then appends the entry to the list.
	/// </summary>
	public override int Add(object obj) 
	{
	    Entry e = obj as Entry ;

	    if(!double.IsNaN(e.OriginalKey))
		_table.Remove(e.OriginalKey);
	    _table.Add(e.Key, e.Value);

	    return base.Add(obj);
	}

	public override void Clear()
	{ 
	    _table.Clear();
	    base.Clear();
	}
    }
}
}
