/*
 * Builds a settings tab that edits a page setup and a display scale. The PaperInfo property copies
 * a PaperInfo into the format and orientation lists and the size and margin boxes, and its getter
 * builds a new one from them; picking a standard format fills read-only size boxes from a
 * PaperInfo made for that format. User edits of sizes and margins are checked as non-negative
 * numbers, colored red when bad, and the result goes to the parent dialog's EnableOk. The scale is
 * kept in _scale as a fraction and shown both as a percent text box and as a logarithmic track
 * bar, each updating the other. Two flags, _changeFormat and _changeScale, mark updates made by
 * code so that the change events those updates raise are ignored instead of starting another
 * update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Controls.Tab
{
	/// <summary>
	/// Settings tab for the page format and the scale factor.
	/// </summary>
	public class PageFormatTab : TabPage
	{
		// Controls for page size
		private ComboBox formatCombo;
		private ComboBox orientCombo;
		private TextBox leftBox;
		private TextBox rightBox;
		private TextBox topBox;
		private TextBox bottomBox;
		private TextBox widthBox;
		private TextBox heightBox;

		// Controls for page scale
		private TrackBar scaleTrack;
		private TextBox scaleBox;

		// Data fields
		private double _scale;
		/// <summary>
		/// Each flag is set while code, not the user, writes to the format controls or the scale
		/// controls; the matching event handlers return early while it is set.
		/// </summary>
		private bool _changeFormat, _changeScale;

		// Parent override interface
		private ISettingsDialog _parent;

		public PageFormatTab(ISettingsDialog parent)
		{
			// The parent receives the EnableOk result of every validation done here.
			_parent = parent;
			// _scale is a fraction, so 1.0 is shown as 100 %; this start value is replaced by the
			// ScaleFactor assignment at the end of the constructor.
			_scale = Scaling.ScreenScale;

			GroupBox pageGroup = new GroupBox();
			Label formatLabel = new Label();
			formatCombo = new ComboBox();
			orientCombo = new ComboBox();
			Label marginLabel = new Label();
			Label sizeLabel = new Label();
			widthBox = new TextBox();
			Label widthLabel = new Label();
			heightBox = new TextBox();
			Label heightLabel = new Label();
			Label leftLabel = new Label();
			leftBox = new TextBox();
			Label rightLabel = new Label();
			rightBox = new TextBox();
			Label topLabel = new Label();
			topBox = new TextBox();
			Label bottomLabel = new Label();
			bottomBox = new TextBox();
			Panel scalePanel = new Panel();
			GroupBox scaleGroup = new GroupBox();
			Label scaleLabel = new Label();
			scaleTrack = new TrackBar();
			scaleBox = new TextBox();
			Label scaleUnit = new Label();
			((System.ComponentModel.ISupportInitialize)(scaleTrack)).BeginInit();
			// Layout stays suspended while the controls are configured and is resumed at the end
			// of the constructor, with the track bar's initialization bracketed the same way.
			scalePanel.SuspendLayout();
			SuspendLayout();
			// 
			// scalePanel
			// 
			scalePanel.Controls.Add(pageGroup);
			scalePanel.Controls.Add(scaleGroup);
			scalePanel.Location = new System.Drawing.Point(-120, 0);
			scalePanel.Size = new System.Drawing.Size(440, 249);
			// Anchored to the top only, so when the tab is resized horizontally the panel keeps
			// its position relative to the center rather than to an edge.
			scalePanel.Anchor = AnchorStyles.Top;
			// 
			// pageGroup
			// 
			pageGroup.Controls.Add(formatLabel);
			pageGroup.Controls.Add(formatCombo);
			pageGroup.Controls.Add(orientCombo);
			pageGroup.Controls.Add(sizeLabel);
			pageGroup.Controls.Add(widthLabel);
			pageGroup.Controls.Add(widthBox);
			pageGroup.Controls.Add(heightLabel);
			pageGroup.Controls.Add(heightBox);
			pageGroup.Controls.Add(marginLabel);
			pageGroup.Controls.Add(leftLabel);
			pageGroup.Controls.Add(leftBox);
			pageGroup.Controls.Add(rightLabel);
			pageGroup.Controls.Add(rightBox);
			pageGroup.Controls.Add(topLabel);
			pageGroup.Controls.Add(topBox);
			pageGroup.Controls.Add(bottomLabel);
			pageGroup.Controls.Add(bottomBox);
			// Docked to fill, so it takes the space left above scaleGroup, which docks to the
			// bottom; the Location set here has no effect while docked.
			pageGroup.Dock = DockStyle.Fill;
			pageGroup.Location = new System.Drawing.Point(0, 104);
			pageGroup.Size = new System.Drawing.Size(514, 145);
			pageGroup.TabStop = false;
			// 
			// formatLabel
			// 
			formatLabel.Location = new System.Drawing.Point(16, 24);
			formatLabel.Size = new System.Drawing.Size(112, 24);
			formatLabel.Name = "formatLabel";
			formatLabel.Text = "Paper Format:";
			formatLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// formatCombo
			// 
			formatCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			formatCombo.Location = new System.Drawing.Point(144, 24);
			formatCombo.Size = new System.Drawing.Size(120, 24);
			// Fill fields with valid formats
			foreach (string format in Enum.GetNames(typeof(PaperFormat)))
				formatCombo.Items.Add(format);
			// Set before the handler is attached, so no change event fires; the PaperInfo
			// assignment at the end of the constructor selects the format again.
			formatCombo.SelectedItem = PaperFormat.A4.ToString();
			formatCombo.SelectedIndexChanged += new EventHandler(OnFormatChanged);
			// 
			// orientCombo
			// 
			orientCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			orientCombo.Location = new System.Drawing.Point(304, 24);
			orientCombo.Size = new System.Drawing.Size(120, 24);
			// Fill fields with valid orientations
			orientCombo.Items.Add(PageOrientation.Portrait.ToString());
			orientCombo.Items.Add(PageOrientation.Landscape.ToString());
			// Portrait is selected before the handler is attached, so this raises no event.
			orientCombo.SelectedIndex = 0;
			orientCombo.SelectedIndexChanged += new EventHandler(OnOrientationChanged);
			// 
			// marginLabel
			// 
			marginLabel.Location = new System.Drawing.Point(16, 104);
			marginLabel.Size = new System.Drawing.Size(128, 24);
			marginLabel.Name = "marginLabel";
			marginLabel.Text = "Margins (mm):";
			marginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sizeLabel
			// 
			sizeLabel.Location = new System.Drawing.Point(16, 64);
			sizeLabel.Size = new System.Drawing.Size(128, 24);
			sizeLabel.Name = "sizeLabel";
			sizeLabel.Text = "Paper Size (mm):";
			sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// widthLabel
			// 
			widthLabel.Location = new System.Drawing.Point(144, 64);
			widthLabel.Size = new System.Drawing.Size(56, 24);
			widthLabel.Name = "widthLabel";
			widthLabel.Text = "Width:";
			widthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// widthBox
			// 
			widthBox.Location = new System.Drawing.Point(200, 64);
			widthBox.Size = new System.Drawing.Size(64, 22);
			widthBox.Text = "";
			widthBox.TextAlign = HorizontalAlignment.Right;
			// All six size and margin boxes share OnTextChanged, so any edit revalidates every
			// box.
			widthBox.TextChanged += new EventHandler(OnTextChanged);
			// 
			// heightLabel
			// 
			heightLabel.Location = new System.Drawing.Point(304, 64);
			heightLabel.Size = new System.Drawing.Size(56, 24);
			heightLabel.Name = "heightLabel";
			heightLabel.Text = "Height:";
			heightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// heightBox
			// 
			heightBox.Location = new System.Drawing.Point(360, 64);
			heightBox.Size = new System.Drawing.Size(64, 22);
			heightBox.Text = "";
			heightBox.TextAlign = HorizontalAlignment.Right;
			heightBox.TextChanged += new EventHandler(OnTextChanged);
			// 
			// leftLabel
			// 
			leftLabel.Location = new System.Drawing.Point(120, 104);
			leftLabel.Size = new System.Drawing.Size(16, 24);
			leftLabel.Name = "leftLabel";
			leftLabel.Text = "L";
			leftLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// leftBox
			// 
			leftBox.Location = new System.Drawing.Point(144, 104);
			leftBox.Size = new System.Drawing.Size(40, 22);
			leftBox.Text = "";
			leftBox.TextAlign = HorizontalAlignment.Right;
			leftBox.TextChanged += new EventHandler(OnTextChanged);
			// 
			// rightLabel
			// 
			rightLabel.Location = new System.Drawing.Point(200, 104);
			rightLabel.Size = new System.Drawing.Size(16, 24);
			rightLabel.Name = "rightLabel";
			rightLabel.Text = "R";
			rightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rightBox
			// 
			rightBox.Location = new System.Drawing.Point(224, 104);
			rightBox.Size = new System.Drawing.Size(40, 22);
			rightBox.Text = "";
			rightBox.TextAlign = HorizontalAlignment.Right;
			rightBox.TextChanged += new EventHandler(OnTextChanged);
			// 
			// topLabel
			// 
			topLabel.Location = new System.Drawing.Point(280, 104);
			topLabel.Size = new System.Drawing.Size(16, 24);
			topLabel.Name = "topLabel";
			topLabel.Text = "T";
			topLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// topBox
			// 
			topBox.Location = new System.Drawing.Point(304, 104);
			topBox.Size = new System.Drawing.Size(40, 22);
			topBox.Text = "";
			topBox.TextAlign = HorizontalAlignment.Right;
			topBox.TextChanged += new EventHandler(OnTextChanged);
			// 
			// bottomLabel
			// 
			bottomLabel.Location = new System.Drawing.Point(360, 104);
			bottomLabel.Size = new System.Drawing.Size(16, 24);
			bottomLabel.Name = "bottomLabel";
			bottomLabel.Text = "B";
			bottomLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// bottomBox
			// 
			bottomBox.Location = new System.Drawing.Point(384, 104);
			bottomBox.Size = new System.Drawing.Size(40, 22);
			bottomBox.Text = "";
			bottomBox.TextAlign = HorizontalAlignment.Right;
			bottomBox.TextChanged += new EventHandler(OnTextChanged);
			// 
			// scaleGroup
			// 
			scaleGroup.Controls.Add(scaleLabel);
			scaleGroup.Controls.Add(scaleTrack);
			scaleGroup.Controls.Add(scaleBox);
			scaleGroup.Controls.Add(scaleUnit);
			scaleGroup.Dock = DockStyle.Bottom;
			scaleGroup.Location = new System.Drawing.Point(0, 0);
			scaleGroup.Size = new System.Drawing.Size(514, 104);
			scaleGroup.TabStop = false;
			// 
			// scaleLabel
			// 
			scaleLabel.Location = new System.Drawing.Point(16, 16);
			scaleLabel.Size = new System.Drawing.Size(128, 24);
			scaleLabel.Name = "scaleLabel";
			scaleLabel.Text = "Scale Factor:";
			scaleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// scaleTrack
			// 
			int min = -150, max = 150;
			scaleTrack.AutoSize = false;
			scaleTrack.LargeChange = 4;
			scaleTrack.Minimum = min;
			scaleTrack.Maximum = max;
			scaleTrack.Location = new System.Drawing.Point(16, 48);
			scaleTrack.Size = new System.Drawing.Size(408, 40);
			scaleTrack.TickStyle = TickStyle.TopLeft;
			scaleTrack.TickFrequency = 25;
			scaleTrack.ValueChanged += new EventHandler(OnScaleChanged);
			// 
			// scaleBox
			// 
			scaleBox.Location = new System.Drawing.Point(144, 16);
			scaleBox.Size = new System.Drawing.Size(64, 24);
			scaleBox.TextAlign = HorizontalAlignment.Right;
			scaleBox.TextChanged += new EventHandler(OnScaleTextChanged);
			// 
			// scaleUnit
			// 
			scaleUnit.Location = new System.Drawing.Point(208, 16);
			scaleUnit.Size = new System.Drawing.Size(24, 24);
			scaleUnit.Text = "%";
			scaleUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pagePage
			// 
			Controls.Add(scalePanel);
			DockPadding.All = 4;
			Location = new System.Drawing.Point(4, 25);
			Name = "scalePage";
			Text = "Page Size";

			((System.ComponentModel.ISupportInitialize)(scaleTrack)).EndInit();
			scalePanel.ResumeLayout(false);
			ResumeLayout(false);

			// These run the property setters, which need every control built above; they load a
			// default page into the boxes and set 100 %, which puts the track bar at 0.
			PaperInfo = new PaperInfo();
			ScaleFactor = 1.0;
		}

		/// <summary>
		/// The selected paper format, orientation, size and margins.
		/// </summary>
		public PaperInfo PaperInfo
		{
			get
			{
				PaperInfo info = new PaperInfo();
				// The list index is cast straight to the enum, which works because the list was
				// filled from Enum.GetNames, ordered by value, and requires PaperFormat values to
				// run from zero without gaps; orientation likewise needs Portrait as 0 and
				// Landscape as 1, the order they were added.
				info.PaperFormat = (PaperFormat)formatCombo.SelectedIndex;
				info.Orientation = (PageOrientation)orientCombo.SelectedIndex;
				// Width and height are read from the boxes only for Userdef; for standard formats
				// they stay as the new PaperInfo sets them.
				if (info.PaperFormat == PaperFormat.Userdef)
				{
					info.Width = Strings.ParseFloat(widthBox.Text);
					info.Height = Strings.ParseFloat(heightBox.Text);
				}
				info.LeftMargin = Strings.ParseFloat(leftBox.Text);
				info.RightMargin = Strings.ParseFloat(rightBox.Text);
				info.TopMargin = Strings.ParseFloat(topBox.Text);
				info.BottomMargin = Strings.ParseFloat(bottomBox.Text);
				return info;
			}
			set
			{
				// While the flag is up, the format, orientation and text handlers ignore the
				// events fired by the assignments below, so UpdateSize runs just once here and no
				// margin validation runs until the user edits a box.
				_changeFormat = true;
				formatCombo.SelectedIndex = (int)value.PaperFormat;
				orientCombo.SelectedIndex = (int)value.Orientation;
				// Must run after both indexes are set and before the Userdef sizes are written,
				// since for standard formats it refills the size boxes for the chosen format and
				// orientation.
				UpdateSize();
				if (value.PaperFormat == PaperFormat.Userdef)
				{
					widthBox.Text = Strings.Format(value.Width);
					heightBox.Text = Strings.Format(value.Height);
				}
				leftBox.Text = Strings.Format(value.LeftMargin);
				rightBox.Text = Strings.Format(value.RightMargin);
				topBox.Text = Strings.Format(value.TopMargin);
				bottomBox.Text = Strings.Format(value.BottomMargin);
				_changeFormat = false;
			}
		}

		/// <summary>
		/// Scaling factor, limited to the default scale range.
		/// </summary>
		public double ScaleFactor
		{
			get { return _scale; }
			set
			{
				_changeScale = true;
				// A value below DefaultMinScale becomes DefaultMinScale and one above
				// DefaultMaxScale becomes DefaultMaxScale; UpdateScale(0) then rewrites both the
				// text box and the track bar.
				_scale = System.Math.Min(System.Math.Max(value, Scaling.DefaultMinScale), Scaling.DefaultMaxScale);
				UpdateScale(0);
				_changeScale = false;
			}
		}

		//-----------------
		// Private methods
		//-----------------

		// Update size boxes according to format and orientation

		private void UpdateSize()
		{
			PaperFormat format = (PaperFormat)formatCombo.SelectedIndex;
			PageOrientation orient = (PageOrientation)orientCombo.SelectedIndex;

			// Size boxes are editable only for user-defined sizes
			bool visible = (format == PaperFormat.Userdef);
			// Only Userdef makes the size boxes editable; for any other format they are read-only
			// and get their numbers from a PaperInfo built for the format and orientation, so
			// switching orientation refreshes them too.
			widthBox.ReadOnly = heightBox.ReadOnly = !visible;

			if (!visible)
			{
				// Update width and height
				PaperInfo paper = new PaperInfo(format, orient);
				widthBox.Text = Strings.Format(paper.Width);
				heightBox.Text = Strings.Format(paper.Height);
			}
		}

		// Update margins to create a valid page setup

		private void UpdateMargins()
		{
			// All checks fold into one flag, so a single bad box keeps OK disabled; ParseText
			// returns -1 for bad input, which is why each check is val >= 0, and every box is
			// parsed even after a failure so each gets its own color.
			bool valid = true;
			float val = 0;

			// Document width and height
			if (widthBox.Enabled)
			{
				val = ParseText(widthBox);
				valid &= (val >= 0);
			}
			if (heightBox.Enabled)
			{
				val = ParseText(heightBox);
				valid &= (val >= 0);
			}

			// Page margins
			val = ParseText(leftBox);
			valid &= (val >= 0);
			val = ParseText(rightBox);
			valid &= (val >= 0);
			val = ParseText(topBox);
			valid &= (val >= 0);
			val = ParseText(bottomBox);
			valid &= (val >= 0);

			// Because UpdateScale calls this method, an accepted scale can turn OK back on after a
			// rejected scale text turned it off.
			_parent.EnableOk = valid;
		}

		// Parse text box, set color for invalid input

		private float ParseText(TextBox box)
		{
			// Unparsable text (NaN) and negative numbers both turn the box red and return -1,
			// while zero is accepted; text parsing to 10 returns 10 in the normal color, text
			// parsing to -3 returns -1 in red.
			float val = Strings.ParseFloat(box.Text);
			if (!float.IsNaN(val) && val >= 0)
			{
				box.ForeColor = SystemColors.WindowText;
				return val;
			}
			box.ForeColor = Color.Red;
			return -1;
		}

		// Event fired when any size text has changed

		private void OnTextChanged(object sender, System.EventArgs e)
		{
			// Skipped while _changeFormat is set, so boxes being filled by UpdateSize or the
			// PaperInfo setter are not validated one by one mid-update.
			if (!_changeFormat)
				UpdateMargins();
		}

		// Event fired when the paper format changes

		private void OnFormatChanged(object sender, System.EventArgs e)
		{
			// The outer check skips this while the PaperInfo setter runs, since that setter calls
			// UpdateSize itself; the inner flag keeps the TextChanged events from UpdateSize's
			// writes away from validation.
			if (!_changeFormat)
			{
				_changeFormat = true;
				UpdateSize();
				_changeFormat = false;
			}
		}

		// Event fired when the page orientation changes

		private void OnOrientationChanged(object sender, System.EventArgs e)
		{
			// Same pattern as the format handler: width and height are refilled once for the new
			// orientation, with validation held off.
			if (!_changeFormat)
			{
				_changeFormat = true;
				UpdateSize();
				_changeFormat = false;
			}
		}

		// Update boxes according to scaling factor

		private void UpdateScale(int mode)
		{
			// Mode 0 updates both controls, 1 leaves the text box alone because the user is typing
			// in it, and 2 leaves the track bar alone because the user is moving it; setting
			// _changeScale keeps the writes below from re-entering the two scale handlers.
			_changeScale = true;
			UpdateMargins();
			// Clears the red color left by a rejected scale text.
			scaleBox.ForeColor = Color.Black;

			// Update text box
			if (mode != 1)
			{
				// For example, _scale 1.5 shows as 150; the whole text is then selected so typing
				// replaces it.
				scaleBox.Text = Strings.Format(_scale * 100);
				scaleBox.SelectionStart = 0;
				scaleBox.SelectionLength = scaleBox.Text.Length;
			}

			// Update track bar
			if (mode != 2)
			{
				// Inverse of the mapping in OnScaleChanged: 25 times the base-√2 logarithm, which
				// equals 50 × log2 of the scale; 2.0 gives 50, 0.5 gives -50, 1.0 gives 0. A Value
				// outside -150..150 makes the TrackBar throw, so the scale limits must lie within
				// 0.125 to 8, and _scale must be positive for the logarithm.
				int track =
				   (int)System.Math.Round(25 * System.Math.Log(_scale) / System.Math.Log(SQRT_2));
				scaleTrack.Value = track;
			}
			_changeScale = false;
		}

		// Event fired when the track bar is changed

		private void OnScaleChanged(object sender, System.EventArgs e)
		{
			if (!_changeScale)
			{
				// Update effective scaling factor
				_scale = System.Math.Pow(SQRT_2, scaleTrack.Value / 25.0);
				UpdateScale(2);
			}
		}

		// Event fired when the scale text box has changed

		private void OnScaleTextChanged(object sender, System.EventArgs e)
		{
			// Empty text is ignored, so clearing the box before typing flags no error. Text 150
			// becomes 1.5; a value that fails to parse or falls outside the default limits
			// disables OK and turns the text red, leaving _scale and the track bar unchanged.
			if (!_changeScale && (scaleBox.Text.Length > 0))
			{
				float val = Strings.ParseFloat(scaleBox.Text) / 100;
				if (!float.IsNaN(val) &&
				   (val >= Scaling.DefaultMinScale) &&
				   (val <= Scaling.DefaultMaxScale))
				{
					_scale = val;
					// Only the track bar follows, so the text being typed is left as it is.
					UpdateScale(1);
				}
				else
				{
					_parent.EnableOk = false;
					scaleBox.ForeColor = Color.Red;
				}
			}
		}

		// Some constants

		static readonly double SQRT_2 = System.Math.Sqrt(2.0);
	}
}
