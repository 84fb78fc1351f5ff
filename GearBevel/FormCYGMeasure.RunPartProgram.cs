using System;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using PCDLRN;
using RalraNor.Gear.CylinderGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// FormCYGMeasure: building or opening the gear's part program, running it and reading the
	/// measured data back.
	/// </summary>
	public partial class FormCYGMeasure : System.Windows.Forms.Form
	{
		/// <summary>
		/// Creates a new part program under the program file name, with the gear's unit and the
		/// probe file: the header (alignment recall, modes, tip, speeds), the gear's features
		/// (GeneratePartProgram) and the tip/root constructions and dimensions. The program is
		/// saved and, with "measure now", run and read back.
		/// </summary>
		private bool MeasureCylGear()
		{
			FormMain mainForm = (FormMain)this.MdiParent;
			CYGBasicParam basic = mainForm.cylinderGear.BasicParams;

			string units = (basic.Unit == CYGearUnit.Inch) ? "INCH" : "MM";
			string machine = (mainForm.pcdMachine != null) ? mainForm.pcdMachine.Name : "CMM1";
			actPartProgram = mainForm.pcdApplication.PartPrograms.Add(txtCYGProgramFile.Text, units,
				machine, txtCYGPrbFile.Text);
			if (actPartProgram == null)
				return false;
			actPartProgram.OnObjectExecuted += GearHXPartProgram_OnObjectExecuted;
			prtWrapper = new PartProgramWrapper(actPartProgram, mainForm);

			// The program starts with the probe along +Z.
			GenerateInitProgram(new double[] { 0.0, 0.0, 1.0 });

			mainForm.isBusyNow = true;
			GeneratePartProgram();
			if (!mainForm.isSuccessful)
				return false;

			// Tip and root circles: the same split as GeneratePartProgram.
			bool done;
			if (basic.Orientation == CYGearOrientation.cpgeaOutter)
			{
				if (basic.GearType == CYGearType.cpgeaSpurGear)
					done = DoExternalCalculations();
				else
					done = DoHelixCalculations();
			}
			else
			{
				done = DoInternalCalculations();
			}
			if (!done)
				return false;

			prtWrapper.MarkAll();
			actPartProgram.Save();
			return RunGearPartProgram();
		}

		/// <summary>Opens the existing program named in the dialog and runs it.</summary>
		private bool OpenGearPartProgram()
		{
			FormMain mainForm = (FormMain)this.MdiParent;

			actPartProgram = mainForm.pcdApplication.PartPrograms.Open(txtCYGProgramFile.Text, mainForm.pcdMachine);
			if (actPartProgram == null)
				return false;
			actPartProgram.OnObjectExecuted += GearHXPartProgram_OnObjectExecuted;
			prtWrapper = new PartProgramWrapper(actPartProgram, mainForm);
			prtWrapper.MarkAll();
			return RunGearPartProgram();
		}

		/// <summary>
		/// With "measure now" and the host online, runs the program on a worker thread, then reads
		/// the measured data on another, pumping messages while each runs. True when nothing is to
		/// be run, or when the run finished, was not cancelled and the data were read.
		/// </summary>
		private bool RunGearPartProgram()
		{
			FormMain mainForm = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			if (!chkMeasure.Checked || chkPCDOffline.Checked)
				return true;

			mainForm.lblMessage.Text = rm.GetString("Measure");
			mainForm.isExecuting = true;
			mainForm.isSuccessful = false;
			Thread execThread = new Thread(new ThreadStart(ExecutingPartProgram));
			execThread.Start();
			while (mainForm.isExecuting)
			{
				System.Windows.Forms.Application.DoEvents();
			}
			if (!mainForm.isSuccessful || actPartProgram.ExecutionWasCancelled)
				return false;

			mainForm.isBusyNow = true;
			Thread dataThread = new Thread(new ThreadStart(GetDataFromPartProgram));
			dataThread.Start();
			while (mainForm.isBusyNow)
			{
				System.Windows.Forms.Application.DoEvents();
			}
			mainForm.mesCylGear.MeasDataTime = DateTime.Now.ToString();
			return mainForm.isSuccessful;
		}
	}
}
