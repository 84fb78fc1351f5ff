/*
 * Shows a snapshot of the main window's fields in a list box: the constructor fills it once, and
 * Refresh clears and rebuilds it, so it never updates by itself. The host version and machine
 * lines appear only when those objects exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	/// <summary>
	/// Tools > Test: a check of what the main window is connected to. It lists the gear modules
	/// the key enables, the measuring host (loaded, online, version), the machine, the active
	/// alignment and tip, and the probe position in part coordinates. Refresh reads them again.
	/// </summary>
	public class FormTest : System.Windows.Forms.Form
	{
		private FormMain main;
		public System.Windows.Forms.ListBox lstStatus;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnClose;

		public FormTest(FormMain main)
		{
			this.main = main;
			// InitializeComponent must come first, since ShowStatus writes into lstStatus, which
			// is created there.
			InitializeComponent();
			ShowStatus();
		}

		/// <summary>Fills the list from the main window's state.</summary>
		public void ShowStatus()
		{
			lstStatus.Items.Clear();
			lstStatus.Items.Add("Cylindrical gear module: " + (main.isModGearOK ? "yes" : "no"));
			lstStatus.Items.Add("Spiral bevel gear module: " + (main.isModBevelGearOK ? "yes" : "no"));
			lstStatus.Items.Add("Gear file open: " + (main.isFileOpened ? main.ActiveFileName : "no"));
			lstStatus.Items.Add("Host loaded: " + (main.isPcdmisLoaded ? "yes" : "no"));
			lstStatus.Items.Add("Host online: " + (main.isPcdmisOnline ? "yes" : "no"));
			if (main.pcdApplication != null)
				lstStatus.Items.Add("Host version: " + main.pcdApplication.VersionString);
			if (main.pcdMachine != null)
			{
				lstStatus.Items.Add("Machine: " + main.pcdMachine.Name);
				// The probe position is read in machine coordinates and, when an alignment matrix
				// is known, transformed in place through ref into part coordinates; without one,
				// the raw machine values are shown.
				PCDLRN.PointData point = main.pcdMachine.ProbePosition;
				if (main.currentMatrix != null)
					main.currentMatrix.TransformDataForward(ref point, PCDLRN.ENUM_TRANSFORMATION_TYPES.TRANSFORM_ORIGINTOORIGIN, PCDLRN.ENUM_PLANE_TYPE.PLN_PLANE_TOP);
				// F4 prints four decimals, so an X of 12.5 shows as 12.5000.
				lstStatus.Items.Add(string.Format("Probe position: X {0:F4}  Y {1:F4}  Z {2:F4}", point.X, point.Y, point.Z));
			}
			lstStatus.Items.Add("Alignment: " + main.currentCoordName);
			lstStatus.Items.Add("Active tip: " + main.currentActiveTipName);
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			ShowStatus();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void InitializeComponent()
		{
			this.lstStatus = new System.Windows.Forms.ListBox();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstStatus
			// 
			this.lstStatus.Location = new System.Drawing.Point(12, 12);
			this.lstStatus.Name = "lstStatus";
			this.lstStatus.Size = new System.Drawing.Size(400, 199);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(256, 222);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(75, 23);
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(337, 222);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// FormTest
			// 
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(424, 257);
			this.Controls.Add(this.lstStatus);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormTest";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Test";
			this.ResumeLayout(false);
		}
	}
}
