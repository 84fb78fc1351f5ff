using System;
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// The master-flank settings dialog of FormMeasure (its Master Flank button): the master-flank
	/// page of FormGearParams, shown modally on its own, with the number of master teeth that
	/// spreads the tooth list over the gear. The caller fills and reads the controls; OK and
	/// Cancel only close the dialog.
	/// </summary>
	public class FormMasterFlankParams : FormGearParams
	{
		public NumericUpDown numMasterFlankTeethNum;
		private int totalTeethNum;

		public FormMasterFlankParams() : base(new BasicParam(), new MasterFlank())
		{
			this.tabCtrlParams.TabPages.Clear();
			this.tabCtrlParams.TabPages.Add(this.tabPageMasterFlank);
			this.btnApply.Visible = false;
			this.btnOK.Enabled = true;
			this.Text = this.tabPageMasterFlank.Text;

			this.numMasterFlankTeethNum = new NumericUpDown();
			this.numMasterFlankTeethNum.Name = "numMasterFlankTeethNum";
			this.numMasterFlankTeethNum.Minimum = 0;
			this.numMasterFlankTeethNum.Width = 50;
			this.numMasterFlankTeethNum.Left = this.txtMasterFlankTeethNumbers.Right + 8;
			this.numMasterFlankTeethNum.Top = this.txtMasterFlankTeethNumbers.Top;
			this.numMasterFlankTeethNum.ValueChanged += new EventHandler(this.numMasterFlankTeethNum_ValueChanged);
			this.tabPageMasterFlank.Controls.Add(this.numMasterFlankTeethNum);
			this.Load += new EventHandler(this.FormMasterFlankParams_Load);
		}

		/// <summary>
		/// Tooth count of the gear: the upper limit of the master teeth.
		/// </summary>
		public int TotalTeethNum
		{
			get { return this.totalTeethNum; }
			set
			{
				this.totalTeethNum = value;
				this.numMasterFlankTeethNum.Maximum = Math.Max(value, 1);
			}
		}

		private void FormMasterFlankParams_Load(object sender, EventArgs e)
		{
			if (this.txtMasterFlankTeethNumbers.Text.Trim() == "")
				this.numMasterFlankTeethNum_ValueChanged(this.numMasterFlankTeethNum, e);
		}

		/// <summary>
		/// Spreads the master teeth evenly over the gear from tooth 1, e.g. 4 of 20 gives
		/// "1,6,11,16"; 0 keeps the single tooth 1.
		/// </summary>
		private void numMasterFlankTeethNum_ValueChanged(object sender, EventArgs e)
		{
			int count = Math.Max((int)this.numMasterFlankTeethNum.Value, 1);
			int total = Math.Max(this.totalTeethNum, count);
			string list = "";
			for (int i = 0; i < count; i++)
			{
				if (i > 0)
					list += ",";
				list += Convert.ToInt32(Math.Round(1.0 + (double)total / count * i)).ToString();
			}
			this.txtMasterFlankTeethNumbers.Text = list;
		}
	}
}
