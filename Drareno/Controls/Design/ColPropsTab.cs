/*
 * Edits a table's columns: the inherited list holds the table's Columns, and choosing one loads it
 * into the shared entry panel and the width box. Apply writes both back to that column. Adding a
 * column raises TableSizeChanged so the owning dialog refreshes the lists on every tab.
 */
using System;
using System.Windows.Forms;
using Drareno.Collections;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
    internal class ColPropsTab : TableEntryTabBase
    {
        private Column                  _col;

        ////////////////////
        // Construction

        public ColPropsTab(ColorTableDialog dialog, ItemsDialog items) 
			: base(dialog, items)
        {
			Name											= "colPropsTab";
			Title											= "Columns";
        }

        /////////////////////
        // Overriden members

        protected override string SizeBoxName
        {
            get
            {
                return "Width:";
            }
        }

        protected override ITableItemCollection Items
        {
            get
            {
                if (_col == null)
                    return null;
                else
                    return _col.Items;
            }
        }

        /// <summary>
        /// Exclusive upper bound for the index box. With 3 columns, indexes 0 to 2 pass and 3
        /// fails; with no table it is 1, so only 0 passes.
        /// </summary>
        protected override int MaxIndex
        {
            get
            {
                if (_table == null)
                    return 1;
                else
                    return _table.ColumnCount;
            }
        }

        ///////////////////
        // TableTabBase Members

        public override void UpdateTable()
        {
            if (_table != null)
            {
                InitList(_table.Columns);
            }
        }

        public override void Apply()
        {
            if (_table != null)
            {
                rightPanel.Apply();
                // Panel settings are always applied, but the width is written only when the size
                // box holds a number rather than NaN.
                if (_col != null && !Double.IsNaN(sizeBox.Number))
                {
                    _col.Width = (float)sizeBox.Number;
                }
            }
        }

        ////////////////////
        // Event Handlers

        protected override void OnSelectedListIndexChanged(Object sender, EventArgs e)
        {
            if (_table != null)
            {
                // Writes pending edits into the column selected until now, before _col moves to
                // the new selection, so switching columns keeps them.
                Apply();
                _col                            = _table.Columns[SelectedListIndex];
                rightPanel.TableBase            = _col;
                sizeBox.Number					= _col.Width;
            }
        }

        protected override void OnClickAdd(Object sender, EventArgs e)
        {
            if (_table != null)
            {
                // The new column is last, so its index is ColumnCount - 1. Raising
                // TableSizeChanged makes the dialog call UpdateTable on each tab, which rebuilds
                // this list from Columns.
                _table.AddColumn(0);
                this.SelectedListIndex = _table.ColumnCount - 1;
                OnTableSizeChanged(e);
            }
        }
    }
}
