/*
 * Builds a dialog for choosing a pen from a combo, editing its color, width, dash style, alignment
 * and line join, and previewing it. PenDialog owns a PenCombo, a PenPropGroup and a private
 * preview panel, and hands them to DialogBase through NameCombo, PropGroup and DemoPanel. A
 * selection or validation in the combo, or a PenChanged from the group, leads to UpdatePen, which
 * feeds the combo's pen back through the Pen setter to the preview and the group. PenPropGroup
 * keeps one pen and copies values between it and its editors in both directions, with a flag that
 * stops its own refresh from writing back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Drareno.Services.Drawing;

namespace Drareno.Controls.Design {

	/// <summary>
	/// Pen selection dialog.
	/// </summary>
	public class PenDialog : DialogBase {
		// scratch
		private static IPenService _pens = Drareno.Drawing.PenContainer.Instance;

		/// <summary>
		/// Preview surface. Assigning a pen repaints it, and the drawing is done in
		/// OnPaintBackground using millimeter page units.
		/// </summary>
		private class MyDemoPanel : Panel {
			/// <summary>
			/// Seven points make one start point plus two cubic segments of three points each,
			/// which is the 3n+1 count that DrawBeziers requires. Coordinates are in millimeters.
			/// </summary>
			static readonly Point[] _bezier = new Point[] {
				new Point(22, 12), new Point(12, 7), new Point(22, -3), new Point(32, 7), 
				new Point(42, 17), new Point(52, 7), new Point(42, 2), 
			};

			/// <summary>
			/// A triangle whose first two points repeat at the end, so the closing corner is drawn
			/// as a join between segments rather than as two line ends. This makes the line-join
			/// setting visible at every vertex.
			/// </summary>
			static readonly Point[] _caret = new Point[] { 
				new Point(52, 1), new Point(62, 7), new Point(52, 13), new Point(52, 1), 
				new Point(62, 7) 
			};

			private Pen _pen = null;

			public Pen Pen { 
				get {
					return _pen;
				} 
				set {
					_pen = value;
					// Forces a repaint so the preview follows each pen change.
					Invalidate();
				}
			}

			/// <summary>
			/// With a null pen only the background is painted.
			/// </summary>
			protected override void OnPaintBackground(PaintEventArgs e) {
				base.OnPaintBackground(e);
				if (_pen != null) {
					Graphics g = e.Graphics;
					// With millimeter page units a pen width of 1 draws 1 mm wide, which matches
					// the "mm" unit shown beside the width box. ResetTransform drops any transform
					// left on the Graphics.
					g.PageUnit = GraphicsUnit.Millimeter;
					g.ResetTransform();
					g.DrawBeziers(_pen, _bezier);
					g.DrawLines(_pen, _caret);
					// A straight line and a circle overlap the curve, so the dash style and
					// alignment show on both straight and round strokes.
					g.DrawLine(_pen, 7, 7, 55, 7);
					g.DrawEllipse(_pen, 1, 1, 12, 12);
				}
			}
		}

		/// <summary>
		/// True while UpdatePen pushes the combo's own pen through the Pen setter, so the setter
		/// does not assign the combo the value it just supplied.
		/// </summary>
		private bool _setPen = false;

		private PenCombo penCombo;
		private PenPropGroup penGroup;
		private MyDemoPanel demoPanel;

		public PenDialog() {
			Init();
			Name = "PenDialog";
			Text = "Select or create a Pen...";
			// A null pen disables the property group and turns ShowAll off.
			Pen = null;
		}

		/// <summary>
		/// Creates the controls only on the first call, so the constructor and the DialogBase
		/// property getters can call it in either order and all see the same instances.
		/// </summary>
		private void Init() {
			if (penCombo == null) {
				penCombo = new PenCombo();
				penGroup = new PenPropGroup();
				demoPanel = new MyDemoPanel();

				penCombo.Location = new Point(8, 24);
				penCombo.Size = new Size(244, 20);
				// Selection changes and validation in the combo both refresh the preview and the
				// property group.
				penCombo.SelectedIndexChanged += new EventHandler(OnSelectedPenChanged);
				penCombo.Validating += new System.ComponentModel.CancelEventHandler(OnValidatePen);
				// Edits in the group come back here too. UpdatePen then reassigns the same pen,
				// which repaints the preview and refreshes the group's editors.
				penGroup.PenChanged += new EventHandler(OnSelectedPenChanged);
			}
		}
		/// <summary>
		/// Pen selected by the user or to show as demo via Property.
		/// </summary>
		public Pen Pen {
			get {
				// The dialog's result is whatever pen the combo currently holds, not a separate
				// copy.
				return penCombo.Pen;
			}
			set {
				// Skipped when the value came from the combo, in which case only the preview and
				// the group need it.
				if (!_setPen) {
					penCombo.Pen = value;
				}
				demoPanel.Pen = value;
				penGroup.Pen = value;
				// ShowAll is on only while there is a pen.
				ShowAll = (value != null);
			}
		}

		//
		// from DialogBase
		//

		internal override ContainerCombo NameCombo { 
			get {
				// Init runs first so the base class never receives a null control.
				Init();
				return penCombo;
			}
		}
		internal override PropGroupBase PropGroup {
			get {
				Init();
				return penGroup;
			}
		}
		internal override Panel DemoPanel {
			get {
				Init();
				return demoPanel;
			}
		}

		//
		// Update UI based on combo selection
		// 

		private void UpdatePen() {
			// The flag brackets the setter call so that only this path bypasses the combo
			// assignment.
			_setPen = true;
			Pen = penCombo.Pen;
			_setPen = false;
		}
		private void OnSelectedPenChanged(object sender, EventArgs e){
			UpdatePen();
		}
		private void OnValidatePen(object sender, System.ComponentModel.CancelEventArgs e) {
			// Validation also refreshes, so the preview matches the combo's state when focus
			// leaves it.
			UpdatePen();
		}
	}

	/// <summary>
	/// Designer panel for a Pen.
	/// </summary>
	internal class PenPropGroup : PropGroupBase {
		// state
		private Pen _pen = null;
		/// <summary>
		/// True while UpdatePen copies the pen into the editors. Editor change events fire during
		/// that copy, and StorePen checks this flag so half-updated editor values are not written
		/// into the pen.
		/// </summary>
		private bool _updatePen = false;

		/// <summary>
		/// The panel of simple editors and the property grid both fill the group. ShowAll decides
		/// which one is visible.
		/// </summary>
		private Panel panel;
		private PropertyGrid grid;

		private ColorCombo colorCombo;
		private MagicTextBox widthBox;
		private DashCombo dashCombo;
		private PenAlignCombo alignCombo;
		private LineJoinCombo lineCombo;

		public PenPropGroup() {
			// CreateUI
			panel = new Panel();
			grid = new PropertyGrid();
			Label colorLabel = new Label();
			colorCombo = new ColorCombo();
			Label widthLabel = new Label();
			widthBox = new MagicTextBox();
			Label unitLabel = new Label();
			Label dashLabel = new Label();
			dashCombo = new DashCombo();
			Label alignLabel = new Label();
			alignCombo = new PenAlignCombo();
			Label lineLabel = new Label();
			lineCombo = new LineJoinCombo();

			// 
			// panel
			//
			panel.Controls.AddRange(new Control[] {
				colorLabel, colorCombo,
				widthLabel, widthBox, unitLabel,
				dashLabel, dashCombo,
				alignLabel, alignCombo,
				lineLabel, lineCombo
			});
			panel.Location = new Point(0, 0);
			panel.Size = new Size(264, 184);
			panel.Dock = DockStyle.Fill;
			panel.Name = "panel";
			panel.Visible = true;

			// 
			// grid
			// 
			grid.Dock = DockStyle.Fill;
			// The grid starts hidden and without help or toolbar. Its SelectedGridItemChanged
			// event is the only signal this class gets for edits made in the grid.
			grid.HelpVisible = false;
			grid.Visible = false;
			grid.ToolbarVisible = false;
			grid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(OnSelectedGridItemChanged);

			//
			// colorLabel
			//
			colorLabel.Location = new Point(8, 8);
			colorLabel.Size = new Size(88, 24);
			colorLabel.Name = "colorLabel";
			colorLabel.Text = "Color:";
			colorLabel.TextAlign = ContentAlignment.MiddleLeft;

			//
			// colorCombo
			//
			colorCombo.Location = new Point(96, 8);
			colorCombo.Size = new Size(152, 21);

			colorCombo.ContentValidChanged += new EventHandler(OnContentValidChanged);
			colorCombo.Validating += new System.ComponentModel.CancelEventHandler(OnValidating);
			// A color selection is stored immediately. Validating also stores, which covers typed
			// colors.
			colorCombo.SelectedIndexChanged += new EventHandler(OnPenChanged);

			//
			// widthLabel
			//
			widthLabel.Location = new Point(8, 40);
			widthLabel.Size = new Size(88, 24);
			widthLabel.Name = "widthLabel";
			widthLabel.Text = "Width:";
			widthLabel.TextAlign = ContentAlignment.MiddleLeft;

			//
			// widthBox
			//
			widthBox.Location = new Point(96, 40);
			widthBox.Size = new Size(72, 20);
			// The width box accepts real numbers to three decimals and starts at the container's
			// default pen width. It is stored only on Validating, so a typed width takes effect
			// when focus leaves the box.
			widthBox.Domain = TextBoxDomain.Real;
			widthBox.Precision = 3;
			widthBox.Number = Drareno.Drawing.PenContainer.DefaultPenWidth;
			widthBox.TextAlign = HorizontalAlignment.Right;

			widthBox.ContentValidChanged += new EventHandler(OnContentValidChanged);
			widthBox.Validating += new System.ComponentModel.CancelEventHandler(OnValidating);

			//
			// unitLabel
			//
			unitLabel.Location = new Point(168, 40);
			unitLabel.Size = new Size(40, 24);
			unitLabel.Name = "unitLabel";
			unitLabel.Text = "mm";
			unitLabel.TextAlign = ContentAlignment.MiddleCenter;

			//
			// dashLabel
			//
			dashLabel.Location = new Point(8, 72);
			dashLabel.Size = new Size(88, 24);
			dashLabel.Name = "dashLabel";
			dashLabel.Text = "Dash Style:";
			dashLabel.TextAlign = ContentAlignment.MiddleLeft;

			//
			// dashCombo
			//
			dashCombo.Location = new Point(96, 72);
			dashCombo.Size = new Size(152, 21);

			dashCombo.SelectedIndexChanged += new EventHandler(OnPenChanged);

			//
			// alignLabel
			//
			alignLabel.Location = new Point(8, 104);
			alignLabel.Size = new Size(88, 24);
			alignLabel.Name = "alignLabel";
			alignLabel.Text = "Alignment:";
			alignLabel.TextAlign = ContentAlignment.MiddleLeft;

			//
			// alignCombo
			//
			alignCombo.Location = new Point(96, 104);
			alignCombo.Size = new Size(152, 21);

			alignCombo.SelectedIndexChanged += new EventHandler(OnPenChanged);

			//
			// lineLabel
			//
			lineLabel.Location = new Point(8, 136);
			lineLabel.Size = new Size(88, 24);
			lineLabel.Name = "lineLabel";
			lineLabel.Text = "Line Join:";
			lineLabel.TextAlign = ContentAlignment.MiddleLeft;

			//
			// lineCombo
			//
			lineCombo.Location = new Point(96, 136);
			lineCombo.Size = new Size(152, 21);

			lineCombo.SelectedIndexChanged += new EventHandler(OnPenChanged);

			// 
			// penGroup (TabStop=False, Name="penGroup", Enabled=False, Text="Properties:")
			//
			this.Controls.AddRange(new System.Windows.Forms.Control[] { panel, grid });
			this.Location = new Point(8, 104);
			this.Size = new Size(264, 184);
			this.Name = "penGroup";
			this.Text = "Properties:";
			this.TabStop = false;
			// The group stays disabled until a pen is assigned, because UpdatePen sets Enabled
			// from whether there is a pen.
			this.Enabled = false;
		}

		//
		// events
		//
		private EventHandler penChanged;
		/// <summary>
		/// Explicit accessors wrap the penChanged field, so the class raises the event through that
		/// field directly.
		/// </summary>
		public event EventHandler PenChanged {
			add {
				penChanged += value;
			}
			remove {
				penChanged -= value;
			}
		}

		//
		// public API
		//

		/// <summary>
		/// Flip between propertygrid and drop down mode.
		/// </summary>
		public override bool ShowAll {
			get {
				return grid.Visible;
			}
			set {
				// The two views are kept mutually exclusive: the grid is visible exactly when the
				// simple panel is hidden.
				panel.Visible = !value;
				grid.Visible = value;
			}
		}
		public Pen Pen { 
			get {
				return _pen;
			}
			set {
				// Assigning a pen refreshes every editor and the grid from it.
				_pen = value;
				UpdatePen();
			}
		}

		// 
		// from PropGroup
		//
		public override bool ContentValid { 
			get {
				// Only the color combo and the width box count toward validity. The dash,
				// alignment and join combos are not consulted.
				return colorCombo.ContentValid && widthBox.ContentValid;
			}
		}

		// 
		// update UI with styles from pen
		//
		private void UpdatePen() {
			// With no pen the editors are reset to Color.Empty, the default width, Solid, Center
			// and Miter.
			Enabled = (_pen != null);
			_updatePen = true;
			if (_pen != null) {
				colorCombo.Color = _pen.Color;
				widthBox.Number = Drareno.Drawing.PenContainer.GetPenWidth(_pen);
				dashCombo.DashStyle = _pen.DashStyle;
				alignCombo.PenAlignment = _pen.Alignment;
				lineCombo.LineJoin = _pen.LineJoin;
			} else {
				colorCombo.Color = Color.Empty;
				widthBox.Number = Drareno.Drawing.PenContainer.DefaultPenWidth;
				dashCombo.DashStyle = DashStyle.Solid;
				alignCombo.PenAlignment = PenAlignment.Center;
				lineCombo.LineJoin = LineJoin.Miter;
			}
			// The grid edits this same pen object, so changes made in the grid reach the pen
			// without going through StorePen.
			grid.SelectedObject = _pen;

			_updatePen = false;
		}
		// 
		// update pen with styles from UI
		// 
		private void StorePen() {
			// Writes every editor value back into the pen and raises PenChanged. It does nothing
			// during UpdatePen or when there is no pen.
			if (!_updatePen && _pen != null) {
				_pen.Color = colorCombo.Color;
				double width = widthBox.Number;
				// A NaN width leaves the pen's width unchanged, while the other fields are still
				// stored.
				if (!double.IsNaN(width)) {
					Drareno.Drawing.PenContainer.SetPenWidth(_pen, (float)width);
				}
				_pen.DashStyle = dashCombo.DashStyle;
				_pen.Alignment = alignCombo.PenAlignment;
				_pen.LineJoin = lineCombo.LineJoin;
				if (penChanged != null) {
					penChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The grid has already changed the pen, so the editors are refreshed from it and listeners
		/// are notified. If the SelectedObject assignment inside UpdatePen raises this event, the
		/// flag prevents it from re-entering.
		/// </summary>
		private void OnSelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e) {
			if (!_updatePen) {
				UpdatePen();
				if (penChanged != null) {
					penChanged(this, EventArgs.Empty);
				}
			}
		}
		private void OnPenChanged(object sender, EventArgs e) {
			StorePen();
		}
		private void OnValidating(object sender, System.ComponentModel.CancelEventArgs e) {
			StorePen();
		}

		//
		// disconnect validity handlers
		protected override void Dispose(bool disposing) {
			// A new delegate with the same target and method compares equal, so these lines remove
			// the handlers added in the constructor.
			colorCombo.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			widthBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			base.Dispose (disposing);
		}
	}
}
