namespace Drareno.Controls.Tab {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Drareno.Drawing;
	using Drareno.Collections;
	
	/// <summary>
	/// Provides base functionality for tabs that allow properties to be edited.
	/// </summary>
	public class PropertyTab : TabPage {
		private IPage _page;
		/// <summary>
		/// Kept in step with the combo items, so a combo index is also an index into this list.
		/// </summary>
		private ArrayList _shapes;
		private PropertyGrid _grid;
		private ComboBox _combo;
		private Panel _panel;
		private bool _valueChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyTab"/> class.
		/// </summary>
		public PropertyTab() {
			_shapes = new ArrayList();
			_grid = new PropertyGrid();
			_combo = new ComboBox();
			_panel = new Panel();
			Button applyButton = new Button();
			// 
			// _grid
			// 
			_grid.CommandsVisibleIfAvailable = true;
			_grid.Dock = DockStyle.Fill;
			_grid.HelpVisible = false;
			_grid.LargeButtons = false;
			_grid.Location = new Point(0, 24);
			_grid.Size = new Size(400, 372);
			_grid.ToolbarVisible = true;
			_grid.LineColor = SystemColors.ScrollBar;
			_grid.ViewBackColor = SystemColors.Window;
			_grid.ViewForeColor = SystemColors.WindowText;
			_grid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPropertyValueChanged);
			Controls.Add(_grid);
			// 
			// _combo
			//
			_combo.Dock = DockStyle.Top;
			_combo.DropDownStyle = ComboBoxStyle.DropDownList;
			_combo.Location = new Point(0, 0);
			_combo.Size = new Size(400, 24);
			_combo.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			Controls.Add(_combo);
			// 
			// _panel
			// 
			_panel.Size = new Size(100, 40);
			_panel.Dock = DockStyle.Bottom;
			_panel.Name = "panel";
			_panel.Visible = false;
			_panel.Controls.Add(applyButton);
			// 
			// applyButton
			// 
			applyButton.Anchor = AnchorStyles.Right;
			// Width is read while the tab is still being built, so this position depends on the
			// tab's width at that moment.
			applyButton.Location = new Point(Width - 200, 8);
			applyButton.Size = new Size(96, 24);
			applyButton.Name = "applyButton";
			applyButton.Text = "Apply";
			applyButton.Click += new EventHandler(OnClickApply);
			Controls.Add(_panel);
			// 
			// PropertyTab
			// 
			Name = "propertyTab";
			Text = "Properties";
		}
		
		/// <summary>
		/// Occurs when the state of the properties has changed.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Occurs when the Apply button is clicked.
		/// </summary>
		public event EventHandler Apply;
			
		/// <summary>
		/// Sets the currently selected
		/// (possibly complex) display object.
		/// </summary>
		public object Selected {
			set {
				_grid.SelectedObject = value;
				// A new selection starts unchanged, so ValueChanged reports only edits made after
				// this point.
				_valueChanged = false;
				if ((_page = value as IPage) != null) {
					_combo.Visible = true;
					_combo.Items.Clear();
					_shapes.Clear();
					EnumerateShapes(_page, null);
					// Index 0 is always the page itself, added first by EnumerateShapes; this also
					// sets the grid to the page.
					_combo.SelectedIndex = 0;
				} else {
					_combo.Visible = false;
					_combo.Items.Clear();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the selected index.
		/// </summary>
		public int SelectedIndex {
			get {
				return _combo.SelectedIndex;
			}
			
			set {
				_combo.SelectedIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the Apply
		/// button and its enclosing panel are visible.
		/// </summary>
		public bool ShowApply {
			get {
				return _panel.Visible;
			}
			
			set {
				_panel.Visible = value;
			}
		}
		
		/// <summary>
		/// Gets a value that indicates if the displayed values have
		/// been changed since the last state set.
		/// </summary>
		public bool ValueChanged {
			get {
				return _valueChanged;
			}
		}
		
		/// <summary>
		/// Add's the shape and (if a frame) all children
		/// to the combo box.
		/// </summary>
		private void EnumerateShapes(IShape shape, IFrame parent) {
			// Each shape goes into _shapes and gets one combo entry, so the two lists stay the
			// same length.
			_shapes.Add(shape);
			IFrame frame = shape as IFrame;
			if (frame != null) {
				_combo.Items.Add(frame.FullName);
				
				// Every child is visited; children that are not frames are listed through the else
				// branch with this frame as parent.
				foreach (IShape child in frame.Shapes) {
					IFrame childFrame = child as IFrame;
					if (childFrame != null) {
						EnumerateShapes(childFrame, frame);
					} else {
						EnumerateShapes(child, frame);
					}
				}
			} else {
				// Reached for shapes that are not frames; parent is null only when the top-level
				// shape is not a frame.
				_combo.Items.Add(parent.FullName + "/" + shape.AliasId);
			}
		}

		/// <summary>
		/// Handles the <see cref="ComboBox.SelectedIndexChanged"/> event for the combo box.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">Arguments supplied with the event.</param>
		private void OnSelectedIndexChanged(object sender, EventArgs e) {
			if (_page != null) {
				// Combo index selects the shape at the same position, as EnumerateShapes added
				// them in matching order.
				_grid.SelectedObject = _shapes[_combo.SelectedIndex];
			}
		}

		protected override void OnVisibleChanged(EventArgs e) {
			if (Visible) {
				ResumeLayout(true);
			}
			base.OnVisibleChanged(e);
		}

		/// <summary>
		/// Sets the changed indicator and raises <see cref="Changed"/>.
		/// </summary>
		/// <param name="s">Source of event.</param>
		/// <param name="e">Arguments for event.</param>
		private void OnPropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
			// Stays set until Selected is assigned again.
			_valueChanged = true;
			if (Changed != null) {
				Changed(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Raises <see cref="Apply"/> when the applyButton is clicked.
		/// </summary>
		private void OnClickApply(object source, EventArgs e) {
			OnApply(e);
		}
		
		/// <summary>
		/// Raises the <see cref="Apply"/> event.
		/// </summary>
		protected virtual void OnApply(EventArgs e) {
			if (Apply != null) {
				Apply(this, e);
			}
		}
	}
}
