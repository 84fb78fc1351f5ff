/*
 * Lays out the shared frame of a named-item editor dialog: a name combo, a "show all properties"
 * check box, a property group, a preview panel and OK/Cancel buttons. The three abstract accessors
 * supply these controls and are read inside this constructor, before any subclass constructor body
 * runs, so implementations must create their controls on first access. The OK button's enabled
 * state follows the property group's validity through ContentValidChanged. The check box stays
 * disabled until a subclass sets ShowAll.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls.Design
{
	public abstract class DialogBase : Form
	{
		private GroupBox nameGroup;
		private GroupBox demoGroup;
		private PropGroupBase propGroup;
		private CheckBox genCheck;
		private Button ok;
		private Button cancel;

		abstract internal ContainerCombo NameCombo {get;}
		abstract internal PropGroupBase  PropGroup {get;}
		abstract internal Panel          DemoPanel {get;}

		public DialogBase()
		{
			nameGroup = new GroupBox();
			genCheck = new CheckBox();
			propGroup = PropGroup;
			demoGroup = new GroupBox();
			ok = new Button();
			cancel = new Button();
			nameGroup.SuspendLayout();
			this.SuspendLayout();

			nameGroup.Controls.Add(NameCombo);
			nameGroup.Location = new Point(8,8);
			nameGroup.Size = new Size(264,56);
			nameGroup.Name = "nameGroup";
			nameGroup.Text = "Name:";
			nameGroup.TabStop = false;

			genCheck.Location = new Point(16,72);
			genCheck.Size = new Size(184,24);
			genCheck.Name = "genCheck";
			genCheck.Text = "Show all Properties";
			genCheck.AutoCheck = true;
			// The box stays disabled until a subclass passes true to ShowAll, as BrushDialog does
			// once a non-null brush is set.
			genCheck.Enabled = false;
			genCheck.CheckedChanged += new EventHandler(OnGenCheckedChanged);

			propGroup.ContentValidChanged += new EventHandler(OnContentValidChanged);

			Panel demoPanel = DemoPanel;
			demoPanel.Location = new Point(8,16);
			demoPanel.Size = new Size(248,56);
			demoPanel.BackColor = Color.White;
			demoPanel.BorderStyle = BorderStyle.FixedSingle;
			demoGroup.Controls.Add(demoPanel);
			demoGroup.Location = new Point(8,296);
			demoGroup.Size = new Size(264,80);
			demoGroup.Name = "demoGroup";
			demoGroup.Text = "Example:";
			demoGroup.TabStop = false;

			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(32,392);
			ok.Size = new Size(88,28);
			ok.Name = "ok";
			ok.Text = "OK";

			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(160,392);
			cancel.Size = new Size(88,28);
			cancel.Name = "cancel";
			cancel.Text = "cancel";

			this.Controls.Add(nameGroup);
			this.Controls.Add(genCheck);
			this.Controls.Add(propGroup);
			this.Controls.Add(demoGroup);
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new Size(5,13);
			this.ClientSize = new Size(282,430);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = true;
			this.Name = "DialogBase";
			this.Text = "...";
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			nameGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Event Handling

		protected override void Dispose(bool disposing)
		{
			// Removing a newly created delegate still detaches the constructor's handler, because
			// delegates compare equal by target and method.
			propGroup.ContentValidChanged -= new EventHandler(OnContentValidChanged);
			base.Dispose(disposing);
		}

		private void OnContentValidChanged(object sender, EventArgs e)
		{
			// ok starts enabled, and this handler is the only place that changes that, so it stays
			// enabled until the group first reports a change.
			ok.Enabled = ContentValid;
		}

		private void OnGenCheckedChanged(object sender, EventArgs e)
		{
			// This can only fire from user input after ShowAll has enabled the box.
			propGroup.ShowAll = genCheck.Checked;
		}

		#endregion

		#region Accessors

		public string SelectedName
		{
			get {return NameCombo.Text;}
		}

		/// <summary>
		/// The setter only enables or disables the check box; it leaves the checked state and the
		/// group's ShowAll unchanged.
		/// </summary>
		protected bool ShowAll
		{
			set {genCheck.Enabled = value;}
		}

		private bool ContentValid
		{
			get {return propGroup.ContentValid;}
		}

		#endregion
	}
}
