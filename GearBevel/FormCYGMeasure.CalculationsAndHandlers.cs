/*
 * Builds gear-measurement part programs through the PCDLRN automation objects and handles this
 * measurement form's buttons and application events. btnOK_Click checks the form, copies its
 * fields into the shared measurement parameters held by the MDI parent FormMain, and starts the
 * measurement application on a worker thread if it is not loaded yet. It then writes the chosen
 * directories into the application's registry options and, once the user confirms, either measures
 * anew or opens an existing program, with optional auto-evaluation. The two calculation methods
 * add best-fit circles for tip and root diameters to the part program held by prtWrapper, and each
 * circle is followed by a location dimension. The event handlers copy executed alignments, active
 * tips and status messages onto FormMain, and GeneratePartProgram picks a generator by orientation
 * and gear type.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;


using Microsoft.Win32;
using System.Threading;
using RalraNor.Gear.CylinderGear.Lib;
using PCDLRN;


using RalraNor.Gear;

namespace RalraNor.Gear {
	public partial class FormCYGMeasure : System.Windows.Forms.Form {

		/// <summary>
		/// Adds the tip and root diameter checks to prtWrapper's part program, but only when
		/// featTipRoot.MeasureNow is set. Otherwise it inserts nothing. It returns true on every
		/// path, so the result does not tell the caller whether any command was inserted.
		/// </summary>
		private bool DoHelixCalculations() {
			FormMain mainForm = (FormMain)this.MdiParent;
			CylGear cylinderGear = mainForm.cylinderGear;
			CYGBasicParam cylinderBasicParam = cylinderGear.BasicParams;

			CYGMeasure measCylGear = mainForm.mesCylGear;
			CYGMeasParams measParams = measCylGear.measParams;

			
			PCDLRN.Application appPcd = mainForm.pcdApplication;
			PartPrograms partPrograms = appPcd.PartPrograms;
			
			PCDLRN.IPartProgram myProgram = prtWrapper.partProgram;
			PCDLRN.Commands myCommands = myProgram.Commands;
			PCDLRN.Command myCommand;
			PCDLRN.Command theLineElement;

			string cmdText;
			string strXDimension;
			string strYDimension;
			string strTseXDimNominal;
			string strTseYDimNominal;

			
			// Define the unit used
			string strUnit = "IN";
			// Any unit other than cpgeaUnitMM is reported to the dimensions as "IN".
			if (cylinderGear.BasicParams.Unit == CYGearUnit.cpgeaUnitMM) {
				strUnit = "MM";
			}

			// Each circle is named MAJOR_D or MINOR_D, and its dimension (DIMMAJ or DIMMIN) refers
			// back to it by that name, so each pair must be changed together.
			strXDimension = "MAJOR_D";
			strYDimension = "MINOR_D";
			strTseXDimNominal = "DIMMAJ";
			strTseYDimNominal = "DIMMIN";

			if (measCylGear.measFeatures.featTipRoot.MeasureNow) {
				// The tip circle is inserted only when at least one tip tooth is listed. With a
				// count of zero, myCommand is null and the whole block, including its DIMMAJ
				// dimension, is skipped. A null return from InsertBestFitCircle skips it the same
				// way.
				myCommand = (measCylGear.measFeatures.featTipRoot.TipTeethNumber > 0) ? prtWrapper.InsertBestFitCircle() : null;
				if (myCommand != null) {
					// The nominal centre is set to the origin, and the detail centre entries get
					// 0, 0 and 1 in that order.
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_X_CENTER_NOMINAL, 0);
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_Y_CENTER_NOMINAL, 0);
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_Z_CENTER_NOMINAL, 0);
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_X, 0);
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Y, 0);
					myCommand.PutText("1", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Z, 0);
					// The nominal diameter is TipDiamCircle turned into text with ToString, so it
					// follows the current culture's number format.
					myCommand.PutText(measCylGear.measFeatures.featTipRoot.TipDiamCircle.ToString(), PCDConstants.FEATURE_BF_CIR_DETAIL_DIAMETER_NOMINAL, 0);
					myCommand.PutText(strXDimension, PCDConstants.FEATURE_BF_CIR_DETAIL_MEASURED_RESULT0, 0);

					// change plane rotation state

					myCommand.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_ANGULAR_STATE, 0);
					// All three toggles are set to 1 here. DoInternalCalculations sets the plane
					// rotation state to 2, and that value is the only place where the two methods
					// differ.
					myCommand.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_PLANE_ROTATION_STATE, 0);
					myCommand.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_BALL_DIAMETER, 0);


					//point list
					int n = measCylGear.measFeatures.featTipRoot.TipTeethNumber;
					// The point list RODPNT[1..N] uses the tip tooth count as N, so it must match
					// the point names created earlier.
					cmdText = string.Format("RODPNT[1.." + measCylGear.measFeatures.featTipRoot.TipTeethNumber.ToString() + "]");
					// For example, a TipTeethNumber of 6 gives "RODPNT[1..6]", which is written at
					// index 1 rather than 0. The string is joined before string.Format sees it, so
					// there are no placeholders to fill.
					myCommand.PutText(cmdText, PCDConstants.FEATURE_BF_CIR_METHOD_POINTS_PERCENT, 1);

					//measure tolerance dimension
					prtWrapper.InsertLocationDDim(strTseXDimNominal, strXDimension, strUnit,
						measCylGear.measFeatures.featTipRoot.TipDiamCircle.ToString());
				}
				// The root circle does not check RootTeethNumber; it is inserted whenever
				// MeasureNow is set, and only a null return skips it. btnOK_Click clears
				// MeasureNow only when both counts are zero, so this can run with a root count of
				// zero.
				theLineElement = prtWrapper.InsertBestFitCircle();
				if (theLineElement != null) {
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_X_CENTER_NOMINAL, 0);
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_Y_CENTER_NOMINAL, 0);
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_Z_CENTER_NOMINAL, 0);
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_X, 0);
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Y, 0);
					theLineElement.PutText("1", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Z, 0);
					// The nominal diameter is RootDiamCircle, and the circle gets the name
					// MINOR_D, which the DIMMIN dimension below refers to.
					theLineElement.PutText(measCylGear.measFeatures.featTipRoot.RootDiamCircle.ToString(), PCDConstants.FEATURE_BF_CIR_DETAIL_DIAMETER_NOMINAL, 0);
					theLineElement.PutText(strYDimension, PCDConstants.FEATURE_BF_CIR_DETAIL_MEASURED_RESULT0, 0);

					// change plane rotation state
					theLineElement.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_ANGULAR_STATE, 0);
					theLineElement.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_PLANE_ROTATION_STATE, 0);
					theLineElement.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_BALL_DIAMETER, 0);


					int m = measCylGear.measFeatures.featTipRoot.RootTeethNumber;
					// For example, a RootTeethNumber of 6 gives "RRRPNT[1..6]", again written at
					// index 1.
					cmdText = string.Format("RRRPNT[1.." + measCylGear.measFeatures.featTipRoot.RootTeethNumber.ToString() + "]");
					theLineElement.PutText(cmdText, PCDConstants.FEATURE_BF_CIR_METHOD_POINTS_PERCENT, 1);

					//measure dimension tolerance (minor)
					prtWrapper.InsertLocationDDim(strTseYDimNominal, strYDimension, strUnit,
					measCylGear.measFeatures.featTipRoot.RootDiamCircle.ToString());
				}
			}
			// Returned whether or not any circles were added.
			return true;
		}

		
		
		
		
		/// <summary>
		/// Runs the same sequence as DoHelixCalculations. The tip circle and DIMMAJ are added only
		/// when tip teeth are listed, and the root circle and DIMMIN whenever MeasureNow is set.
		/// The one difference is that both circles set the plane rotation toggle to 2. It returns
		/// true on every path.
		/// </summary>
		private bool DoInternalCalculations() {
			FormMain mainForm = (FormMain)this.MdiParent;
			CylGear cylinderGear = mainForm.cylinderGear;
			CYGBasicParam cylinderBasicParam = cylinderGear.BasicParams;

			CYGMeasure measCylGear = mainForm.mesCylGear;
			CYGMeasParams measParams = measCylGear.measParams;

			
			PCDLRN.Application appPcd = mainForm.pcdApplication;
			PartPrograms partPrograms = appPcd.PartPrograms;
			
			PCDLRN.IPartProgram myProgram = prtWrapper.partProgram;
			PCDLRN.Commands myCommands = myProgram.Commands;
			PCDLRN.Command myCommand;
			PCDLRN.Command theLineElement;

			string cmdText;
			string strXDimension;
			string strYDimension;
			string strTseXDimNominal;
			string strTseYDimNominal;

			//define the unit used
			string strUnit = "IN";
			// Any unit that is not millimetres falls back to "IN", as in the helix variant.
			if (cylinderGear.BasicParams.Unit == CYGearUnit.cpgeaUnitMM) {
				strUnit = "MM";
			}

			strXDimension = "MAJOR_D";
			strYDimension = "MINOR_D";
			strTseXDimNominal = "DIMMAJ";
			strTseYDimNominal = "DIMMIN";

			if (measCylGear.measFeatures.featTipRoot.MeasureNow) {
				// A tip count of zero leaves myCommand null, so neither the tip circle nor its
				// dimension is created.
				myCommand = (measCylGear.measFeatures.featTipRoot.TipTeethNumber > 0) ? prtWrapper.InsertBestFitCircle() : null;
				if (myCommand != null) {
					///////////X center///////////////////////////
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_X_CENTER_NOMINAL, 0); // X center
					//////////Y center////////////////////////////
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_Y_CENTER_NOMINAL, 0);	//Y center
					////////////Z center//////////////////////////
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_Z_CENTER_NOMINAL, 0);	//Z center
					/////////bestfit center x///////////////////////
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_X, 0);	// set x for bestfit center
					/////////bestfit center y///////////////////////
					myCommand.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Y, 0);	// set y for bestfit center
					/////////bestfit center z////////////////////////
					myCommand.PutText("1", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Z, 0);	// set z for bestfit center
					/////////circumscribed diameter/////////////////
					myCommand.PutText(measCylGear.measFeatures.featTipRoot.TipDiamCircle.ToString(), PCDConstants.FEATURE_BF_CIR_DETAIL_DIAMETER_NOMINAL, 0);//circumstribed diameter
					/////////Circle name/////////////////////////////
					myCommand.PutText(strXDimension, PCDConstants.FEATURE_BF_CIR_DETAIL_MEASURED_RESULT0, 0);// circle name

					myCommand.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_ANGULAR_STATE, 0);// angular state
					// Here the value is 2; the helix variant passes 1 for the same toggle.
					myCommand.SetToggleString(2, PCDConstants.FEATURE_BF_CIR_DETAIL_PLANE_ROTATION_STATE, 0);// planer rotation state
					myCommand.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_BALL_DIAMETER, 0);// ball diameter state

					//POINT LIST
					int n = measCylGear.measFeatures.featTipRoot.TipTeethNumber;
					// With N tip teeth the list reads "RODPNT[1..N]", and the point names must
					// match that range.
					cmdText = string.Format("RODPNT[1.." + measCylGear.measFeatures.featTipRoot.TipTeethNumber.ToString() + "]");
					myCommand.PutText(cmdText, PCDConstants.FEATURE_BF_CIR_METHOD_POINTS_PERCENT, 1);// using list to input


					//MEASURE TOLERANCE DIMENSION
					prtWrapper.InsertLocationDDim(strTseXDimNominal, strXDimension, strUnit,
					measCylGear.measFeatures.featTipRoot.TipDiamCircle.ToString());
				}

				// THE MINOR CIRCLE
				theLineElement = prtWrapper.InsertBestFitCircle();
				// Only a null return from InsertBestFitCircle stops the minor circle; a root count
				// of zero does not.
				if (theLineElement != null) {
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_X_CENTER_NOMINAL, 0); // X center
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_Y_CENTER_NOMINAL, 0);	// Y center
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_Z_CENTER_NOMINAL, 0);	// Z center
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_X, 0);	// x for bestfit center
					theLineElement.PutText("0", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Y, 0);	// y for bestfit center
					theLineElement.PutText("1", PCDConstants.FEATURE_BF_CIR_DETAIL_CENTER_Z, 0);	// z for bestfi center
					theLineElement.PutText(measCylGear.measFeatures.featTipRoot.RootDiamCircle.ToString(), PCDConstants.FEATURE_BF_CIR_DETAIL_DIAMETER_NOMINAL, 0);//circumstribed diameter
					theLineElement.PutText(strYDimension, PCDConstants.FEATURE_BF_CIR_DETAIL_MEASURED_RESULT0, 0);// circle name

					// change plane rotation state
					theLineElement.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_ANGULAR_STATE, 0);// angular state
					// Set to 2 to match the major circle of this method.
					theLineElement.SetToggleString(2, PCDConstants.FEATURE_BF_CIR_DETAIL_PLANE_ROTATION_STATE, 0);// planer rotation state
					theLineElement.SetToggleString(1, PCDConstants.FEATURE_BF_CIR_DETAIL_BALL_DIAMETER, 0);// ball diameter state


					int m = measCylGear.measFeatures.featTipRoot.RootTeethNumber;
					// With M root teeth the list reads "RRRPNT[1..M]".
					cmdText = string.Format("RRRPNT[1.." + measCylGear.measFeatures.featTipRoot.RootTeethNumber.ToString() + "]");
					theLineElement.PutText(cmdText, PCDConstants.FEATURE_BF_CIR_METHOD_POINTS_PERCENT, 1);


					//MEASURE DIMENSION TOLERANCE(MINOR)
					prtWrapper.InsertLocationDDim(strTseYDimNominal, strYDimension, strUnit,
					measCylGear.measFeatures.featTipRoot.RootDiamCircle.ToString());
				}
			}

			// Always true, so callers cannot see whether anything was inserted.
			return true;
		}


		/// <summary>
		/// Handles each executed part-program command by copying state onto FormMain. An alignment
		/// updates the current matrix and coordinate name, and an active-tip command updates the
		/// tip name. The two checks are independent, and commands of other kinds leave all three
		/// fields as they were.
		/// </summary>
		private void GearHXPartProgram_OnObjectExecuted(Command Command) {
			FormMain mainForm = (FormMain)this.MdiParent;
			if (Command.IsAlignment) {
				AlignCmnd align;
				align = Command.AlignmentCommand;
				string messageCoord = align.ID;

				// Stores the machine-to-part matrix together with the alignment ID, so both always
				// describe the same alignment.
				mainForm.currentMatrix = align.MachineToPartMatrix;
				mainForm.currentCoordName = messageCoord;
			}

			if (Command.IsActiveTip) {
				ActiveTip activeTip;
				activeTip = Command.ActiveTipCommand;
				string ProbeID = activeTip.TipID;

				mainForm.currentActiveTipName = ProbeID;
			}
		}

		/// <summary>
		/// Picks a generator: an outer spur gear goes to GenerateExternSpurProgram and any other
		/// outer gear to GenerateExternHelixProgram. Every non-outer orientation goes to
		/// GenerateInternSpurProgram, whatever the gear type. isBusyNow is cleared only after the
		/// chosen generator returns.
		/// </summary>
		private void GeneratePartProgram() {
			FormMain fMain = (FormMain)this.MdiParent;

			if (fMain.cylinderGear.BasicParams.Orientation == CYGearOrientation.cpgeaOutter) {
				if (fMain.cylinderGear.BasicParams.GearType == CYGearType.cpgeaSpurGear) {
					fMain.isSuccessful = GenerateExternSpurProgram();
				} else {
					fMain.isSuccessful = GenerateExternHelixProgram();
				}
			} else {
				fMain.isSuccessful = GenerateInternSpurProgram();
			}
			fMain.isBusyNow = false;
		}




		//Get the machine named 'CMM1'
		private PCDLRN.Machine GetActiveMachine(PCDLRN.Application app) {
			// Returns null when the application, its machine collection or any machine in it is
			// missing, so callers only need to test the result for null.
			if (app == null || app.Machines == null || app.Machines.Count <= 0) {
				return null;
			}

			PCDLRN.Machine myMachine = null;
			int m_Number = app.Machines.Count;

			// The collection is indexed from 1, so the loop runs from 1 to Count inclusive. The
			// first machine whose Name equals "CMM1" exactly (case-sensitive) is returned, and
			// null is returned if none matches.
			for (int i = 1; i <= app.Machines.Count; i++) {
				myMachine = app.Machines.Item(i);
				if (myMachine.Name == "CMM1") {
					return myMachine;
				}
			}
			return null;
		}

		/// <summary>
		/// Shows each status message in both the main label and the status strip. Refresh repaints
		/// the label at once, even while the UI thread is busy. The message is written to the log
		/// only when bCreateLogFile is set.
		/// </summary>
		private void ApplicationEvents_OnUpdateStatusMessage(string Msg) {
			FormMain fMain = (FormMain)this.MdiParent;
			fMain.lblMessage.Text = Msg;
			fMain.lblMessage.Refresh();
			fMain.tssMessage.Text = Msg;

			if (fMain.bCreateLogFile) {
				fMain.logWriter.WriteLine("\t\tApplicationEvents_OnUpdateStatusMessage() is called.  Message = {0}", Msg);
			}
		}



		/// <summary>
		/// Checks the inputs, stores them, makes sure the measurement application is running and
		/// then offers to measure. The form is hidden while this runs, and each early return shows
		/// it again so the user can correct the input.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			FormMain mainForm = (FormMain)this.MdiParent;

			// Supplies the localized message and caption texts from the "Gear.strings" resources
			// of this assembly.
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			    

			this.Hide();

			// The tooth count must be positive before anything else is stored or started.
			if (mainForm.cylinderGear.BasicParams.ToothNum <= 0) {
				MessageBox.Show("Invalid parameter is defined, tooth number must be an integer larger than 0", "PC-DMIS Gear",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Show();
				return;
			}

			// A segment gear needs a non-empty tooth-interval string; gears that are not segment
			// gears skip this check.
			if (mainForm.cylinderGear.BasicParams.IsSegmentGear
			    && mainForm.cylinderGear.BasicParams.SegmentIntervalsToothNo == "") {
				MessageBox.Show("Invalid parameter is defined in segment range", "PC-DMIS Gear",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Show();
				return;
			}



			//Get the working directory of program file
			FileInfo fPrgInfo = new FileInfo(txtCYGProgramFile.Text);
			// The directory is upper-cased and ends with a backslash, and it is later written into
			// the registry options. The program file itself need not exist at this point, but an
			// empty path makes the FileInfo constructor throw.
			string strPrgDir = new string(fPrgInfo.DirectoryName.ToUpper().ToCharArray()) + "\\";

			FileInfo fInfo = new FileInfo(txtCYGPrbFile.Text);
			string strPrbDir = new string(fInfo.DirectoryName.ToUpper().ToCharArray()) + "\\";
			//Investigate if probe file name valid
			if (!fInfo.Exists) {
				// The yellow highlight lasts only while the message box is open, then the normal
				// window colour returns.
				txtCYGPrbFile.BackColor = Color.Yellow;
				MessageBox.Show(rm.GetString("PrbFileNotExist"), rm.GetString("Warning"));
				txtCYGPrbFile.BackColor = SystemColors.Window;
				this.Show();
				return;
			}


			//Get alignment file directory
			fInfo = new FileInfo(txtCYGAlnFile.Text);
			string strAlnDir = new string(fInfo.DirectoryName.ToUpper().ToCharArray()) + "\\";
			//Investigate if Alignment file name is valid
			if (!fInfo.Exists) {
				txtCYGAlnFile.BackColor = Color.Yellow;
				MessageBox.Show(rm.GetString("AlnFileNotExist"), rm.GetString("Warning"));
				txtCYGAlnFile.BackColor = SystemColors.Window;
				this.Show();
				return;
			}


			//Assign values before program file changed
			try {
			mainForm.mesCylGear.measParams.PrehitDist = Convert.ToDouble(txtCYGPrehitDist.Text);
			mainForm.mesCylGear.measParams.RetractDist = Convert.ToDouble(txtCYGRetractDist.Text);
			mainForm.mesCylGear.measParams.TouchSpeed = Convert.ToDouble(txtCYGTouchSpeed.Text);
			mainForm.mesCylGear.measParams.MoveSpeed = Convert.ToDouble(txtCYGMoveSpeed.Text);
			mainForm.mesCylGear.measParams.ClearanceDistance = Convert.ToDouble(txtClearDist.Text);
			mainForm.mesCylGear.measParams.ChangeProbeHeight = Convert.ToDouble(txtClearHeight.Text);
			mainForm.mesCylGear.measParams.ClearanceHeight = Convert.ToDouble(txtClearHeight.Text);
			mainForm.mesCylGear.measParams.FlyMode = chkCYGFlyOn.Checked;
			mainForm.mesCylGear.measParams.FlyRad = Convert.ToDouble(txtFlyRad.Text);

			// Scan-type index 1 means analog scanning, and every other index stores false. The
			// same index decides which speed fields btnScanSetting_Click enables.
			mainForm.mesCylGear.measParams.IsAnalogScan = (cboScanType.SelectedIndex == 1) ? true : false;
			mainForm.mesCylGear.measParams.ProbeFile = txtCYGPrbFile.Text;
			mainForm.mesCylGear.measParams.UserSingleOneTip = !chkCYGUseMultipleTips.Checked;
			mainForm.mesCylGear.measParams.AAngle = Convert.ToDouble(txtCYGAAngle.Text);
			} catch (FormatException) {
				MessageBox.Show("Invalid parameter is defined", "PC-DMIS Gear",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Show();
				return;
			}

			// Check boxes and paths need no parsing, so they are stored outside the try block.
			mainForm.mesCylGear.measParams.UseDiffPrb4ProfNLead = chkUseAnotherPrbProfNLead.Checked;
			mainForm.mesCylGear.measParams.ProbeFile4ProfNLead = txtUseDiffPrf4ProfLead.Text;
			mainForm.mesCylGear.measParams.UseAnalogProbe = chkCYGAnalogProbe.Checked;
			mainForm.mesCylGear.measParams.ProbeHasWrist = chkCYGProbeHasWrist.Checked;

			mainForm.mesCylGear.measParams.AlignmentFile = txtCYGAlnFile.Text;
			mainForm.mesCylGear.measParams.AlignFileName = txtCYGAlnFile.Text;
			mainForm.mesCylGear.measParams.IsPCDOffline = chkPCDOffline.Checked;
			mainForm.mesCylGear.measParams.AutoEvaluate = chkAutoEval.Checked;
			mainForm.mesCylGear.measParams.AutoSaveMeasData = chkAutoSave.Checked;
			mainForm.mesCylGear.measParams.MeasureNow = chkMeasure.Checked;
			// The scan density and speed come from this form's fields, which btnScanSetting_Click
			// updates, not from text boxes.
			mainForm.mesCylGear.measFeatures.featProfile.ScanDensity = pointDensityProf;
			mainForm.mesCylGear.measFeatures.featProfile.ScanSpeed = scanSpeedProf;
			mainForm.mesCylGear.measFeatures.featHelix.ScanDensity = pointDensityHelix;
			mainForm.mesCylGear.measFeatures.featHelix.ScanSpeed = scanSpeedHelix;


			mainForm.mesCylGear.measParams.ExecuteMode = execMode;
			mainForm.mesCylGear.measParams.BoundaryRadius = boundaryRadius;
			mainForm.mesCylGear.measParams.CrossingNumber = crossingNumber;
			// Maps the boundary combo index from the scan dialog, 0 to 4, onto BoundaryType. Any
			// other index leaves TypeOfBoundary unchanged.
			switch (boundaryType) {
				case 0:
					mainForm.mesCylGear.measParams.TypeOfBoundary = BoundaryType.cpgeaRectangle;
					break;
				case 1:
					mainForm.mesCylGear.measParams.TypeOfBoundary = BoundaryType.cpgeaCirCumscribeValue;
					break;
				case 2:
					mainForm.mesCylGear.measParams.TypeOfBoundary = BoundaryType.cpgeaCirIncribeValue;
					break;
				case 3:
					mainForm.mesCylGear.measParams.TypeOfBoundary = BoundaryType.cpgeaAverageValue;
					break;
				case 4:
					mainForm.mesCylGear.measParams.TypeOfBoundary = BoundaryType.cpgeaAddendumExtend1;
					break;
			}

			// TCirD is positive for outer gears and negative for inner ones. For example, with
			// NormModule 2 in millimetres an outer gear gives 2 × 4.5 = 9 and an inner gear gives
			// -(2 × 2.5) = -5. The inch branch uses 1 / NormModule in place of NormModule.
			if (mainForm.cylinderGear.BasicParams.Unit == CYGearUnit.cpgeaUnitInch) {
				if (mainForm.cylinderGear.BasicParams.Orientation == CYGearOrientation.cpgeaInner) {
					TCirD = -1 / mainForm.cylinderGear.BasicParams.NormModule * 2.5;
				} else {
					TCirD = 1 / mainForm.cylinderGear.BasicParams.NormModule * 4.5;
				}
			} else {
				if (mainForm.cylinderGear.BasicParams.Orientation == CYGearOrientation.cpgeaInner) {
					TCirD = -mainForm.cylinderGear.BasicParams.NormModule * 2.5;
				} else {
					TCirD = mainForm.cylinderGear.BasicParams.NormModule * 4.5;
				}
			}



			//Assume that the profile and lead of tooth surface are not measured.
			if (mainForm.mesCylGear.measFeatures.featProfile.TeethList == "") {
				// An empty profile tooth list sets the count to zero and turns the feature off; a
				// non-empty list keeps its values.
				mainForm.mesCylGear.measFeatures.featProfile.TeethNumber = 0;
				mainForm.mesCylGear.measFeatures.featProfile.MeasureNow = false;
			}

			if (mainForm.mesCylGear.measFeatures.featHelix.TeethList == "") {
				mainForm.mesCylGear.measFeatures.featHelix.TeethNumber = 0;
				mainForm.mesCylGear.measFeatures.featHelix.MeasureNow = false;
			}

			//Investigate if the tolerance dimension of tip or root will be measured
			if (mainForm.mesCylGear.measFeatures.featTipRoot.TipTeethList == "") {
				// A count of zero here is what makes the calculation methods skip the tip circle.
				mainForm.mesCylGear.measFeatures.featTipRoot.TipTeethNumber = 0;
			}

			//Investigate if the tolerance dimension of root radius will be measured
			if (mainForm.mesCylGear.measFeatures.featTipRoot.RootTeethList == "") {
				// An empty root list leaves RootTeethNumber at zero, but the root circle is still
				// inserted if MeasureNow stays set.
				mainForm.mesCylGear.measFeatures.featTipRoot.RootTeethNumber = 0;
			}

			// The tip-and-root feature is switched off only when both counts are zero.
			if ((mainForm.mesCylGear.measFeatures.featTipRoot.TipTeethNumber == 0)
			    && (mainForm.mesCylGear.measFeatures.featTipRoot.RootTeethNumber == 0)) {
				mainForm.mesCylGear.measFeatures.featTipRoot.MeasureNow = false;
			}

			// Runs only after every parameter above has been stored.
			CalcValues();

			//Load PC-DMIS
			FormMessage frmMsg;
			// Loads the application only once. StartPcdmis runs on a worker thread while the UI
			// thread keeps pumping messages, so the progress form stays responsive.
			if (!mainForm.isPcdmisLoaded) {
				frmMsg = new FormMessage(mainForm);
				frmMsg.lblMessage.Text = rm.GetString("StartPCDMIS");
				frmMsg.Text = "Startup...";
				frmMsg.Show();

				mainForm.tssMessage.Text = rm.GetString("StartPCDMIS");
				mainForm.lblMessage.Text = rm.GetString("StartPCDMIS");

				ThreadStart startPcdmis = new ThreadStart(StartPcdmis);
				Thread thrPcdmis = new Thread(startPcdmis);
				mainForm.isPcdmisLoading = true;
				thrPcdmis.Start();

				// Waits for the worker to clear isPcdmisLoading, and checks failLoadingPcdmis on
				// each pass.
				while (mainForm.isPcdmisLoading) {
					System.Windows.Forms.Application.DoEvents();
					// On failure the flag is reset so a later click can try again, and the form is
					// shown before returning.
					if (mainForm.failLoadingPcdmis) {
						frmMsg.Close();
						thrPcdmis.Abort();
						mainForm.failLoadingPcdmis = false;
						mainForm.tssMessage.Text = "Fail to load PC-DMIS";
						this.Show();
						return;
					}
				}


				// WaitUntilReady(1) is polled repeatedly, with events pumped between calls, until
				// the application reports ready.
				while (!mainForm.pcdApplication.WaitUntilReady(1)) {
					System.Windows.Forms.Application.DoEvents();
				}

				mainForm.tssMessage.Text = "";
				mainForm.lblMessage.Text = "";
			    mainForm.tssPCDConnected.Text = rm.GetString("PCDCONN");

				// The current registry settings are read first, and the settings are then written
				// to the application.
				mainForm.GetCurrentRegistrySettings(mainForm.pcdApplication);

				mainForm.SetCurrentRegistrySettings(mainForm.pcdApplication, true);

				mainForm.pcdApplication.RemotePanelMode = true;


				// isPcdmisOnline is only ever set to true here, never back to false.
				mainForm.pcdMachine = GetActiveMachine(mainForm.pcdApplication);
				if (mainForm.pcdMachine != null && mainForm.pcdMachine.Name != "OFFLINE" ) {
					mainForm.isPcdmisOnline = true;
				}

				// The startup message form closes only after the machine lookup is done.
				frmMsg.Close();
				

				if (mainForm.bCreateLogFile) {
					mainForm.logWriter.WriteLine("Loading PC-DMIS...[{0}]", DateTime.Now.ToString());
					mainForm.logWriter.WriteLine("PC-DMIS version: {0}\tMajor version: {1}\tMinor version: {2}",
						mainForm.pcdApplication.VersionString, mainForm.pcdApplication.MajorVersion.ToString(),
						mainForm.pcdApplication.MinorVersion.ToString());
					mainForm.logWriter.WriteLine("");

				}
			}



			// Closes every open program on each click, even when the application was already
			// loaded.
			mainForm.pcdApplication.PartPrograms.CloseAll();


			mainForm.pcdApplication.Visible = mainForm.isPcdmisVisible;

			// These options point the application's file dialogs at the upper-cased directories
			// found above, each ending in a backslash.
			mainForm.pcdApplication.WriteRegistryString("Option", "DefaultPartProgram",
				strPrgDir, true);
			mainForm.pcdApplication.WriteRegistryString("Option", "LoadProbeUserSearchDirectory",
				strPrbDir, true);
			mainForm.pcdApplication.WriteRegistryString("Option", "RecallAlignUserSearchDirectory",
				strAlnDir, true);

			// The machine is looked up again on every click, including when the application was
			// already running.
			mainForm.pcdMachine = GetActiveMachine(mainForm.pcdApplication);
			if (mainForm.pcdMachine != null && mainForm.pcdMachine.Name != "OFFLINE") {
				mainForm.isPcdmisOnline = true;
			}

			// Marks the document as changed. The title shows Product, " v", Version and the active
			// file name followed by an asterisk.
			mainForm.UpdateItemsTree();
			mainForm.isDirty = true;
			mainForm.Text = mainForm.Product + " v" + mainForm.Version + " - [" +
				mainForm.ActiveFileName + "*]";





			// Only a Yes answer measures. A No answer skips straight to the final lines, which
			// show the form again.
			if (MessageBox.Show(rm.GetString("ReadyToMeasure"), rm.GetString("Measure"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {

				// Creating a new program deletes any existing file at that path first.
				// Auto-evaluation runs only when MeasureCylGear returns true.
				if (rdoCreateNewPP.Checked) {
					if (File.Exists(txtCYGProgramFile.Text)) {
						File.Delete(txtCYGProgramFile.Text);
					}
					if (MeasureCylGear()) {
						//Check autoEvaluation checkbox if checked
						if (chkAutoEval.Checked) {
							FormCYGEval frmEval = new FormCYGEval(mainForm);
							frmEval.AutoEvaluateGear();
							frmEval.Close();
						}
					}
				} else {
					// A missing file cancels the open, and the form is shown again.
					if (!File.Exists(txtCYGProgramFile.Text)) {
						if (MessageBox.Show("The specified file doesn't exist!", "PC-DMIS Gear") == DialogResult.OK) {
							this.Show();
							return;
						}
					}
					// Auto-evaluation follows only when the existing program opens successfully.
					if (OpenGearPartProgram()) {
						if (chkAutoEval.Checked) {
							FormCYGEval frmEval = new FormCYGEval(mainForm);
							frmEval.AutoEvaluateGear();
							frmEval.Close();
						}
					}
				}
			}



			// Set on every path that reaches the end, whether or not measuring ran.
			btnClose.Text = rm.GetString("Close");
			this.Show();

			mainForm.lblMessage.Text = "";


		}

		/// <summary>
		/// Fills the scan dialog from this form's fields and copies the values back only when the
		/// dialog returns OK. The values stay in this form until btnOK_Click stores them in
		/// measParams.
		/// </summary>
		private void btnScanSetting_Click(object sender, System.EventArgs e) {
			FormScanParams frmScanParams = new FormScanParams();

			frmScanParams.txtProfPointDensity.Text = pointDensityProf.ToString();
			frmScanParams.txtProfScanSpeed.Text = scanSpeedProf.ToString();
			frmScanParams.txtHelixPointDensity.Text = pointDensityHelix.ToString();
			frmScanParams.txtHelixScanSpeed.Text = scanSpeedHelix.ToString();
			frmScanParams.txtRadius.Text = boundaryRadius.ToString();
			frmScanParams.txtCrossingNumber.Text = crossingNumber.ToString();
			frmScanParams.cboExecMode.SelectedIndex = execMode;
			frmScanParams.cboBoundaryType.SelectedIndex = boundaryType;

			// Speed fields are editable only for analog scanning (index 1), matching how
			// IsAnalogScan is set in btnOK_Click.
			if (cboScanType.SelectedIndex == 1) {
				frmScanParams.lblProfScanSpeed.Enabled = true;
				frmScanParams.lblHelixScanSpeed.Enabled = true;
				frmScanParams.txtProfScanSpeed.Enabled = true;
				frmScanParams.txtHelixScanSpeed.Enabled = true;
			} else {
				frmScanParams.lblProfScanSpeed.Enabled = false;
				frmScanParams.lblHelixScanSpeed.Enabled = false;
				frmScanParams.txtProfScanSpeed.Enabled = false;
				frmScanParams.txtHelixScanSpeed.Enabled = false;
			}

			if (frmScanParams.ShowDialog() == DialogResult.OK) {
				pointDensityProf = Convert.ToInt32(frmScanParams.txtProfPointDensity.Text);
				scanSpeedProf = Convert.ToInt32(frmScanParams.txtProfScanSpeed.Text);
				pointDensityHelix = Convert.ToInt32(frmScanParams.txtHelixPointDensity.Text);
				scanSpeedHelix = Convert.ToInt32(frmScanParams.txtHelixScanSpeed.Text);
				boundaryRadius = Convert.ToDouble(frmScanParams.txtRadius.Text);
				crossingNumber = Convert.ToInt32(frmScanParams.txtCrossingNumber.Text);
				execMode = frmScanParams.cboExecMode.SelectedIndex;
				boundaryType = frmScanParams.cboBoundaryType.SelectedIndex;
			}
		}

		/// <summary>
		/// The alternate-probe path and its browse button are enabled only while the box is
		/// checked.
		/// </summary>
		private void chkUseAnotherPrbProfNLead_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox chk = (CheckBox)sender;

			if (chk.Checked) {
				txtUseDiffPrf4ProfLead.Enabled = true;
				btnBrowseAlternateProbe.Enabled = true;
			} else {
				txtUseDiffPrf4ProfLead.Enabled = false;
				btnBrowseAlternateProbe.Enabled = false;
			}

			// Apply becomes available whenever the box changes, whether it is checked or cleared.
			btnApply.Enabled = true;

		}


	}
}
