using System;
using System.Drawing;
using Drareno.Util;
using Drareno.Drawing;
using Drareno.Collections;
using Drareno.Drawing.Design;
using System.ComponentModel;
using Drareno.Plotting.Design;

namespace Drareno.Collections {

	/// <summary>
	/// List or grid to compose tables in a <c>TableFrame</c>.
	/// 
	/// </summary>
    [TypeConverter( typeof( System.ComponentModel.TypeConverter ) )]
    [Editor( typeof( TableEditor ),
        typeof( System.Drawing.Design.UITypeEditor ) )]
    public class Table : TableBase, IFullAlignable, IDisposable {

		#region static members
		/// <summary>
		/// Clamps percentages between 0 and 100.
		/// </summary>
		/// <param name="v">percentage</param>
		/// <returns>A value between 0 and 100.</returns>
		public static float NormPercent( float v ) {
			// Example: -5 gives 0, 150 gives 100, 37.5 stays 37.5.
			return System.Math.Min( System.Math.Max( v, 0f ), 100f );
		}
		#endregion

		#region private fields
		private int				_rows;
		private int				_cols;
		private Brush			_brush;
		private RowList			_list;
		private ColumnList		_columns;
		private TableEvent
								ae;
        private bool            _disposed = false;

		/// <summary>
		/// The pending event level; only an event at or above this level is raised, and raising one
		/// resets it to Idle.
		/// </summary>
		private EventLevel		_eventLevel = EventLevel.Idle;

		#endregion

		/// <summary>
		/// Initializes a new <see cref="Table"/> with a default size of 2 x 2.
		/// </summary>
		public Table( ) : this( 2, 2 ) {
		}

		/// <summary>
		/// Initializes a new <see cref="Table"/> with a given (non-zero) size.
		/// </summary>
		public Table( int rows, int cols ) {
			// Sizes below 1 are raised to 1, so a table is never empty.
			_rows		= System.Math.Max( rows, 1 );
			_cols		= System.Math.Max( cols, 1 );
			
			_list		= new RowList( _rows );
			_columns	= new ColumnList( _cols );
			// Set before the rows exist, so the new rows and items do not fall back to an empty
			// colour.
			TextColor	= Color.Black;

			for (int k = 0; k < _rows; k++)
				_list.Add( new Row( this ) );

			for (int k = 0; k < _cols; k++)
				_columns.Add( new Column( this ) ) ;
		}

		/// <summary>
		/// Disposes this table.
		/// 
		/// This function announces a TableDisposed to event handlers.
		/// Disposing Tables will free long-living objects, therefore it has to be called on any
		/// Table instance when no longer used. A disposed Table is no longer able to be reused, 
		/// and exceptions will be thrown when used.
		/// </summary>
		public virtual void Dispose( )
		{
            if (!_disposed) {
                // The flag is set before the event, so handlers already see Disposed as true.
                lock (this) {
                    _disposed       = true;
                    FireTableEvent( TableEventArgs.OpCode.TableDisposed );
                    // After this the collections are null and the counts are -1, so any later use
                    // fails.
                    _list.Clear();
                    _list           = null;
                    _columns.Clear();
                    _columns        = null;
                    _rows           = -1;
                    _cols           = -1;
                }
            }
        }

		/// <summary>
		/// Occurs whenever one of the items changes.
		/// </summary>
		public event TableEvent TableChanged {
			// Synchronized accessors lock this instance, the same lock that FireTableEvent takes
			// while invoking the handlers.
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			add { ae += value; }
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			remove { ae -= value; }
        }

        public bool Disposed {
            get { return _disposed; }
        }

        /// <summary>
        /// Fast indexer to enumerate <see cref="Row"/> objects in this table.
        /// </summary>
        public Row this[ int index ] {
            get { return GetRow( index ); }
        }

        /// <summary>
        /// Gets the collection of <see cref="Row"/> objects.
        /// </summary>
        public IRowCollection Rows {
            get { return _list; }
        }

        /// <summary>
        /// Gets the collection of <see cref="Column"/> objects.
        /// </summary>
        public IColumnCollection Columns {
            get { return _columns; }
        }

        /// <summary>
        /// Gets/sets the total size of the table (width in X and height in Y direction).
        /// 
        /// This property should not be used in design mode (results are never persisted).
        /// Use <see cref="RowCount"/> and <see cref="ColumnCount"/> instead.
        /// </summary>
        /// <see cref="RowCount"/>
        /// <see cref="ColumnCount"/>
        /// <seealso cref="System.Drawing.Size"/>
        public Size Size {
            get { return new Size( _cols, _rows ); }
            set { Redim( value.Height, value.Width ); }
        }

        /// <summary>
        /// Gets the number of rows in the table.
        /// 
        /// This property is persistent at design time.
        /// </summary>
        /// <see cref="ColumnCount"/>
        /// <see cref="Size"/>
        public int RowCount {
            get { return _rows; }
            set { Redim( value, _cols ); }
        }

        /// <summary>
        /// Gets the number of columns in the table.
        /// 
        /// This property is persistent at design time.
        /// </summary>
        /// <see cref="RowCount"/>
        /// <see cref="Size"/>
        public int ColumnCount {
            get { return _cols; }
            set { Redim( _rows, value ); }
        }

        /// <summary>
        /// Gets/sets the <see cref="Pen"/> used to stroke the horizontal/slanted borders among <see cref="TableItem"/> elements of this <c>Table</c>.
        /// </summary>
        /// <value>The horizontal border pen</value>
        [TypeConverter( typeof( PenConverterNoStd ) )]
        [Editor( typeof( PenEditor ),
            typeof( System.Drawing.Design.UITypeEditor ) )]
        public Pen HorBorderPen {
            get { return _defTableItem.HorBorderPen; }
            set {
                lock (this) {
                    LockEventLevel();
                    _defTableItem.HorBorderPen = value;
                    FireTableEvent();
                }
            }
        }

        /// <summary>
        /// Gets/sets the <see cref="Pen"/> used to stroke the vertical borders among <see cref="TableItem"/> elements of this <c>Table</c>.
        /// </summary>
        /// <value>The vertical border pen</value>
        [TypeConverter( typeof( PenConverterNoStd ) )]
        [Editor( typeof( PenEditor ),
            typeof( System.Drawing.Design.UITypeEditor ) )]
        public Pen VertBorderPen {
            get { return _defTableItem.VertBorderPen; }
            set {
                lock (this) {
                    LockEventLevel();
                    _defTableItem.VertBorderPen = value;
                    FireTableEvent();
                }
            }
        }

        /// <summary>
        /// Gets/sets the <see cref="Pen"/> used to stroke both horizontal and vertical borders among <see cref="TableItem"/> elements of this <c>Table</c>.
        /// </summary>
        /// <value>The table border pen</value>
        [TypeConverter( typeof( PenConverterNoStd ) )]
        [Editor( typeof( PenEditor ),
            typeof( System.Drawing.Design.UITypeEditor ) )]
        public Pen BorderPens {
            get {
                Pen ret = VertBorderPen;
                // A single pen is reported only when both sides hold the same Pen instance;
                // otherwise the value is null, meaning the pens are mixed.
                return (ret == HorBorderPen) ?
                    ret : null;
            }
            // Assigns through both setters, so two LayoutChanged events are raised.
            set { VertBorderPen = HorBorderPen = value; }
        }

        /// <summary>
        /// Gets/sets the background <see cref="Brush"/> used to fill the table.
        /// </summary>
        /// <value>the brush</value>
        [TypeConverter( typeof( BrushConverter ) )]
        [Editor( typeof( BrushEditor ),
            typeof( System.Drawing.Design.UITypeEditor ) )]
        public Brush Brush {
            get { return _brush; }
            set { _brush = value; }
        }

		/// <summary>
		/// Returns the default row height for this table layout.
		/// 
		/// Percentage row heights that have translated into 0 (set by default) are
		/// equally resized to make up the full table height.
		/// </summary>
		public float DefaultRowHeight {
			get {
				int cnt 	= 0;
				float sum	= 0f;
				foreach (Row r in this.Rows) {
					sum += r.Height;
					// Rows with a height near zero share what is left. Example: heights 30, 0, 0
					// give (100 - 30) / 2 = 35 each.
					if (Drareno.Util.Math.LessEps( r.Height ))
						cnt++;
				}
				// Returns 0 when no row is unsized or the sized rows already reach 100%.
				return (cnt > 0 && sum < 100d) ?
					(100f - sum) / cnt : 0;
			}
		}

		/// <summary>
		/// Returns the relative width of columns with zero width.
		/// </summary>
		public float DefaultColumnWidth {
			get {
				int cnt	= 0;
				float sum	= 0f;
				foreach (Column c in Columns) {
					sum += c.Width;
					if (Drareno.Util.Math.LessEps( c.Width ))
						cnt++;
				}
				// Same rule as DefaultRowHeight. Example: widths 20, 20, 0 give 60 for the last
				// column.
				return (cnt > 0 && sum < 100d) ?
					(100f - sum) / cnt : 0;
			}
		}

        /// <summary>
        /// Gets a collection object that enumerates the alias names for TableItem elements in this table.
        /// </summary>
        /// <value>An ICollection object.</value>
        public override System.Collections.ICollection AliasElements {
            get { return this.Rows; }
        }

		#region internal methods

        private float GetMiniumWidths( Graphics g, object dc, float padx, float[ ] cw)
        {
            float width = 0f;
            int k = 0;
            foreach (Column c in _columns)
            {
                float w     = c.GetMinimumWidth(g, dc) + padx;
                // A column whose width is near zero is counted as 1, so every column keeps some
                // width.
                cw[k]       = Drareno.Util.Math.GreaterEps( w ) ? w : 1f;
                width       += cw[k];
                k++;
            }
            return width;
        }
		#endregion

		#region event handling
        internal override void LockEventLevel()
        {
			LockEventLevel( EventLevel.Table );
        }

		internal void LockEventLevel( EventLevel level ) {
			// The level only rises, so a nested setter cannot lower a higher level that is already
			// pending.
			if (_eventLevel < level)
				_eventLevel = level;
		}

        protected override void FireTableEvent()
        {
			FireTableEvent( TableEventArgs.OpCode.LayoutChanged );
        }

        protected void FireTableEvent(TableEventArgs.OpCode tag)
        {
		    FireTableEvent( this, EventLevel.Table, tag, 0 );
        }

		internal void FireTableEvent( object source, EventLevel level, TableEventArgs.OpCode tag, int arg ) {
			lock (this) {
				// Events below the pending level are dropped. That way one outer change raises a
				// single event and not one for each nested change.
				if (level >= _eventLevel) {
					if (ae != null)
						ae( source, new TableEventArgs( tag, arg ));
					// Reset after each raised event, so the next change starts from Idle again.
					_eventLevel = EventLevel.Idle;
				}
			}
		} 

		#endregion

		#region private methods
		/// <summary>
		/// Changes the collection size.
		/// </summary>
		/// <param name="rows">New number of rows</param>
		/// <param name="cols">New number of columns</param>
		private void Redim(int rows, int cols) {
			lock (this) {
				LockEventLevel( EventLevel.Table );
				// Despite the prefix, these hold the new clamped sizes; rows and columns are never
				// reduced below 1.
				int prev_rows	= System.Math.Max( rows, 1 );
				int prev_cols	= System.Math.Max( cols, 1 );

				if (_rows < prev_rows) {
					for (int k = _rows; k < prev_rows; k++) 
						_list.Add( new Row( this ) );									
				} else if (_rows > prev_rows) {
					// Rows are removed from the end backwards, so the indices still to be removed
					// stay valid.
					for (int k = _rows - 1; k >= prev_rows; k--) 
						_list.RemoveAt( k );										
				}

				if (_cols != prev_cols) {
					// Existing rows are resized before new columns are added; rows added above
					// were already built with the old column count and are resized here too.
					foreach (Row r in _list)
						r.Resize( prev_cols );

					if (_cols < prev_cols) {
						for (int k = _cols; k < prev_cols; k++)
							_columns.Add( new Column( this ) );
					} else {
						for (int k = _cols - 1; k >= prev_cols; k--)
							_columns.RemoveAt( k );
					}
				}
			
				// The counts are updated only after the lists, so Row constructors above still
				// read the old ColumnCount.
				_rows = prev_rows;
				_cols = prev_cols;
                FireTableEvent( TableEventArgs.OpCode.DimensionChanged );
			}
		}
		#endregion

		/// <summary>
		/// Adds a row to the collection.
		/// </summary>
		/// <param name="height">Height of the new row</param>
		/// <returns>The added row</returns>
		public Row AddRow( float height ) {
			lock (this) {
				LockEventLevel( EventLevel.Table );
				Row r = new Row( this );
				// The value is clamped once more in the Height setter; both clamps give the same
				// result.
				r.Height = NormPercent( height );
				_list.Add( r );
				// The row was created while _rows still had the old value; this is fine because
				// rows take their width from ColumnCount, not RowCount.
				_rows++;
                FireTableEvent( TableEventArgs.OpCode.DimensionChanged );
				return r;
			}
		}

		/// <summary>
		/// Adds a column to the collection.
		/// </summary>
		/// <param name="width">Width of the new column</param>
		/// <returns>The added column</returns>
		public Column AddColumn( float width ) {
			lock (this) {
				LockEventLevel( EventLevel.Table );
				Column c	= new Column( this );
				c.Width		= NormPercent( width );
				_columns.Add( c );
				// The count goes up before the rows are resized, so every row grows by one item.
				_cols++;
				foreach (Row r in _list) 
					r.Resize( _cols );
				FireTableEvent( TableEventArgs.OpCode.LayoutChanged );
				return c;
			}
		}

		/// <summary>
		/// Gets row at index <c>index</c>
		/// </summary>
		/// <param name="index">Index</param>
		/// <returns>The requested row</returns>
		public Row GetRow( int index ) {
			// Out-of-range indices give null instead of throwing.
			return (index >= 0 && index < _list.Count) ?
				_list[index] : null;
		}

		/// <summary>
		/// Gets column at index <c>index</c>
		/// </summary>
		/// <param name="index">Index</param>
		/// <returns>The requested column</returns>
		public Column GetColumn( int index ) {
			return (index >= 0 && index < _columns.Count) ?
				_columns[index] : null;
		}

		internal int RowIndex( Row s ) {
			return _list.IndexOf( s );
		}

		internal int ColumnIndex( Column s ) {
			return _columns.IndexOf( s );
		}

		/// <summary>
		/// For debugging purposes.
		/// </summary>
		/// <returns>a string</returns>
		public override string ToString( ) {
			return "Table [rows=" + _rows + "; cols=" + _cols + "]";
		}
	}
}
