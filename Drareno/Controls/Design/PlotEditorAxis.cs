/*
 * Axis-editing tab page and the group boxes it is built from. The PositionTabPage.PlotAxis setter
 * loads an axis into the groups, and Apply writes the group values back to that same axis. Which
 * extra groups matter depends on the axis's runtime type: the Y-of-X group applies to
 * PolarPlotXAxis and the grid group to LinearAxis. Each GroupBase subclass wraps input controls,
 * passes on their ContentValidChanged, and reports its own ContentValid. The page reports valid
 * only when all of those groups are valid. RevGroup is a plain GroupBox whose two check boxes
 * encode axis direction as -1 or +1.
 */
namespace Drareno.Controls.Design {
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Drareno.Controls;
	using Drareno.Plotting;	

	internal class PositionTabPage : AxisTabPageBase {
		/// <summary>
		/// Axis last assigned through PlotAxis; while null, Apply does nothing.
		/// </summary>
		private PlotAxis _axis;

		private AxisPosGroup axisPosGroup;
		private ShrinkGroup shrinkGroup;
		private RevGroup revGroup;
		private AxisPenGroup axisPenGroup;
		private GridGroup gridGroup;
		private YofXAxisGroup yOfXGroup;
		private MarkerGroup markerGroup;

		public PositionTabPage() {
			axisPosGroup = new AxisPosGroup();
			axisPenGroup = new AxisPenGroup();
			shrinkGroup = new ShrinkGroup();
			revGroup = new RevGroup();
			gridGroup = new GridGroup();
			yOfXGroup = new YofXAxisGroup();
			markerGroup = new MarkerGroup();

			// 
			// axisPosGroup
			// 
			axisPosGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// axisPenGroup
			// 
			axisPenGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// shrinkGroup
			// 
			shrinkGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// gridGroup
			// 
			gridGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// yOfXGroup
			// 
			yOfXGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// markerGroup
			// 
			markerGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// Layout is suspended only after the handlers are wired and resumed once all groups
			// are added.
			axisPenGroup.SuspendLayout();
			axisPosGroup.SuspendLayout();
			revGroup.SuspendLayout();
			shrinkGroup.SuspendLayout();
			gridGroup.SuspendLayout();
			yOfXGroup.SuspendLayout();
			markerGroup.SuspendLayout();
			//
			// positionTab
			//
			Controls.Add(this.axisPosGroup);
			Controls.Add(this.shrinkGroup);
			Controls.Add(this.revGroup);
			Controls.Add(this.axisPenGroup);
			Controls.Add(this.gridGroup);
			Controls.Add(this.yOfXGroup);
			Controls.Add(markerGroup);
			AutoScroll = true;
			Name = "positionTab";
			Title = "#1";
			axisPenGroup.ResumeLayout(false);
			axisPosGroup.ResumeLayout(false);
			revGroup.ResumeLayout(false);
			shrinkGroup.ResumeLayout(false);
			gridGroup.ResumeLayout(false);
			yOfXGroup.ResumeLayout(false);
			markerGroup.ResumeLayout(false);
		}
    
		/// <summary>
		/// Properties common to all axes are loaded first, then the parts that depend on the axis
		/// type.
		/// </summary>
		public override PlotAxis PlotAxis {
			set {
				_axis = value;
				if (_axis != null) {
					axisPosGroup.Position = _axis.Position;
					axisPenGroup.Pen = _axis.Pen;
					shrinkGroup.ShrinkRef = _axis.ShrinkRef;
					shrinkGroup.ShrinkValue = _axis.ShrinkValue;
					revGroup.AllowRev = _axis.AllowRev;
					// AllowRev must come first: the Reversed setter only checks the box when it is
					// enabled, so a reversed axis loaded before AllowRev=true would show as not
					// reversed.
					revGroup.Reversed = _axis.Rev;
					markerGroup.Marker = _axis.Marker;
					PolarPlotXAxis px = _axis as PolarPlotXAxis;
					// The Y-of-X group is shown only when the axis is a PolarPlotXAxis.
					yOfXGroup.Visible = px != null;
					if (px != null)
						yOfXGroup.M = px.MYOfXAxis;
					LinearAxis lx = _axis as LinearAxis;
					// The grid group is shown for a LinearAxis that is not a PolarPlotXAxis. Its
					// values are still loaded for any LinearAxis, whether it is shown or not.
					gridGroup.Visible = lx != null && px == null;
					if (lx != null) {
						gridGroup.Distance = lx.GridDistance;
						gridGroup.Pen = lx.GridPen;
					}
				}
			}
		}

		/// <summary>
		/// Hidden groups take part too. RevGroup is left out because check boxes cannot hold
		/// invalid input.
		/// </summary>
		public override bool ContentValid {
			get {
				return axisPosGroup.ContentValid && 
					     axisPenGroup.ContentValid && 
							 shrinkGroup.ContentValid && 
							 gridGroup.ContentValid &&
							 yOfXGroup.ContentValid &&
							 markerGroup.ContentValid; 
			}
		}
	
		/// <summary>
		/// Removing a newly built delegate works because delegates with the same target and method
		/// compare equal.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			axisPosGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			axisPenGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			shrinkGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			gridGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			yOfXGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			markerGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			base.Dispose( disposing );
		}

		/// <summary>
		/// Same order as the setter, with AllowRev written before Rev. Type-specific values go only
		/// to an axis of the matching runtime type.
		/// </summary>
		public override void Apply() {
			if (_axis != null) {
				_axis.Position = axisPosGroup.Position;
				_axis.Pen = axisPenGroup.Pen;
				_axis.ShrinkRef = shrinkGroup.ShrinkRef;
				_axis.ShrinkValue = shrinkGroup.ShrinkValue;
				_axis.AllowRev = revGroup.AllowRev;
				_axis.Rev = revGroup.Reversed;
				_axis.Marker = markerGroup.Marker;
				PolarPlotXAxis px = _axis as PolarPlotXAxis;
				if (px != null)
					px.MYOfXAxis = yOfXGroup.M;
				LinearAxis lx = _axis as LinearAxis;
				if (lx != null) {
					lx.GridDistance = gridGroup.Distance;
					lx.GridPen = gridGroup.Pen;
				}
			}
		}
	}

	internal class AxisPosGroup : GroupBase {
		private Drareno.Controls.MagicTextBox posBox;
		public AxisPosGroup() {
			posBox = new Drareno.Controls.MagicTextBox();
			posBox.Location = new Point(16, 24);
			posBox.Size = new Size(96, 22);
			posBox.Text = "0";
			posBox.TextAlign = HorizontalAlignment.Right;
			// Float domain makes the box accept and validate floating-point input, so ContentValid
			// tracks whether the text parses.
			posBox.Domain = TextBoxDomain.Float;
			posBox.ContentValidChanged += new EventHandler(OnContentValidChanged);
			Controls.Add(posBox);
			Location = new Point(8, 8);
			Size = new Size(128, 56);
			TabStop = false;
			Name = "axisPosGroup";
			Text = "Axis Position:";
		}

		public float Position {
			// The box's Number is cast down to float for the axis.
			get { return (float) posBox.Number; }
			set { posBox.Number = value; }
		}

		public override bool ContentValid {
			get { return posBox.ContentValid; }
		}

		protected override void Dispose( bool disposing ) {
			posBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			base.Dispose( disposing );
		}
	}

	internal class AxisPenGroup : GroupBase {
		private PenCombo penCombo;

		public AxisPenGroup() {
			penCombo = new PenCombo();
			penCombo.Location = new Point(64, 24);
			penCombo.Size = new Size(112, 24);
			penCombo.ContentValidChanged += new EventHandler(OnContentValidChanged);
			Controls.Add(penCombo);
			Location = new Point(144, 8);
			Size = new Size(192, 56);
			TabStop = false;
			Name = "axisPenGroup";
			Text = "Axis Pen:";
		}

		public Pen Pen {
			get { return penCombo.Pen; }
			set { penCombo.Pen = value; }
		}

		public override bool ContentValid {
			get { return penCombo.ContentValid; }
		}

		protected override void Dispose( bool disposing ) {
			penCombo.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			base.Dispose( disposing );
		}
	}

	/// <summary>
	/// Two float boxes labelled "sr" and "sp", mapped to ShrinkRef and ShrinkValue.
	/// </summary>
	internal class ShrinkGroup : GroupBase {
		private Drareno.Controls.MagicTextBox srefBox;
		private Drareno.Controls.MagicTextBox svalBox;
		public ShrinkGroup() {
			Label srefLabel = new Label();
			srefBox = new Drareno.Controls.MagicTextBox();
			Label svalLabel = new Label();
			svalBox = new Drareno.Controls.MagicTextBox();
			// 
			// srefLabel
			// 
			srefLabel.Location = new Point(8, 24);
			srefLabel.Size = new Size(40, 24);
			srefLabel.Name = "srefLabel";
			srefLabel.Text = "sr:";
			srefLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// srefBox
			// 
			srefBox.Location = new Point(48, 24);
			srefBox.Size = new Size(64, 22);
			srefBox.Text = "0";
			srefBox.TextAlign = HorizontalAlignment.Right;
			srefBox.Domain = TextBoxDomain.Float;
			srefBox.ContentValidChanged += new EventHandler(OnContentValidChanged);
			// 
			// svalLabel
			// 
			svalLabel.Location = new Point(8, 56);
			svalLabel.Size = new Size(40, 24);
			svalLabel.Name = "svalLabel";
			svalLabel.Text = "sp:";
			svalLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// svalBox
			//
			svalBox.Location = new Point(48, 56);
			svalBox.Size = new Size(64, 22);
			svalBox.Text = "0";
			svalBox.TextAlign = HorizontalAlignment.Right;
			svalBox.Domain = TextBoxDomain.Float;
			svalBox.ContentValidChanged += new EventHandler(OnContentValidChanged);
			//
			// shrinkGroup
			//
			Controls.Add(srefLabel);
			Controls.Add(srefBox);
			Controls.Add(svalLabel);
			Controls.Add(svalBox);
			Location = new Point(8, 72);
			Size = new Size(128, 88);
			TabStop = false;
			Name = "shrinkGroup";
			Text = "Shrink Mode:";
		}

		public float ShrinkRef {
			get { return (float) srefBox.Number; }
			set { srefBox.Number = value; }
		}

		public float ShrinkValue {
			get { return (float) svalBox.Number; }
			set { svalBox.Number = value; }
		}

		public override bool ContentValid {
			get { return srefBox.ContentValid && svalBox.ContentValid; }
		}

		protected override void Dispose( bool disposing ) {
			srefBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			svalBox.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			base.Dispose( disposing );
		}
	}

	/// <summary>
	/// Derives from GroupBox directly, so it has no ContentValid and raises no validity event.
	/// </summary>
	internal class RevGroup : GroupBox {
		private CheckBox enabled;
		private CheckBox reversed;

		public RevGroup() {
			enabled = new CheckBox();
			reversed = new CheckBox();
			//
			// enabled
			//
			enabled.FlatStyle = FlatStyle.Flat;
			enabled.Location = new Point(16, 24);
			enabled.Size = new Size(104, 24);
			enabled.Name = "enabled";
			enabled.Text = "Enabled";
			enabled.CheckedChanged += new EventHandler(OnEnabledChanged);
			//
			// reversed
			//
			reversed.FlatStyle = FlatStyle.Flat;
			reversed.Location = new Point(16, 56);
			reversed.Size = new Size(104, 24);
			reversed.Name = "reversed";
			reversed.Text = "Reversed";
			// Starts disabled and becomes usable only when "Enabled" is checked.
			reversed.Enabled = false;
			// 
			// revGroup
			// 
			Controls.Add(enabled);
			Controls.Add(reversed);
			Location = new Point(8, 168);
			Size = new Size(128, 88);
			TabStop = false;
			Name = "revGroup";
			Text = "Reversed Mode:";
		}

		public bool AllowRev {
			get { return enabled.Checked; }
			// Setting enabled.Checked raises OnEnabledChanged when the value changes, which clears
			// reversed on false.
			set { reversed.Enabled = enabled.Checked = value; }
		}

		public int Reversed {
			// For example, enabled and reversed both checked gives -1. With reversed disabled, the
			// result is +1 whatever the box shows.
			get { return reversed.Enabled && reversed.Checked ? -1 : +1; }
			// Any negative value checks the box, but only while it is enabled. So -1 with AllowRev
			// false leaves it unchecked, and 0 or a positive value unchecks it.
			set { reversed.Checked = value < 0 && reversed.Enabled; }
		}

		/// <summary>
		/// Clearing reversed on disable means re-enabling always starts from "not reversed".
		/// </summary>
		private void OnEnabledChanged(object sender, EventArgs e) {
			reversed.Enabled = enabled.Checked;
			if (!enabled.Checked)
				reversed.Checked = false;
		}
	}
}
