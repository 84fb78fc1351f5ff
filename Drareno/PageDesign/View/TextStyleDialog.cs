/*
 * Lets the user edit a TextStyle flag set through eight check boxes, one per style flag, plus a
 * three-state Select All box. The TextStyle property is the way in and out: setting it pushes each
 * flag into the boxes through UpdateStyle, and reading it returns _style as the handlers have
 * rebuilt it. Each box change toggles one flag with SetTextStyle and then recomputes Select All
 * from the whole set, while Select All sets or clears every flag at once. Both handlers share the
 * _changed flag so that each ignores the box changes the other triggers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Drawing;

namespace Drareno.PageDesign.View {

	/// <summary>
	/// Dialog for setting the text style.
	/// </summary>
	/// 
	public class TextStyleDialog : Form {

		private CheckBox checkSolid;
		private CheckBox checkHollow;
		private CheckBox checkOutlined;
		private CheckBox checkShadow;
		private CheckBox checkEngrave;
		private CheckBox checkEmboss;
		private CheckBox checkHatch;
		private CheckBox checkBlock;
		private CheckBox checkAll;

		private TextStyle _style;
		/// <summary>
		/// Re-entrancy guard: setting Checked or CheckState in code raises CheckedChanged again, so
		/// while one handler runs with this set, the other returns at once instead of recursing or
		/// rewriting _style.
		/// </summary>
		private bool      _changed;

		public TextStyleDialog () : base () {
			_style = TextStyle.None;
			_changed = false;

			Button okButton  = new Button ();
			Button canButton = new Button ();

			checkSolid  = new CheckBox ();
			checkHollow = new CheckBox ();
			checkShadow = new CheckBox ();
			checkOutlined = new CheckBox ();
			checkEmboss = new CheckBox ();
			checkEngrave = new CheckBox ();
			checkBlock = new CheckBox ();
			checkHatch = new CheckBox ();
			checkAll = new CheckBox ();
			GroupBox group = new GroupBox ();

			SuspendLayout ();

			// The boxes sit in two columns at x 8 and 152, in four rows 32 pixels apart from y 8
			// to 104.
			checkSolid.Location  = new Point (8, 8);
			checkSolid.Name      = "checkSolid";
			checkSolid.Size      = new Size (136, 24);
			checkSolid.Text      = "Solid";
			checkSolid.AutoCheck = true;
			checkSolid.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkSolid);

			checkEmboss.Location = new Point (152, 8);
			checkEmboss.Name     = "checkEmboss";
			checkEmboss.Size     = new Size (136, 24);
			checkEmboss.Text     = "Emboss";
			checkEmboss.AutoCheck = true;
			checkEmboss.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkEmboss);

			checkHollow.Location = new Point (8, 40);
			checkHollow.Name     = "checkHollow";
			checkHollow.Size     = new Size (136, 24);
			checkHollow.Text     = "Hollow";
			checkHollow.AutoCheck = true;
			checkHollow.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkHollow);

			checkEngrave.Location = new Point (152, 40);
			checkEngrave.Name     = "checkEngrave";
			checkEngrave.Size     = new Size (136, 24);
			checkEngrave.Text     = "Engrave";
			checkEngrave.AutoCheck = true;
			checkEngrave.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkEngrave);

			checkOutlined.Location = new Point (8, 72);
			checkOutlined.Name     = "checkOutlined";
			checkOutlined.Size     = new Size (136, 24);
			checkOutlined.Text     = "Outlined";
			checkOutlined.AutoCheck = true;
			checkOutlined.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkOutlined);

			checkBlock.Location = new Point (152, 72);
			checkBlock.Name     = "checkBlock";
			checkBlock.Size     = new Size (136, 24);
			checkBlock.Text     = "Block";
			checkBlock.AutoCheck = true;
			checkBlock.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkBlock);

			checkShadow.Location = new Point (8, 104);
			checkShadow.Name     = "checkShadow";
			checkShadow.Size     = new Size (136, 24);
			checkShadow.Text     = "Shadow";
			checkShadow.AutoCheck = true;
			checkShadow.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkShadow);

			checkHatch.Location = new Point (152, 104);
			checkHatch.Name     = "checkHatch";
			checkHatch.Size     = new Size (136, 24);
			checkHatch.Text     = "Hatch";
			checkHatch.AutoCheck = true;
			checkHatch.CheckedChanged += new EventHandler(OnCheckedChanged);
			Controls.Add(checkHatch);

			checkAll.Location     = new Point (8, 144);
			checkAll.Name         = "checkAll";
			checkAll.Size         = new Size (136, 24);
			checkAll.Text         = "Select All";
			checkAll.AutoCheck = true;
			// Set before the handler is attached on the next line, so it changes neither _style
			// nor the other boxes; the boxes match a style only once TextStyle is assigned.
			checkAll.Checked = true;
			checkAll.CheckedChanged += new EventHandler(OnCheckAllChanged);
			Controls.Add(checkAll);

			// A group box only 2 pixels high, starting left of the client area and wider than it,
			// shows as a horizontal divider between the style boxes and Select All.
			group.Location = new Point (-16, 132);
			group.Size = new Size (336, 2);
			group.Name     = "group";
			group.TabStop  = false;
			Controls.Add(group);
		

			okButton.DialogResult   = DialogResult.OK;
			okButton.Location       = new Point (32, 184);
			okButton.Size           = new Size (96, 28);
			okButton.Name           = "ok";
			okButton.Text           = "OK";
			Controls.Add (okButton);

			canButton.DialogResult  = DialogResult.Cancel;
			canButton.Location      = new Point (160, 184);
			canButton.Size          = new Size (96, 28);
			canButton.Name          = "cancel";
			canButton.Text          = "cancel";
			Controls.Add (canButton);

			AcceptButton       = okButton;
			CancelButton       = canButton;
			MaximizeBox        = false;
			MinimizeBox        = false;
			ShowInTaskbar      = false;
			
			AutoScale          = false;
			AutoScaleBaseSize  = new System.Drawing.Size(5, 13);
			ClientSize         = new Size(290, 222);
			

			FormBorderStyle    = FormBorderStyle.FixedDialog;
			
			StartPosition      = FormStartPosition.CenterParent;
			Name               = "TextStyleDialog";
			Text               = "Text Style...";

			ResumeLayout (false);
		}

		/// <summary>
		/// Gets or sets the text style value.
		/// </summary>
		/// 
		public TextStyle TextStyle {
			get { return _style; }
			// UpdateStyle runs without the _changed guard, so each box it changes fires
			// OnCheckedChanged; that handler writes back the same flag value, which leaves _style
			// unchanged and only recomputes the Select All state.
			set { _style = value; UpdateStyle (); }
		}

		/// <summary>
		/// Updates the dialog from the current text style.
		/// </summary>
		/// 
		private void UpdateStyle () {			
			checkSolid.Checked  = HasTextStyle (TextStyle.Solid);
			checkHollow.Checked = HasTextStyle (TextStyle.Hollow);
			checkOutlined.Checked = HasTextStyle (TextStyle.Outlined);
			checkShadow.Checked = HasTextStyle (TextStyle.Shadow);
			checkEmboss.Checked = HasTextStyle (TextStyle.Emboss);
			checkEngrave.Checked = HasTextStyle (TextStyle.Engrave);
			checkBlock.Checked  = HasTextStyle (TextStyle.Block);
			checkHatch.Checked  = HasTextStyle (TextStyle.Hatch);
			// None maps to Unchecked, All to Checked and any other value to Indeterminate.
			checkAll.CheckState = _style == TextStyle.None ? CheckState.Unchecked : _style == TextStyle.All ? CheckState.Checked : CheckState.Indeterminate;
		}

		/// <summary>
		/// Determines if it has a text style value.
		/// </summary>
		/// <param name="flag">The style value to check.</param>
		/// 
		private bool HasTextStyle (TextStyle flag) { return ((_style & flag) != 0); }

		/// <summary>
		/// Called when a check box changed.
		/// </summary>
		/// <param name="sender">The object sending the value changed event.</param>
		/// <param name="e">Event arguments.</param>
		/// 
		private void OnCheckedChanged (object sender, System.EventArgs e) {
			// Changes made inside OnCheckAllChanged arrive with _changed set and are skipped,
			// because that handler has already set _style as a whole.
			if (!_changed) {
				_changed = true;
				CheckBox checkBox = sender as CheckBox;
				bool value = checkBox.Checked;

				// The sender is matched by reference to pick its flag, and the box's new Checked
				// value decides whether that flag is set or cleared.
				if (sender == checkSolid) SetTextStyle (TextStyle.Solid, value);
				else if (sender == checkHollow) SetTextStyle (TextStyle.Hollow, value);
				else if (sender == checkOutlined) SetTextStyle (TextStyle.Outlined, value);
				else if (sender == checkShadow) SetTextStyle (TextStyle.Shadow, value);
				else if (sender == checkEmboss) SetTextStyle (TextStyle.Emboss, value);
				else if (sender == checkEngrave) SetTextStyle (TextStyle.Engrave, value);
				else if (sender == checkBlock) SetTextStyle (TextStyle.Block, value);
				else if (sender == checkHatch) SetTextStyle (TextStyle.Hatch, value);

				// Recomputed after each single flag change while the guard is still set, so any
				// CheckedChanged this raises on Select All does not run OnCheckAllChanged and
				// overwrite the flags.
				checkAll.CheckState = _style == TextStyle.None ? CheckState.Unchecked : _style == TextStyle.All ? CheckState.Checked : CheckState.Indeterminate;
				// Cleared so the next user click is handled again.
				_changed = false;
			}
		}

		/// <summary>
		/// Sets the value of a text check box.
		/// </summary>
		/// <param name="flag">The text style flag.</param>
		/// <param name="state">The check state flag.</param>
		///
		private void SetTextStyle (TextStyle flag, bool state) { 
			// OR adds the flag and AND with its complement removes it, leaving every other flag as
			// it was; setting a flag already present, or clearing one already absent, leaves
			// _style unchanged.
			if(state)_style = (TextStyle)((int)_style | (int)flag);
			else _style = (TextStyle)((int)_style & ~(int)flag);
		}

		/// <summary>
		/// Called when the select all check value has changed.
		/// </summary>
		/// <param name="sender">The object sending the value changed event.</param>
		/// <param name="e">Event arguments.</param>
		/// 
		private void OnCheckAllChanged (object sender, System.EventArgs e) {
			if (!_changed) {
				_changed = true;
				
				// Checked selects every flag and ticks each box, and Unchecked clears them all;
				// any other state changes nothing, so flags set one by one are kept.
				if (checkAll.CheckState == CheckState.Checked) {
					_style = TextStyle.All;
					// Each box set here raises OnCheckedChanged, which returns at once because
					// _changed is set, so _style stays All rather than being rebuilt flag by flag.
					this.checkSolid.Checked = this.checkOutlined.Checked = this.checkShadow.Checked = 
					this.checkHollow.Checked = this.checkEmboss.Checked = this.checkEngrave.Checked = this.checkBlock.Checked =
					this.checkHatch.Checked = true;
				} else if(checkAll.CheckState == CheckState.Unchecked) {
					_style = TextStyle.None;
					this.checkSolid.Checked = this.checkOutlined.Checked = this.checkShadow.Checked = 
					this.checkHollow.Checked = this.checkEmboss.Checked = this.checkEngrave.Checked = this.checkBlock.Checked =
					this.checkHatch.Checked = false;
				}
			
				_changed = false;
			}
		}
	}
}
