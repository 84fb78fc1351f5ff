/*
 * Builds the Options dialog in code and saves what the user set. InitializeComponent lays out
 * three groups, and the NewCheck and NewText helpers create most check boxes and text boxes.
 * FormMain reaches the public controls directly to fill them. On OK, each setting passes through
 * WriteFlag or WriteValue, so regKeys and the Options registry key receive the same value. Cancel
 * and closing the window write nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	/// <summary>
	/// Tools > Options. FormMain fills the controls from regKeys before Show; OK writes every value
	/// back to regKeys and to the Options registry key (WriteOptionsValue). The language, splash,
	/// working folder and log file take effect on the next start, as FormMain reads them there.
	/// The warning list holds, in this order, 0 load probe, 1 move PH9, 2 rotate PH9.
	/// </summary>
	public class FormGearSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// The host form whose regKeys table and WriteOptionsValue receive every write made on OK.
		/// </summary>
		private FormMain main;

		public System.Windows.Forms.ComboBox cboDefLanguage;
		public System.Windows.Forms.CheckBox chkSplashWindow;
		public System.Windows.Forms.CheckBox chkShowToolbar;
		public System.Windows.Forms.CheckBox chkShowStatusbar;
		public System.Windows.Forms.CheckBox chkShowStatusWindow;
		public System.Windows.Forms.CheckBox chkShowOptWindow;
		public System.Windows.Forms.CheckBox chkPCDVisible;
		public System.Windows.Forms.TextBox txtPrehitDist;
		public System.Windows.Forms.TextBox txtRetractDist;
		public System.Windows.Forms.TextBox txtTouchSpeed;
		public System.Windows.Forms.TextBox txtMoveSpeed;
		public System.Windows.Forms.TextBox txtClearDist;
		public System.Windows.Forms.TextBox txtClearHeight;
		public System.Windows.Forms.TextBox txtPointDensity;
		public System.Windows.Forms.TextBox txtScanSpeed;
		public System.Windows.Forms.TextBox txtWorkingFolder;
		public System.Windows.Forms.TextBox txtLogFile;
		public System.Windows.Forms.ListView listViewWarning;
		private System.Windows.Forms.GroupBox grpGeneral;
		private System.Windows.Forms.GroupBox grpMeasure;
		private System.Windows.Forms.GroupBox grpFiles;
		private System.Windows.Forms.Button btnBrowseFolder;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public FormGearSettings(FormMain main)
		{
			this.main = main;
			InitializeComponent();
		}

		/// <summary>
		/// Language is written only for index 0 or 1, so with no item selected (index -1) the
		/// stored language is left unchanged. The three warning items are read by index, which
		/// holds because InitializeComponent adds exactly three.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (cboDefLanguage.SelectedIndex == 0) WriteValue("Language", "English");
			if (cboDefLanguage.SelectedIndex == 1) WriteValue("Language", "Chinese");

			WriteFlag("ShowSplashWindow", chkSplashWindow.Checked);
			WriteFlag("ShowToolbar", chkShowToolbar.Checked);
			WriteFlag("ShowStatusbar", chkShowStatusbar.Checked);
			WriteFlag("ShowStatusWindow", chkShowStatusWindow.Checked);
			WriteFlag("ShowParametersWindow", chkShowOptWindow.Checked);
			WriteFlag("PCDisVisible", chkPCDVisible.Checked);

			WriteValue("PrehitDistance", txtPrehitDist.Text);
			WriteValue("RetractDistance", txtRetractDist.Text);
			WriteValue("TouchSpeed", txtTouchSpeed.Text);
			WriteValue("MoveSpeed", txtMoveSpeed.Text);
			WriteValue("ClearDistance", txtClearDist.Text);
			WriteValue("ClearHeight", txtClearHeight.Text);
			WriteValue("PointDensity", txtPointDensity.Text);
			WriteValue("ScanSpeed", txtScanSpeed.Text);
			WriteValue("DefWorkingFolder", txtWorkingFolder.Text);
			WriteValue("LogFileName", txtLogFile.Text);

			// The warning switches are kept as text, as InitRegistrySetting writes them.
			WriteValue("WarnLoadProbe", listViewWarning.Items[0].Checked.ToString());
			WriteValue("WarnMovPh9", listViewWarning.Items[1].Checked.ToString());
			WriteValue("WarnRotPh9", listViewWarning.Items[2].Checked.ToString());

			// The form closes only after every value is written.
			this.Close();
		}

		/// <summary>The view switches are kept in regKeys as bool, as the View menu does.</summary>
		private void WriteFlag(string keyName, bool value)
		{
			main.regKeys[keyName] = value;
			main.WriteOptionsValue(keyName, value.ToString());
		}

		/// <summary>
		/// Text values go out as typed, so regKeys holds a string here, unlike the bool that
		/// WriteFlag stores.
		/// </summary>
		private void WriteValue(string keyName, string value)
		{
			main.regKeys[keyName] = value;
			main.WriteOptionsValue(keyName, value);
		}

		/// <summary>
		/// Cancel, which Esc also triggers as the CancelButton, closes without writing, so edits
		/// made in the controls are dropped.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnBrowseFolder_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			// The folder browser opens at the folder already typed, and the text box changes only
			// when the browser returns OK.
			dlg.SelectedPath = txtWorkingFolder.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				txtWorkingFolder.Text = dlg.SelectedPath;
		}

		/// <summary>
		/// Places the check box at x 12 in its group. The callers step y by 25 so the boxes stack
		/// evenly.
		/// </summary>
		private CheckBox NewCheck(Control parent, string name, string text, int y)
		{
			CheckBox chk = new CheckBox();
			chk.Name = name;
			chk.Text = text;
			chk.Location = new Point(12, y);
			chk.Size = new Size(250, 22);
			parent.Controls.Add(chk);
			return chk;
		}

		/// <summary>
		/// The label sits 3 pixels lower than its text box so that the two texts line up. The box
		/// starts at x 165, just right of the 150-wide label.
		/// </summary>
		private TextBox NewText(Control parent, string name, string label, int y)
		{
			Label lbl = new Label();
			lbl.Text = label;
			lbl.Location = new Point(12, y + 3);
			lbl.Size = new Size(150, 20);
			parent.Controls.Add(lbl);
			TextBox txt = new TextBox();
			txt.Name = name;
			txt.Location = new Point(165, y);
			txt.Size = new Size(90, 20);
			parent.Controls.Add(txt);
			return txt;
		}

		/// <summary>
		/// Sizes and positions are fixed by hand. The General and Measurement groups sit side by
		/// side, the Files group spans both below them, and OK and Cancel sit at the bottom right.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpGeneral = new System.Windows.Forms.GroupBox();
			this.grpMeasure = new System.Windows.Forms.GroupBox();
			this.grpFiles = new System.Windows.Forms.GroupBox();
			this.cboDefLanguage = new System.Windows.Forms.ComboBox();
			this.listViewWarning = new System.Windows.Forms.ListView();
			this.txtWorkingFolder = new System.Windows.Forms.TextBox();
			this.txtLogFile = new System.Windows.Forms.TextBox();
			this.btnBrowseFolder = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// grpGeneral
			// 
			this.grpGeneral.Location = new System.Drawing.Point(12, 12);
			this.grpGeneral.Name = "grpGeneral";
			this.grpGeneral.Size = new System.Drawing.Size(275, 230);
			this.grpGeneral.Text = "General";
			Label lblLanguage = new Label();
			lblLanguage.Text = "Default language";
			lblLanguage.Location = new Point(12, 25);
			lblLanguage.Size = new Size(110, 20);
			this.grpGeneral.Controls.Add(lblLanguage);
			this.cboDefLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDefLanguage.Items.AddRange(new object[] { "English", "Chinese" });
			this.cboDefLanguage.Location = new System.Drawing.Point(125, 22);
			this.cboDefLanguage.Name = "cboDefLanguage";
			this.cboDefLanguage.Size = new System.Drawing.Size(130, 21);
			this.grpGeneral.Controls.Add(this.cboDefLanguage);
			this.chkSplashWindow = NewCheck(this.grpGeneral, "chkSplashWindow", "Show splash window", 55);
			this.chkShowToolbar = NewCheck(this.grpGeneral, "chkShowToolbar", "Show toolbar", 80);
			this.chkShowStatusbar = NewCheck(this.grpGeneral, "chkShowStatusbar", "Show status bar", 105);
			this.chkShowStatusWindow = NewCheck(this.grpGeneral, "chkShowStatusWindow", "Show status window", 130);
			this.chkShowOptWindow = NewCheck(this.grpGeneral, "chkShowOptWindow", "Show parameters window", 155);
			this.chkPCDVisible = NewCheck(this.grpGeneral, "chkPCDVisible", "Show the measuring host window", 180);
			// 
			// grpMeasure
			// 
			this.grpMeasure.Location = new System.Drawing.Point(300, 12);
			this.grpMeasure.Name = "grpMeasure";
			this.grpMeasure.Size = new System.Drawing.Size(275, 230);
			this.grpMeasure.Text = "Measurement defaults";
			this.txtPrehitDist = NewText(this.grpMeasure, "txtPrehitDist", "Prehit distance", 22);
			this.txtRetractDist = NewText(this.grpMeasure, "txtRetractDist", "Retract distance", 47);
			this.txtTouchSpeed = NewText(this.grpMeasure, "txtTouchSpeed", "Touch speed", 72);
			this.txtMoveSpeed = NewText(this.grpMeasure, "txtMoveSpeed", "Move speed", 97);
			this.txtClearDist = NewText(this.grpMeasure, "txtClearDist", "Clearance distance", 122);
			this.txtClearHeight = NewText(this.grpMeasure, "txtClearHeight", "Clearance height", 147);
			this.txtPointDensity = NewText(this.grpMeasure, "txtPointDensity", "Point density", 172);
			this.txtScanSpeed = NewText(this.grpMeasure, "txtScanSpeed", "Scan speed", 197);
			// 
			// grpFiles
			// 
			this.grpFiles.Location = new System.Drawing.Point(12, 250);
			this.grpFiles.Name = "grpFiles";
			this.grpFiles.Size = new System.Drawing.Size(563, 175);
			this.grpFiles.Text = "Files and warnings";
			Label lblFolder = new Label();
			lblFolder.Text = "Working folder";
			lblFolder.Location = new Point(12, 25);
			lblFolder.Size = new Size(100, 20);
			this.grpFiles.Controls.Add(lblFolder);
			this.txtWorkingFolder.Location = new System.Drawing.Point(115, 22);
			this.txtWorkingFolder.Name = "txtWorkingFolder";
			this.txtWorkingFolder.Size = new System.Drawing.Size(395, 20);
			this.grpFiles.Controls.Add(this.txtWorkingFolder);
			this.btnBrowseFolder.Location = new System.Drawing.Point(515, 21);
			this.btnBrowseFolder.Name = "btnBrowseFolder";
			this.btnBrowseFolder.Size = new System.Drawing.Size(35, 22);
			this.btnBrowseFolder.Text = "...";
			this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
			this.grpFiles.Controls.Add(this.btnBrowseFolder);
			Label lblLog = new Label();
			lblLog.Text = "Log file";
			lblLog.Location = new Point(12, 53);
			lblLog.Size = new Size(100, 20);
			this.grpFiles.Controls.Add(lblLog);
			this.txtLogFile.Location = new System.Drawing.Point(115, 50);
			this.txtLogFile.Name = "txtLogFile";
			this.txtLogFile.Size = new System.Drawing.Size(435, 20);
			this.grpFiles.Controls.Add(this.txtLogFile);
			this.listViewWarning.CheckBoxes = true;
			this.listViewWarning.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
				new System.Windows.Forms.ListViewItem("Warn before loading a probe"),
				new System.Windows.Forms.ListViewItem("Warn before moving the PH9 wrist"),
				new System.Windows.Forms.ListViewItem("Warn before rotating the PH9 wrist")});
			this.listViewWarning.Location = new System.Drawing.Point(12, 80);
			this.listViewWarning.Name = "listViewWarning";
			this.listViewWarning.Size = new System.Drawing.Size(538, 82);
			this.listViewWarning.View = System.Windows.Forms.View.List;
			this.grpFiles.Controls.Add(this.listViewWarning);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(419, 435);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(500, 435);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FormGearSettings
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(587, 470);
			this.Controls.Add(this.grpGeneral);
			this.Controls.Add(this.grpMeasure);
			this.Controls.Add(this.grpFiles);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormGearSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);
		}
	}
}
