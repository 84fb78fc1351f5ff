/*
 * Holds an ordered list of drawable items for one table element, together with the formatting it
 * lends them. Alignment, font, text, number and image settings all live in one FullAlignedAttrib,
 * while brush, border pens, cell span, orientation and an alias key are plain fields. Add, Insert
 * and Remove skip null and duplicate items, and they raise a change event only when the list
 * actually changes. Draw hands the same size and context to every item in list order. Three
 * ArrayList subclasses give typed indexers for rows, columns and table items.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

using Drareno.Util;
using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Drawing.Design;

namespace Drareno.Collections {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TableItem : ListBase, ITableElementList, IFullAlignable, IImageFormat, ITextFormat, INumberFormat, IAliasCollection {
		private FullAlignedAttrib _attrib = new FullAlignedAttrib();
		private Pen _right = null, _bottom = null;
		private Brush _brush = null;
		/// <summary>
		/// A cell spans one column and one row until CellWidth or CellHeight is set.
		/// </summary>
		private int _iWidth = 1, _iHeight = 1;
		private int _index = -1;
		private string _key = null;
		private ColorTable _colTable = null;
		private ItemOrient _orient = ItemOrient.None;

		/// <summary>
		/// Each constructor sets the text color to Color.Empty rather than leaving
		/// FullAlignedAttrib's default in place.
		/// </summary>
		public TableItem() : base(CollectionBase.DefaultCapacity) { TextColor = Color.Empty; }
		public TableItem(int capacity) : base(capacity) { TextColor = Color.Empty; }
		public TableItem(IEnumerable items) {
			TextColor = Color.Empty;
			// The foreach casts each element to IScaledDrawable, so an element of another type
			// throws InvalidCastException. Add skips duplicates, and each accepted item raises its
			// own change event.
			foreach (IScaledDrawable item in items) Add(item);
		}

		[TypeConverter(typeof(ColorTableConverter))]
		public ColorTable ColorTable { 
			get {return _colTable; }
			set {_colTable = value; }
		}
		public ITableElementList Items {get {return this;}}
		
		public IScaledDrawable this[int index] {
			get {return _list[index] as IScaledDrawable; }
			// Assigning null is ignored, so a slot can be replaced but never cleared through this
			// setter.
			set {if (value != null) _list[index] = value; }
		}
		public int Index {
			get {return _index;}
			set {_index = value;}
		}
		public int CellWidth {
			get {return _iWidth; }
			set {_iWidth = value;}
		}
		public int CellHeight {
			get {return _iHeight;}
			set {_iHeight = value;}
		}
		public ItemOrient Orientation {
			get {return _orient;}
			set {_orient = value;}
		}

		#region IFullAlignable implementation

		public HorAlign HorAlign {
			get { return _attrib.HorAlign; }
			set { _attrib.HorAlign = value; }
		}
		public VertAlign VertAlign { 
			get { return _attrib.VertAlign; }
			set { _attrib.VertAlign = value; }
		}
		public Align Align {
			get { return _attrib.Align; }
			set { _attrib.Align = value; }
		}
		public Font Font {
			get { return _attrib.Font; }
			set { _attrib.Font = value; }
		}
		public Color TextColor {
			get { return _attrib.TextColor; }
			set { _attrib.TextColor = value; }
		}
		public TextStyle TextStyle {
			get { return _attrib.TextStyle; }
			set { _attrib.TextStyle = value; }
		}
		public NumberStyle NumberStyle {
			get { return _attrib.NumberStyle; }
			set { _attrib.NumberStyle = value; }
		}
		public int FractDigits {
			get { return _attrib.FractDigits; }
			set { _attrib.FractDigits = value; }
		}
		public ImageAlign ImageAlign {
			get { return _attrib.ImageAlign; }
			set { _attrib.ImageAlign = value; }
		}
		public float ImageScale {
			get { return _attrib.ImageScale; }
			set { _attrib.ImageScale = value; }
		}

		#endregion

		[TypeConverter(typeof(BrushConverter)), Editor(typeof(BrushEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Brush Brush {
			get { return _brush; }
			set {_brush = value;}
		}

		[TypeConverter(typeof(Drareno.Drawing.Design.PenConverterNoStd)), Editor(typeof(PenEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Pen VertBorderPen {
			get { return _right; }
			set {_right = value; }
		}

		[TypeConverter(typeof(Drareno.Drawing.Design.PenConverterNoStd)), Editor(typeof(PenEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Pen HorBorderPen {
			get { return _bottom; }
			set { _bottom = value; }
		}

		[TypeConverter(typeof(Drareno.Drawing.Design.PenConverterNoStd)), Editor(typeof(PenEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Pen BorderPens {
			// Returns the shared pen only while both borders hold the same Pen reference. Once
			// VertBorderPen and HorBorderPen hold different pens it returns null, though each
			// border keeps its own pen.
			get { return (_bottom == _right) ? _bottom : null; }
			set { _bottom = _right = value; }
		}

		#region IAliasCollection implementation
		[ReadOnly(true)]
		public string AliasKey {
			get { return _key; }
			set { _key = value; }
		}
		/// <summary>
		/// Uses the runtime type name, so a subclass reports its own name. With Index 3 this yields
		/// "[TableItem] 3", and with the default -1 just "[TableItem]".
		/// </summary>
		public string AliasId {get { return "["+GetType().Name+"]" + (_index<0 ? "" : " "+_index); }}
		// by default: only IAlias-typed items, optionally dispatched to override
		public virtual ICollection AliasElements {
			get {
				ArrayList ret = new ArrayList();
				foreach (IScaledDrawable item in this) {
					IAlias ia = item as IAlias;
					if (ia != null) ret.Add(ia);
				}
				return ret;
			}
		}										 
		#endregion IAliasCollection implementation


		public int Add(IScaledDrawable child) {
			int addedIndex = -1;
			// Returns -1 when the child is null or already present. Otherwise it returns the
			// position the list reports, and only then is the Add event raised.
			if ((child != null) && (!_list.Contains(child))) {
				addedIndex = _list.Add(child); 
				FireChangedEvent(CollectionOpCode.Add, child);
			}
			return addedIndex;
		}
		public bool Contains(IScaledDrawable child) {
			return _list.Contains(child);
		}
		public int IndexOf(IScaledDrawable child) {
			if (child == null) return -1;
			return _list.IndexOf(child);
		}
		public void Insert(int index, IScaledDrawable child) {
			// Index may equal Count to append. An out-of-range index, a null child or a duplicate
			// child is ignored, with no exception and no event.
			if ((child != null) && (!_list.Contains(child)) && (index >= 0 && index <= _list.Count)) {
				_list.Insert(index, child); 
				FireChangedEvent(CollectionOpCode.Add, child);
			}
		}
		public void Remove(IScaledDrawable child) {
			if ((child != null) && (_list.Contains(child))) {
				_list.Remove(child); 
				FireChangedEvent(CollectionOpCode.Remove, child);
			}
		}

		/// <summary>
		/// Items draw in list order on the same Graphics, so later items paint over earlier ones.
		/// </summary>
		public virtual void Draw(Graphics g, float width, float height, object context) {
			// Go through all Drawable objects, such as a shape or another list
			foreach (IScaledDrawable item in _list) 
				item.Draw(g,width,height,context);
		}


		#region table item implementation
		public override string ToString() {
			StringBuilder sb = new StringBuilder(256);
			sb.Append('[');
			bool first = true;
			foreach (IScaledDrawable item in this) {
				if (! first) 
					sb.Append(", ");
				
				first = false;
				sb.Append(item);
			}
			sb.Append(']');
			// An empty collection gives "[]" of length 2 and so returns an empty string. Two items
			// a and b give "[a, b]".
			return sb.Length < 3 ? "" : sb.ToString();
		}
		#endregion

		#region IList method implementations
		/// <summary>
		/// The setter goes through the typed indexer, so a value that is not an IScaledDrawable
		/// becomes null and is ignored.
		/// </summary>
		object IList.this[int index] { get { return _list[index]; } set {this[index] = value as IScaledDrawable; } }
		int IList.Add(object child) { return _list.Add(child as IScaledDrawable); }
		bool IList.Contains(object val) { return Contains(val as IScaledDrawable); }
		int IList.IndexOf(object child) { return IndexOf(child as IScaledDrawable); }
		void IList.Insert(int index, object val) { Insert(index, val as IScaledDrawable); }
		void IList.Remove(object child) { Remove(child as IScaledDrawable); }
		#endregion

	}

  // ArrayList with strongly typed Row and Column accessors
	public class RowList : ArrayList, IRowCollection {
		public RowList() : base() {}
		public RowList(int capacity) : base(capacity) {}
		/// <summary>
		/// Casting with as returns null for an element that is not a Row instead of throwing.
		/// </summary>
		new public Row this[int i] { get { return base[i] as Row; } }
	}
  public class ColumnList : ArrayList, IColumnCollection {
    public ColumnList() : base() {}
    public ColumnList(int capacity) : base(capacity) {}
    new public Column this[int index] { get {return base[index] as Column; } }
  }

	// Nondisposing IList collection of TableItems
	public class TableItemList : ArrayList, ITableItemCollection {
		public TableItemList() : base() {}
		public TableItemList(int capacity) : base(capacity) {}
		public new TableItem this[int index] { 
			// An out-of-range index returns null instead of throwing, and an out-of-range set does
			// nothing.
			get { return (index >= 0 && index < Count) ? base[index] as TableItem : null; } 
			set { if (index >= 0 && index < Count) base[index] = value; } 
		}
	} // END class TableItemList

}  // END namespace
