/*
 * Builds the alignment section of a part program for an external cylindrical gear through the
 * shared part-program wrapper, filling it with features, alignments, moves and variables taken
 * from the gear's basic parameters, its measurement parameters and the form's controls.
 * CreateExternalWithShaftAlign drives the sequence. It removes the first saved-alignment command,
 * writes the setup commands and the manual measurement features, then the manual alignment from
 * AddExternCylManAlign. When the form is in manual mode it adds the DCC alignment chosen by helix
 * direction, then saves the alignment and the program. If the measurement parameters ask for it,
 * it runs the program on a worker thread while the UI thread keeps pumping messages. Each step
 * appends at the end of the program, so the calls must run in the order shown.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using PCDLRN;
using Application = System.Windows.Forms.Application;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
    public partial class FormCYGAlign : Form
    {
        #region AddDCCFeaturesAndAlignCylExtern 
        /// <summary>
        /// Adds the DCC stage after the manual alignment and always returns true. When
        /// CreateWCylFeatures succeeds, it builds the DCCALIGN system from the measured cylinder
        /// and a midpoint, then moves clear. Unless Keyway is set, it re-measures align points and
        /// rebuilds DCCALIGN from a second midpoint.
        /// </summary>
        public bool AddDCCFeaturesAndAlignCylExtern(bool Out, bool WShft)
        {
            FormMain frmMain = (FormMain)this.MdiParent;

            CylinderGear.Lib.CylGear cylGear = frmMain.cylinderGear;
            CylinderGear.Lib.CYGBasicParam basicParam = cylGear.BasicParams;
            CYGMeasure measCyl = frmMain.mesCylGear;
            CylinderGear.Lib.CYGMeasParams measParams = measCyl.measParams;

            Commands cmnds = prtWrapper.partProgram.Commands;
            Command cmmd;
            AlignCmnd alignCmnd;

            // Defines a unit vector i,j,k. This vector is used to set the orientation
            // of the probe ball for (EXTERNAL GEAR)
            double[] probePnt = new double[3];

            prtWrapper.SetInsertionAtEnd();

            prtWrapper.InsertManDCCMode(ManualDCCMode.CYL_DCC_MODE);
            prtWrapper.InsertClearPlane(0, measCyl.measParams.ClearanceHeight.ToString(), 0, measCyl.measParams.ClearanceHeight.ToString());
            double tmpDCCAngle;
            // Out chooses a tilted or horizontal tip only when several tips are allowed. Every
            // other case keeps the vertical tip (0,0,1), the same one used for the manual stage.
            if (Out)
            {
                if (measCyl.measParams.AlignUseMultipleTipsDccCyl)
                {
                    tmpDCCAngle = measCyl.measParams.AlignAAngleDccCyl;
                    // Angles at or below 0.01 fall back to a horizontal tip. Example: an angle of
                    // 30 gives (cos 60°, 0, sin 60°) = (0.5, 0, 0.866), already of unit length.
                    if (tmpDCCAngle > .01)
                    {
                        probePnt[0] = System.Math.Cos((90 - tmpDCCAngle) * DEG2RAD);
                        probePnt[1] = 0.0;
                        probePnt[2] = System.Math.Sin((90 - tmpDCCAngle) * DEG2RAD);
                        GearMath.Normalize(ref probePnt);
                    }
                    else
                    {
                        probePnt[0] = 1.0;
                        probePnt[1] = 0.0;
                        probePnt[2] = 0.0;
                        GearMath.Normalize(ref probePnt);

                    }
                }
                else
                {
                    probePnt[0] = 0.0;
                    probePnt[1] = 0.0;
                    probePnt[2] = 1.0;
                }
            }
            else
            {
                probePnt[0] = 0.0;
                probePnt[1] = 0.0;
                probePnt[2] = 1.0;
            }

            // The clearance-plane move is inserted before the tip change so the probe is away from
            // the part when the tip changes.
            prtWrapper.InsertClearPlaneMove();        		
            prtWrapper.InsertTipCommand(probePnt, measCyl.measParams.ProbeHasWrist, true);

            string tmpStr;
            double measClearanceHeight, tmpD, tmpRad;

            // Every command below depends on the cylinder features that CreateWCylFeatures
            // inserts. If that call returns false, nothing more is added, yet the method still
            // returns true.
            if (CreateWCylFeatures(1, Out, WShft))
            {
                // DCCMIDP, the midpoint of INITPNT1 and INITPNT2, is the second feature of the
                // polar X rotation below.
                prtWrapper.InsertConstMidPnt("DCCMIDP", "INITPNT1", "INITPNT2");

                // Z Axis Align
                prtWrapper.SetInsertionAtEnd();
				// Each Add is followed by InsertionPointAfter so the next command lands after it,
				// keeping the align block in the order rotate Z, polar X, then translate Z, X and
				// Y, closed by END_ALIGN.
				cmmd = cmnds.Add(OBTYPE.MNT_ALIGN, false);
				cmmd.ID = "DCCALIGN";
				cmnds.InsertionPointAfter(cmmd);

				// Z Axis
				cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_ROTATE, false);
				alignCmnd = cmmd.AlignmentCommand;
				alignCmnd.ID = "DCCCYL";
				alignCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
				cmnds.InsertionPointAfter(cmmd);

				// X Axis
				cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_POLAR, false);
				alignCmnd = cmmd.AlignmentCommand;
				alignCmnd.ID = "DCCCYL";
				alignCmnd.FeatID2 = "DCCMIDP";
				alignCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
				alignCmnd.AboutAxis = ENUM_AXIS_TYPE.ZAXIS;
				cmnds.InsertionPointAfter(cmmd);

				// Translate Z
				cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
				alignCmnd = cmmd.AlignmentCommand;
				alignCmnd.ID = "DCCZPNT";
				alignCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
				cmnds.InsertionPointAfter(cmmd);

				// Translate X
				cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
				alignCmnd = cmmd.AlignmentCommand;
				alignCmnd.ID = "DCCCYL";
				alignCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
				cmnds.InsertionPointAfter(cmmd);

				// Translate Y
				cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
				alignCmnd = cmmd.AlignmentCommand;
				alignCmnd.ID = "DCCCYL";
				alignCmnd.AXIS = ENUM_AXIS_TYPE.YAXIS;
				cmnds.InsertionPointAfter(cmmd);

				cmmd = cmnds.Add(OBTYPE.END_ALIGN, false);
				cmnds.InsertionPointAfter(cmmd);

				// Resets insertion to the program end, leaving the align block so the following
				// move comes after END_ALIGN.
				prtWrapper.SetInsertionAtEnd();

                measClearanceHeight = measParams.AlignClearanceDist;
                tmpD = basicParam.TipCircleDiam;
                // The probe is placed radially at the tip-circle radius plus the align clearance.
                // Example: tip diameter 100 and clearance 5 give 55.0000 for MOVE_I.
                tmpRad = tmpD / 2.0 + measClearanceHeight;
                cmmd = prtWrapper.InsertMovePoint(probePnt);
                tmpStr = string.Format("{0:F4}", tmpRad);
                cmmd.SetExpression(tmpStr, ENUM_FIELD_TYPES.MOVE_I, 0);

                // J and K are not fixed numbers: they are the expressions IPNT[2] and IPNT[3],
                // evaluated when the part program runs.
                cmmd.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.MOVE_J, 0);
                cmmd.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.MOVE_K, 0);
                cmnds.InsertionPointAfter(cmmd);

                // With a keyway, the alignment from the first pass is kept and no second point set
                // is measured.
                if (!Keyway)
                {
                    // Unless a single tip is forced, the tip changes to the angled vector from
                    // GetProbeVector. That vector then also orients the retreat move that follows
                    // the block.
                    if (!measCyl.measParams.UserSingleOneTip)
                    {
                        GetProbeVector(ref probePnt);
                        prtWrapper.InsertTipCommand(probePnt, measCyl.measParams.ProbeHasWrist, true);
                    }
                    CreateAlignPnts("DCCPNT", false);
                    // DCCMIDP2 is built from the newly measured DCCPNT1 and DCCPNT2. The block
                    // below repeats the first one, but its polar rotation uses DCCMIDP2 and it
                    // reuses the ID DCCALIGN.
                    prtWrapper.InsertConstMidPnt("DCCMIDP2", "DCCPNT1", "DCCPNT2");

                    // Z Axis Align
                    cmmd = cmnds.Add(OBTYPE.MNT_ALIGN, false);
                    cmmd.ID = "DCCALIGN";
                    cmnds.InsertionPointAfter(cmmd);

                    // Z Axis
                    cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_ROTATE, false);
                    alignCmnd = cmmd.AlignmentCommand;
                    alignCmnd.ID = "DCCCYL";
                    alignCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
                    cmnds.InsertionPointAfter(cmmd);

                    // X Axis
                    cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_POLAR, false);
                    alignCmnd = cmmd.AlignmentCommand;
                    alignCmnd.ID = "DCCCYL";
                    alignCmnd.FeatID2 = "DCCMIDP2";
                    alignCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
                    alignCmnd.AboutAxis = ENUM_AXIS_TYPE.ZAXIS;
                    cmnds.InsertionPointAfter(cmmd);

                    // Translate Z
                    cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
					alignCmnd = cmmd.AlignmentCommand;
					alignCmnd.ID = "DCCZPNT";
                    alignCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
                    cmnds.InsertionPointAfter(cmmd);
                   
                    // Translate X
                    cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                    alignCmnd = cmmd.AlignmentCommand;
                    alignCmnd.ID = "DCCCYL";
                    alignCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
                    cmnds.InsertionPointAfter(cmmd);

                    // Translate Y
                    cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                    alignCmnd = cmmd.AlignmentCommand;
                    alignCmnd.ID = "DCCCYL";
                    alignCmnd.AXIS = ENUM_AXIS_TYPE.YAXIS;
                    cmnds.InsertionPointAfter(cmmd);

                    cmmd = cmnds.Add(OBTYPE.END_ALIGN, false);
                    cmnds.InsertionPointAfter(cmmd);
                }

                // This retreat is added in both the keyway and non-keyway paths, using the same
                // radius formula as the first move.
                measClearanceHeight = measParams.AlignClearanceDist;
                tmpD = basicParam.TipCircleDiam;
                tmpRad = tmpD / 2.0 + measClearanceHeight;
                cmmd = prtWrapper.InsertMovePoint(probePnt);
                tmpStr = string.Format("{0:F4}", tmpRad);
                cmmd.SetExpression(tmpStr, ENUM_FIELD_TYPES.MOVE_I, 0);

                cmmd.SetExpression("IPNT[2]", ENUM_FIELD_TYPES.MOVE_J, 0);
                cmmd.SetExpression("IPNT[3]", ENUM_FIELD_TYPES.MOVE_K, 0);
                cmnds.InsertionPointAfter(cmmd);

                prtWrapper.InsertClearPlaneMove();
            }

            return (true);
        }
        #endregion

        #region CreateExternalWithShaftAlign
        /// <summary>
        /// Returns true only when the alignment program was both built and run, and the run ended
        /// successfully without being cancelled. If AlignMeasureNow is off, it returns false even
        /// though the program was written and saved.
        /// </summary>
        private bool CreateExternalWithShaftAlign()
        {
            FormMain frmMain = (FormMain)MdiParent;
            ResourceManager res_man;
            res_man = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            CylinderGear.Lib.CylGear cylGear = frmMain.cylinderGear;
            CylinderGear.Lib.CYGBasicParam basicParam = cylGear.BasicParams;
            CYGMeasure measCyl = frmMain.mesCylGear;
            CylinderGear.Lib.CYGMeasParams measParams = measCyl.measParams;

            bool bRetVal = false;

            Commands cmnds = null;
            Command cmmd = null;

            // Defines a unit vector i,j,k. This vector is used to set the orientation
            // of the probe ball for (EXTERNAL GEAR)
            double[] probePnt = new double[3];

            string fileName;
            FileInfo fl = new FileInfo(txtAlignmentFile.Text);
            fileName = fl.Name;
            // Drops the last four characters, which removes a three-letter extension and its dot:
            // "GEAR1.aln" becomes "GEAR1". A name shorter than four characters makes Substring
            // throw.
            fileName = fileName.Substring(0, fileName.Length - 4);
            string tmpStr = fileName;

            // initialize PartPrograms and part program.
            if (actPrtsProgram == null)
            {
                actPrtsProgram = frmMain.pcdApplication.PartPrograms;
            }

            prtWrapper.frmMsg.progressBarMsg.Value = 5;

            //LOOP THROUGH PART PROGRAM. Delete the first save alignment command
            cmnds = actPrtProgram.Commands;
            int count = cmnds.Count;
            // Command indexes are 1-based. The loop stops at the first saved-alignment command,
            // because removing an item changes the collection that count was read from.
            for (int i = 1; i <= count; i++)
            {
                cmmd = cmnds.Item(i);
                if (cmmd.Type == OBTYPE.MNT_SAVE_ALIGN)
                {
                    cmmd.Remove();
                    break;
                }
            }

            //ADD ALIGN CYLINDER FEATURES
            prtWrapper.SetInsertionAtEnd();

            if (chkProbeHasWrist.Checked)
            {
                tmpStr = res_man.GetString("MoveMachSafePos");
                prtWrapper.InsertOperatorComment(tmpStr);
            }

            // The manual stage uses the vertical tip (0,0,1), after the operator has been asked to
            // move to a safe position when the probe has a wrist.
            probePnt[0] = 0.0;
            probePnt[1] = 0.0;
            probePnt[2] = 1.0;
            prtWrapper.InsertTipCommand(probePnt, measCyl.measParams.ProbeHasWrist, true);
            prtWrapper.Refresh();

            //Fly Mode
            prtWrapper.SetInsertionAtEnd();
            prtWrapper.InsertFlyMode(measCyl.measParams.AlignFlyOn, measCyl.measParams.AlignFlyRad);		

            prtWrapper.InsertManDCCMode(ManualDCCMode.CYL_MAN_MODE);

            // Move speed, touch speed, prehit and retract are passed as the raw text from the
            // form's boxes.
            prtWrapper.InsertMoveSpeedCommand(txtMoveSpeed.Text);
            prtWrapper.InsertTouchSpeedCommand(txtTouchSpeed.Text);
            prtWrapper.InsertPrehitCommand(txtPrehitDist.Text);
            prtWrapper.InsertRetractCommand(txtRetractDist.Text);

            prtWrapper.frmMsg.progressBarMsg.Value = 15;
            Application.DoEvents();

			bool outside = false;
			// Only the first entry of the cylinder-type list counts as an outside cylinder. Every
			// other selection passes false.
			if (cboCylinderType.SelectedIndex == 0) { outside = true; }

			InsertExternWShaftManualAlignmentFeatures(outside);

            prtWrapper.frmMsg.progressBarMsg.Value = 35;
            Application.DoEvents();

            //==========================================================================
            // AddExternCylManAlign() creates manual alignment
            if (AddExternCylManAlign())
            {
                prtWrapper.frmMsg.progressBarMsg.Value = 65;
                Application.DoEvents();
                if (this.isManMode)
                {

                    tmpStr = res_man.GetString("AutoMoveSafePos");
                    prtWrapper.InsertOperatorComment(tmpStr);

                    // A right-hand helix uses the straight-cylinder DCC routine. Every other helix
                    // direction uses the helix routine. The with-shaft flag is passed as false in
                    // both cases.
                    if (basicParam.HelixDirection == CYGearHelixDirection.RIGHT)
                    {
                        AddDCCFeaturesAndAlignCylExtern(outside, false);
                    }
                    else
                    {
                        AddDCCFeaturesAndAlignHelixCylExtern(outside, false);
                    }
                }

                prtWrapper.frmMsg.progressBarMsg.Value = 85;
                Application.DoEvents();

                prtWrapper.SetInsertionAtEnd();

                // The alignment is saved under the file name without its extension, after the
                // earlier saved-alignment command was removed, so the program ends with this
                // single save.
                prtWrapper.InsertSaveAlign(fileName);

                prtWrapper.partProgram.Save();

                //Mark all
                cmnds.ClearMarked();
                cmnds.MarkAll(true);
            }

            prtWrapper.frmMsg.progressBarMsg.Value = 100;
            Application.DoEvents();

            prtWrapper.frmMsg.Hide();

            frmMain.pcdApplication.SetActive();

            //==============================================================
            // Actually Run the Misalignment Program
            if (frmMain.mesCylGear.measParams.AlignMeasureNow)
            {
                frmMain.lblMessage.Text = res_man.GetString("MeasuringAlignFeatures");
                frmMain.pcdMachine = prtWrapper.partProgram.ActiveMachine;

                DmisMatrix matx = null;
                AlignCmnd alignCmnd;
                // The matrix and ID of the last alignment are stored on the main form before
                // execution, together with the machine that will run it.
                alignCmnd = prtWrapper.GetLastAlignMatrix(ref matx);
                frmMain.currentMatrix = matx;
                frmMain.currentCoordName = alignCmnd.ID;

                // Both flags are set before the thread starts. Otherwise the wait loop could see a
                // stale false and exit at once, or report an earlier success.
                frmMain.isExecuting = true;
                frmMain.isSuccessful = false;

                System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(ExecutingPartProgram);
                System.Threading.Thread running = new System.Threading.Thread(threadStart);
                running.Start();

                // Busy-waits on the UI thread, pumping messages, until the executing code clears
                // isExecuting. If that flag is never cleared, this loop does not end.
                while (frmMain.isExecuting)
                {
                    Application.DoEvents();
                }

                // A cancelled run counts as failure even if isSuccessful was set.
                if (frmMain.isSuccessful && !prtWrapper.partProgram.ExecutionWasCancelled)
                {
                    frmMain.lblMessage.Text = res_man.GetString("AlignGearSuccessful");
                    bRetVal = true;
                }
            }
            return (bRetVal);
        }
        #endregion

        #region CreateExternalAsShaftAlign
        /// <summary>
        /// Returns false on every call.
        /// </summary>
        private bool CreateExternalAsShaftAlign()
        {
            return (false);
        }
        #endregion

        #region AddExternCylManAlign
        /// <summary>
        /// Builds the manual alignment from the MANCYL cylinder, a midpoint of MANPNT1 and MANPNT2,
        /// and ZPOINT, starting from STARTUP, and always returns true. For helix directions other
        /// than right, a second system, MANALIGN3, adds a Z rotation computed at run time.
        /// </summary>
        public bool AddExternCylManAlign()
        {
            FormMain frmMain = (FormMain)MdiParent;

            CylinderGear.Lib.CylGear cylGear = frmMain.cylinderGear;
            CylinderGear.Lib.CYGBasicParam basicParam = cylGear.BasicParams;
            CYGMeasure measCyl = frmMain.mesCylGear;
            CylinderGear.Lib.CYGMeasParams measParams = measCyl.measParams;

            Commands cmnds = null;
            Command cmmd = null;
            AlignCmnd algnCmnd;

            //Insert Align Commands For Main Alignment System
            cmnds = prtWrapper.partProgram.Commands;

            // The right-hand branch uses midpoint MANMIDP and ID MANALIGN. The other branch uses
            // MANMID and MANALIGN2, so the offset expression below can refer to MANMID.
            if (basicParam.HelixDirection == CYGearHelixDirection.RIGHT)
            {
                //Add Manual Alignment
                prtWrapper.InsertConstMidPnt("MANMIDP", "MANPNT1", "MANPNT2");
                prtWrapper.SetInsertionAtEnd();

                //Z
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN, false);
                cmmd.ID = "MANALIGN";
                algnCmnd = cmmd.AlignmentCommand;
                // InitID STARTUP makes this alignment start from the startup system, not from any
                // alignment before it.
                algnCmnd.InitID = "STARTUP";
                cmnds.InsertionPointAfter(cmmd);

                //X and Y Cylinder Fit
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_ROTATE, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
                cmnds.InsertionPointAfter(cmmd);

                //X2 Align
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_POLAR, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID2 = "MANMIDP";
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
                algnCmnd.AboutAxis = ENUM_AXIS_TYPE.ZAXIS;
                cmnds.InsertionPointAfter(cmmd);


                //Translate Z
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "ZPOINT";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
                cmnds.InsertionPointAfter(cmmd);

                //Translate X
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
                cmnds.InsertionPointAfter(cmmd);

                //Translate Y
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.YAXIS;
                cmnds.InsertionPointAfter(cmmd);

                cmmd = cmnds.Add(OBTYPE.END_ALIGN, false);
                cmnds.InsertionPointAfter(cmmd);
            }
            else
            {

                //Add Manual Alignment
                prtWrapper.InsertConstMidPnt("MANMID", "MANPNT1", "MANPNT2");
                prtWrapper.SetInsertionAtEnd();

                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN, false);
                cmmd.ID = "MANALIGN2";
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.InitID = "STARTUP";
                cmnds.InsertionPointAfter(cmmd);

                //X and Y Cylinder Fit
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_ROTATE, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
                cmnds.InsertionPointAfter(cmmd);

                //X2 Align
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_POLAR, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.FeatID2 = "MANMID";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
                algnCmnd.AboutAxis = ENUM_AXIS_TYPE.ZAXIS;
                cmnds.InsertionPointAfter(cmmd);


                //Translate Z
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "ZPOINT";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.ZAXIS;
                cmnds.InsertionPointAfter(cmmd);

                //Translate X
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.XAXIS;
                cmnds.InsertionPointAfter(cmmd);

                //Translate Y
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN_TX, false);
                algnCmnd = cmmd.AlignmentCommand;
                algnCmnd.FeatID = "MANCYL";
                algnCmnd.AXIS = ENUM_AXIS_TYPE.YAXIS;
                cmnds.InsertionPointAfter(cmmd);

                cmmd = cmnds.Add(OBTYPE.END_ALIGN, false);
                cmnds.InsertionPointAfter(cmmd);

                //Offset
                string tmpStr;

                // OFFSETV scales the Z distance between MANMID and the measured pitch Z by the
                // tangent of the negated helix angle, given in radians. Example: a helix angle of
                // 20 is written into the expression as TAN(-0.3491).
                tmpStr = String.Format("(MANMID.Z - {0:F4}) * TAN({1:F4})", measCyl.measFeatures.featPitch.MeasZCoord,
                    -basicParam.HelixAngle * DEG2RAD);		
                prtWrapper.InsertVariableCommand("OFFSETV", tmpStr);
                // ROTA divides OFFSETV by the pitch radius inside ATAN, and 57.29577951 (180/π)
                // turns the result into degrees. Example: a measured pitch diameter of 100 gives
                // ATAN(OFFSETV/50.0000).
                tmpStr = string.Format("ATAN(OFFSETV/{0:F4}) * 57.29577951",measCyl.measFeatures.featPitch.MeasDiameter/2.0);
                prtWrapper.InsertVariableCommand("ROTA", tmpStr);

                prtWrapper.SetInsertionAtEnd();

                //Align Z
                cmmd = cmnds.Add(OBTYPE.MNT_ALIGN, false);
                // MANALIGN3 must come after the variable commands, because its rotation reads ROTA
                // at run time.
                cmmd.ID = "MANALIGN3";
                cmnds.InsertionPointAfter(cmmd);

                //Rotate by the offset angle
                prtWrapper.InsertRotateOffsetAlign("ZPLUS", "ROTA");

                cmmd = cmnds.Add(OBTYPE.END_ALIGN, false);
                cmnds.InsertionPointAfter(cmmd);
            }

            return (true);
        }
        #endregion

        #region GetProbeVector
        public void GetProbeVector(ref double[] data)
        {
            FormMain frmMain = (FormMain)this.MdiParent;

            CylinderGear.Lib.CylGear cylGear = frmMain.cylinderGear;
            CylinderGear.Lib.CYGBasicParam basicParam = cylGear.BasicParams;
            CYGMeasure measCyl = frmMain.mesCylGear;
            CylinderGear.Lib.CYGMeasParams measParams = measCyl.measParams;

			double tmpDCCAngle = Convert.ToDouble(txtAAngle.Text);
            // Angles at or below zero give a horizontal vector. Unlike the DCC routine, which uses
            // a 0.01 threshold, any positive angle tilts the tip.
            if (tmpDCCAngle > 0)
            {
				// A right orientation flips the X sign. Example: an angle of 30 with right
				// orientation gives (-0.5, 0, 0.866); any other orientation gives (0.5, 0, 0.866).
				if (basicParam.Orientation == CYGearOrientation.RIGHT) 
				{
					data[0] = -System.Math.Cos((90 - tmpDCCAngle) * DEG2RAD);
				} else {
					data[0] = System.Math.Cos((90 - tmpDCCAngle) * DEG2RAD);
				}
                data[1] = 0.0;
                data[2] = System.Math.Sin((90 - tmpDCCAngle) * DEG2RAD);
            }
            else
            {                
				if (basicParam.Orientation == CYGearOrientation.RIGHT) 
				{
					data[0] = -1.0; 
				} else	{ 
					data[0] = 1.0;
				}
                data[1] = 0.0;
                data[2] = 0.0;
            }
            GearMath.Normalize(ref data);

        }
        #endregion

        #region InsertExternManualAlignmentFeatures()
        /// <summary>
        /// Inserts the operator-guided manual plane and circle inside a conditional block, then the
        /// manual align points, and always returns true. Multiple tips are selected from the form's
        /// check boxes.
        /// </summary>
        private bool InsertExternManualAlignmentFeatures()
        {
            ResourceManager res_man;
            res_man = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            // Defines a unit vector i,j,k. This vector is used to set the orientation
            // of the probe ball for (EXTERNAL GEAR)
            double[] probePnt = new double[3];

            prtWrapper.SetInsertionAtEnd();

            // The START_UNMARK and END_UNMARK document comments enclose the gear-moved question
            // and the IF line.
            prtWrapper.InsertDocumentComment("START_UNMARK");
            string cmplTxt = res_man.GetString("HasGearMoved");
            // YES_STRING is read from the language settings when the program runs, so the IF below
            // compares C1.INPUT with the yes text of the current language.
            prtWrapper.InsertVariableCommand("YES_STRING", "GETSETTING(\"LangStr(YES)\")");
            prtWrapper.InsertYESNOComment(cmplTxt);
            // The manual plane and circle up to InsertIfEndCommand are inside this IF, so they run
            // only when C1.INPUT equals YES_STRING.
            prtWrapper.InsertIfCommand("C1.INPUT==YES_STRING");
            prtWrapper.InsertDocumentComment("END_UNMARK");

            cmplTxt = res_man.GetString("MeasureManualPlane");
            prtWrapper.InsertOperatorComment(cmplTxt);

            prtWrapper.SetInsertionAtEnd();
            prtWrapper.InsertPlaneCommmand(3, "MANPLN", false, false);

            prtWrapper.SetInsertionAtEnd();

            cmplTxt = res_man.GetString("MeasureManualCircle");
            prtWrapper.InsertOperatorComment(cmplTxt);

            prtWrapper.SetInsertionAtEnd();
            prtWrapper.InsertCircleCommmand(3, "MANCIR", false, false);

            prtWrapper.SetInsertionAtEnd();
            prtWrapper.InsertIfEndCommand();

            // The tip changes to the angled vector only when multiple tips are checked. Otherwise
            // the align points are taken with the current tip.
            if (chkUseMultipleTips.Checked)
            {
                if (chkProbeHasWrist.Checked)
                {
                    cmplTxt = res_man.GetString("MoveMachSafePos");
                    prtWrapper.InsertOperatorComment(cmplTxt);
                }
                GetProbeVector(ref probePnt);
                prtWrapper.InsertTipCommand(probePnt, chkProbeHasWrist.Checked, true);
            }

            //Add Manual Alignment
            prtWrapper.SetInsertionAtEnd();
            // A keyway uses keyway points in place of align points, under the same MANPNT prefix,
            // and both are inserted as manual (true).
            if (!Keyway)
            {
                CreateAlignPnts("MANPNT", true);
            }
            else
            {
                CreateKeywayPnts("MANPNT", true);
            }

            return (true);
        }
        #endregion

    }
}
