/*
 * A dialog for manually editing a master flank's measured points in a part program. Choosing a tip
 * inserts a tip command into the program. Deleting a point renames the command for the
 * highest-numbered point and removes the last row of the point list. Done and Cancel only set
 * isReady and isSuccessful for the code that opened the form to read. PointCount and
 * MasterFlankType are shared with the parent FormMeasure.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace RalraNor.Gear
{
	public partial class FormMasterFlankManual3By3 : Form
	{
		private PictureBox picStep1;
		private Label label2;
		public ComboBox cboActiveTip;
		private Button btnCancel;
		public Button btnDone;
		public TextBox txtPointNumber;
		public Button btnDelPnt;
		public Label label1;
		public Label lblFlankType;
		public ListView listVwPointData;
		private ColumnHeader colIndex;
		private ColumnHeader colX;
		private ColumnHeader colY;
		private ColumnHeader colZ;
		private ColumnHeader colI;
		private ColumnHeader colJ;
		private ColumnHeader colK;
		private ColumnHeader colType;
		private System.ComponentModel.Container components = null;
		private PartProgramWrapper prtWrapper = null;
		private FormMeasure parent = null;
		/// <summary>
		/// Becomes true once Done or Cancel is used; isSuccessful then tells which of the two it
		/// was.
		/// </summary>
		public bool isReady = false;
		public bool isSuccessful = false;
		
		public FormMasterFlankManual3By3(PartProgramWrapper prtWrapper, FormMeasure parent)
		{
			this.InitializeComponent();
			this .prtWrapper = prtWrapper;
			this.parent = parent;
			// Shares the measure form's MDI parent, which btnDelPnt_Click later casts to FormMain.
			this.MdiParent = parent.MdiParent;
		}
		 
		/// <summary>
		/// For code 4030, and only while Done is enabled, the Done handler runs on a new thread.
		/// </summary>
		private void pcdMachine_Command(int Code)
		{
			if ((Code == 4030) && (btnDone.Enabled))
			{
				System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(this.ExecuteDone);
				System.Threading.Thread t = new System.Threading.Thread(threadStart);
				t.Start();
			}
		}

		private void ExecuteDone()
		{
			this.btnDone_Click(null, null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMasterFlankManual3By3));
			this.picStep1 = new System.Windows.Forms.PictureBox();
			this.lblFlankType = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cboActiveTip = new System.Windows.Forms.ComboBox();
			this.btnDone = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtPointNumber = new System.Windows.Forms.TextBox();
			this.btnDelPnt = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.listVwPointData = new System.Windows.Forms.ListView();
			this.colIndex = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colX = new System.Windows.Forms.ColumnHeader();
			this.colY = new System.Windows.Forms.ColumnHeader();
			this.colZ = new System.Windows.Forms.ColumnHeader();
			this.colI = new System.Windows.Forms.ColumnHeader();
			this.colJ = new System.Windows.Forms.ColumnHeader();
			this.colK = new System.Windows.Forms.ColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.picStep1)).BeginInit();
			this.SuspendLayout();
			// 
			// picStep1
			// 
			this.picStep1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.picStep1, "picStep1");
			this.picStep1.Name = "picStep1";
			this.picStep1.TabStop = false;
			// 
			// lblFlankType
			// 
			resources.ApplyResources(this.lblFlankType, "lblFlankType");
			this.lblFlankType.Name = "lblFlankType";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cboActiveTip
			// 
			this.cboActiveTip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboActiveTip, "cboActiveTip");
			this.cboActiveTip.Name = "cboActiveTip";
			this.cboActiveTip.SelectedIndexChanged += new System.EventHandler(this.cboActiveTip_SelectedIndexChanged);
			// 
			// btnDone
			// 
			resources.ApplyResources(this.btnDone, "btnDone");
			this.btnDone.Name = "btnDone";
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// txtPointNumber
			// 
			this.txtPointNumber.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.txtPointNumber, "txtPointNumber");
			this.txtPointNumber.ForeColor = System.Drawing.Color.Lime;
			this.txtPointNumber.Name = "txtPointNumber";
			this.txtPointNumber.ReadOnly = true;
			// 
			// btnDelPnt
			// 
			resources.ApplyResources(this.btnDelPnt, "btnDelPnt");
			this.btnDelPnt.Name = "btnDelPnt";
			this.btnDelPnt.Click += new System.EventHandler(this.btnDelPnt_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// listVwPointData
			// 
			this.listVwPointData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colIndex,
			this.colType,
			this.colX,
			this.colY,
			this.colZ,
			this.colI,
			this.colJ,
			this.colK});
			resources.ApplyResources(this.listVwPointData, "listVwPointData");
			this.listVwPointData.Name = "listVwPointData";
			this.listVwPointData.UseCompatibleStateImageBehavior = false;
			this.listVwPointData.View = System.Windows.Forms.View.Details;
			// 
			// colIndex
			// 
			resources.ApplyResources(this.colIndex, "colIndex");
			// 
			// colType
			// 
			resources.ApplyResources(this.colType, "colType");
			// 
			// colX
			// 
			resources.ApplyResources(this.colX, "colX");
			// 
			// colY
			// 
			resources.ApplyResources(this.colY, "colY");
			// 
			// colZ
			// 
			resources.ApplyResources(this.colZ, "colZ");
			// 
			// colI
			// 
			resources.ApplyResources(this.colI, "colI");
			// 
			// colJ
			// 
			resources.ApplyResources(this.colJ, "colJ");
			// 
			// colK
			// 
			resources.ApplyResources(this.colK, "colK");
			// 
			// FormMasterFlankManual3By3
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.listVwPointData);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnDelPnt);
			this.Controls.Add(this.txtPointNumber);
			this.Controls.Add(this.btnDone);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cboActiveTip);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblFlankType);
			this.Controls.Add(this.picStep1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMasterFlankManual3By3";
			this.Load += new System.EventHandler(this.FormMasterFlankManual3By3_Load);
			((System.ComponentModel.ISupportInitialize)(this.picStep1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private void cboActiveTip_SelectedIndexChanged(object sender, System.EventArgs e) {
			// The selected item's text goes to InsertTipCommand with the flag set to true.
			this.cboActiveTip.Text = System.Convert.ToString(this.cboActiveTip.SelectedItem);
			this.prtWrapper.InsertTipCommand(this.cboActiveTip.Text, true);
		}

		private void btnDelPnt_Click(object sender, System.EventArgs e) {
			FormMain form = (FormMain)this .MdiParent;
			// Done stays disabled after any deletion, which also blocks the command-code path to
			// Done.
			btnDone.Enabled = false;
			// created a manual flank
			if ((this.parent.MasterFlankType == 1) && (this.parent.PointCount == 0)) 
			{
				// Set this to the number of stock allowance points in the part program
				// until the master tooth surface has been manually modified
				this.parent.PointCount = 9;
				this.txtPointNumber.Text = "9";
				this.parent.MasterFlankType = 0;
				// The label follows the first gear's IsConvexOnRightSide, not MasterFlankType.
				if (((RalraNor.Gear.SpiralBevelGear.Lib.BevelGear)form.bevelGears[0]).BasicParams.IsConvexOnRightSide )
				{
					this.lblFlankType.Text = "CONCAVE FLANK:";
				}
				else
				{
					this.lblFlankType.Text = "CONVEX FLANK:";
				}
			}

			string id;
			// we are deleting one of the measured part program points
			if (this.parent.MasterFlankType == 0) 
			{
			    id = "CV_";
			}
			else
			{
			    id = "CC_";
			}
			// For example, MasterFlankType 0 and PointCount 9 give "CV_9".
			id += this.parent.PointCount;
			PCDLRN.Commands commands = this.prtWrapper.partProgram.Commands;
			// Commands are indexed from 1 to Count. A renamed command gains a "DEL_" prefix, so it
			// no longer matches this id.
			for (int i = 1; i <= commands.Count; i++)
			{
			    PCDLRN.Command cmd = commands.Item(i);
				if (cmd.ID == id)
				{
					cmd.ID = "DEL_" + id;
					this.parent.PointCount--;
					this.txtPointNumber.Text = this.parent.PointCount.ToString();
				}
			}
			// The last row is removed even when no command matched; the check only guards against
			// an empty list.
			if (this.listVwPointData.Items.Count > 0)
			{
				this.listVwPointData.Items.RemoveAt(this.listVwPointData.Items.Count - 1);
			}

		}
		
		private void btnDone_Click(object sender, System.EventArgs e) {
			this.isReady = true;
			this.isSuccessful = true;
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e) {
			this.isReady = true;
			this.isSuccessful = false;
		}
	}
}
