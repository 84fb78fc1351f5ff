/*
 * Turns the alignment dialog's fields into a new part program and gives it, with the alignment
 * features and machine values, to an AlignWizard. One click runs in a fixed order: Apply,
 * probe-file check, host start-up if needed, confirmation, program creation with manual mode and
 * speed and distance commands, feature list, then wizard set-up. Any early return leaves this
 * dialog open and no wizard created. Host, machine and gear state is shared through the FormMain
 * parent (wnd).
 */
using System;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// The Measure button of the alignment dialog: it stores the settings, makes sure the
	/// measuring host runs, creates the alignment part program and hands it to the alignment
	/// wizard (AlignWizard), where the operator measures the features.
	/// </summary>
	public partial class FormAlignment
	{
		private void buttonMeasure_Click(object sender, EventArgs e)
		{
			FormMain wnd = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			// The settings are stored as Apply stores them.
			btnApply_Click(btnApply, e);
			// mp is read after Apply, so the distances and speeds copied below are the values just
			// stored.
			MeasParams mp = wnd.mesBevel.measParams;
			mp.alnMeasInDCC = this.isDcc;

			FileInfo prbFile = new FileInfo(this.txtProbeFile.Text);
			// A missing probe file stops here, before the host is started or any open program is
			// closed.
			if (!prbFile.Exists)
			{
				MessageBox.Show(rm.GetString("PrbFileNotExist"), rm.GetString("Warning"));
				return;
			}

			if (!wnd.isPcdmisLoaded || wnd.pcdApplication == null)
			{
				FormMessage frmMsg = new FormMessage(wnd);
				frmMsg.lblMessage.Text = rm.GetString("StartPCDMIS");
				frmMsg.Show();
				wnd.lblMessage.Text = rm.GetString("StartPCDMIS");
				wnd.isPcdmisLoading = true;
				// StartPcdmis runs on its own thread. The loop below pumps messages and ends only
				// when wnd.isPcdmisLoading turns false, so that thread must clear the flag on
				// failure too.
				Thread thrPcdmis = new Thread(new ThreadStart(this.StartPcdmis));
				thrPcdmis.Start();
				while (wnd.isPcdmisLoading)
				{
					Application.DoEvents();
				}
				frmMsg.Close();
				// A null application after loading means start-up failed; the status bar reports
				// it and nothing more is done.
				if (wnd.pcdApplication == null)
				{
					wnd.tssMessage.Text = rm.GetString("FailLoadPCDMIS");
					return;
				}
				// The host is polled until it reports ready, with messages pumped between polls.
				while (!wnd.pcdApplication.WaitUntilReady(1))
				{
					Application.DoEvents();
				}
				wnd.tssPCDConnected.Text = rm.GetString("PCDCONN");
				wnd.GetCurrentRegistrySettings(wnd.pcdApplication);
				wnd.SetCurrentRegistrySettings(wnd.pcdApplication, true);
				wnd.pcdApplication.RemotePanelMode = true;
				wnd.lblMessage.Text = "";
			}
			this.appPcdmis = wnd.pcdApplication;
			wnd.pcdMachine = this.GetActiveMachine(wnd.pcdApplication);
			// isPcdmisOnline is only set here, never cleared; no machine, or one named OFFLINE,
			// leaves it unchanged.
			if (wnd.pcdMachine != null && wnd.pcdMachine.Name != "OFFLINE")
				wnd.isPcdmisOnline = true;

			// Answering No leaves the host running and the settings stored, but creates no
			// program.
			if (MessageBox.Show(rm.GetString("ReadyToAlignGear"), rm.GetString("AlignGear"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			// The alignment program lives beside the alignment file and has its name.
			FileInfo alnFile = new FileInfo(this.txtAlignFile.Text);
			string alignID = this.GetAlignID(this.txtAlignFile.Text);
			// The probe and alignment folders become the host's search folders, upper-cased with a
			// trailing backslash: C:\Gears\tip.prb gives C:\GEARS\.
			appPcdmis.WriteRegistryString("Option", "LoadProbeUserSearchDirectory", prbFile.DirectoryName.ToUpper() + @"\", true);
			appPcdmis.WriteRegistryString("Option", "RecallAlignUserSearchDirectory", alnFile.DirectoryName.ToUpper() + @"\", true);
			this.actPrtsProgram = appPcdmis.PartPrograms;
			// Every part program open in the host is closed before the new one is added.
			this.actPrtsProgram.CloseAll();
			appPcdmis.Visible = wnd.isPcdmisVisible;
			// Program units follow the first gear: inch gives INCH, any other unit gives MM.
			string unit = (((BevelGear)wnd.bevelGears[0]).BasicParams.Unit == BevelUnit.inch) ? "INCH" : "MM";
			// The probe is passed by file name without extension, so tip.prb gives tip.
			this.actPrtProgram = this.actPrtsProgram.Add(Path.Combine(alnFile.DirectoryName, alignID + ".prg"), unit, "CMM1",
				prbFile.Name.Substring(0, prbFile.Name.Length - prbFile.Extension.Length));
			// The new program's machine replaces the one found by GetActiveMachine above.
			wnd.pcdMachine = this.actPrtProgram.ActiveMachine;

			// These machine values take distances and speeds from the stored MeasParams, while the
			// commands inserted below read the text boxes.
			this.parAlignMachine.alignId = this.txtAlignId.Text;
			this.parAlignMachine.alignName = this.txtAlignFile.Text;
			this.parAlignMachine.probeName = this.txtProbeFile.Text;
			this.parAlignMachine.prehitDist = mp.alnPrehitDist;
			this.parAlignMachine.retractDist = mp.alnRetractDist;
			this.parAlignMachine.moveSpeed = mp.alnMoveSpeed;
			this.parAlignMachine.touchSpeed = mp.alnTouchSpeed;
			this.parAlignMachine.ZOffset = mp.alnZOffsetDist;

			this.prtWrapper = new PartProgramWrapper(this.actPrtProgram, wnd);
			this.prtWrapper.isConvexOnRightSide = ((BevelGear)wnd.bevelGears[0]).BasicParams.IsConvexOnRightSide;
			// The program starts in manual mode; FinishAlignment in the wizard switches to DCC
			// only when isDcc is set, before the cone points.
			this.prtWrapper.InsertManDCCMode(ManualDCCMode.Manual);
			this.prtWrapper.InsertMoveSpeedCommand(this.textMoveSpeed.Text);
			this.prtWrapper.InsertTouchSpeedCommand(this.textTouchSpeed.Text);
			this.prtWrapper.InsertPrehitCommand(this.textPrehitDist.Text);
			this.prtWrapper.InsertRetractCommand(this.textRetractDist.Text);

			// The features in measuring order; a feature serving two roles is measured once.
			this.featZAxis = new FeatAlign(this.txtZAxisID.Text, FeatTypeOf(this.comboZAxis.Text));
			this.featXOrig = new FeatAlign(this.txtXOriginID.Text, FeatTypeOf(this.comboXOrigin.Text));
			this.featYOrig = new FeatAlign(this.txtYOriginID.Text, FeatTypeOf(this.comboYOrigin.Text));
			this.featZOrig = new FeatAlign(this.txtZOriginID.Text, FeatTypeOf(this.comboZOrigin.Text));
			this.Array = this.getDefFeat(new FeatAlign[] {this.featZAxis, this.featXOrig, this.featYOrig, this.featZOrig});

			AlignWizard wizard = new AlignWizard(wnd, this.featZAxis.Type);
			wizard.prtWrapper = this.prtWrapper;
			wizard.arrayListWizard = this.Array;
			wizard.featZAxis = this.featZAxis;
			wizard.featXOrig = this.featXOrig;
			wizard.featYOrig = this.featYOrig;
			wizard.featZOrig = this.featZOrig;
			wizard.parMachineWizard = this.parAlignMachine;
			wizard.isDcc = this.isDcc;
			wizard.isFaceRootMeasure = this.isFaceRootMeasure;
			wizard.isFace = this.isFace;
			wizard.faceRootCone = this.faceRootCone;
			// With face/root measuring on and no cone set, one is built from the first gear's
			// basic parameters, so isMoveOrigin can be read from it.
			if (this.isFaceRootMeasure && wizard.faceRootCone == null)
				wizard.faceRootCone = new FaceRootCone(((BevelGear)wnd.bevelGears[0]).BasicParams);
			// Without a cone isMoveOrigin is false, and FinishAlignment keeps the stored Z offset.
			wizard.isMoveOrigin = wizard.faceRootCone != null && wizard.faceRootCone.Ismoveorigin;
			wizard.isCalledByMeasDlg = this.isCalledByMeasDlg;
			// useClearHeight comes from the checkbox, while clearHeight comes from MeasParams.
			wizard.useClearHeight = this.chkUseClearanceHeight.Checked;
			wizard.clearHeight = mp.alnClearHeight;
			// Registering the wizard lets its Done step clear frmAlignWizard and close this dialog
			// through frmAlignment; until then this form is only hidden.
			wnd.frmAlignWizard = wizard;
			this.Hide();
			wizard.Show();
		}

		/// <summary>
		/// The feature type a combo item names ("Plane", "Circle", "Cylinder", "Cone", "Point").
		/// </summary>
		private static FeatType FeatTypeOf(string text)
		{
			try
			{
				// The match ignores case, so "plane" and "PLANE" both give Plane; text naming no
				// member, including empty text, throws ArgumentException and gives FeatType.None.
				return (FeatType)Enum.Parse(typeof(FeatType), text, true);
			}
			catch (ArgumentException)
			{
				return FeatType.None;
			}
		}
	}
}
