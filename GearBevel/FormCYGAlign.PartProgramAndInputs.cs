using System;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using PCDLRN;
using Application = System.Windows.Forms.Application;
using RalraNor.Gear.CylinderGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// FormCYGAlign: building or opening the alignment part program, and the input handlers the
	/// designer wires.
	/// </summary>
	public partial class FormCYGAlign : System.Windows.Forms.Form
	{
		/// <summary>Define degree and radian.</summary>
		public static double DEG2RAD = Math.PI / 180;	// Degree to radian.
		public static double RAD2DEG = 180 / Math.PI;	// Radian to degree.

		/// <summary>
		/// Creates a new part program in the measuring host under the part program name, with the
		/// gear's unit and the probe file, and builds the alignment the gear type asks for (index
		/// 0 internal spur, 1 external with shaft, 2 external spur/helical, 3 external as shaft).
		/// The builders save the program and, with "measure now", run it.
		/// </summary>
		private bool CreateExecuteAlignPartProgram()
		{
			FormMain mf = (FormMain)this.MdiParent;

			string units = (mf.cylinderGear.BasicParams.Unit == CYGearUnit.Inch) ? "INCH" : "MM";
			string machine = (mf.pcdMachine != null) ? mf.pcdMachine.Name : "CMM1";
			actPrtsProgram = mf.pcdApplication.PartPrograms;
			actPrtProgram = actPrtsProgram.Add(txtPartProgramName.Text, units, machine, txtProbeFile.Text);
			if (actPrtProgram == null)
				return false;
			actPrtProgram.OnObjectExecuted += GearHXPartProgram_OnObjectExecuted;

			prtWrapper = new PartProgramWrapper(actPrtProgram, mf);
			prtWrapper.frmMsg.lblMessage.Text = "Creating part program for gear alignment...";
			prtWrapper.frmMsg.progressBarMsg.Minimum = 0;
			prtWrapper.frmMsg.progressBarMsg.Maximum = 100;
			prtWrapper.frmMsg.progressBarMsg.Value = 0;
			prtWrapper.frmMsg.Show();
			Application.DoEvents();

			switch (cboGearType.SelectedIndex)
			{
				case 0:
					return CreateInternalSpurAlign();
				case 1:
					return CreateExternalWithShaftAlign();
				case 2:
					return CreateExternalSpurAndHelicalAlign();
				case 3:
					return CreateExternalAsShaftAlign();
			}
			prtWrapper.frmMsg.Hide();
			return false;
		}

		/// <summary>
		/// Opens an existing alignment part program and, with "measure now", runs it the way the
		/// builders run a new one: the last alignment's matrix and ID go to the main form, the run
		/// is on a worker thread, and success needs a true result and no cancel.
		/// </summary>
		private bool OpenAlignPartProgram(string fileName)
		{
			FormMain mf = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			actPrtsProgram = mf.pcdApplication.PartPrograms;
			actPrtProgram = actPrtsProgram.Open(fileName, mf.pcdMachine);
			if (actPrtProgram == null)
				return false;
			actPrtProgram.OnObjectExecuted += GearHXPartProgram_OnObjectExecuted;
			prtWrapper = new PartProgramWrapper(actPrtProgram, mf);

			if (!mf.mesCylGear.measParams.AlignMeasureNow)
				return true;

			mf.lblMessage.Text = rm.GetString("MeasuringAlignFeatures");
			mf.pcdMachine = actPrtProgram.ActiveMachine;
			DmisMatrix matrix = null;
			AlignCmnd alignCmnd = prtWrapper.GetLastAlignMatrix(ref matrix);
			mf.currentMatrix = matrix;
			if (alignCmnd != null)
				mf.currentCoordName = alignCmnd.ID;
			prtWrapper.MarkAll();
			mf.isExecuting = true;
			mf.isSuccessful = false;
			Thread newThread = new Thread(new ThreadStart(ExecutingPartProgram));
			newThread.Start();
			while (mf.isExecuting)
			{
				Application.DoEvents();
			}
			if (mf.isSuccessful && !actPrtProgram.ExecutionWasCancelled)
			{
				mf.lblMessage.Text = rm.GetString("AlignGearSuccessful");
				return true;
			}
			return false;
		}

		/// <summary>
		/// txtCYGRealNumber_KeyDown: Only a number is allowed as input. The key code is checked at
		/// KeyDown, for KeyPress can not get some key codes (no OemPeriod, no Back).
		/// </summary>
		private void txtCYGRealNumber_KeyDown(object sender, KeyEventArgs e)
		{
			InvalidInput = false;
			if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
				|| (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
			{
				return;
			}
			if (e.KeyCode == Keys.Back
				|| e.KeyCode == Keys.OemPeriod
				|| e.KeyCode == Keys.Decimal)
			{
				return;
			}
			InvalidInput = true;
		}

		/// <summary>
		/// txtValidInput_KeyPress: drops the character whose key txtCYGRealNumber_KeyDown refused.
		/// </summary>
		private void txtValidInput_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (InvalidInput)
			{
				e.Handled = true;
			}
		}

		/// <summary>A new program is built from the settings: they are all editable.</summary>
		private void rdoCreateNewPP_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = (RadioButton)sender;
			btnApply.Enabled = true;
			if (rdo.Checked)
			{
				grpFeatDefDCC.Enabled = true;
				grpExecutionControl.Enabled = true;
				cboGearType.Enabled = true;
			}
		}

		/// <summary>
		/// An existing program already holds its features and execution settings, so they are
		/// not editable; the probe and alignment files still are.
		/// </summary>
		private void rdoOpenPP_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = (RadioButton)sender;
			btnApply.Enabled = true;
			if (rdo.Checked)
			{
				grpFeatDefDCC.Enabled = false;
				grpExecutionControl.Enabled = false;
				cboGearType.Enabled = false;
			}
		}

		/// <summary>Entering the probe group changes no setting.</summary>
		private void grpProbe_Enter(object sender, System.EventArgs e)
		{
		}

		private void chkUseMultipleTipsZPoint_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chk = (CheckBox)sender;
			lblAAngleZPoint.Enabled = chk.Checked;
			txtAAngleZPoint.Enabled = chk.Checked;
			btnApply.Enabled = true;
		}

		private void chkUseMultipleTipsOuterCyl_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chk = (CheckBox)sender;
			lblAAngleCyl.Enabled = chk.Checked;
			txtAAngleCyl.Enabled = chk.Checked;
			btnApply.Enabled = true;
		}

		private void chkProbeHasWrist_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		private void chkMeasureNow_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled = true;
		}

		/// <summary>The fly radius can be edited only while fly mode is on.</summary>
		private void chkFlyMode_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chk = (CheckBox)sender;
			txtFlyRad.Enabled = chk.Checked;
			lblFlyRad.Enabled = chk.Checked;
			lblFlyRadUnit.Enabled = chk.Checked;
			btnApply.Enabled = true;
		}
	}
}
