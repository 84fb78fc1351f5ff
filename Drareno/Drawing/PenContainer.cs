/*
 * Keeps a process-wide, name-keyed registry of Pen objects and converts between pens and text
 * names. A name resolves in order through the stored list, a digit shortcut such as P304, a
 * brush-based "!brush;width" form, "*" for an empty pen, and a "color;width;dash;align;join"
 * string, and the resolved pen is cached back under that name. ToName works the other way,
 * preferring a stored name, then a shortcut, then the plain string. Widths are applied through the
 * pen transform, so GetPenWidth and SetPenWidth must be used rather than Pen.Width. Colors and
 * their indexes come from the shared color service.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Drareno.Util;
using Drareno.Xml;
using Drareno.Services;
using Drareno.Services.Drawing;
using Drareno.Drawing.Design;

namespace Drareno.Drawing
{
	public class PenContainer : ContainerBase, IPenService
	{
		#region Singleton

		static private PenContainer _instance;
		static private IColorService _colors;

		/// <summary>
		/// The lock serialises first creation, and the private constructor stores itself into
		/// _instance, so the result of the new expression is not needed.
		/// </summary>
		static public IPenService Instance
		{
			get
			{
				lock(typeof(PenContainer))
				{
					if( _instance == null )
						new PenContainer();
					return _instance;
				}
			}
		}

		private PenContainer()
		{
			// Because of this guard, a second construction leaves the existing instance and its
			// state untouched.
			if(_instance == null)
			{
				_instance = this;
				_colors = ColorContainer.Instance;
				Init();
			}
		}

		#endregion

		#region Properties

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Empty
		{
			get {return Get("Empty");}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Default
		{
			get {return Get("Default");}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Orchid
		{
			// The index-based properties look up the pen named by the color service's name for
			// that index, and FromName builds it on first use.
			get {return Get(_colors.GetByIndex(0));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen White
		{
			get {return Get("White");}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Black
		{
			get {return Get(_colors.GetByIndex(2));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Red
		{
			get {return Get(_colors.GetByIndex(3));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Green
		{
			get {return Get(_colors.GetByIndex(4));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Blue
		{
			get {return Get(_colors.GetByIndex(5));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Yellow
		{
			get {return Get(_colors.GetByIndex(6));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Orange
		{
			get {return Get(_colors.GetByIndex(7));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen GreenYellow
		{
			get {return Get(_colors.GetByIndex(8));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen Cyan
		{
			get {return Get(_colors.GetByIndex(9));}
		}

		[TypeConverter(typeof(PenConverterStd))]
		public Pen GridPen
		{
			get {return Get("GridPen");}
		}

		public Pen this[string name]
		{
			get {return Get(name);}
			set {Set(name,value);}
		}

		/// <summary>
		/// The index is mapped to a name by the color service, so get and set work on the same
		/// name-keyed entry as this[string].
		/// </summary>
		public Pen this[int index]
		{
			get {return Get(_colors.GetByIndex(index));}
			set {Set(_colors.GetByIndex(index),value);}
		}

		public int IndexCount
		{
			get {return _colors.IndexCount;}
		}

		#endregion

		#region Initialisierung

		override protected void CreateDefaultProfile()
		{
			// Each Get builds the pen through FromName and caches it, so the list is filled as a
			// side effect.
			foreach(string colorname in _colors.IndexedColors) Get(colorname);
			for(int i=0;i<_colors.IndexCount;i++) Get(i.ToString());
			Get("Empty");
			Set("GridPen",new Pen(_colors.Get("LightGray"),0.15f));
			// Default shares the same Pen object as P1: color index 1, solid, width DW, centred.
			Set("Default",Get("P1"));
		}

		#endregion

		#region Xml Interfaces

		override public void ExportToXml(Stream stream)
		{
			Data data = new Data();
			data.List = _list;
			XmlFacade.Format(data,stream);
		}

		override public void ImportFromXml(Stream stream)
		{
			Data data = (Data)XmlFacade.Parse(stream);
			// Import replaces the whole list, dropping pens registered earlier.
			_list = data.List;
		}

		#endregion

		#region Pen <-> String

		/// <summary>
		/// The digits after P are read by FromName as color, dash, width and alignment indexes;
		/// only the first four count.
		/// </summary>
		private static readonly Regex SHORTCUT = new Regex(@"^P[0-9]+$");

		/// <summary>
		/// DW is the smallest effective width: SetPenWidth never goes below it and ParsePenWidth
		/// falls back to it.
		/// </summary>
		static private readonly float DW = 0.075f;
		/// <summary>
		/// Widths 0 and 0.001 are below DW, so SetPenWidth turns both into 0.075.
		/// </summary>
		static private readonly float[] WIDTHS = new float[] {0,0.001f,0.15f,0.325f,0.5f,0.75f,1.0f,1.5f,2.0f,2.5f};
		/// <summary>
		/// Entries 0 and 1 of this table and of DASH_STYLES both hold the default. ToName emits 0
		/// for it, and FromName's default for a missing digit, 1, gives the same value.
		/// </summary>
		static private readonly PenAlignment[] ALIGNMENTS = new PenAlignment[] {PenAlignment.Center,PenAlignment.Center,PenAlignment.Inset,PenAlignment.Left,PenAlignment.Outset,PenAlignment.Right};
		static private readonly DashStyle[] DASH_STYLES = new DashStyle[] {DashStyle.Solid,DashStyle.Solid,DashStyle.Dash,DashStyle.DashDot,DashStyle.DashDotDot,DashStyle.Dot};

		static public float DefaultPenWidth
		{
			get {return DW;}
		}

		static public bool IsEmpty(Pen p)
		{
			return p==null || ColorContainer.IsEmpty(p.Color);
		}

		static public float GetPenWidth(Pen p)
		{
			// The effective width is the raw width times the smaller of the x and y scale
			// (Elements 0 and 3); for example, Width 1 scaled by 0.5 gives 0.5.
			float[] trans = p.Transform.Elements;
			float f = System.Math.Min(trans[0],trans[3]);
			return p.Width * f;
		}

		static public void SetPenWidth(Pen p, float width)
		{
			// Width itself is kept and the transform scales it, so GetPenWidth returns max(width,
			// DW); for example, Width 1 and width 0.5 give a scale of 0.5. A zero-width pen is
			// left unchanged, which also avoids dividing by zero.
			if( p.Width > 0.0f )
			{
				width = System.Math.Max(width,DW) / p.Width;
				p.ResetTransform();
				p.ScaleTransform(width,width);
			}
		}

		static public bool Equals(Pen p1, Pen p2)
		{
			if( p1==null || p2==null )
				return p1==p2;

			try
			{
				// Width and Transform are both compared, so pens with the same effective width but
				// different raw widths count as unequal.
				return	(ColorContainer.Equals(p1.Color, p2.Color)) &&
						(p1.Alignment == p2.Alignment) &&
						(p1.Width == p2.Width) &&
						(p1.LineJoin == p2.LineJoin) &&
						(p1.MiterLimit == p2.MiterLimit) &&
						(p1.DashStyle == p2.DashStyle) &&
						(p1.DashCap == p2.DashCap) &&
						(p1.DashOffset == p2.DashOffset) &&
						(p1.EndCap == p2.EndCap) &&
						(p1.StartCap == p2.StartCap) &&
						(p1.PenType == p2.PenType) &&
						p1.Transform.Equals(p2.Transform);
			}
			catch(Exception) {}

			try
			{
				// Reached only when reading a property above threw; the brushes then decide.
				return BrushContainer.Equals(p1.Brush, p2.Brush);
			}
			catch(Exception) {}

			return false;
		}

		private static float ParsePenWidth(string width)
		{
			// Null, empty or unparseable (NaN) text yields DW.
			if( width!=null && width.Length>0 )
			{
				float f = Strings.ParseFloat(width);
				if(!float.IsNaN(f))
					return f;
			}

			return DW;
		}

		private static DashStyle ParseDashStyle(string dash)
		{
			if( dash!=null && dash.Length>0 )
				try
				{
					// Parsing ignores case; unknown names fall back to the default below.
					return (DashStyle) Enum.Parse(typeof(DashStyle), dash, true);
				}
				catch(ArgumentException) {}

			return DashStyle.Solid;
		}

		private static PenAlignment ParsePenAlignment(string align)
		{
			if( align!=null && align.Length>0 )
				try
				{
					return (PenAlignment) Enum.Parse(typeof(PenAlignment), align, true);
				}
				catch(ArgumentException) {}

			return PenAlignment.Center;
		}

		private static LineJoin ParseLineJoin(string join)
		{
			if( join!=null && join.Length>0 )
				try
				{
					return (LineJoin) Enum.Parse(typeof(LineJoin), join, true);
				}
				catch(ArgumentException) {}

			return LineJoin.Miter;
		}

		public string ToName(Pen pen)
		{
			string name = null;
			if(pen!=null)
			{
				// Search matching name
				DictionaryEntry entry = Lookup(pen);
				// A stored entry, matched by reference or by equal properties, wins over any
				// generated name.
				if(!IsEmptyEntry(entry))
					name = entry.Key as string;
				if(name==null)
				{
					// Search shortcut
					try
					{
						// A shortcut can only describe a miter join with a color, dash, width and
						// alignment found in the tables. Any miss leaves name null for the plain
						// form.
						if(pen.LineJoin==LineJoin.Miter)
						{
							int nC=-1;
							for(int c=0; c<_colors.IndexCount; c++)
								if(pen.Color==_colors[c])
								{
									nC = c;
									break;
								}
							if(nC>=0)
							{
								int nD=-1;
								for(int i=0;i<DASH_STYLES.Length;i++)
									if(pen.DashStyle==DASH_STYLES[i])
									{
										nD = i;
										break;
									}
								if(nD>=0)
								{
									int nW=-1;
									for(int i=0;i<WIDTHS.Length;i++)
									{
										float f = GetPenWidth(pen);
										if(Drareno.Util.Math.EqualsEps(f, WIDTHS[i]))
										{
											nW = i;
											break;
										}
									}
									if(nW>=0)
									{
										int nA=-1;
										for(int i=0;i<ALIGNMENTS.Length;i++)
											if(pen.Alignment==ALIGNMENTS[i])
											{
												nA = i;
												break;
											}
										if(nA>=0)
										{
											// Trailing zero indexes are dropped. Example: color
											// index 3, Solid (0), width 0.5 (index 4) and Center
											// (0) give P304, which FromName reads back with
											// alignment defaulting to 1, also Center.
											if(nA>0)
												name = "P" + nC + nD + nW + nA;
											else if(nW>0)
												name = "P" + nC + nD + nW;
											else if(nD>0)
												name = "P" + nC + nD;
											else
												name = "P" + nC;
										}
									}
								}
							}
						}
					}
					catch(Exception)
					{
					}

					if( name==null )
					{
						// Generate plain representation
						try
						{
							string s = _colors.ToName(pen.Color);
							s += ";";
							// A default width, Solid, Center and Miter each leave their field
							// empty.
							if( GetPenWidth(pen)!=DefaultPenWidth ) s += XmlUtil.FromFloat(GetPenWidth(pen));
							s += ";";
							if(pen.DashStyle!=DashStyle.Solid) s += pen.DashStyle;
							s += ";";
							if(pen.Alignment!=PenAlignment.Center) s += pen.Alignment;
							s += ";";
							if(pen.LineJoin!=LineJoin.Miter) s += pen.LineJoin;

							// Trailing separators are cut off; for a color named X with a dashed
							// line, "X;;Dash;;" becomes "X;;Dash".
							int j = s.Length;
							for(; s[j-1]==';'; j--) ;
							name = s.Substring(0,j);
						}
						catch(Exception ex)
						{
							// The fallback encodes the pen by its brush name and effective width
							// in the "!" form that FromName reads. If the brush has no name, the
							// result is "?".
							Logger.LogError(this,"ToName","Resolving of Pen failed!",ex);

							float width = GetPenWidth(pen);
							string brushname = BrushContainer.Instance.ToName(pen.Brush);
							if(brushname!=null)
								name = "!" + brushname + ";" + XmlUtil.FromFloat(width);
							else
								name = "?";
						}
					}
				}
			}
			else
				name = "";
			return name;
		}

		public Pen FromName(string name)
		{
			Pen pen = null;
			if(StringNotEmpty(name))
			{
				string newname = null;
				// "alias := spec" resolves spec and stores the result under alias; i>0 requires a
				// non-empty alias.
				int i = name.IndexOf(":=");
				if(i>0)
				{
					newname = name.Substring(0,i).Trim();
					name    = name.Substring(i+2).Trim();
				}
				if(name.Length>0)
				{
					// Search named pen
					if(_list.Contains(name))
						pen = _list[name] as Pen;
					// Resolve as shortcut
					else if(SHORTCUT.Match(name).Success)
					{
						// The regex guarantees at least one digit, so i1 is always read. Missing
						// dash, width and alignment digits default to 1, 0 and 1, which give
						// Solid, DW and Center.
						int i1 = name.Length>1 ? (int)Char.GetNumericValue(name[1]) : 1;
						int i2 = name.Length>2 ? (int)Char.GetNumericValue(name[2]) : 1;
						int i3 = name.Length>3 ? (int)Char.GetNumericValue(name[3]) : 0;
						int i4 = name.Length>4 ? (int)Char.GetNumericValue(name[4]) : 1;
						try
						{
							// Out-of-range digits are clamped to the last table entry; for
							// example, dash digit 9 becomes Dot.
							i1 = System.Math.Min(i1,_colors.IndexCount-1);
							i2 = System.Math.Min(i2,DASH_STYLES.Length-1);
							i3 = System.Math.Min(i3,WIDTHS.Length-1);
							i4 = System.Math.Min(i4,ALIGNMENTS.Length-1);
							pen = new Pen(_colors[i1]);
							SetPenWidth(pen,WIDTHS[i3]);
							pen.Alignment = ALIGNMENTS[i4];
							pen.DashStyle = DASH_STYLES[i2];
						}
						catch(Exception)
						{
						}
					}
						// Resolve as complex brush
					else if(name[0]=='!')
					{
						// "!brush;width" builds a pen from a named brush, and the width falls back
						// to DW when it is missing.
						i = name.IndexOf(';');
						string sw = null;
						string bn = name;
						if(i>=0)
						{
							bn = name.Substring(1,i-1);
							sw = name.Substring(i+1);
						}
						Brush brush = BrushContainer.Instance.Get(bn);
						if(brush!=null)
							pen = new Pen(brush,ParsePenWidth(sw));
					}
						// Resolve as empty pen
					else if(name=="*")
					{
						// "*" yields a new pen with an empty color, which the store step below
						// does not cache.
						pen = new Pen(Color.Empty);
						SetPenWidth(pen,DefaultPenWidth);
					}

					// Resolve as string representation
					if(pen==null)
					{
						// Commas and semicolons both separate fields, and missing fields get the
						// Parse defaults. A pen is made only if the color resolves or is literally
						// "Empty".
						string[] pa = name.Split(',',';');
						string s  =        pa[0].Trim(",;".ToCharArray());
						string sw = pa.Length>1 ? pa[1].Trim(",;".ToCharArray()) : null;
						string sd = pa.Length>2 ? pa[2].Trim(",;".ToCharArray()) : null;
						string sa = pa.Length>3 ? pa[3].Trim(",;".ToCharArray()) : null;
						string sj = pa.Length>4 ? pa[4].Trim(",;".ToCharArray()) : null;

						Color color = _colors.Get(s);
						if( s=="Empty" || !ColorContainer.IsEmpty(color) )
						{
							pen = new Pen(color);
							SetPenWidth(pen, ParsePenWidth(sw));
							pen.DashStyle = ParseDashStyle(sd);
							pen.Alignment = ParsePenAlignment(sa);
							pen.LineJoin  = ParseLineJoin(sj);
						}
					}
				}

				// Store new pen
				if(StringNotEmpty(newname))
					Set(newname,pen);
				else if(pen!=null && StringNotEmpty(name) && name!="*")
					Set(name,pen);
			}
			return pen;
		}

		#endregion

		#region Public access interface

		override public object GetValue(object val)
		{
			return Get(val as string);
		}

		public Pen Get(Pen pen)
		{
			// Pens are interned here: an equal stored pen is returned in place of the argument.
			// Otherwise the argument itself is stored under its generated name.
			if(pen!=null)
			{
				DictionaryEntry entry = Lookup(pen);
				if(!IsEmptyEntry(entry))
					return entry.Value as Pen;
				Set(ToName(pen),pen);
			}
			return pen;
		}

		private DictionaryEntry Lookup(Pen pen)
		{
			// 1) Search for same reference
			foreach(DictionaryEntry entry in _list)
			{
				string    key  = (string) entry.Key;
				Pen cont = (Pen)entry.Value;
				// Keys for which IsIndex holds are skipped in both passes. The reference pass runs
				// first, so the identical object is preferred over a merely equal one.
				if(!IsIndex(key) && pen==cont)
					return entry;
			}
			// 2) Search for identical property values
			foreach(DictionaryEntry entry in _list)
			{
				string    key = (string) entry.Key;
				Pen cont = (Pen)entry.Value;
				if(!IsIndex(key) && Equals(pen,cont))
					return entry;
			}

			return EmptyEntry;
		}

		public Pen Get(string name)
		{
			Pen pen = null;
			if(StringNotEmpty(name))
			{
				// A cache hit returns directly; a miss goes through FromName, which stores what it
				// resolves.
				object o = _list[name];
				if( o!=null )
					pen = o as Pen;
				else
					pen = FromName(name);
			}
			return pen;
		}

		public Pen Get(int index)
		{
			return Get(_colors.GetByIndex(index));
		}

		public void Set(string name, string color, float width, string dash, string align)
		{
			if(StringNotEmpty(name))
			{
				// An empty color falls back to the name, so the pen takes the color called by that
				// name.
				if(!StringNotEmpty(color))
					color = name;
				Color   c2  = (StringNotEmpty(color)) ?                     _colors.Get(color) : Color.Empty;
				DashStyle d = (StringNotEmpty(dash))  ? (DashStyle)       ParseDashStyle(dash) : DashStyle.Solid;
				PenAlignment a = (StringNotEmpty(align)) ? (PenAlignment)ParsePenAlignment(align) : PenAlignment.Center;

				Pen pen  =(Pen)_list[name];
				// An existing Pen is changed in place, so code holding that object sees the new
				// values.
				if(pen!=null)
				{
					pen.Color = c2;
					pen.DashStyle = d;
					pen.Alignment = a;
					SetPenWidth(pen,width);
				}
				else
				{
					pen = new Pen(c2);
					pen.DashStyle = d;
					pen.Alignment = a;
					SetPenWidth(pen,width);
					Set(name,pen);
				}
			}
		}

		public void Set(string name, Pen pen)
		{
			if(StringNotEmpty(name))
			{
				// Any existing entry is replaced; a null pen just removes it.
				if(_list.Contains(name)) _list.Remove(name);
				if(pen!=null) _list.Add(name,pen);
			}
		}

		#endregion

		#region Debugging Interface

		override public string ToString()
		{
			return "[PenContainer] " + base.ToString();
		}

		#endregion
		
		#region Data

		/// <summary>
		/// A serialisable wrapper that carries the pen list through XmlFacade in both directions.
		/// </summary>
		public class Data : ContainerData
		{
			public System.Collections.SortedList List;

			public Data()
			{
			}
		}

		#endregion
	}
}
