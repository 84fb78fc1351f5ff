/*
 * Edits a table's rows the same way the column tab edits columns, with the height in the size box.
 * The list is filled from Rows, but the selected row is fetched through the table's indexer.
 * Changing the selection first applies the edits to the previous row.
 */
using System;
using System.Windows.Forms;
using Drareno.Collections;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
    internal class RowPropsTab : TableEntryTabBase
    {
        private Row                  _row;

        ////////////////////
        // Construction

        public RowPropsTab(ColorTableDialog dialog, ItemsDialog items) 
			: base(dialog, items)
        {
			Name										= "rowPropsTab";
			Title										= "Rows";
        }

        /////////////////////
        // Overriden members

        protected override string SizeBoxName
        {
            get
            {
                return "Height:";
            }
        }

        protected override ITableItemCollection Items
        {
            get
            {
                if (_row == null) 
                    return null;
                else
                    return _row.Items;
            }
        }

        /// <summary>
        /// Exclusive bound checked by the index box: RowCount rows allow 0 to RowCount - 1, and
        /// with no table only 0 is allowed.
        /// </summary>
        protected override int MaxIndex
        {
            get
            {
                if (_table == null)
                    return 1;
                else
                    return _table.RowCount;
            }
        }

        ///////////////////
        // TableTabBase Members

        public override void UpdateTable()
        {
            if (_table != null)
            {
                InitList(_table.Rows);
            }
        }

        public override void Apply()
        {
            if (_table != null)
            {
                rightPanel.Apply();
                // The height is written only when the box holds a number; the entry panel is
                // applied regardless.
                if (_row != null && !Double.IsNaN(sizeBox.Number))
                {
                    _row.Height = (float)sizeBox.Number;
                }
            }
        }

        ////////////////////
        // Event Handlers

        protected override void OnSelectedListIndexChanged(Object sender, EventArgs e)
        {
            if (_table != null)
            {
                // Saves the edits to the outgoing row before _row and the controls are reloaded.
                Apply();
                _row                            = _table[SelectedListIndex];
                rightPanel.TableBase            = _row;
                sizeBox.Number					= _row.Height;
            }
        }

        protected override void OnClickAdd(Object sender, EventArgs e)
        {
            if (_table != null)
            {
                // The appended row is at RowCount - 1. The size-changed event lets the dialog
                // rebuild every tab's list.
                _table.AddRow(0);
                this.SelectedListIndex = _table.RowCount - 1;
                OnTableSizeChanged(e);
            }
        }
    }
}
