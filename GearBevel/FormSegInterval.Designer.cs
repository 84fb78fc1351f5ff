using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	/// <summary>
	/// Summary description for FormSegInterval.
	/// </summary>
	public class FormSegInterval : System.Windows.Forms.Form
	{
		#region Private attributes

		private System.Windows.Forms.Label lblStartToothNo;
		private System.Windows.Forms.Label lblEndToothNo;
		public System.Windows.Forms.ListBox lstToothRange;
		public System.Windows.Forms.NumericUpDown numStartToothNo;
		private System.Windows.Forms.Button btnAddRange;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.NumericUpDown numEndToothNo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private System.Windows.Forms.CheckBox chkAutoRange;
		public System.Windows.Forms.Label lblSegmentNum;
		public System.Windows.Forms.NumericUpDown numSegmentNum;
		public string SegmentToothRange = "";
		private System.Windows.Forms.Button btnClearAll;
		private System.Windows.Forms.Button btnClear;
		public int TotalTeethNumber;

		#endregion


		public FormSegInterval()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSegInterval));
            this.lblStartToothNo = new System.Windows.Forms.Label();
            this.lblEndToothNo = new System.Windows.Forms.Label();
            this.lstToothRange = new System.Windows.Forms.ListBox();
            this.numStartToothNo = new System.Windows.Forms.NumericUpDown();
            this.numEndToothNo = new System.Windows.Forms.NumericUpDown();
            this.btnAddRange = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkAutoRange = new System.Windows.Forms.CheckBox();
            this.lblSegmentNum = new System.Windows.Forms.Label();
            this.numSegmentNum = new System.Windows.Forms.NumericUpDown();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numStartToothNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndToothNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSegmentNum)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStartToothNo
            // 
            resources.ApplyResources(this.lblStartToothNo, "lblStartToothNo");
            this.lblStartToothNo.Name = "lblStartToothNo";
            // 
            // lblEndToothNo
            // 
            resources.ApplyResources(this.lblEndToothNo, "lblEndToothNo");
            this.lblEndToothNo.Name = "lblEndToothNo";
            // 
            // lstToothRange
            // 
            resources.ApplyResources(this.lstToothRange, "lstToothRange");
            this.lstToothRange.Name = "lstToothRange";
            // 
            // numStartToothNo
            // 
            resources.ApplyResources(this.numStartToothNo, "numStartToothNo");
            this.numStartToothNo.Name = "numStartToothNo";
            this.numStartToothNo.ValueChanged += new System.EventHandler(this.numStartToothNo_ValueChanged);
            // 
            // numEndToothNo
            // 
            resources.ApplyResources(this.numEndToothNo, "numEndToothNo");
            this.numEndToothNo.Name = "numEndToothNo";
            // 
            // btnAddRange
            // 
            resources.ApplyResources(this.btnAddRange, "btnAddRange");
            this.btnAddRange.Name = "btnAddRange";
            this.btnAddRange.Click += new System.EventHandler(this.btnAddRange_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // chkAutoRange
            // 
            this.chkAutoRange.Checked = true;
            this.chkAutoRange.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkAutoRange, "chkAutoRange");
            this.chkAutoRange.Name = "chkAutoRange";
            this.chkAutoRange.CheckedChanged += new System.EventHandler(this.chkAutoRange_CheckedChanged);
            // 
            // lblSegmentNum
            // 
            resources.ApplyResources(this.lblSegmentNum, "lblSegmentNum");
            this.lblSegmentNum.Name = "lblSegmentNum";
            // 
            // numSegmentNum
            // 
            resources.ApplyResources(this.numSegmentNum, "numSegmentNum");
            this.numSegmentNum.Name = "numSegmentNum";
            // 
            // btnClearAll
            // 
            resources.ApplyResources(this.btnClearAll, "btnClearAll");
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // FormSegInterval
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.numSegmentNum);
            this.Controls.Add(this.lblSegmentNum);
            this.Controls.Add(this.chkAutoRange);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAddRange);
            this.Controls.Add(this.numEndToothNo);
            this.Controls.Add(this.numStartToothNo);
            this.Controls.Add(this.lstToothRange);
            this.Controls.Add(this.lblEndToothNo);
            this.Controls.Add(this.lblStartToothNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSegInterval";
            this.Load += new System.EventHandler(this.FormSegInterval_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numStartToothNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndToothNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSegmentNum)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Dialog internal implementation

		private void FormSegInterval_Load(object sender, System.EventArgs e)
		{
		
		}

		private void btnAddRange_Click(object sender, System.EventArgs e)
		{
			bool auto_partitioning = this.chkAutoRange.Checked;
			string seg_len1, seg_len2, str_range;

			SegmentToothRange.Trim();

			if ( !auto_partitioning )
			{
				seg_len1 = this.numStartToothNo.Value.ToString();
				seg_len2 = this.numEndToothNo.Value.ToString();
				str_range = seg_len1 + "-" + seg_len2;

				this.lstToothRange.Items.Add(str_range);
				if (this.SegmentToothRange != "")
				{
					this.SegmentToothRange += ",";
				}
				this.SegmentToothRange += str_range;
			
				// Make the end tooth number the new start tooth number
				numStartToothNo.Value = numEndToothNo.Value;
			}
			else
			{
				// Remove all entries in the list box and reset the segment range
				this.lstToothRange.Items.Clear();
				this.SegmentToothRange = "";
				
				int seg_num = (int)this.numSegmentNum.Value;
				int start_val = (int)this.numStartToothNo.Value;
				int end_val = (int)this.numEndToothNo.Value;
				int max_val = (int)this.numSegmentNum.Maximum;
				int increment = max_val / seg_num;
				int segmentLength1;
				int segmentLength2;

				for (int i = 0; i < seg_num; i++)
				{
					segmentLength1 = i*increment + start_val;
					segmentLength2 = i*increment + end_val;
				
					str_range = segmentLength1.ToString() + "-" + segmentLength2.ToString();
					this.lstToothRange.Items.Add(str_range);
					if (this.SegmentToothRange != "")
					{
						this.SegmentToothRange += ",";
					}
					this.SegmentToothRange += str_range;
				}
			}
		}

		private void chkAutoRange_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox cb = (CheckBox) sender;
			this.lblSegmentNum.Enabled = cb.Checked;
			this.numSegmentNum.Enabled = cb.Checked;
		}

		private void numStartToothNo_ValueChanged(object sender, System.EventArgs e)
		{
			// Coerce the ending tooth number to be >= starting tooth number

            numEndToothNo.Minimum = numStartToothNo.Value;
            if (numEndToothNo.Value < numStartToothNo.Value)
			{
				numEndToothNo.Value = numStartToothNo.Value;
			}
		}

		private void btnClearAll_Click(object sender, System.EventArgs e)
		{
			lstToothRange.Items.Clear();
			SegmentToothRange = "";
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			lstToothRange.Items.Remove(lstToothRange.SelectedItem);

			// Rebuild the segment range from the remaining entries
			SegmentToothRange = "";
			foreach (object item in lstToothRange.Items)
			{
				if (SegmentToothRange != "")
				{
					SegmentToothRange += ",";
				}
				SegmentToothRange += item.ToString();
			}
		}
		#endregion
	}
}
