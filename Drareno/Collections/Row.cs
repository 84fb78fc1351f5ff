using System;
using System.Drawing;
using System.ComponentModel;
using Drareno.Collections;
using Drareno.Util;
using Drareno.Drawing.Design;


namespace Drareno.Collections {
    /// <summary>
    /// A row holds one TableItem per table column; the table keeps that count in step through
    /// Resize.
    /// </summary>
    public class Row : TableEntry {
        #region private fields
        private TableItemList	    _items;
        private float               _height;
        #endregion

        /// <summary>
        /// Initializes a new <see cref="Row"/> class.
        /// </summary>
        /// <param name="t">The referring table</param>
        internal Row( Table t ) : base( t ) {
            _height         = 0f;
            // The column count is read from the table, so a row built before the columns are added
            // still gets the right width.
            int cols = _table.ColumnCount;
            _items
                = new TableItemList( cols );

            for (int k = 0; k < cols; k++) {
                TableItem ti = new TableItem();
                ti.Index = k;
                // Each item reports its own changes through this row, which forwards them to the
                // table as item-level events.
                ti.Changed += new CollectionEvent( OnItemChanged );
                _items.Add( ti );
            }
        }

        /// <summary>
        /// Gets the table items in this row.
        /// </summary>
        public override ITableItemCollection Items {
            get { return _items; }
        }


        /// <summary>
        /// Gets the number of items in this row (same as <c>Table.ColumnCount</c>)
        /// </summary>
        public override int Count {
            get { return _table.ColumnCount; }
        }


        /// <summary>
        /// Determines the row's index.
        /// If the row has not yet been added to a collection, <c>Index</c> returns <c>-1</c>
        /// </summary>
        /// <value>The row's index or <c>-1</c> if the table has not been added to any collection.</value>
        public override int Index {
            // The index is not stored; it is looked up in the table's row list on every call, so
            // it follows inserts and removals.
            get { return _table.RowIndex( this ); }
        }
        

        /// <summary>
        /// Default indexer used to enumerate <see cref="TableItem"/> objects of this <see cref="Row"/>.
        /// </summary>
        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        public override TableItem this[int i] {
            get { return _items[i]; }
            set {
                lock (_table) {
                    // Raises the pending level to RowOrColumn, so the RowOrColumn event below
                    // passes the check in FireTableEvent at the end of this block.
                    LockEventLevel();
                    // The old item is unhooked first, so a replaced item no longer raises events
                    // for this row.
                    if (this[i] != null)
                        this[i].Changed -= new CollectionEvent( OnItemChanged );
                    _items[i] = value;
                    // A null item is allowed; it is stored without a handler.
                    if (this[i] != null) {
                        this[i].Changed += new CollectionEvent( OnItemChanged );
                    }
                    _table.FireTableEvent( this, EventLevel.RowOrColumn, TableEventArgs.OpCode.ItemChanged, i );
                }
            }
        }


        /// <summary>
        /// Gets/sets the height of the row.
        /// </summary>
        public float Height {
            get { return _height; }
            // Heights are percentages of the table height, clamped to 0..100; 0 means the row
            // shares the remaining height equally.
            set { _height = Table.NormPercent( value ); }
        }

        /// <summary>
        /// Gets/sets the <see cref="Pen"/> used to stroke the horizontal/slanted borders of this <c>Row</c>.
        /// </summary>
        /// <value>The horizontal border pen</value>
        [TypeConverter(typeof(PenConverterNoStd))]
        [Editor( typeof( PenEditor ),
            typeof( System.Drawing.Design.UITypeEditor ) )]
        public Pen HorBorderPen {
            // Row formatting is kept in the inherited default item, which drawing code reads
            // before falling back to the table.
            get { return _defTableItem.HorBorderPen; }
            set {
                lock (_table) {
                    LockEventLevel();
                    _defTableItem.HorBorderPen = value;
                    FireTableEvent();
                }
            }
        }


        /// <summary>
        /// Gets a collection object that enumerates the alias names for TableItem elements in this row.
        /// </summary>
        /// <value>An ICollection object.</value>
        public override System.Collections.ICollection AliasElements {
            get { return this.Items; }
        }


        private void OnItemChanged(object source, CollectionEventArgs args) {
            lock (_table) {
                // The level is raised to Item, so this item event passes the check in
                // FireTableEvent unless a higher-level change is already pending.
                _table.LockEventLevel( EventLevel.Item );
                // The position is searched for rather than read from the item, because the stored
                // Index is not updated when items move.
                int idx = _items.IndexOf( source );
                _table.FireTableEvent( this, EventLevel.Item, TableEventArgs.OpCode.ItemChanged, idx );
            }
        }

        /// <summary>
        /// A size below 1 is treated as 1, so a row always keeps at least one item.
        /// </summary>
        internal void Resize(int size) {
            int prevCnt = System.Math.Max( size, 1 );
            int curCnt  = _items.Count;
            if (prevCnt > curCnt) {
                for (int k = curCnt; k < prevCnt; k++) {
                    TableItem ti = new TableItem();
                    ti.Index = k;
                    ti.Changed += new CollectionEvent( OnItemChanged );
                    _items.Add( ti );
                }
            } else if (prevCnt < curCnt) {
                // Items are removed from the end backwards, so the indices still to be removed
                // stay valid; each is unhooked before it is dropped.
                for (int k = curCnt - 1; k >= prevCnt; k--) {
                    if (this[k] != null)
                        this[k].Changed -= new CollectionEvent( OnItemChanged );
                    _items.RemoveAt( k );
                }
            }
        }

        /// <summary>
        /// Returns an enumerator for <see cref="TableItem"/> objects in this row.
        /// </summary>
        /// <returns></returns>
        public override System.Collections.IEnumerator GetEnumerator( ) {
            return _items.GetEnumerator( );
        }

        /// <summary>
        /// Returns a string that represents the current object (for debugging purposes).
        /// </summary>
        /// <returns>A string that represents the current object (for debugging purposes).</returns>
        public override string ToString() {
            System.Text.StringBuilder toret = new System.Text.StringBuilder();
            toret.Append( Index.ToString( "00" ) );
            toret.Append( ": " );
            int cnt = 0;
            bool isFst = true;
            foreach (TableItem i in this) {
                if (!isFst)
                    toret.Append( ", " );
                isFst = false;
                toret.Append( cnt++ );
                toret.Append( ": " );
                if (i != null) {
                    string ib = i.ToString();
                    // Drops the text up to and including the item's first space; if there is no
                    // space, IndexOf gives -1 and the whole string is kept.
                    toret.Append( ib.Substring( ib.IndexOf( ' ' ) + 1 ) );
                } else
                    toret.Append( "<null>" );
            }
            return toret.ToString();
        }  

    }
}
