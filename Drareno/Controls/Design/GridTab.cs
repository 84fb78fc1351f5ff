/*
 * Tab page holding one PropertyGrid that fills the page with help and toolbar hidden, and shows
 * the properties of whichever Table is assigned.
 */
using System.Windows.Forms;
using System.Drawing;
using Drareno.Collections;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for GridTab.
	/// </summary>
	class GridTab : MagicTabPage
	{
		#region Members

		PropertyGrid grid;

		#endregion

		#region Constructors

		public GridTab()
		{
			grid = new System.Windows.Forms.PropertyGrid();
			grid.Dock = System.Windows.Forms.DockStyle.Fill;
			grid.HelpVisible = false;
			grid.LargeButtons = false;
			grid.ToolbarVisible = false;
			// These Location and Size values have no effect while the grid is docked to Fill.
			grid.Location = new System.Drawing.Point(206, 0);
			grid.Size = new System.Drawing.Size(298, 324);
			grid.ViewBackColor = System.Drawing.SystemColors.Window;
			grid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			grid.LineColor = System.Drawing.SystemColors.ScrollBar;
			grid.TabIndex = 2;
			this.Controls.Add(this.grid);
			this.Name	= "GridTab";
			this.Title	= "Show All";
		}

		#endregion

		#region Accessors

		/// <summary>
		/// Write-only. Assigning a Table, or null, makes it the grid's selected object, so grid
		/// edits apply to that instance.
		/// </summary>
		public Table Table
		{
			set { grid.SelectedObject = value; }
		}

		#endregion
	}
}
