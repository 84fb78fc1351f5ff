/*
 * Holds an application bar's settings in a fixed dialog: the docking edge or floating, horizontal
 * or vertical layout, button image placement, and always-on-top. All state lives in the checked
 * state of the dialog's buttons. The Edge, Horizontal, OnTop and ButtonStyle properties translate
 * between those checks and the bar's enum and flag values. The layout group is enabled only while
 * the bar floats. Close requests are cancelled, and both OK and cancel report back to the owning
 * bar through CloseConfig, which decides what happens with the values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Controls;
using Drareno.Icons;

namespace Drareno.Applic {
	//********************************
	// Dialog Window: ConfigDialog
	//********************************
	/// <summary>
	/// Represents a ConfigWindow Dialog for ApplicBar
	/// </summary>
	class ConfigDialog : Form {
		#region Constructors

		/// <summary>
		/// Instantiate this Dialog Window
		/// </summary>
		public ConfigDialog(ApplicBar bar)
		{
			// The owning bar is kept so that OK and cancel can hand control back to it.
			_bar = bar;

#region Form variables

			this._ok = new System.Windows.Forms.Button();
			// Cancel stays a local because the click handler tells the two buttons apart only by
			// comparing the sender with _ok.
			System.Windows.Forms.Button _cancel = new System.Windows.Forms.Button();
			this.checkOnTop = new System.Windows.Forms.CheckBox();
			this.dockGroup = new System.Windows.Forms.GroupBox();
			this.bUp = new Drareno.Controls.CheckButton();
			this.bCenter = new Drareno.Controls.CheckButton();
			this.bLeft = new Drareno.Controls.CheckButton();
			this.bRight = new Drareno.Controls.CheckButton();
			this.bDown = new Drareno.Controls.CheckButton();
			this.layoutGroup = new System.Windows.Forms.GroupBox();
			this.bVert = new Drareno.Controls.CheckButton();
			this.bHor = new Drareno.Controls.CheckButton();
			System.Windows.Forms.GroupBox styleGroup = new System.Windows.Forms.GroupBox();
			this.rLeft = new System.Windows.Forms.RadioButton();
			this.rTop = new System.Windows.Forms.RadioButton();
			this.rImage = new System.Windows.Forms.RadioButton();
			// Layout stays suspended while the controls are configured and is resumed once at the
			// end of construction.
			this.dockGroup.SuspendLayout();
			this.layoutGroup.SuspendLayout();
			styleGroup.SuspendLayout();
			this.SuspendLayout();

#endregion (windows form variables)

#region DockStyle 

			// create dock style group, with controls,
			//  and arrange them 
			this.dockGroup.Controls.Add(this.bUp);
			this.dockGroup.Controls.Add(this.bLeft);
			this.dockGroup.Controls.Add(this.bCenter);
			this.dockGroup.Controls.Add(this.bRight);
			this.dockGroup.Controls.Add(this.bDown);
			this.dockGroup.Location = new System.Drawing.Point(8, 8);
			this.dockGroup.Size = new System.Drawing.Size(152, 152);
			this.dockGroup.TabStop = false;
			this.dockGroup.Name = "dockGroup";
			this.dockGroup.Text = "Docking:";

			// The five 36-pixel buttons form a cross: up at the top, left, center and right on the
			// middle row, and down at the bottom. The center button stands for floating.
			this.bDown.Location = new System.Drawing.Point(56,104);
			this.bDown.Size = new System.Drawing.Size(36,36);
			this.bDown.Name = "bDown";
			this.bDown.Image = IconLoader.LoadImage("ArrowDown.ico");
			this.bDown.Click += new System.EventHandler(this.OnClickDocking);

			this.bRight.Location = new System.Drawing.Point(96, 64);
			this.bRight.Size = new System.Drawing.Size(36,36);
			this.bRight.Name = "bRight";
			this.bRight.Image = IconLoader.LoadImage("ArrowRight.ico");
			this.bRight.Click += new System.EventHandler(this.OnClickDocking);

			this.bCenter.Location = new System.Drawing.Point(56, 64);
			this.bCenter.Size = new System.Drawing.Size(36,36);
			this.bCenter.Name = "bCenter";
			this.bCenter.Image = IconLoader.LoadImage("ArrowMiddle.ico");
			this.bCenter.Click += new System.EventHandler(this.OnClickDocking);

			this.bLeft.Location = new System.Drawing.Point(16,64);
			this.bLeft.Size = new System.Drawing.Size(36,36);
			this.bLeft.Name = "bLeft";
			this.bLeft.Image = IconLoader.LoadImage("ArrowLeft.ico");
			this.bLeft.Click += new System.EventHandler(this.OnClickDocking);

			this.bUp.Location = new System.Drawing.Point(56,24);
			this.bUp.Size = new System.Drawing.Size(36,36);
			this.bUp.Name = "bUp";
			this.bUp.Image = IconLoader.LoadImage("ArrowUp.ico");
			this.bUp.Click += new System.EventHandler(this.OnClickDocking);
#endregion (Docking)

#region Button Style

			// create button style group, with controls (=buttons),
			//  and arrange them
			styleGroup.Controls.Add(this.rImage);
			styleGroup.Controls.Add(this.rTop);
			styleGroup.Controls.Add(this.rLeft);
			styleGroup.Location = new System.Drawing.Point(168, 8);
			styleGroup.Size = new System.Drawing.Size(192, 152);
			styleGroup.TabStop = false;
			styleGroup.Name = "styleGroup";
			styleGroup.Text = "Button Style:";

			this.rImage.Location = new System.Drawing.Point(8, 104);
			this.rImage.Size = new System.Drawing.Size(176, 32);
			this.rImage.Name = "rImage";
			this.rImage.Text = "Image only";

			this.rTop.Location = new System.Drawing.Point(8, 64);
			this.rTop.Size = new System.Drawing.Size(176, 32);
			this.rTop.Name = "rTop";
			this.rTop.Text = "Image on top";

			this.rLeft.Location = new System.Drawing.Point(8, 24);
			this.rLeft.Size = new System.Drawing.Size(176, 32);
			this.rLeft.Name = "rLeft";
			this.rLeft.Text = "Image on the left";
#endregion (Button Style)

#region Layout

			// create layout group, with controls
			//  and arrange them
			this.layoutGroup.Controls.Add(this.bHor);
			this.layoutGroup.Controls.Add(this.bVert);
			this.layoutGroup.Controls.Add(this.checkOnTop);
			this.layoutGroup.Location = new System.Drawing.Point(8, 168);
			this.layoutGroup.Name = "layoutGroup";
			this.layoutGroup.Size = new System.Drawing.Size(352, 64);
			this.layoutGroup.TabStop = false;
			this.layoutGroup.Text = "Layout:";

			this.bHor.Location = new System.Drawing.Point(16, 24);
			this.bHor.Size = new System.Drawing.Size(48, 32);
			this.bHor.Name = "bHor";
			this.bHor.Image = IconLoader.LoadImage("Horizontal.ico");
			this.bHor.Click += new System.EventHandler(this.OnClickAlign);

			this.bVert.Location = new System.Drawing.Point(84, 24);
			this.bVert.Size = new System.Drawing.Size(48, 32);
			this.bVert.Name = "bVert";
			this.bVert.Image =IconLoader.LoadImage("Vertical.ico");
			this.bVert.Click += new System.EventHandler(this.OnClickAlign);

			this.checkOnTop.Location = new System.Drawing.Point(168, 24);
			this.checkOnTop.Size = new System.Drawing.Size(176, 32);
			this.checkOnTop.Name = "checkOnTop";
			this.checkOnTop.Text = "Always on top";
#endregion (Layout)

#region Ok Button

			this._ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._ok.Location = new System.Drawing.Point(80,240);
			this._ok.Size = new System.Drawing.Size(80,28);
			this._ok.Name = "ok";
			this._ok.Text = "OK";
			// OK and cancel share one handler, which reports which of the two was clicked.
			this._ok.Click += new System.EventHandler(this.OnClickButton);

			_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_cancel.Location = new System.Drawing.Point(216, 240);
			_cancel.Size = new System.Drawing.Size(80, 28);
			_cancel.Name = "cancel";
			_cancel.Text = "cancel";
			_cancel.Click += new System.EventHandler(this.OnClickButton);
#endregion (Ok Button)

#region Dialog

			// (register controls)
			this.Controls.Add(this.dockGroup);
			this.Controls.Add(styleGroup);
			this.Controls.Add(this.layoutGroup);
			this.Controls.Add(this._ok);
			this.Controls.Add(_cancel);

			// set dialog properties
			this.AcceptButton = this._ok;
			this.CancelButton = _cancel;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5,13);
			this.ClientSize = new System.Drawing.Size(370,278);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			// The dialog opens centred over its parent.
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "ConfigDialog";
			this.Text = "Configure...";

			// resume form setup
			this.dockGroup.ResumeLayout(false);
			this.layoutGroup.ResumeLayout(false);
			styleGroup.ResumeLayout(false);
			this.ResumeLayout(false);

#endregion (dialog)

			// Set default values:
			//  AppBarEdges docking:
			this.Edge = AppBarEdges.Float;
			//  bool horizontal / vertical:
			this.Horizontal = true;
			//  LayoutStyle button style:
			this.ButtonStyle = LayoutStyle.ImageLeft;
		}
		#endregion (constructors)

		#region Internal properties

		/// <summary>
		/// Get/Set: Edge (without check!)
		/// </summary>
		public AppBarEdges Edge {
			// When several buttons are checked, Left wins, then Right, Top and Bottom; no checked
			// edge button means floating.
			get {
				if (this.bLeft.Checked) return AppBarEdges.Left;
				if (this.bRight.Checked) return AppBarEdges.Right;
				if (this.bUp.Checked) return AppBarEdges.Top;
				if (this.bDown.Checked) return AppBarEdges.Bottom;
				return AppBarEdges.Float;
		}
			set {
				// Each edge button is checked only when it matches the value, so exactly one of
				// the five ends up checked for any edge value.
				this.bLeft.Checked = (value == AppBarEdges.Left);
				this.bRight.Checked = (value == AppBarEdges.Right);
				this.bUp.Checked = (value == AppBarEdges.Top);
				this.bDown.Checked = (value == AppBarEdges.Bottom);
				// The chained assignment ties the center check and the layout group's enabled
				// state to the same test, so the layout options are usable only while floating.
				this.bCenter.Checked = this.layoutGroup.Enabled = (value == AppBarEdges.Float);
				this.dockGroup.Invalidate(true);
			}
		}
		public bool Horizontal {
			// While floating, the user's horizontal/vertical choice decides the result. When
			// docked, the edge decides: top or bottom gives horizontal, and left or right gives
			// vertical.
			get {
				if (this.layoutGroup.Enabled) 
					return this.bHor.Checked;
				return (this.bUp.Checked || this.bDown.Checked);
			}
			// The two layout buttons are always set to opposite states. The value is stored even
			// while docked, and takes effect again once the bar floats.
			set {
				this.bHor.Checked = value;
				this.bVert.Checked = !value;
				this.layoutGroup.Invalidate(true);
			}
		}
		public bool OnTop {
			// Docked bars always report false, whatever the checkbox shows.
			get { return this.layoutGroup.Enabled && this.checkOnTop.Checked; }
			set { this.checkOnTop.Checked = value; }
		}
		public LayoutStyle ButtonStyle {
			// Image-left is the fallback when neither of the other two radio buttons is checked.
			get {
				if (this.rTop.Checked) return LayoutStyle.ImageTop;
				if (this.rImage.Checked) return LayoutStyle.ImageOnly;
				return LayoutStyle.ImageLeft;
			}
			// Any value other than ImageLeft or ImageTop selects image-only.
			set {
				if (value == LayoutStyle.ImageLeft) this.rLeft.Checked = true;
				else if (value == LayoutStyle.ImageTop) this.rTop.Checked = true;
				else this.rImage.Checked = true;
			}
		}
		#endregion (properties)

		#region Window methods

		/// <summary>
		/// Every close request, including the title bar's close box, is cancelled. The dialog is
		/// dismissed only by the owning bar after CloseConfig.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
			base.OnClosing (e);
		}
		/// <summary>
		/// The center button, and any sender not listed here, selects floating.
		/// </summary>
		private void OnClickDocking(object sender, System.EventArgs e)
		{
			if (sender == this.bLeft)
				Edge = AppBarEdges.Left;
			else if (sender == this.bRight)
				Edge = AppBarEdges.Right;
			else if (sender == this.bUp)
				Edge = AppBarEdges.Top;
			else if (sender == this.bDown)
				Edge = AppBarEdges.Bottom;
			else	
				Edge = AppBarEdges.Float;
		}
		private void OnClickAlign(object sender, System.EventArgs e)
		{
			// The horizontal button selects horizontal and the vertical button selects vertical.
			this.Horizontal = (sender == this.bHor);
		}
		private void OnClickButton(object sender, System.EventArgs e)
		{
			// Passes true for OK and false for cancel.
			_bar.CloseConfig(sender == _ok);
		}
		#endregion (window methods)

		#region Private: Controls

		private ApplicBar _bar;
		private CheckButton bUp;
		private CheckButton bLeft;
		private CheckButton bCenter;
		private CheckButton bRight;
		private CheckButton bDown;
		private RadioButton rLeft;
		private RadioButton rTop;
		private RadioButton rImage;
		private GroupBox dockGroup;
		private GroupBox layoutGroup;
		private CheckButton bVert;
		private CheckButton bHor;
		private CheckBox checkOnTop;
		private System.Windows.Forms.Button _ok;
		#endregion (controls)
	}
}
