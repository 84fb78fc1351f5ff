namespace Drareno.Controls.Design {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Drareno.Controls;
	using Drareno.Drawing;
	
	/// <summary>
	/// Tab that edits the table's column and row count.
	/// </summary>
	internal class TableTab : TableTabBase {
		private TableSizeGroup sizeGroup;

		public TableTab(ColorTableDialog dialog) : base(dialog) {
			sizeGroup = new TableSizeGroup();
			leftPanel.Controls.Add(sizeGroup);
			// 
			// sizeGroup
			// 
			sizeGroup.ContentValidChanged += new System.EventHandler(OnContentValidChanged);
			sizeGroup.TableSizeChanged += new System.EventHandler(OnTableSizeChanged);
			// 
			// tableTab
			// 
			Name = "tableTab";
			Title = "Table";
		}
		
		public override bool ContentValid {
			get {
				return base.ContentValid && sizeGroup.ContentValid;
			}
		}
		
		/// <summary>
		/// Updates tab content based on the current state of the table.
		/// </summary>
		public override void UpdateTable() {
			if (_table != null) {
				sizeGroup.TableSize = _table.Size;
				rightPanel.TableBase = _table;
			}
		}
		
		/// <summary>
		/// Updates the table with the current values.
		/// </summary>
		public override void Apply() {
			if (_table != null) {
				_table.Size = sizeGroup.TableSize;
				rightPanel.Apply();
			}
		}

		/// <summary>
		/// Releases all resources used by this object.
		/// </summary>
		/// <param name="disposing">If <see langword="true"/>, indicates a call
		/// by user code; otherwise it is a finalizer call. </param>
		protected override void Dispose(bool disposing) {
			sizeGroup.ContentValidChanged -= new EventHandler(this.OnContentValidChanged);
			sizeGroup.TableSizeChanged -= new EventHandler(this.OnTableSizeChanged);
			base.Dispose(disposing);
		}
		
		private void OnTableSizeChanged(object sender, EventArgs e) {
			Size s = sizeGroup.TableSize;
			if (_table != null) {
				// Equal sizes are skipped so setting the group from UpdateTable does not resize
				// the table again or raise the event.
				if (!_table.Size.Equals(s)) {
					_table.Size = s;
					OnTableSizeChanged(e);
				}
			}
		}
	}
}
