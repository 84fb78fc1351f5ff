using System;
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// The Load half of FormMasterFlankManual3By3: the tips of the probe, the flank measured
	/// first, the starting state of the buttons and the machine's command key (code 4030 is Done).
	/// </summary>
	public partial class FormMasterFlankManual3By3
	{
		private void FormMasterFlankManual3By3_Load(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			this.isReady = false;
			this.isSuccessful = false;
			this.btnDone.Enabled = false;
			this.txtPointNumber.Text = "0";
			this.listVwPointData.Items.Clear();
			// The left-side flank comes first: convex unless the convex flank is on the right.
			if (((BevelGear)main.bevelGears[0]).BasicParams.IsConvexOnRightSide)
				this.lblFlankType.Text = "CONCAVE FLANK:";
			else
				this.lblFlankType.Text = "CONVEX FLANK:";

			this.cboActiveTip.Items.Clear();
			PCDLRN.Probes probes = this.prtWrapper.partProgram.Probes;
			for (int p = 1; p <= probes.Count; p++)
			{
				PCDLRN.Tips tips = probes.Item(p).Tips;
				for (int t = 1; t <= tips.Count; t++)
					this.cboActiveTip.Items.Add(tips.Item(t).ID);
			}
			int index = this.cboActiveTip.Items.IndexOf(this.parent.currentTipName);
			if (index < 0 && this.cboActiveTip.Items.Count > 0)
				index = 0;
			if (index >= 0)
				this.cboActiveTip.SelectedIndex = index;

			if (main.pcdMachine != null)
			{
				PCDLRN.Machine machine = main.pcdMachine;
				machine.Command += this.pcdMachine_Command;
				this.FormClosed += delegate { machine.Command -= this.pcdMachine_Command; };
			}
		}
	}
}
