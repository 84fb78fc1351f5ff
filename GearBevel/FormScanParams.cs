/*
 * Builds a fixed-size dialog of eight label-and-input rows, with OK and Cancel buttons that close
 * it through their DialogResult; the caller reads the public boxes afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	/// <summary>
	/// FormScanParams: the scan settings of the cylindrical gear measurement (point density and
	/// speed of the profile and helix scans, execution mode, boundary type and radius, crossing
	/// number). FormCYGMeasure fills the boxes, shows the dialog and reads them back on OK.
	/// </summary>
	public class FormScanParams : System.Windows.Forms.Form
	{
		public Label lblProfPointDensity;
		public TextBox txtProfPointDensity;
		public Label lblProfScanSpeed;
		public TextBox txtProfScanSpeed;
		public Label lblHelixPointDensity;
		public TextBox txtHelixPointDensity;
		public Label lblHelixScanSpeed;
		public TextBox txtHelixScanSpeed;
		public Label lblExecMode;
		public ComboBox cboExecMode;
		public Label lblBoundaryType;
		public ComboBox cboBoundaryType;
		public Label lblRadius;
		public TextBox txtRadius;
		public Label lblCrossingNumber;
		public TextBox txtCrossingNumber;
		private Button btnOK;
		private Button btnCancel;

		public FormScanParams()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rows step 28 pixels down from y 12, so the crossing number row lands at 208; the extra
		/// 36 puts the buttons at 244 and makes the client height 280.
		/// </summary>
		private void InitializeComponent()
		{
			int y = 12;
			lblProfPointDensity = AddLabel("Profile point density", y);
			txtProfPointDensity = AddTextBox("txtProfPointDensity", y);
			y += 28;
			lblProfScanSpeed = AddLabel("Profile scan speed", y);
			txtProfScanSpeed = AddTextBox("txtProfScanSpeed", y);
			y += 28;
			lblHelixPointDensity = AddLabel("Helix point density", y);
			txtHelixPointDensity = AddTextBox("txtHelixPointDensity", y);
			y += 28;
			lblHelixScanSpeed = AddLabel("Helix scan speed", y);
			txtHelixScanSpeed = AddTextBox("txtHelixScanSpeed", y);
			y += 28;
			lblExecMode = AddLabel("Execution mode", y);
			cboExecMode = AddComboBox("cboExecMode", y, new object[] { "Normal", "Defined" });
			y += 28;
			lblBoundaryType = AddLabel("Boundary type", y);
			// Index i is BoundaryType value i.
			cboBoundaryType = AddComboBox("cboBoundaryType", y,
				new object[] { "Plane", "Sphere", "Cylinder", "Cone", "Old style" });
			y += 28;
			lblRadius = AddLabel("Boundary radius", y);
			txtRadius = AddTextBox("txtRadius", y);
			y += 28;
			lblCrossingNumber = AddLabel("Crossing number", y);
			txtCrossingNumber = AddTextBox("txtCrossingNumber", y);
			y += 36;

			btnOK = new Button();
			btnOK.Name = "btnOK";
			btnOK.Text = "OK";
			btnOK.Location = new Point(96, y);
			btnOK.DialogResult = DialogResult.OK;
			btnCancel = new Button();
			btnCancel.Name = "btnCancel";
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(180, y);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(272, y + 36);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "FormScanParams";
			Text = "Scan Settings";
		}

		private Label AddLabel(string text, int y)
		{
			Label label = new Label();
			label.Text = text;
			// Shifted 3 pixels down so the label text sits level with the input beside it.
			label.Location = new Point(12, y + 3);
			label.Size = new Size(140, 20);
			Controls.Add(label);
			return label;
		}

		private TextBox AddTextBox(string name, int y)
		{
			TextBox textBox = new TextBox();
			textBox.Name = name;
			textBox.Location = new Point(160, y);
			textBox.Size = new Size(100, 20);
			Controls.Add(textBox);
			return textBox;
		}

		private ComboBox AddComboBox(string name, int y, object[] items)
		{
			ComboBox comboBox = new ComboBox();
			comboBox.Name = name;
			// DropDownList allows only the listed items; no item is selected here, so
			// SelectedIndex stays -1 until the caller sets it.
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Location = new Point(160, y);
			comboBox.Size = new Size(100, 21);
			comboBox.Items.AddRange(items);
			Controls.Add(comboBox);
			return comboBox;
		}
	}
}
