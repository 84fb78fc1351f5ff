/*
 * Resolves the effective drawing style of one table cell, chosen with SetItemIndex, by asking the
 * cell's TableItem first, then its Row, then its Column and finally the Table, and taking the
 * first value that is not the unset marker (null, Unknown, None, NaN, an empty colour or
 * NumberFormat.UnusedFractDigits). Every getter shares the row and column cursor, so a caller sets
 * the cell once and can then read any number of properties for it. The setters are empty, so
 * assignments made through IFullAlignable have no effect here. When the cell's item is null, most
 * getters return the unset marker and do not consult the row, column or table.
 */
using System.Drawing;
using Drareno.Drawing;
using Drareno.Util;
using Drareno.Collections;

namespace Drareno.Collections {
	public class TableDrawContext : DrawContext, IFullAlignable, IColorTable {
		#region private fields
		private ITableFrame	    _tf;
		/// <summary>
		/// Taken from tf.Table once, in the constructor; if the frame's table is replaced later,
		/// this context keeps reading the earlier one.
		/// </summary>
		private Table			_t;
		/// <summary>
		/// Row and column of the current cell. Both start at 0 and change only through
		/// SetItemIndex.
		/// </summary>
		private int				_r;
		private int				_c;
        #endregion

        public TableDrawContext(DrawContext dc, ITableFrame tf)
            : base(false, dc) {
            _tf = tf;
			_t	= tf.Table;
			_r	= 0;
			_c	= 0;
        }

        public IFrame Frame
        {
            get { return _tf; }
        }

		/// <summary>
		/// Vertical borders consult the item, then the column, then the table; the row level is not
		/// consulted.
		/// </summary>
		public Pen VertBorderPen {
			get {
				TableItem  ti = _t[_r][_c];
				Column	   c	 = _t.GetColumn( _c );
				return (ti != null) ? 
					((ti.VertBorderPen	== null) ? ( (c.VertBorderPen == null) ? _t.VertBorderPen : c.VertBorderPen)	: ti.VertBorderPen)	: null;
			}
            set { }
		}

		/// <summary>
		/// Mirrors VertBorderPen: the item, then the row, then the table, with the column level not
		/// consulted.
		/// </summary>
		public Pen HorBorderPen {
			get {
				TableItem ti	= _t[_r][_c];
				Row r			= _t.GetRow( _r );
				return (ti != null) ? 
					((ti.HorBorderPen	== null) ? ( (r.HorBorderPen == null) ? _t.HorBorderPen : r.HorBorderPen)		: ti.HorBorderPen)	: null;
			}
            set { }
		}

        public Brush Brush
        {
            get
            {
                // When DrawBackground is false, null is returned even if a brush is set at some
                // level.
                bool draw = GetBool( "DrawBackground" );
                if (draw)
                {
                    TableItem ti = _t[_r][_c];
                    Row r = _t.GetRow(_r);
                    Column c = _t.GetColumn(_c);
                    // The brush order is item, row, column, table. For example, a null item brush,
                    // a null row brush and a set column brush give the column's brush, even when
                    // the table brush is also set.
                    return (ti != null) ?
                        ((ti.Brush == null) ? ((r.Brush == null) ? ((c.Brush == null) ? _t.Brush : c.Brush) : r.Brush) : ti.Brush) : null;
                }
                return null;
            }
            set { }
		}

		public HorAlign HorAlign {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) { 
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					// Example: an Unknown item alignment and a set row alignment give the row's
					// value, whatever the column holds, because the row is checked before the
					// column.
					return (ti.HorAlign == HorAlign.Unknown) ?
						((r.HorAlign == HorAlign.Unknown)	? (c.HorAlign == HorAlign.Unknown ? _t.HorAlign : c.HorAlign)	: r.HorAlign)		: ti.HorAlign;
				}
				return HorAlign.Unknown;
			}
            set { }
		}

		public VertAlign VertAlign {
			get {
				TableItem ti = _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					return (ti.VertAlign == VertAlign.Unknown)	?
						((r.VertAlign == VertAlign.Unknown)	? (c.VertAlign == VertAlign.Unknown	? _t.VertAlign	: c.VertAlign)	: r.VertAlign)		: ti.VertAlign;
				}
				return VertAlign.Unknown;
			}
            set { }
		}

		public Align Align {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
                    Column c        = _t.GetColumn(_c);
                    return (ti.Align == Align.Unknown) ?
                        ((r.Align == Align.Unknown) ? (c.Align == Align.Unknown ? _t.Align : c.Align) : r.Align) : ti.Align;
				}
				return Align.Unknown;
			}
            set { }
		}

		public ImageAlign ImageAlign {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					return (ti.ImageAlign == ImageAlign.Unknown)	? 
						((r.ImageAlign == ImageAlign.Unknown)	? (c.ImageAlign == ImageAlign.Unknown ? _t.ImageAlign : c.ImageAlign )	: r.ImageAlign) : ti.ImageAlign;
				}
				return ImageAlign.Unknown;
			}
            set { }
		}

		public float ImageScale {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					// NaN marks an unset scale, so an item scale of 0 counts as a real value and
					// wins over the row, column and table.
					return (float.IsNaN( ti.ImageScale ))		? 
						((float.IsNaN( r.ImageScale ))	    ? (float.IsNaN( c.ImageScale )   ? _t.ImageScale : c.ImageScale )	: r.ImageScale) : ti.ImageScale;
				}
				return float.NaN;
			}
            set { }
		}

		public Font Font {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					return (ti.Font == null)		?
						((r.Font == null)		? (c.Font == null ? _t.Font : c.Font )	: r.Font)		: ti.Font;
				}
				return null;
			}
            set { }
		}

		public Color TextColor {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					// ColorContainer.IsEmpty decides what counts as unset here, so the table's
					// TextColor, which the Table constructor sets to black, is the usual last
					// fallback.
					return ColorContainer.IsEmpty( ti.TextColor )	?
						(ColorContainer.IsEmpty( r.TextColor )	? (ColorContainer.IsEmpty( c.TextColor ) ? _t.TextColor : c.TextColor )	: r.TextColor)	: ti.TextColor;
				}
				return Color.Empty;
			}
            set { }
		}

		public TextStyle TextStyle {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					return (ti.TextStyle == TextStyle.None) ?
						((r.TextStyle == TextStyle.None)	? (c.TextStyle == TextStyle.None ? _t.TextStyle : c.TextStyle )	: r.TextStyle)	: ti.TextStyle;
				}
				return TextStyle.None;
			}
            set { }
		}

		public NumberStyle NumberStyle {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					return (ti.NumberStyle == NumberStyle.Unknown)	    ?
						((r.NumberStyle == NumberStyle.Unknown)	? (c.NumberStyle == NumberStyle.Unknown ? _t.NumberStyle : c.NumberStyle )	: r.NumberStyle)	: ti.NumberStyle;
				}
				return NumberStyle.Unknown;
			}
            set { }
		}
		
		public int FractDigits {
			get {
				TableItem ti	= _t[_r][_c];
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					// The sentinel is read once and compared at each level; if no level sets a
					// digit count, the sentinel itself is returned.
					int unused		= NumberFormat.UnusedFractDigits;
					return (ti.FractDigits == unused)	?
						((r.FractDigits == unused)	? (c.FractDigits == unused ? (_t.FractDigits == unused ? unused : _t.FractDigits ) : c.FractDigits )	: r.FractDigits)		: ti.FractDigits;
				}
				return NumberFormat.UnusedFractDigits;
			}
            set { }
		}

		public ItemOrient Orientation {
			get {
				TableItem ti	= _t[_r][_c];
                ItemOrient unused = ItemOrient.None;
				if (ti != null) {
					Row r			= _t.GetRow( _r );
					Column c		= _t.GetColumn( _c );
					return (ti.Orientation == unused)	?
						((r.Orientation == unused)	? (c.Orientation == unused ? _t.Orientation : c.Orientation )	: r.Orientation)		: ti.Orientation;
				}
				return unused;
			}
            set { }
		}
		/// <summary>
		/// Call this with a row and column that exist in the table before reading any property,
		/// because every getter indexes the table with these values.
		/// </summary>
		public void SetItemIndex( int row, int col ) {
			_r				= row;
			_c				= col;
        }

        public Color GetColor(double key) {
            TableItem ti	= _t[_r][_c];
            // Unlike the properties above, an empty cell still falls back to the row, column and
            // table colour tables.
            if (ti != null && ti.ColorTable != null && !ti.ColorTable.IsEmpty)
                return ti.ColorTable.GetColor( key );
            Row r = _t.GetRow( _r );
            if (r.ColorTable != null && !r.ColorTable.IsEmpty)
                return r.ColorTable.GetColor( key );
            Column c		= _t.GetColumn( _c );
            if (c.ColorTable != null && !c.ColorTable.IsEmpty)
                return c.ColorTable.GetColor( key );
            // If no level has a non-empty colour table, the result is the cell's resolved
            // TextColor, which is Color.Empty when the item is null.
            if (_t.ColorTable != null && !_t.ColorTable.IsEmpty)
                return _t.ColorTable.GetColor( key );
            else
                return TextColor;    
        }
    }
}
