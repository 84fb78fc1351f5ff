/*
 * Sets up the shared row and column size group to edit a cell's height and width, both starting at
 * 0, at position (0, 104).
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for SizeGroup.
	/// </summary>
	class CellSizeGroup : SizeGroupBase
	{
		#region Constructors

		public CellSizeGroup()
		{
			this.rowsLabel.Text = "Height:";
			this.rowsBox.Text = "0";
			this.colsLabel.Text = "Width:";
			this.colsBox.Text = "0";
			this.Location = new Point(0, 104);
			this.Name = "cellSizeGroup";
			this.Text = "Cell Size:";
			// Replaces the domain that the base constructor gave both boxes.
			this.Domain = TextBoxDomain.WholeEither;
		}

		#endregion
	}
}
