/*
 * Sets up the shared row and column size group to edit a table's row and column counts, both
 * starting at 1.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for TableSizeGroup.
	/// </summary>
	class TableSizeGroup : SizeGroupBase
	{
		#region Constructors

		public TableSizeGroup()
		{
			this.rowsLabel.Text = "#Rows:";
			this.rowsBox.Text = "1";
			this.colsLabel.Text = "#Columns:";
			this.colsBox.Text = "1";
			this.Name = "sizeGroup";
			this.Text = "Table Size:";
			// Reapplies the same domain the base constructor already set on both boxes.
			this.Domain = TextBoxDomain.NaturalEither;
		}

		#endregion
	}
}
