/*
 * Builds the alignment part program for cylindrical gears by appending commands through prtWrapper
 * to the open part program, then saves it and can run it at once. The external and internal
 * creators follow the same order. They remove one type-60 command, pick a vertical tip, and set
 * fly, speed, prehit and retract modes. They then add the manual alignment features and, when
 * AddExternManAlign succeeds in manual mode, the DCC features. Last they save the alignment,
 * adjust the marks between START_UNMARK and END_UNMARK, and may execute on a worker thread that
 * reports back through flags on the main form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;
using PCDLRN;
using Application = System.Windows.Forms.Application;

namespace RalraNor.Gear
{
	/// <summary>
	/// Summary description for FormCYGAlign.
	/// </summary>
	public partial class FormCYGAlign : System.Windows.Forms.Form
	{
        /// <summary>
        /// Builds the alignment program for external straight and helical gears and returns true
        /// only if it was executed at once, succeeded and was not cancelled. It returns false when
        /// AlignMeasureNow is off, even though the program has been saved.
        /// </summary>
        private bool CreateExternalSpurAndHelicalAlign()
        {
            FormMain mf = (FormMain)this.MdiParent;
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            CylGear cg = mf.cylinderGear;
            CYGBasicParam bp = cg.BasicParams;
            CYGMeasure cm = mf.mesCylGear;
            CYGMeasParams mp = cm.measParams;
            bool bResult = false;
            Commands prtCmnds = null;
            Command prtCmnd = null;

            string progFileName,progFileRef;
            // The alignment file name without its last four characters becomes the name used for
            // the saved alignment, so "GEAR.PRG" gives "GEAR". A name shorter than four characters
            // makes Substring throw.
            FileInfo fileInfo = new FileInfo ( this.txtAlignmentFile.Text);
            progFileName = fileInfo.Name;
            progFileName = progFileName.Substring(0,progFileName.Length-4);
            progFileRef = progFileName;
            string strComment;
            double [] tipVec = {0,0,1};

            //delete last 60 command
            prtCmnds = this.actPrtProgram.Commands;
            // Commands is indexed from 1. Only the first type-60 command found while scanning
            // forward is removed, and the break stops the scan.
            for ( int i=1; i<=prtCmnds.Count ; i++ )
            {
                prtCmnd = prtCmnds.Item ( i );
                if (prtCmnd.Type == OBTYPE.OBTYPE_60_CMD)
                {
                    prtCmnd.Remove();
                    break;
                }
            }

            this.prtWrapper.SetInsertionAtEnd();

            // With a wrist probe the operator is told to move to a safe position before the tip
            // changes orientation.
            if (this.chkProbeHasWrist.Checked)
            {
                strComment = rm.GetString("MoveMachSafePos");
                this.prtWrapper.InsertOperatorComment(strComment);
            }
            // Resets the vector to +Z (0,0,1), so the manual features start with a vertical tip.
            tipVec[0] = 0; tipVec[1] = 0; tipVec[2] = 1;
            this.prtWrapper.InsertTipCommand(tipVec, this.chkProbeHasWrist.Checked,true);
            actPrtProgram.RefreshPart();

            //set PCDMIS default settings to verify results with original settings
            this.prtWrapper.SetInsertionAtEnd();
            // These mode commands are inserted before any feature, so every feature added below
            // runs with these fly, speed, prehit and retract values taken from the form.
            this.prtWrapper.InsertFlyMode(mp.AlignFlyOn, mp.AlignFlyRad);
            this.prtWrapper.InsertManDCCMode(ManualDCCMode.MANUALDCCMODE_INIT);
            this.prtWrapper.InsertMoveSpeedCommand(this.txtMoveSpeed.Text);
            this.prtWrapper.InsertTouchSpeedCommand(this.txtTouchSpeed.Text);
            this.prtWrapper.InsertPrehitCommand(this.txtPrehitDist.Text);
            this.prtWrapper.InsertRetractCommand(this.txtRetractDist.Text);
            // The progress values 5, 35, 95 and 100 mark the stages. DoEvents lets the message
            // form repaint, because this whole method runs on the UI thread.
            this.prtWrapper.frmMsg.progressBarMsg.Value = 5;
            Application.DoEvents();

            //create manual alignment points
            InsertExternManualAlignmentFeatures();

            this.prtWrapper.frmMsg.progressBarMsg.Value = 35;
            Application.DoEvents();

            //create features for auto alignment
            bool up = false;
            // up is true only for ORIENTATION_UP and tells the DCC feature builders which way the
            // gear faces.
            if (bp.Orientation == CYGearOrientation.ORIENTATION_UP)
            {
                up = true;
            }
            // DCC features are added only when AddExternManAlign returns true and isManMode is
            // set. Straight gears take the spur builder and every other gear type takes the helix
            // builder.
            if (AddExternManAlign() )
            {
                Application.DoEvents();
                if (isManMode)
                {
                    strComment = rm.GetString("AutoMoveSafePos");
                    this.prtWrapper.InsertOperatorComment(strComment);

                    if( bp.GearType == CYGearType.GEARTYPE_STRAIGHT)
                    {
                        AddDCCFeaturesAndAlignExtern(up,false);
                    }
                    else
                    {
                        AddDCCFeaturesAndAlignHelixExtern(up, false);
                    }
                }
            }

            this.prtWrapper.frmMsg.progressBarMsg.Value = 95;
            Application.DoEvents();

            // The save-alignment command must come after all features so that it stores the last
            // alignment built, under the file name stripped above.
            this.prtWrapper.SetInsertionAtEnd();
            this.prtWrapper.InsertSaveAlign(progFileRef);

            //unmark all features
            prtCmnds.ClearMarked();
            prtCmnds.MarkAll(true);
            //save part program with all features marked
            this.actPrtProgram.Save();
            //reset to previously marked features so they can be measured
            Comment idComment=null;
            bool bMark = false;
            // The START_UNMARK comment switches bMark on before the marked test, so it is included
            // itself. END_UNMARK switches it off before the test and is left out. Mark is called
            // on each command that is still marked inside that span.
            for ( int i=1; i<=prtCmnds.Count ; i++ )
            {
                prtCmnd = prtCmnds.Item ( i );
                if (prtCmnd.IsComment)
                {
                    idComment = prtCmnd.CommentCommand;
                    if (idComment.Comment == "START_UNMARK")
                    {
                        bMark = true;
                    }
                    if (idComment.Comment == "END_UNMARK")
                    {
                        bMark = false;
                    }
                }
                if (bMark && prtCmnd.Marked)
                {
                    prtCmnd.Mark();
                }
            }

            this.prtWrapper.frmMsg.progressBarMsg.Value = 100;
            Application.DoEvents();
            this.prtWrapper.frmMsg.Hide();

            // The measuring application is brought to the front before any execution starts.
            mf.pcdApplication.SetActive();
            if (mf.mesCylGear.measParams.AlignMeasureNow)
            {
                mf.lblMessage.Text = rm.GetString("MeasuringAlignFeatures");
                mf.pcdMachine = this.prtWrapper.partProgram.ActiveMachine;
                DmisMatrix matrix = null;
                // The last alignment matrix and its ID are stored on the main form, so later steps
                // can refer to the coordinate system this program creates.
                AlignCmnd alignCmnd = prtWrapper.GetLastAlignMatrix(ref matrix);
                mf.currentMatrix = matrix;
                mf.currentCoordName = alignCmnd.ID;
                // isSuccessful is reset to false before the thread starts, so a stale true from an
                // earlier run cannot count as success.
                mf.isExecuting = true;
                mf.isSuccessful = false;
                ThreadStart ts = new ThreadStart(ExecutingPartProgram);
                Thread newThread = new Thread(ts);
                newThread.Start();
                // The UI thread spins on DoEvents until ExecutingPartProgram clears isExecuting.
                // This keeps the form responsive while the caller still waits for the result.
                while(mf.isExecuting)
                {
                    Application.DoEvents();
                }
                if (mf.isSuccessful && !this.prtWrapper.partProgram.ExecutionWasCancelled)
                {
                    mf.lblMessage.Text = rm.GetString("AlignGearSuccessful");
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Worker-thread body for the execution started by both alignment creators. It stores the
        /// result of prtWrapper.Execute in isSuccessful and only then clears isExecuting. With the
        /// order reversed, the waiting loop could exit and read isSuccessful before it is set.
        /// </summary>
        private void ExecutingPartProgram()
        {
            FormMain mf = (FormMain)this.MdiParent;
            mf.isSuccessful = this.prtWrapper.Execute();
            mf.isExecuting = false;
        }

        /// <summary>
        /// Adds the manual plane and circle for internal gears, guarded by an operator yes/no
        /// question, and then the manual alignment points. It always returns true.
        /// </summary>
        private bool InsertInternManualAlignmentFeatures(bool OutIn)
        {
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            double[] vec = new double[3];
            string strComment;
            bool IsCircles = false;


            // Index 0 of the circle-type box selects true for the circle command's flag.
            if (this.cboCircleType.SelectedIndex == 0)
            {
                IsCircles = true;
            }

            this.prtWrapper.SetInsertionAtEnd();

            //command to update if gear has moved
            this.prtWrapper.InsertDocumentComment("START_UNMARK");

            strComment = rm.GetString("HasGearMoved");
            // YES_STRING holds the localized word for yes, so the IF compares the operator's
            // answer to it. The IF condition reads the answer through C1.INPUT.
            prtWrapper.InsertVariableCommand ( "YES_STRING", "GETSETTING(\"LangStr(YES)\")" );
            prtWrapper.InsertYESNOComment(strComment);
            prtWrapper.InsertIfCommand("C1.INPUT==YES_STRING");

            this.prtWrapper.InsertDocumentComment("END_UNMARK");

            strComment = rm.GetString("MeasureManualPlane");
            prtWrapper.InsertOperatorComment(strComment);

            this.prtWrapper.SetInsertionAtEnd();
            // Three-hit manual plane MANPLN followed by a three-hit manual circle MANCIR. Both sit
            // inside the IF, so they are measured only when the operator answers yes.
            this.prtWrapper.InsertPlaneCommmand(3, "MANPLN",false,false);

            //create entities for manual alignment
            //take feature near end face for initial plane

            this.prtWrapper.SetInsertionAtEnd();
            strComment = rm.GetString("MeasureManualCircle");
            prtWrapper.InsertOperatorComment(strComment);

            this.prtWrapper.SetInsertionAtEnd();
            this.prtWrapper.InsertCircleCommmand(3, "MANCIR", IsCircles,false);

            this.prtWrapper.SetInsertionAtEnd();
            // Closes the IF opened above. Everything after this runs whatever the operator
            // answered.
            this.prtWrapper.InsertIfEndCommand();

            // With multiple tips, the tip is switched to the vector from GetProbeVector before the
            // alignment points are measured.
            if (chkUseMultipleTips.Checked)
            {
                if (this.chkProbeHasWrist.Checked)
                {
                    strComment = rm.GetString("MoveMachSafePos");
                    this.prtWrapper.InsertOperatorComment(strComment);
                }
                this.GetProbeVector(ref vec);
                this.prtWrapper.InsertTipCommand(vec, this.chkProbeHasWrist.Checked,true);
            }

            // MANPNT points are created in manual mode (true).
            CreateAlignPnts("MANPNT", true);
            return true;
        }

        /// <summary>
        /// Adds the manual features for an external gear on a shaft: a six-hit cylinder MANCYL, one
        /// Z-origin point ZPOINT, then either keyway or alignment points. It always returns true.
        /// </summary>
        public bool InsertExternWShaftManualAlignmentFeatures(bool OutIn)
        {
            FormMain mf = (FormMain)this.MdiParent;
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            CylGear cg = mf.cylinderGear;
            CYGBasicParam bp = cg.BasicParams;
            CYGMeasure cm = mf.mesCylGear;
            CYGMeasParams mp = cm.measParams;

            double[] zPointVec = { 0, 0, 1 };
            double[] zPoint = { 0, 0, 0,0, 0, 1 };
            string strComment;
            double aAng;

            //create entities for manual alignment
            //take feature near end face for initial plane
            this.prtWrapper.SetInsertionAtEnd();
            strComment = "Measure the cylinder which represents the leveling feature with 6 hits. \nTake three point on the lower level and three hits on the upper level.";
            this.prtWrapper.InsertOperatorComment(strComment);

            this.prtWrapper.SetInsertionAtEnd();
            // OutIn, the multiple-tips check box and mp.AAngle are passed to the cylinder command,
            // so the MANCYL hit layout depends on them.
            this.prtWrapper.InsertCylinderCommmand(6, "MANCYL", OutIn, this.chkUseMultipleTips.Checked,false,mp.AAngle,false);

            this.prtWrapper.SetInsertionAtEnd();
            // A separate tip for the Z point is selected only for OutIn with
            // AlignUseMultipleTipsZPoint set.
            if ( OutIn
                 && mp.AlignUseMultipleTipsZPoint )
            {
                if (this.chkProbeHasWrist.Checked)
                {
                    strComment = rm.GetString("MoveMachSafePos");
                    this.prtWrapper.InsertOperatorComment(strComment);
                }
                aAng = mp.AlignAAngleZPoint;
                // For an A angle above 0.01 degrees the tip vector is tilted in the XZ plane to
                // (cos(90-A), 0, sin(90-A)). A = 30 gives (0.5, 0, 0.866). At 0.01 or below, the X
                // axis (1,0,0) is used. Normalize keeps the vector at unit length.
                if ( aAng > .01)
                {
                    zPointVec[0] = Math.Cos((90-aAng)*DEG2RAD);
                    zPointVec[1] = 0;
                    zPointVec[2] = Math.Sin((90-aAng)*DEG2RAD);
                    GearMath.Normalize(ref zPointVec);
                }
                else
                {
                    zPointVec[0] = 1;
                    zPointVec[1] = 0;
                    zPointVec[2] = 0;
                    GearMath.Normalize(ref zPointVec);
                }
                //create tip command for zpoint
                this.prtWrapper.InsertTipCommand ( zPointVec, this.chkProbeHasWrist.Checked, true);
            }
            strComment = "Measure one point to set the Z height of the origin.";
            this.prtWrapper.InsertOperatorComment(strComment);

            this.prtWrapper.SetInsertionAtEnd();
            // zPoint holds position then vector (origin, +Z). The array command and the single
            // point are both named ZPOINT, and CreateWCylFeatures reads ZPOINT.X to ZPOINT.K
            // later.
            this.prtWrapper.InsertVectorPointArray(zPoint,"ZPOINT");
            this.prtWrapper.InsertVectorPoint(zPoint,"ZPOINT");

            this.prtWrapper.SetInsertionAtEnd();	
            //reset to previous tip
            if (this.chkUseMultipleTips.Checked)
            {
                if (this.chkProbeHasWrist.Checked)
                {
                    strComment = rm.GetString("MoveMachSafePos");
                    this.prtWrapper.InsertOperatorComment(strComment);
                }
                GetProbeVector(ref zPointVec);
                this.prtWrapper.InsertTipCommand(zPointVec, this.chkProbeHasWrist.Checked,true);
            }
            this.prtWrapper.SetInsertionAtEnd();
            //Add points to line up actual with computed
            if (!Keyway)
            {
                CreateAlignPnts("MANPNT", true);
            }
            else
            {
                CreateKeywayPnts("MANPNT", true);
            }
            return true;
        }

        /// <summary>
        /// Builds the alignment program for internal spur gears in the same order as the external
        /// creator, with the internal manual features, and returns true only after a successful,
        /// uncancelled immediate run.
        /// </summary>
        private bool CreateInternalSpurAlign()
        {
            FormMain mf = (FormMain)this.MdiParent;
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            CylGear cg = mf.cylinderGear;
            CYGBasicParam bp = cg.BasicParams;
            CYGMeasure cm = mf.mesCylGear;
            CYGMeasParams mp = cm.measParams;
            bool bResult = false;
            Commands prtCmnds = null;
            Command prtCmnd = null;

            string progFileName, progFileRef;
            FileInfo fileInfo = new FileInfo(this.txtAlignmentFile.Text);
            progFileName = fileInfo.Name;
            progFileName = progFileName.Substring(0, progFileName.Length - 4);
            progFileRef = progFileName;
            string strComment;
            double[] tipVec = { 0, 0, 1};

            // The part program collection is fetched from the application only if it has not been
            // set yet.
            if (actPrtsProgram == null)
            {
                actPrtsProgram = mf.pcdApplication.PartPrograms;
            }
            
            // The program path is fixed to GearAlignment.prg in the default gear folder and shown
            // on the status strip. Any existing file there is deleted first.
            string fileName = mf.DefaultGearPath + @"\GearAlignment.prg";
            mf.tssPartProgram.Text = fileName;
            mf.tssPartProgram.ToolTipText = fileName;

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            //delete last 60 command
            prtCmnds = this.actPrtProgram.Commands;
            for (int i = 1; i <= prtCmnds.Count; i++)
            {
                prtCmnd = prtCmnds.Item(i);
                if (prtCmnd.Type == OBTYPE.OBTYPE_60_CMD)
                {
                    prtCmnd.Remove();
                    break;
                }
            }

            this.prtWrapper.SetInsertionAtEnd();

            if (this.chkProbeHasWrist.Checked)
            {
                strComment = rm.GetString("MoveMachSafePos");
                this.prtWrapper.InsertOperatorComment(strComment);
            }
            tipVec[0] = 0; tipVec[1] = 0; tipVec[2] = 1;
            this.prtWrapper.InsertTipCommand(tipVec, this.chkProbeHasWrist.Checked,true);
            actPrtProgram.RefreshPart();

            this.prtWrapper.SetInsertionAtEnd();
            this.prtWrapper.InsertFlyMode(mp.AlignFlyOn, mp.AlignFlyRad);
            this.prtWrapper.InsertManDCCMode(ManualDCCMode.MANUALDCCMODE_INIT);
            this.prtWrapper.InsertMoveSpeedCommand(this.txtMoveSpeed.Text);
            this.prtWrapper.InsertTouchSpeedCommand(this.txtTouchSpeed.Text);
            this.prtWrapper.InsertPrehitCommand(this.txtPrehitDist.Text);
            this.prtWrapper.InsertRetractCommand(this.txtRetractDist.Text);


            // inHi is both the flag passed to the internal manual features and the orientation
            // argument passed to the DCC builder. Both come from circle-type index 0.
            bool inHi = false;
            if (this.cboCircleType.SelectedIndex == 0)
            {
                inHi = true;
            }
            this.InsertInternManualAlignmentFeatures(inHi);

            // Unlike the external creator, the save and the marking of all commands happen only
            // when AddExternManAlign succeeds. The marking loop below runs either way.
            if (AddExternManAlign())
            {
                if (isManMode)
                {
                    strComment = rm.GetString("AutoMoveSafePos");
                    this.prtWrapper.InsertOperatorComment(strComment);
                    AddDCCFeaturesAndAlignExtern(inHi, false);
                }
                //save program
                this.prtWrapper.SetInsertionAtEnd();
                this.prtWrapper.InsertSaveAlign(progFileRef);

                this.actPrtProgram.Save();

                //unmark features with last command
                prtCmnds.ClearMarked();
                prtCmnds.MarkAll(true);
            }

            //reset to previously marked features so they can be measured
            Comment idComment = null;
            bool bMark = false;
            // Same marking pass as in the external creator: commands still marked from
            // START_UNMARK up to, but not including, END_UNMARK get Mark called.
            for (int i = 1; i <= prtCmnds.Count; i++)
            {
                prtCmnd = prtCmnds.Item(i);
                if (prtCmnd.IsComment)
                {
                    idComment = prtCmnd.CommentCommand;
                    if (idComment.Comment == "START_UNMARK")
                    {
                        bMark = true;
                    }
                    if (idComment.Comment == "END_UNMARK")
                    {
                        bMark = false;
                    }
                }
                if (bMark && prtCmnd.Marked)
                {
                    prtCmnd.Mark();
                }
            }

            // Same threaded execution and waiting loop as the external creator.
            mf.pcdApplication.SetActive();
            this.prtWrapper.frmMsg.Hide();
            if (mf.mesCylGear.measParams.AlignMeasureNow)
            {
                mf.lblMessage.Text = rm.GetString("MeasuringAlignFeatures");
                mf.pcdMachine = this.prtWrapper.partProgram.ActiveMachine;
                DmisMatrix matrix = null;
                AlignCmnd alignCmnd = prtWrapper.GetLastAlignMatrix(ref matrix);
                mf.currentMatrix = matrix;
                mf.currentCoordName = alignCmnd.ID;
                mf.isExecuting = true;
                mf.isSuccessful = false;
                ThreadStart ts = new ThreadStart(ExecutingPartProgram);
                Thread newThread = new Thread(ts);
                newThread.Start();
                while (mf.isExecuting)
                {
                    Application.DoEvents();
                }
                if (mf.isSuccessful && !this.prtWrapper.partProgram.ExecutionWasCancelled)
                {
                    mf.lblMessage.Text = rm.GetString("AlignGearSuccessful");
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Adds the DCC cylinder DCCCYL with two rings of hits, the DCC Z point DCCZPNT and the
        /// initial alignment points. Every coordinate is written as an expression on the manual
        /// features MANCYL and ZPOINT, so the DCC program follows whatever was measured by hand.
        /// Out selects the external cylinder layout and WShft is passed to the internal one.
        /// Returns false only if the DCC Z point cannot be inserted.
        /// </summary>
        public bool CreateWCylFeatures(double dir, bool Out, bool WShft)
        {
            FormMain mf = (FormMain)this.MdiParent;
            CylGear cg = mf.cylinderGear;
            CYGBasicParam bp = cg.BasicParams;
            CYGMeasure cm = mf.mesCylGear;
            CYGMeasParams mp = cm.measParams;
            PCDLRN.Command prtCmnd=null;
            int i, j;
            string strCmd;
            double aAng = 0;
            int meas = cm.measParams.alignCylPointNum;
            double[] zPointVec = { 0, 0, 1 };
            double[] zPoint = { 0, 0, 0, 0, 0, 1 };
            double delAng, rotAng, aAngle;


            // Angular step in radians between hits on one ring. Start 0, end 360 and 8 points give
            // 45 degrees (0.7854 rad). Hit j sits at CSANG + (j-1) times the step, giving 0, 45 up
            // to 315, so the end angle itself is never probed.
            delAng = (cm.measParams.alignCylEndAng - cm.measParams.alignCylStartAng) / meas * DEG2RAD ; //Change to radians for trig
            // CSANG stores the start angle in radians with four decimals, and every hit expression
            // adds its own offset to it.
            strCmd = string.Format("{0:F4}", (cm.measParams.alignCylStartAng * DEG2RAD));
            this.prtWrapper.InsertVariableCommand("CSANG", strCmd);

            if (Out)
            {
                strCmd = string.Format("{0:F4}", (bp.TipCircleDiam / 2 + Convert.ToDouble(this.txtClearDist.Text)) / Math.Cos(45 * DEG2RAD)/ 1.5);
                this.prtWrapper.InsertVariableCommand("MDIAM", strCmd);
                this.prtWrapper.InsertVariableCommand("KVEC", "0.0");

                // The cylinder takes meas*2 hits, one ring per pass of i. Its diameter and length
                // are bound to the measured MANCYL.
                prtCmnd = this.prtWrapper.InsertExternalCylinderCommmand(meas * 2, "DCCCYL", false, true);
                prtCmnd.SetExpression("MANCYL.D", ENUM_FIELD_TYPES.FIELD_CYLINDER_DIA, 0);
                prtCmnd.SetExpression("MANCYL.L", ENUM_FIELD_TYPES.FIELD_CYLINDER_LEN, 0);
                // Two Next calls move the command cursor past its leading fields. Each hit then
                // fills five positions in order, and shifting any Next would write expressions
                // into the wrong fields.
                for (j = 0; j < 2; j++)
                {
                    prtCmnd.Next();
                }
                for (i = 0; i < 2; i++)
                {
                    for (j = 1; j <= meas; j++)
                    {
                        //location command
                        strCmd = string.Format("MDIAM * COS(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_X, 0);
                        strCmd = string.Format("MDIAM * SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_Y, 0);
                        // Ring 0 takes its Z from MANCYL hit 1 and ring 1 from hit 4. These match
                        // the lower and upper levels of the six-hit manual cylinder, three hits
                        // each.
                        if (i != 0)
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[4].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        else
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[1].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        prtCmnd.Next();
                        //approach 1
                        strCmd = string.Format("(MANCYL.D/2) * COS(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_X, 0);
                        strCmd = string.Format("(MANCYL.D/2) * SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_Y, 0);

                        if (i != 0)
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[4].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        else
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[1].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }


                        strCmd = string.Format("COS(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_VECTOR_X, 0);
                        strCmd = string.Format("SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_VECTOR_Y, 0);
                        prtCmnd.SetExpression("KVEC", ENUM_FIELD_TYPES.FIELD_VECTOR_Z, 0);
                        prtCmnd.Next();

                        //approach 2
                        strCmd = string.Format("MDIAM * COS(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_X, 0);
                        strCmd = string.Format("MDIAM * SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_Y, 0);
                        if (i != 0)
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[4].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        else
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[1].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        prtCmnd.Next();

                        // Tip orientation for this hit. With an A angle above 0.01 the vector is
                        // (cosθ·cos r, sinθ·cos r, sin r) with r = 90-A, which is unit length. A =
                        // 30 gives r = 60, so the radial part is 0.5 and the vertical part is
                        // 0.866. Without multiple tips it is straight up (0,0,1).
                        if (cm.measParams.AlignUseMultipleTipsDccCyl)
                        {
                            aAngle = cm.measParams.AlignAAngleDccCyl;
                            if (aAngle > .01)
                            {
                                rotAng = (90 - aAngle) * DEG2RAD;
                                strCmd = string.Format("COS(CSANG + {0:F4})*COS({1:F4})", ((j - 1) * delAng), rotAng);
                                prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_X, 0);
                                strCmd = string.Format("SIN(CSANG + {0:F4})*COS({1:F4})", ((j - 1) * delAng), rotAng);
                                prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Y, 0);
                                strCmd = string.Format("SIN({0:F4})", rotAng);
                                prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Z, 0);
                            }
                            else
                            {
                                strCmd = string.Format("COS(CSANG + {0:F4})", ((j - 1) * delAng));
                                prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_X, 0);
                                strCmd = string.Format("SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                                prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Y, 0);
                                prtCmnd.SetExpression("0.0", ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Z, 0);
                            }
                        }
                        else
                        {
                            prtCmnd.SetExpression("0.0", ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_X, 0);
                            prtCmnd.SetExpression("0.0", ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Y, 0);
                            prtCmnd.SetExpression("1.0", ENUM_FIELD_TYPES.FIELD_ANGLE_VECTOR_Z, 0);
                        }
                        prtCmnd.Next();

                        //center
                        strCmd = string.Format("MDIAM * COS(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_X, 0);
                        strCmd = string.Format("MDIAM * SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_Y, 0);
                        if (i != 0)
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[4].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        else
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[1].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        prtCmnd.Next();
                    }
                }
            }
            else
            {
                // Internal layout: one Next skips the leading field, then each hit is reached by
                // its own Next and placed on MANCYL.D/2. Its vector (-cos, -sin, 0) points toward
                // the axis.
                prtCmnd = this.prtWrapper.InsertCylinderCommmand(meas * 2, "DCCCYL", WShft, false, false, 0.0, true);
                prtCmnd.SetExpression("MANCYL.D", ENUM_FIELD_TYPES.FIELD_CYLINDER_DIA, 0);
                prtCmnd.SetExpression("MANCYL.L", ENUM_FIELD_TYPES.FIELD_CYLINDER_LEN, 0);
                prtCmnd.Next();
                for (i = 0; i < 2; i++)
                {
                    for (j = 1; j <= meas; j++)
                    {
                        prtCmnd.Next();
                        strCmd = string.Format("(MANCYL.D/2) * COS(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_X, 0);
                        strCmd = string.Format("(MANCYL.D/2) * SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_POINT_1_Y, 0);
                        if (i != 0)
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[4].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        else
                        {
                            prtCmnd.SetExpression("MANCYL.HIT[1].Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                        }
                        strCmd = string.Format("-COS(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_VECTOR_X, 0);
                        strCmd = string.Format("-SIN(CSANG + {0:F4})", ((j - 1) * delAng));
                        prtCmnd.SetExpression(strCmd, ENUM_FIELD_TYPES.FIELD_VECTOR_Y, 0);
                        prtCmnd.SetExpression("0.0", ENUM_FIELD_TYPES.FIELD_VECTOR_Z, 0);
                    }
                }
            }

            // For external gears, the tip for the Z point is chosen as in the manual routine,
            // defaulting to +Z when AlignUseMultipleTipsZPoint is off. The wrist flag here comes
            // from measParams and not from the check box.
            if (Out)
            {
                this.prtWrapper.InsertClearPlaneMove();
                if (cm.measParams.AlignUseMultipleTipsZPoint)
                {
                    aAng = cm.measParams.AlignAAngleZPoint;
                    if (aAng > .01)
                    {
                        zPointVec[0] = Math.Cos((90 - aAng) * DEG2RAD);
                        zPointVec[1] = 0;
                        zPointVec[2] = Math.Sin((90 - aAng) * DEG2RAD);
                        GearMath.Normalize(ref zPointVec);
                    }
                    else
                    {
                        zPointVec[0] = 1;
                        zPointVec[1] = 0;
                        zPointVec[2] = 0;
                        GearMath.Normalize(ref zPointVec);
                    }
                }
                else
                {
                    zPointVec[0] = 0;
                    zPointVec[1] = 0;
                    zPointVec[2] = 1;
                }
                //create tip command for zpoint
                this.prtWrapper.InsertTipCommand(zPointVec, cm.measParams.AlignProbeHasWrist, true);
            }
            
            this.prtWrapper.InsertVectorPointArray(zPoint, "DCCZPNT");
            this.prtWrapper.InsertClearPlaneMove();
            // The move uses MDIAM at the start angle and the clearance height. MDIAM is defined
            // only in the Out branch, which this Out test requires.
            if (Out && cm.measParams.AlignUseMultipleTipsDccCyl && cm.measParams.AlignUseMultipleTipsZPoint)
            {
                this.prtWrapper.InsertMovePoint("MDIAM * COS(CSANG)", "MDIAM * SIN(CSANG)", mp.AlignClearanceHeight.ToString()); 
            }
            // The DCC Z point copies the position and vector of the manual ZPOINT, so it re-probes
            // the spot the operator touched. If it cannot be inserted the method returns false,
            // leaving the cylinder already added.
            prtCmnd = this.prtWrapper.InsertVectorPoint(zPoint, "DCCZPNT");
            if (prtCmnd != null)
            {
                prtCmnd.SetExpression("ZPOINT.X", ENUM_FIELD_TYPES.FIELD_POINT_1_X, 0);
                prtCmnd.SetExpression("ZPOINT.I", ENUM_FIELD_TYPES.FIELD_SURFACE_VECTOR_X, 0);
                prtCmnd.SetExpression("ZPOINT.Y", ENUM_FIELD_TYPES.FIELD_POINT_1_Y, 0);
                prtCmnd.SetExpression("ZPOINT.J", ENUM_FIELD_TYPES.FIELD_SURFACE_VECTOR_Y, 0);
                prtCmnd.SetExpression("ZPOINT.Z", ENUM_FIELD_TYPES.FIELD_POINT_1_Z, 0);
                prtCmnd.SetExpression("ZPOINT.K", ENUM_FIELD_TYPES.FIELD_SURFACE_VECTOR_Z, 0);
            }
            else
            {
                return false;
            }

            // move back to safe z pos
            this.prtWrapper.InsertClearPlaneMove();

            //Reset use multiple tips and orientation to start point
            if (cm.measParams.AlignUseMultipleTips)
            {
                this.GetProbeVector(ref zPointVec);
                this.prtWrapper.InsertTipCommand(zPointVec, cm.measParams.AlignProbeHasWrist, true);
            }

            //Add points to line up actual with computed
            if (!Keyway)
            {
                CreateAlignPnts("INITPNT", false);
            }
            else
            {
                CreateKeywayPnts("INITPNT", false);
            }
            return true;
        }
	}
}
