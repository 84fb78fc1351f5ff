/*
 * Abstract base for tabbed settings dialogs. The constructor builds a fixed tool window with a tab
 * control filling the client area above a bottom panel holding OK and Cancel. Subclasses add their
 * pages through AddTabPage and can switch OK off through EnableOk. Because CreateDialog runs in
 * this base constructor, the tab control already exists when a subclass constructor adds pages.
 */
using Drareno.Logging;
using System.Windows.Forms;
using WinForms = System.Windows.Forms;

namespace Drareno.Controls
{
    using Drawing = System.Drawing;
    public abstract class SettingsDialogBase: Form, ISettingsDialog
    {
		#region Private Data
		
		private TabControl tab;
		private Button ok;

		#endregion
		
		#region Constructor
		
		public SettingsDialogBase (Form owner)
		{
			Owner = owner;
			CreateDialog ();
		}

		#endregion

		#region ISettingsDialog members

		public bool EnableOk {
			get {
				return ok.Enabled;
			}
			set {
				ok.Enabled = value;
			}
		}

		#endregion

		#region Public methods

		protected void AddTabPage (TabPage p)
		{
			tab.TabPages.Add (p);
		}

		#endregion

		#region Private methods

		void CreateDialog ()
		{
			tab = new TabControl ();
			Panel panel = new Panel ();
			ok = new Button ();
			Button cancel = new Button ();
			tab.SuspendLayout ();
			panel.SuspendLayout ();
			SuspendLayout ();

			//
			// tab
			//
			tab.Dock = WinForms.DockStyle.Fill;
			tab.Location = new Drawing.Point(8, 8);
			tab.Size = new Drawing.Size(408, 284);
			tab.Name = "tab";
			tab.Padding = new Drawing.Point(10, 3);
			tab.Multiline =false;
			tab.SelectedIndex = 0;
			//
			// ok
			//
			ok.Anchor = AnchorStyles.Top;
			// With a DialogResult set, clicking either button closes a dialog shown by ShowDialog
			// and returns that result.
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Drawing.Point(80, 8);
			ok.Size = new Drawing.Size(96, 28);
			ok.Name = "ok";
			ok.Text = "OK";
			//
			// cancel
			//
			cancel.Anchor = AnchorStyles.Top;
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Drawing.Point(224, 8);
			cancel.Size = new Drawing.Size(96, 28);
			cancel.Name = "cancel";
			cancel.Text = "cancel";
			//
			// panel
			//
			panel.Controls.Add (ok);
			panel.Controls.Add (cancel);
			panel.Dock = WinForms.DockStyle.Bottom;
			panel.Location = new Drawing.Point(8, 292);
			panel.Size = new Drawing.Size(408, 40);
			panel.Name = "panel";
			//
			// SettingsDialogBase
			//
			Controls.Add (tab);
			Controls.Add (panel);
			AcceptButton = ok;
			CancelButton = cancel;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			AutoScale = false;
			AutoScaleBaseSize = new Drawing.Size(5, 13);
			ClientSize = new Drawing.Size(424, 336);
			// Margins between the form edge and the docked tab and panel.
			DockPadding.Bottom = 6;
			DockPadding.Left = 8;
			DockPadding.Right = 8;
			DockPadding.Top = 8;
			FormBorderStyle = WinForms.FormBorderStyle.FixedToolWindow;
			StartPosition = WinForms.FormStartPosition.CenterParent;
			Name = "SettingsDialogBase";
			Text = "Settings...";
			tab.ResumeLayout (false);
			panel.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
    }
}
