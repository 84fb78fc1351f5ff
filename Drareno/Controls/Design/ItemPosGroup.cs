/*
 * Row and column group for picking one cell position, starting at 0,0, that rejects positions
 * outside the assigned Table.
 */
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Collections;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for ItemPosGroup.
	/// </summary>
	class ItemPosGroup : SizeGroupBase
	{
		#region Constructors

		public ItemPosGroup()
		{
			this.rowsLabel.Text = "Row:";
			this.rowsBox.Text = "0";
			this.colsLabel.Text = "Column:";
			this.colsBox.Text = "0";
			this.Name = "itemPosGroup";
			this.Text = "Item Position:";
			this.Domain = TextBoxDomain.WholeEither;
		}

		#endregion

		#region Members

		Table _table;

		#endregion

		#region Accessors

		public Table Table
		{
			set { _table = value; }
		}

		#endregion

		#region SizeGroupBase

		/// <summary>
		/// Called from each box's validity check. Accepts only 0 ≤ column &lt; ColumnCount and 0 ≤
		/// row &lt; RowCount; with 3 rows, row 3 fails. It never raises TableSizeChanged, and with
		/// no table set any value passes.
		/// </summary>
		protected override bool OnTableSizeChanged()
		{
			if (_table != null)
			{
				Size size = TableSize;

				return size.Width >= 0				&& 
					   size.Width < _table.ColumnCount &&
					   size.Height >=0				&&
					   size.Height < _table.RowCount;
			}

			return true;
		}

		#endregion
	}
}
