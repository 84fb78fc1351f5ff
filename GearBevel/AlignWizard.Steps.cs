using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;
using PCDLRN;
using System.Threading;
using System.Resources;
using System.Reflection;

namespace RalraNor.Gear
{
	/// <summary>
	/// The start and the Next/Done steps of the alignment wizard. FormAlignment opens it with a
	/// new part program (prtWrapper) and the features of the alignment (arrayListWizard); the
	/// operator measures them by hand one after the other, then, with the face/root cone, the two
	/// points MAN_PNT_1 and MAN_PNT_2; Done builds the alignment, the DCC face/root points, saves
	/// the alignment file and runs the program.
	/// </summary>
	public partial class AlignWizard
	{
		private void AlignWizard_Load(object sender, System.EventArgs e)
		{
			FormMain pFormMain = GetMainWindow();

			this.actPrtProgram = prtWrapper.partProgram;
			this.cmdsPcdmis = actPrtProgram.Commands;
			actPrtProgram.OnAddObject += actPrtProgram_OnAddObject;
			actPrtProgram.OnObjectExecuted += partProgram_OnObjectExecuted;
			actPrtProgram.OnEndExecution += actPrtProgram_OnEndExecution;
			actPrtProgram.OnEndExecution += partProgram_OnEndExecution;
			actPrtProgram.OnExecuteDialogErrorMsg += actPrtProgram_OnExecuteDialogErrorMsg;
			PartProgram program = actPrtProgram;
			this.FormClosed += delegate
			{
				program.OnAddObject -= actPrtProgram_OnAddObject;
				program.OnObjectExecuted -= partProgram_OnObjectExecuted;
				program.OnEndExecution -= actPrtProgram_OnEndExecution;
				program.OnEndExecution -= partProgram_OnEndExecution;
				program.OnExecuteDialogErrorMsg -= actPrtProgram_OnExecuteDialogErrorMsg;
			};
			if (pFormMain.pcdMachine != null)
			{
				PCDLRN.Machine machine = pFormMain.pcdMachine;
				machine.LearnHit += pcdMachine_LearnHit;
				machine.Command += pcdMachine_Command;
				this.FormClosed += delegate
				{
					machine.LearnHit -= pcdMachine_LearnHit;
					machine.Command -= pcdMachine_Command;
				};
			}

			// The tips of the loaded probe; the active tip of the main window is chosen when the
			// probe has it.
			comboTipSelect.Items.Clear();
			prbsPrtProgram = actPrtProgram.Probes;
			for (int p = 1; p <= prbsPrtProgram.Count; p++)
			{
				prbPrtProgram = prbsPrtProgram.Item(p);
				tipsProbe = prbPrtProgram.Tips;
				for (int t = 1; t <= tipsProbe.Count; t++)
				{
					tipProbe = tipsProbe.Item(t);
					comboTipSelect.Items.Add(tipProbe.ID);
				}
			}

			stepWizard = 0;
			isFirst = true;
			isNext = false;
			isDeleted = false;
			delete = 0;
			pFormMain.currentHitNum = 0;
			txtHitNumber.Text = "0";
			listVwPointData.Items.Clear();
			ClearFeatValue();
			buttonDone.Text = "Next";
			buttonDone.Enabled = false;
			grpDCCMotion.Enabled = chkReAssignHit.Checked;
			ShowStep(0);

			int index = comboTipSelect.Items.IndexOf(pFormMain.currentActiveTipName);
			if (index < 0 && comboTipSelect.Items.Count > 0)
				index = 0;
			if (index >= 0)
				comboTipSelect.SelectedIndex = index;
		}

		/// <summary>
		/// Prompt, picture and status text for wizard feature index (as btnBack_Click shows them).
		/// </summary>
		private void ShowStep(int index)
		{
			FormMain pFormMain = GetMainWindow();
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			if (index < 0 || index >= wizardArray.Count)
				return;
			FeatAlign feat = (FeatAlign)wizardArray[index];
			labelSignal.Text = rm.GetString("PleaseMeasure") + System.Convert.ToString(feat.Type);
			string key = null;
			switch (feat.Type)
			{
				case FeatType.Cylinder:
					picAlign.Image = (Image)imageListAlign.Images[0];
					key = "MeasureCylinder";
					break;
				case FeatType.Plane:
					picAlign.Image = (Image)imageListAlign.Images[2];
					key = "MeasurePlane";
					break;
				case FeatType.Circle:
					picAlign.Image = (Image)imageListAlign.Images[1];
					key = "MeasureCircle";
					break;
				case FeatType.Cone:
					picAlign.Image = (Image)imageListAlign.Images[1];
					key = "MeasureCone";
					break;
			}
			if (key != null)
			{
				pFormMain.lblMessage.Text = rm.GetString(key) + " [" + feat.featureID + "] " + rm.GetString("SelectTipPressNext");
				pFormMain.panelMessage.Refresh();
			}
		}

		/// <summary>
		/// Next moves to the following feature (after the last one, with the face/root cone, to
		/// the last feature's check and then to the two manual cone points); Done finishes the
		/// alignment.
		/// </summary>
		private void buttonDone_Click(object sender, System.EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EventHandler(buttonDone_Click), new object[] {sender, e});
				return;
			}
			FormMain pFormMain = GetMainWindow();
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

			RemoveDeletedFeatures();
			pFormMain.currentHitNum = 0;
			txtHitNumber.Text = "0";
			listVwPointData.Items.Clear();

			if (buttonDone.Text != "Done")
			{
				stepWizard++;
				isNext = false;
				isFirst = false;
				btnBack.Text = "Back";
				btnBack.Enabled = true;
				buttonDone.Enabled = false;
				ClearFeatValue();
				if (stepWizard < wizardArray.Count)
				{
					ShowStep(stepWizard);
				}
				else if (stepWizard == wizardArray.Count)
				{
					// The last feature is taken once more before the cone points.
					ShowStep(wizardArray.Count - 1);
				}
				else
				{
					picAlign.Image = (Image)imageListAlign.Images[3];
					labelSignal.Text = rm.GetString("Measure2PointsFaceRoot");
					pFormMain.lblMessage.Text = rm.GetString("Measure2PointsFaceRoot");
				}
				return;
			}

			buttonDone.Enabled = false;
			btnBack.Enabled = false;
			bool ok = FinishAlignment();
			pFormMain.lblMessage.Text = ok ? rm.GetString("AlignGearSuccessful") : rm.GetString("FailExecution");
			if (!ok)
			{
				MessageBox.Show(rm.GetString("FailExecution") + (errMessage != null ? " " + errMessage : ""), rm.GetString("Error"));
				buttonDone.Enabled = true;
				btnBack.Enabled = true;
				return;
			}
			MessageBox.Show(rm.GetString("AlignmentBuiltSuccessfully"), rm.GetString("Information"));

			pFormMain.currentHitNum = 0;
			pFormMain.SetCurrentRegistrySettings(pFormMain.pcdApplication, false);
			this.Close();
			pFormMain.frmAlignWizard = null;
			if (pFormMain.frmAlignment != null)
			{
				pFormMain.frmAlignment.Close();
				pFormMain.frmAlignment = null;
			}
			pFormMain.isAlignDlgOpened = false;
			pFormMain.isDirty = true;
			if (isCalledByMeasDlg && pFormMain.frmMeasure != null)
			{
				pFormMain.frmMeasure.txtAlignmentFile.Text = parMachineWizard.alignName;
				pFormMain.frmMeasure.Show();
			}
			pFormMain.UpdateItemsTree();
		}

		/// <summary>
		/// Features renamed "DELETE" (measured as the wrong type) are taken out of the program.
		/// </summary>
		private void RemoveDeletedFeatures()
		{
			if (!isDeleted)
				return;
			for (int i = cmdsPcdmis.Count; i >= 1; i--)
			{
				if (cmdsPcdmis.Item(i).ID == "DELETE")
					cmdsPcdmis.Item(i).Remove();
			}
			isDeleted = false;
			delete = 0;
		}

		/// <summary>
		/// The alignment from the measured features, the face/root cone points in DCC, the saved
		/// alignment file; then the program is run and saved. True when the run finished.
		/// </summary>
		private bool FinishAlignment()
		{
			FormMain pFormMain = GetMainWindow();
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			BevelGear bvGear = (BevelGear)pFormMain.bevelGears[0];

			if (isMoveOrigin && faceRootCone != null)
				parMachineWizard.ZOffset = faceRootCone.DistFRConeApexToPitchConeApex;
			if (useClearHeight)
				InsertClearHeightInManualAlignProgram(prtWrapper, clearHeight);

			// The cone points are taken in machine coordinates, so they come before the alignment.
			if (isDcc)
				prtWrapper.InsertManDCCMode(ManualDCCMode.DCC);
			if (isFaceRootMeasure && faceRootCone != null)
			{
				pFormMain.lblMessage.Text = rm.GetString("CreateFaceRootConeProg");
				if (!InsertFaceRootPoints(bvGear))
					return false;
			}

			prtWrapper.SetInsertionAtEnd();
			if (featZAxis.Type == FeatType.Cone)
				createConeAlignCmd(featZAxis.featureID);
			else
				CreateFirstCSY(featZAxis.featureID, featXOrig.featureID, featYOrig.featureID, featZOrig.featureID);

			prtWrapper.InsertSaveAlign(parMachineWizard.alignName, parMachineWizard.alignId);
			prtWrapper.MarkAll();

			pFormMain.lblMessage.Text = rm.GetString("MeasuringAlignFeatures");
			executeOK = true;
			errMessage = null;
			pFormMain.isExecuting = true;
			Thread thrExecute = new Thread(new ThreadStart(ExecutingPartProgram));
			thrExecute.Start();
			while (pFormMain.isExecuting)
			{
				System.Windows.Forms.Application.DoEvents();
			}
			if (!executeOK || actPrtProgram.ExecutionWasCancelled)
				return false;

			actPrtProgram.Save();
			pFormMain.mesBevel.measParams.AlignmentFile = parMachineWizard.alignName;
			pFormMain.mesBevel.measParams.alnIsFaceRootConeMeased = isFaceRootMeasure;
			pFormMain.mesBevel.measParams.alnMeasInDCC = isDcc;
			return true;
		}

		/// <summary>
		/// MAN_PNT_1 and MAN_PNT_2, taken by hand on the face (or root) cone of one tooth space,
		/// give the DCC points of the cone on every tooth of faceRootCone.TeethNumbers, each
		/// reached from and left to the clearance height above the cone.
		/// </summary>
		private bool InsertFaceRootPoints(BevelGear bvGear)
		{
			PointData first = GetManualPoint("MAN_PNT_1");
			PointData second = GetManualPoint("MAN_PNT_2");
			if (first == null || second == null)
				return false;
			hitFirstPoint = first;
			hitSecondPoint = second;
			firstPoint = new DrarenoBevelPoint(first.X, first.Y, first.Z, first.I, first.J, first.K);
			secondPoint = new DrarenoBevelPoint(second.X, second.Y, second.Z, second.I, second.J, second.K);

			int[] teeth = faceRootCone.TeethNumbers;
			if (teeth == null || teeth.Length == 0)
				teeth = faceRootCone.calculateToothNumbers(bvGear.BasicParams.ToothNum, Math.Max(faceRootCone.TolTeethNums, 1));
			double coneAngle = faceRootCone.Isface ? bvGear.BasicParams.ConeFace.halfAngle : bvGear.BasicParams.ConeRoot.halfAngle;
			hitPoints = calculateHitPoint(first, second, teeth.Length, bvGear.BasicParams.ToothNum, teeth,
				coneAngle, parMachineWizard.probeRadius);

			faceRootCone.MeasuredData = new ArrayList();
			for (int i = 0; i < hitPoints.Length; i++)
			{
				DrarenoBevelPoint pt = hitPoints[i];
				double clearZ = pt.Z + faceRootCone.ClearanceDistInZCoord;
				prtWrapper.InsertMovePoint(new double[] {pt.X, pt.Y, clearZ});
				prtWrapper.InsertVectorPoint(new double[] {pt.X, pt.Y, pt.Z, pt.I, pt.J, pt.K}, "FR_PNT_" + (i + 1));
				prtWrapper.InsertMovePoint(new double[] {pt.X, pt.Y, clearZ});
				faceRootCone.MeasuredData.Add(pt);
			}
			return true;
		}

		/// <summary>
		/// Centre and direction of the manual point feature with the given ID, or null.
		/// </summary>
		private PointData GetManualPoint(string featID)
		{
			for (int i = 1; i <= cmdsPcdmis.Count; i++)
			{
				Command command = cmdsPcdmis.Item(i);
				if (command.IsFeature && command.ID == featID)
				{
					FeatCmd feat = command.FeatureCommand;
					PointData loc = feat.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT,
						FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.DMIS_XYPLANE);
					PointData vec = feat.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
						FDATA_COORDSYS.CS_DEFAULT, "", ENUM_PLANE_TYPE.DMIS_XYPLANE);
					loc.I = vec.I;
					loc.J = vec.J;
					loc.K = vec.K;
					return loc;
				}
			}
			return null;
		}
	}
}
