/*
 * Modal editor that lets a user add, remove, reorder and edit the drawables of an element list.
 * The Elements setter loads the collection's entries into the list box, each wrapped so its row
 * shows its runtime type name. Selecting a row puts that entry into the property grid, and every
 * selection change refreshes which buttons are enabled. The collection's membership and order are
 * not written back until Apply, which a caller runs after ShowDialog returns OK; Apply rebuilds
 * the collection from the rows in their current order.
 */
namespace Drareno.Controls.Design {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Drareno.Collections;
	using Drareno.Drawing;
	
	/// <summary>
	/// Provides a user interface editor for a collection of IScaledDrawables.
	/// </summary>
	internal class TableItemDialog : Form {
		/// <summary>
		/// Lets the list box show each entry by its concrete type name through ToString, while the
		/// entry stays reachable for the grid and for Apply.
		/// </summary>
		private struct Wrapper {
			public IScaledDrawable Entry;
			
			public Wrapper(IScaledDrawable e) {
				Entry = e;
			}
			
			public override string ToString() {
				return Entry.GetType().Name;
			}
		}

		/// <summary>
		/// Collection being edited; it is null until Elements is set, and while it is null Apply
		/// does nothing.
		/// </summary>
		private ITableElementList _elements;
		private ScaledDrawableCombo typeCombo;
		private Button ok;
		private Button add;
		private Button remove;
		private Button up;
		private Button down;
		private ListBox list;
		private PropertyGrid grid;

		public TableItemDialog() {
			Panel topPanel = new Panel();
			Panel botPanel = new Panel();
			Panel leftPanel = new Panel();
			Splitter spl1 = new Splitter();
			list = new ListBox();
			up = new Button();
			down = new Button();
			GroupBox g = new GroupBox();
			typeCombo = new ScaledDrawableCombo();
			add = new Button();
			remove = new Button();
			grid = new PropertyGrid();
			ok = new Button();
			Button cancel = new Button();
			topPanel.SuspendLayout();
			botPanel.SuspendLayout();
			leftPanel.SuspendLayout();
			SuspendLayout();
			// 
			// topPanel
			// 
			topPanel.Controls.Add(grid);
			// Docking is processed from the last-added control back, so leftPanel takes the left
			// edge first, the splitter (Left by default) sits next to it, and grid fills what
			// remains.
			topPanel.Controls.Add(spl1);
			topPanel.Controls.Add(leftPanel);
			topPanel.Dock = DockStyle.Fill;
			topPanel.Location = new Point(4, 4);
			topPanel.Size = new Size(504, 324);
			topPanel.Name = "topPanel";
			topPanel.TabIndex = 0;
			// 
			// botPanel
			// 
			botPanel.Controls.Add(ok);
			botPanel.Controls.Add(cancel);
			botPanel.Dock = DockStyle.Bottom;
			botPanel.Location = new Point(4, 328);
			botPanel.Size = new Size(504, 40);
			botPanel.Name = "botPanel";
			botPanel.TabIndex = 3;
			// 
			// leftPanel
			// 
			leftPanel.Controls.Add(list);
			leftPanel.Controls.Add(up);
			leftPanel.Controls.Add(down);
			leftPanel.Controls.Add(g);
			leftPanel.Controls.Add(add);
			leftPanel.Controls.Add(remove);
			leftPanel.Dock = DockStyle.Left;
			leftPanel.Location = new Point(0, 0);
			leftPanel.Size = new Size(196, 316);
			leftPanel.TabIndex = 1;
			leftPanel.Name = "leftPanel";
			// 
			// list
			// 
			list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			list.BackColor = Color.WhiteSmoke;
			list.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			list.SelectionMode = SelectionMode.One;
			list.ItemHeight = 16;
			list.Location = new Point(0, 0);
			list.Size = new Size(160, 256);
			list.SelectedIndexChanged += new EventHandler(this.OnSelectedListIndexChanged);
			// 
			// up
			// 
			up.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			up.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			up.Image = Drareno.Icons.IconLoader.LoadImage("ArrowUp.ico");
			up.ImageAlign = ContentAlignment.MiddleCenter;
			up.Location = new Point(168, 16);
			up.Size = new Size(24, 24);
			up.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			up.Click += new EventHandler(this.OnClickUp);
			// 
			// down
			// 
			down.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			down.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			down.Image = Drareno.Icons.IconLoader.LoadImage("ArrowDown.ico");
			down.ImageAlign = ContentAlignment.MiddleCenter;
			down.Location = new Point(168, 64);
			down.Size = new Size(24, 24);
			down.Click += new EventHandler(this.OnClickDown);
			// 
			// g
			// 
			g.Controls.Add(typeCombo);
			// add was already placed in leftPanel; adding it here moves it into the group box
			// beside the type combo, since a control has only one parent.
			g.Controls.Add(add);
			g.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			g.Location = new Point(0, 260);
			g.Size = new Size(160, 56);
			g.Name = "typeGroup";
			g.Text = "Add an Item...";
			// 
			// typeCombo
			// 
			typeCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			typeCombo.Location = new Point(8, 24);
			typeCombo.Size = new Size(112, 24);
			typeCombo.Name = "typeCombo";
			// 
			// add
			// 
			add.Anchor = AnchorStyles.Right;
			add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			add.Image = Drareno.Icons.IconLoader.LoadImage("New.ico");
			add.ImageAlign = ContentAlignment.MiddleCenter;
			add.Location = new Point(128, 23);
			add.Size = new Size(24, 24);
			add.Click += new EventHandler(this.OnClickAdd);
			// 
			// remove
			// 
			remove.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			remove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			remove.Image = Drareno.Icons.IconLoader.LoadImage("Exit.ico");
			remove.ImageAlign = ContentAlignment.MiddleCenter;
			remove.Location = new Point(168, 283);
			remove.Size = new Size(24, 24);
			remove.Click += new EventHandler(this.OnClickRemove);
			//
			// spl1
			//
			spl1.Location = new Point(200, 0);
			spl1.Size = new Size(6, 324);
			spl1.TabStop = false;
			// 
			// grid
			// 
			grid.Dock = DockStyle.Fill;
			grid.HelpVisible = false;
			grid.LargeButtons = false;
			grid.ToolbarVisible = false;
			grid.Location = new Point(206, 0);
			grid.Size = new Size(298, 324);
			grid.ViewBackColor = SystemColors.Window;
			grid.ViewForeColor = SystemColors.WindowText;
			grid.LineColor = SystemColors.ScrollBar;
			grid.TabIndex = 2;

			// 
			// ok
			// 
			ok.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			// Clicking this ends ShowDialog with OK; the caller writes the edits back only for
			// that result.
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(256, 8);
			ok.Size = new Size(88, 28);
			ok.Name = "ok";
			ok.Text = "OK";
			// 
			// cancel
			// 
			cancel.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(384, 8);
			cancel.Size = new Size(88, 28);
			cancel.Name = "cancel";
			cancel.Text = "cancel";

			Controls.Add(topPanel);
			Controls.Add(botPanel);
			
			AcceptButton = ok;
			CancelButton = cancel;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			AutoScale = false;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(512, 372);
			MinimumSize = new Size(360, 240);
			DockPadding.All = 8;
			Name = "TableItemDialog";
			Text = "Edit Table Item Collection...";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;

			topPanel.ResumeLayout(false);
			botPanel.ResumeLayout(false);
			leftPanel.ResumeLayout(false);
			ResumeLayout(false);
			
			// Sets remove, up and down to match the empty list.
			UpdateButtons();
		}
		
		/// <summary>
		/// Sets the collection to be edited.
		/// </summary>
		public ITableElementList Elements {
			set {
				// A null value keeps whatever rows were shown before; only a non-null collection
				// clears and reloads the list.
				_elements = value;
				if (_elements != null) {
					list.Items.Clear();
					foreach (IScaledDrawable item in _elements) {
						// Entries are held by reference, so edits made in the grid change the
						// collection's own objects at once, before Apply runs.
						list.Items.Add(new Wrapper(item));
					}
				}
			}
		}
		
		/// <summary>
		/// Sets the index of the selected item
		/// in the collection.
		/// </summary>
		private int SelectedListIndex {
			set {
				// An out-of-range value leaves the selection alone, for example 0 after the only
				// row is removed, but the buttons are still refreshed.
				if (value >= 0 && value < list.Items.Count) {
					// Assigning here raises SelectedIndexChanged, which moves the entry into the
					// grid.
					list.SelectedIndex = value;
				}
				UpdateButtons();
			}
		}
		
		/// <summary>
		/// Applies the collection to the element collection being edited.
		/// </summary>
		public void Apply() {
			if (_elements != null) {
				// Clearing and then re-adding from the rows makes the collection match the list's
				// order, additions and removals exactly.
				_elements.Clear();
				foreach (Wrapper item in list.Items) {
					_elements.Add(item.Entry);
				}
			}
		}
		
		/// <summary>
		/// Handles the <see cref="Button.Click"/> event for the Add button.
		/// </summary>
		private void OnClickAdd(object sender, EventArgs e) {
			// The new drawable is built from the type currently chosen in the combo and appended
			// as the last row, which is then selected so the grid shows it.
			IScaledDrawable drawable = ScaledDrawableCombo.BuildInstance(typeCombo.SelectedType);
			list.Items.Add(new Wrapper(drawable));
			SelectedListIndex = list.Items.Count - 1;
		}

		/// <summary>
		/// Handles the <see cref="ListBox.SelectedIndexChanged"/> event for the list box.
		/// </summary>
		private void OnSelectedListIndexChanged(object sender, EventArgs e) {
			// With no selection, the grid is left empty.
			if (list.SelectedItem != null) {
				grid.SelectedObject = ((Wrapper) list.SelectedItem).Entry;
			} else {
				grid.SelectedObject = null;
			}
			UpdateButtons();
		}
		
		/// <summary>
		/// Handles the <see cref="Button.Click"/> event for the Up button.
		/// </summary>
		private void OnClickUp(object sender, EventArgs e) {
			int selected = list.SelectedIndex;
			// Index 0 cannot move up. Example: the row at 3 is removed, reinserted at 2, and 2
			// becomes selected.
			if (selected >= 1) {
				object tmp = list.SelectedItem;
				list.Items.Remove(tmp);
				list.Items.Insert(selected - 1, tmp);
				SelectedListIndex = selected - 1;
			}
		}
		
		/// <summary>
		/// Handles the <see cref="Button.Click"/> event for the Down button.
		/// </summary>
		private void OnClickDown(object sender, EventArgs e) {
			int selected = list.SelectedIndex;
			// Needs a selection that is not the last row; with 4 rows, index 3 does nothing and
			// index 1 moves to 2.
			if (selected >= 0 && selected < list.Items.Count - 1) {
				object tmp = list.SelectedItem;
				list.Items.Remove(tmp);
				list.Items.Insert(selected + 1, tmp);
				SelectedListIndex = selected + 1;
			}
		}
		
		/// <summary>
		/// Handles the <see cref="Button.Click"/> event for the Remove button.
		/// </summary>
		private void OnClickRemove(object sender, EventArgs e) {
			int selected = list.SelectedIndex;
			if (selected >= 0 && selected < list.Items.Count) {
				list.Items.RemoveAt(selected);
				// Selects the row above the removed one, or the first row. Example: removing index
				// 2 of 4 selects 1, and removing index 0 selects the new index 0. Removing the
				// only row gives 0 against an empty list, so nothing is selected.
				SelectedListIndex = Math.Max(selected - 1, 0);
			}
		}
		
		/// <summary>
		/// Configures the enabled state of the buttons.
		/// </summary>
		private void UpdateButtons() {
			// Remove is enabled whenever rows exist; up needs a selected index past the first, and
			// down needs an index below the last.
			bool enable = list.Items.Count > 0;
			remove.Enabled = enable;
			up.Enabled = enable && list.SelectedIndex > 0;
			down.Enabled = enable && list.SelectedIndex < list.Items.Count - 1;
		}
	}
}
