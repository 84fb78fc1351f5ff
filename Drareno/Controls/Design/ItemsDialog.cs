/*
 * Resizable dialog that lists a collection of table items on the left and shows the selected
 * item's properties in a PropertyGrid on the right, with a splitter between them. Assigning Items
 * fills the list with numbered wrappers and selects the first entry. Each selection change passes
 * the wrapped item to the grid. OK and Cancel only set the dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Collections;

namespace Drareno.Controls.Design
{
	/// <summary>
	/// Summary description for ItemsDialog.
	/// </summary>
	class ItemsDialog : Form
	{
		#region Members

		ListBox list;
		PropertyGrid grid;

		#endregion

		#region Wrapper

		/// <summary>
		/// Pairs an item with its position, so the list shows a numbered entry while the grid still
		/// receives the item itself.
		/// </summary>
		struct Wrapper
		{
			#region Members

			public TableItem Item;
			public int Index;

			#endregion

			#region Constructors

			public Wrapper(int index, TableItem item)
			{
				Index = index;
				Item = item;
			}

			#endregion

			#region System.Object

			public override string ToString()
			{
				// The index is padded to two digits: index 3 with an item whose text is X gives
				// "03: X". From 100 upward the number simply grows wider.
				return Index.ToString("00") + ": " + Item.ToString();
			}

			#endregion
		}

		#endregion

		#region Constructors

		public ItemsDialog()
		{
			System.Windows.Forms.Panel panel;
			System.Windows.Forms.Button cancel;
			System.Windows.Forms.Splitter split;
			panel = new System.Windows.Forms.Panel();
			cancel = new System.Windows.Forms.Button();
			System.Windows.Forms.Button ok = new System.Windows.Forms.Button();
			this.list = new System.Windows.Forms.ListBox();
			split = new System.Windows.Forms.Splitter();
			this.grid = new System.Windows.Forms.PropertyGrid();
			panel.SuspendLayout();

			this.SuspendLayout();
			// 
			// panel
			// 
			panel.Controls.Add(cancel);
			panel.Controls.Add(ok);
			// Docked to the bottom, so the buttons span the form's width below the list and grid.
			panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			panel.Location = new System.Drawing.Point(4, 280);
			panel.Size = new System.Drawing.Size(488, 36);
			panel.Name = "botPanel";
			panel.TabIndex = 2;
			// 
			// ok
			// 
			ok.Anchor = System.Windows.Forms.AnchorStyles.Right;
			ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			ok.Location = new System.Drawing.Point(248, 8);
			ok.Size = new System.Drawing.Size(88, 28);
			ok.Name = "ok";
			ok.Text = "OK";
			// 
			// cancel
			// 
			cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancel.Location = new System.Drawing.Point(376, 8);
			cancel.Size = new System.Drawing.Size(88, 28);
			cancel.Name = "cancel";
			cancel.Text = "cancel";
			// 
			// list
			// 
			this.list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.list.Dock = System.Windows.Forms.DockStyle.Left;
			this.list.ItemHeight = 16;
			this.list.Location = new System.Drawing.Point(4, 4);
			this.list.Size = new System.Drawing.Size(132, 274);
			this.list.Name = "list";
			this.list.TabIndex = 0;
			// Each selection change updates the grid through OnSelectedListIndexChanged.
			this.list.SelectedIndexChanged += new System.EventHandler(this.OnSelectedListIndexChanged);
			// 
			// split
			// 
			split.Location = new System.Drawing.Point(136, 4);
			split.Size = new System.Drawing.Size(8, 276);
			split.Name = "split";
			split.TabStop = false;
			// 
			// grid
			// 
			this.grid.CommandsVisibleIfAvailable = true;
			this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grid.HelpVisible = false;
			this.grid.LargeButtons = false;
			this.grid.ToolbarVisible = false;
			this.grid.Location = new System.Drawing.Point(144, 4);
			this.grid.Size = new System.Drawing.Size(348, 276);
			this.grid.Name = "grid";
			this.grid.TabIndex = 1;
			this.grid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.grid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.grid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// ItemsDialog
			// 
			this.Controls.Add(this.grid);
			this.Controls.Add(split);
			this.Controls.Add(this.list);
			this.Controls.Add(panel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.ShowInTaskbar = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScale = false;
			this.MinimumSize = new System.Drawing.Size(480, 320);
			this.ClientSize = new System.Drawing.Size(496, 332);
			// Leaves an 8-pixel margin around all docked children.
			this.DockPadding.All = 8;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "ItemsDialog";
			this.Text = "Edit TableItems...";
			panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Accessors

		/// <summary>
		/// Write-only. Rebuilds the list from the collection, numbering items from 0 in enumeration
		/// order. It then selects the first item so the grid shows it at once. A null or empty
		/// collection leaves the list empty.
		/// </summary>
		public ITableItemCollection Items
		{
			set
			{
				list.Items.Clear();

				if (value != null)
				{
					int index = 0;

					foreach (TableItem item in value)
					{
						list.Items.Add(new Wrapper(index++, item));
					}

					if (list.Items.Count > 0)
					{
						list.SelectedIndex = 0;
					}
				}
			}
		}

		#endregion

		#region Events

		void OnSelectedListIndexChanged(object sender, EventArgs e)
		{
			object sel = list.SelectedItem;

			// Unwraps the selected entry for the grid; with nothing selected, the grid is cleared.
			grid.SelectedObject = sel != null ? ((Wrapper)sel).Item : null;
		}

		#endregion
	}
}
