/*
 * Tab that picks one table cell by column and row, shows that cell's width and height, and opens
 * the shared TableItemDialog to edit the cell's element list. Changing the position first applies
 * pending values to the previously chosen item, then loads the new item into the size group and
 * the right panel.
 */
namespace Drareno.Controls.Design {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Drareno.Collections;
	using Drareno.Drawing;
	
	internal class TableItemTab : TableTabBase {
		/// <summary>
		/// Item at the chosen position; it stays null until a valid position is chosen, and until
		/// then Apply and the Elements button do nothing.
		/// </summary>
		private TableItem _item;
		private TableItemDialog _tid;
		private ItemPosGroup posGroup;
		private CellSizeGroup cellGroup;

		public TableItemTab(ColorTableDialog ctd, TableItemDialog tid) : base(ctd) {
			_tid = tid;
			posGroup = new ItemPosGroup();
			cellGroup = new CellSizeGroup();
			Button eltButton = new Button();
			// 
			// posGroup
			// 
			posGroup.ContentValidChanged += new EventHandler(this.OnContentValidChanged);
			posGroup.TableSizeChanged += new EventHandler(this.OnItemPositionChanged);
			// 
			// cellGroup
			// 
			cellGroup.ContentValidChanged += new System.EventHandler(this.OnContentValidChanged);
			// 
			// leftPanel
			// 
			leftPanel.Controls.Add(posGroup);
			leftPanel.Controls.Add(cellGroup);
			leftPanel.Controls.Add(eltButton);
			// 
			// eltButton
			// 
			eltButton.BackColor = Color.Silver;
			eltButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			eltButton.Font = new Font(DefaultFont, FontStyle.Bold);
			eltButton.Location = new Point(16, 276);
			eltButton.Size = new Size(104, 40);
			eltButton.Name = "eltButton";
			eltButton.Text = "Elements...";
			eltButton.Click += new EventHandler(this.OnClickElements);
			// 
			// tableItemPropsTab
			// 
			Name = "tableItemPropsTab";
			Title = "Items";
		}
		
		/// <summary>
		/// Gets a value that indicates whether the current values of the
		/// components are valid. 
		/// </summary>
		public override bool ContentValid {
			get {
				// Valid only when the base checks and both groups report valid values.
				return base.ContentValid && posGroup.ContentValid && cellGroup.ContentValid;
			}
		}
		
		public override void UpdateTable() {
			posGroup.Table = _table;
			// Null arguments are passed because the handler ignores them; this selects the item at
			// whatever position the group shows for the new table.
			OnItemPositionChanged(null, null);
		}
		
		/// <summary>
		/// Updates the item with the current values, if possible.
		/// </summary>
		public override void Apply() {
			if (_item != null) {
				Size s = cellGroup.TableSize;
				_item.CellWidth = s.Width;
				_item.CellHeight = s.Height;
				rightPanel.Apply();
			}
		}

		/// <summary>
		/// Releases all resources used by this object.
		/// </summary>
		/// <param name="disposing">If <see langword="true"/>, indicates a call
		/// by user code; otherwise it is a finalizer call. </param>
		protected override void Dispose(bool disposing) {
			// Removing a newly built delegate works because delegates compare equal by target and
			// method.
			posGroup.ContentValidChanged -= new EventHandler(this.OnContentValidChanged);
			posGroup.TableSizeChanged -= new EventHandler(this.OnItemPositionChanged);
			cellGroup.ContentValidChanged -= new EventHandler(this.OnContentValidChanged);
			base.Dispose(disposing);
		}

		private void OnClickElements(object sender, EventArgs e) {
			if (_item != null) {
				_tid.Elements = _item.Items;
				// The same dialog is reused for each item; Elements reloads its rows from this
				// item's list every time.
				DialogResult dr = _tid.ShowDialog();
				if (dr == DialogResult.OK) {
					_tid.Apply();
				}
			}
		}
		
		private void OnItemPositionChanged(object sender, EventArgs e) {
			if (_table != null) {
				// The position is carried in a Size: Width is the column and Height is the row, so
				// (2, 1) means row 1, column 2.
				Size ip = posGroup.TableSize;
				int col = ip.Width;
				int row = ip.Height;
				if (col >= 0 && col < _table.ColumnCount && row >= 0 && row < _table.RowCount) {
					// Saves the cell size and the right-panel edits into the previous item before
					// _item is replaced.
					Apply();
					_item = _table[row][col];
					rightPanel.TableItem = _item;
					cellGroup.TableSize = new Size(_item.CellWidth, _item.CellHeight);
				}
			}
		}
	}
}
