/*
 * Builds DCC measurement part programs for a master bevel gear by appending PCDLRN commands to the
 * end of the current part program's command list. Each builder shows the progress form and adds
 * the same preamble: alignment recall from the alignment file's base name, speeds, compensation
 * off, prehit, retract, check distance, fly mode, DCC mode and tip. It then adds flank measurement
 * commands, with the flank order set by isConvexOnRightSide. The one-tooth builder reads only
 * MeasuredData[0], while the final builder loops over every entry of TeethNumbers. The builders
 * read and update the shared fields partProgram, frmMsg, currentTipName and masterFlank, and each
 * insert helper first moves the insertion point to the end, so commands appear in the order the
 * helpers are called.
 */
using System;
using System.Collections;
using RalraNor.Gear.SpiralBevelGear.Lib;
using System.Windows.Forms;
using System.IO;

namespace RalraNor.Gear
{
	public partial class PartProgramWrapper
	{
        /// <summary>
        /// Command type codes passed to Commands.Add. Each is an integer cast to the PCDLRN enum,
        /// so the value must match what the library expects for that kind of command, or Add
        /// creates a different command.
        /// </summary>
        private const PCDLRN.OBTYPE ObTypeAlignment = (PCDLRN.OBTYPE)10;
        private const PCDLRN.OBTYPE ObTypeManualDccMode = (PCDLRN.OBTYPE)103;
        private const PCDLRN.OBTYPE ObTypeVectorPoint = (PCDLRN.OBTYPE)602;
        private const PCDLRN.OBTYPE ObTypeFlyMode = (PCDLRN.OBTYPE)168;
        private const PCDLRN.OBTYPE ObTypeLoadProbe = (PCDLRN.OBTYPE)61;
        private const PCDLRN.OBTYPE ObTypeFreeformScan = (PCDLRN.OBTYPE)211;

        /// <summary>
        /// Field identifiers passed to Command.PutText to set one text field of a command. They are
        /// cast integers, so a wrong value writes into a different field.
        /// </summary>
        private const PCDLRN.ENUM_FIELD_TYPES FieldManDccMode = (PCDLRN.ENUM_FIELD_TYPES)58;
        private const PCDLRN.ENUM_FIELD_TYPES FieldVectorPointFlag = (PCDLRN.ENUM_FIELD_TYPES)136;
        private const PCDLRN.ENUM_FIELD_TYPES FieldFlyMode = (PCDLRN.ENUM_FIELD_TYPES)246;
        private const PCDLRN.ENUM_FIELD_TYPES FieldFlyRadius = (PCDLRN.ENUM_FIELD_TYPES)171;
        private const PCDLRN.ENUM_FIELD_TYPES FieldProbeFile = (PCDLRN.ENUM_FIELD_TYPES)152;

        /// <summary>
        /// Emits the DCC program for a single tooth from MeasuredData[0] only, so every feature
        /// name carries tooth index 0 and GearType is never read. If any flank insertion fails, the
        /// method returns at once: the progress form stays shown, MarkAll is not called, and the
        /// commands already added stay in the program.
        /// </summary>
        private void createMasterFlankDCCOneToothProgram(MasterFlank masterFlk,
            MeasParams measParams, string firstTipName, bool UseOnlyOneTipAngle,
            double ClearProbeDist, SpiralBevelType GearType)
        {
            // Stores the flank definition in the shared masterFlank field so the other members of
            // the partial class work on the same data.
            masterFlank = masterFlk;
            FileInfo fileInfo = new FileInfo(measParams.AlignmentFile);
            string alignFile = fileInfo.Name;
            char[] splitter = { '.' };
            // FileInfo.Name drops the directory, and Split with a count of 2 cuts only at the
            // first dot. For example, "ref.align.prg" gives "ref" and "align.prg". A name with no
            // dot yields the whole name as strArr[0], which is later used as both the file and the
            // ID of the alignment recall.
            string[] strArr = alignFile.Split(splitter, 2);
            string dccProgFeatureName; 
            DrarenoBevelPoint[,] pnts;
            DrarenoBevelPoint[] stPnts;
            DrarenoBevelPoint[] endPnts;

            frmMsg.lblMessage.Text = "Creating part program for master gear measurement...";

            // numPnts totals the grid points of the flanks to be measured. For example, Both with
            // a 5x9 convex grid and a 5x9 concave grid gives 45 + 45 = 90. If Flanks matches none
            // of the three modes, numPnts stays 0.
            int numPnts = 0;
            if (masterFlk.Flanks == FlankMode.Both)
            {
                numPnts = masterFlk.ConvexLinesNum * masterFlk.ConvexColumnsNum +
                    masterFlk.ConcaveLinesNum * masterFlk.ConcaveColumnsNum;
            }
            else if (masterFlk.Flanks == FlankMode.Convex)
            {
                numPnts = masterFlk.ConvexLinesNum * masterFlk.ConvexColumnsNum ;
            }
            else if (masterFlk.Flanks == FlankMode.Concave)
            {
                numPnts = masterFlk.ConcaveLinesNum *  masterFlk.ConcaveColumnsNum ;
            }
            // The progress range is set to the point total, but the value is left at 0 in this
            // method.
            frmMsg.progressBarMsg.Maximum = numPnts;
            frmMsg.progressBarMsg.Minimum = 0;
            frmMsg.progressBarMsg.Value = 0;
            frmMsg.Show();

            // The tip is initialised from currentTipName before any command is added, so the tip
            // name written by the later tip command is the one in use.
            this.InitCorrectTip(currentTipName);

            // The preamble must precede every move and flank command, because each insert appends
            // at the end and the program runs in insertion order. The alignment recall comes
            // first.
            InsertAlignmentRecall(strArr[0],  strArr[0]);
            // double.ToString formats with the current culture, so the text passed to the speed
            // commands follows that culture's decimal separator.
            InsertTouchSpeedCommand(measParams.TouchSpeed.ToString());
            InsertMoveSpeedCommand(measParams.MoveSpeed.ToString());

            InsertCompensationCommand(false);
            InsertPrehitCommand(measParams.PrehitDist.ToString());
            InsertRetractCommand(measParams.RetractDist.ToString());
            // The check distance is fixed at the text "2.0" and does not come from measParams.
            InsertCheckDistCommand("2.0");

            InsertFlyMode(measParams.FlyMode, measParams.FlyRadius);

            // DCC mode is set before the tip command and before any move, so all following moves
            // are added after the mode switch.
            InsertManDCCMode(ManualDCCMode.DCCMode);

            InsertTipCommand(currentTipName, false);

            // One clearance point is reused for every flank. It is recreated before each flank
            // only when several tip angles are used.
            DrarenoBevelPoint safeDCCStPnt = new DrarenoBevelPoint();
            // When isConvexOnRightSide is false, the convex flank is measured first and the
            // concave flank second; otherwise the order is reversed. With Flanks set to Convex or
            // Concave, only one of the two blocks runs.
            if (isConvexOnRightSide == false)   // convex on left
            {
                // Scan convex first in the first one tooth program
                if (masterFlk.Flanks == FlankMode.Convex ||
                    masterFlk.Flanks == FlankMode.Both)
                {
                    // The feature name encodes the flank, tooth index 0 and the grid size. For
                    // example, 5 lines and 9 columns give "MASTERFLANK_CONVEX_DCCREFPOINTS_0_5_9".
                    dccProgFeatureName = "MASTERFLANK_CONVEX_DCCREFPOINTS_0_" 
                        + masterFlk.ConvexLinesNum.ToString() + "_" + masterFlk.ConvexColumnsNum.ToString();
                    // MeasuredData holds untyped entries, and the cast throws InvalidCastException
                    // if entry 0 is not a PointsMatrix. An empty MeasuredData fails on the index.
                    pnts = ((PointsMatrix)masterFlk.MeasuredData[0]).ConvexPoints;
                    stPnts = ((PointsMatrix)masterFlk.MeasuredData[0]).StartCVMovePoints;
                    endPnts = ((PointsMatrix)masterFlk.MeasuredData[0]).EndCVMovePoints;
                    // With several tip angles, the probe first moves above the flank's first start
                    // point at Z = ClearProbeDist. Any tip change therefore happens at clearance
                    // height, and after a change the same move is repeated with the new tip.
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt = new DrarenoBevelPoint();
                        safeDCCStPnt.X = stPnts[0].X;
                        safeDCCStPnt.Y = stPnts[0].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                        string changeTo;
                        // The tip is chosen from the first grid point, pnts[0,0]. When a change is
                        // needed, currentTipName is updated so the next flank compares against the
                        // new tip.
                        if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                        {
                            currentTipName = changeTo;
                            InsertTipCommand(currentTipName, false);
                            InsertMovePoint(safeDCCStPnt);
                        }
                    }
                    // Note: start and end points are non-mirrored 
                    if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts,
                        FlankMode.Convex, masterFlk.ConvexLinesNum, masterFlk.ConvexColumnsNum,
                        firstTipName, UseOnlyOneTipAngle,
                        ClearProbeDist, measParams.MoveOut) == false)
                    {
                        // A failed flank insertion ends the whole build here, skipping the
                        // remaining flanks, frmMsg.Hide and MarkAll.
                        return;
                    }
                    // After the flank, the probe moves back up to ClearProbeDist, so the next
                    // flank begins from clearance height.
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                        safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                    }
                }
                // Scan concave second
                if (masterFlk.Flanks == FlankMode.Concave ||
                    masterFlk.Flanks == FlankMode.Both)
                {
                    // The concave flank uses its own grid size in the feature name, for example
                    // "MASTERFLANK_CONCAVE_DCCREFPOINTS_0_4_7" for a 4x7 grid.
                    dccProgFeatureName = "MASTERFLANK_CONCAVE_DCCREFPOINTS_0_" 
                        + masterFlk.ConcaveLinesNum.ToString() + "_" + masterFlk.ConcaveColumnsNum.ToString();
                    // The concave data comes from the same PointsMatrix as the convex data, using
                    // its concave points and its CC start and end move points.
                    pnts = ((PointsMatrix)masterFlk.MeasuredData[0]).ConcavePoints;
                    stPnts =((PointsMatrix)masterFlk.MeasuredData[0]).StartCCMovePoints;
                    endPnts = ((PointsMatrix)masterFlk.MeasuredData[0]).EndCCMovePoints;
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt = new DrarenoBevelPoint();
                        safeDCCStPnt.X = stPnts[0].X;
                        safeDCCStPnt.Y = stPnts[0].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                        string changeTo;
                        // This is the same tip check as for the convex flank. Because
                        // currentTipName may already have changed on the first flank, the second
                        // flank may need no further change.
                        if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                        {
                            currentTipName = changeTo;
                            InsertTipCommand(currentTipName, false);
                            InsertMovePoint(safeDCCStPnt);
                        }
                    }
                    // The concave grid is passed with FlankMode.Concave and the concave line and
                    // column counts, which must match the dimensions of pnts.
                    if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts, FlankMode.Concave,
                        masterFlk.ConcaveLinesNum, masterFlk.ConcaveColumnsNum, firstTipName,
                        UseOnlyOneTipAngle, ClearProbeDist, measParams.MoveOut)==false)
                    {
                        // This failure stops the build in the same way as the convex flank,
                        // leaving the form shown.
                        return;
                    }
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                        safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                    }
                }
            }
            else   // convex on right
            {
                // Scan concave first in the first one tooth program
                if (masterFlk.Flanks == FlankMode.Concave ||
                    masterFlk.Flanks == FlankMode.Both)
                {
                    // With convex on the right, the concave flank comes first, and its feature
                    // name and data come from the same sources as in the left-hand case.
                    dccProgFeatureName = "MASTERFLANK_CONCAVE_DCCREFPOINTS_0_" 
                        + masterFlk.ConcaveLinesNum.ToString() + "_" + masterFlk.ConcaveColumnsNum.ToString();
                    pnts = ((PointsMatrix)masterFlk.MeasuredData[0]).ConcavePoints;
                    stPnts =((PointsMatrix)masterFlk.MeasuredData[0]).StartCCMovePoints;
                    endPnts = ((PointsMatrix)masterFlk.MeasuredData[0]).EndCCMovePoints;
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt = new DrarenoBevelPoint();
                        safeDCCStPnt.X = stPnts[0].X;
                        safeDCCStPnt.Y = stPnts[0].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                        string changeTo;

                        // The tip check uses the concave first point, because here the concave
                        // flank is the first one measured.
                        if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                        {
                            currentTipName = changeTo;
                            InsertTipCommand(currentTipName, false);
                            InsertMovePoint(safeDCCStPnt);
                        }
                    }
                    if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts, FlankMode.Concave,
                        masterFlk.ConcaveLinesNum, masterFlk.ConcaveColumnsNum, firstTipName,
                        UseOnlyOneTipAngle, ClearProbeDist, measParams.MoveOut)==false)
                    {
                        // A failure on this first flank also skips the convex flank that would
                        // follow.
                        return;
                    }
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                        safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                    }
                }
                // Scan convex second
                if (masterFlk.Flanks == FlankMode.Convex ||
                    masterFlk.Flanks == FlankMode.Both)
                {
                    // The convex flank is measured second here, reading the CV start and end move
                    // points of entry 0.
                    dccProgFeatureName = "MASTERFLANK_CONVEX_DCCREFPOINTS_0_" 
                        + masterFlk.ConvexLinesNum.ToString() + "_" + masterFlk.ConvexColumnsNum.ToString();
                    pnts = ((PointsMatrix)masterFlk.MeasuredData[0]).ConvexPoints;
                    stPnts = ((PointsMatrix)masterFlk.MeasuredData[0]).StartCVMovePoints;
                    endPnts = ((PointsMatrix)masterFlk.MeasuredData[0]).EndCVMovePoints;
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt = new DrarenoBevelPoint();
                        safeDCCStPnt.X = stPnts[0].X;
                        safeDCCStPnt.Y = stPnts[0].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                        string changeTo;

                        // The tip is checked again for the convex flank, using the tip left by the
                        // concave flank.
                        if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                        {
                            currentTipName = changeTo;
                            InsertTipCommand(currentTipName, false);
                            InsertMovePoint(safeDCCStPnt);
                        }
                    }
                    // Note: start and end points are non-mirrored 
                    if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts, FlankMode.Convex,
                        masterFlk.ConvexLinesNum, masterFlk.ConvexColumnsNum, firstTipName, UseOnlyOneTipAngle,
                        ClearProbeDist, measParams.MoveOut) == false)
                    {
                        // A failure stops the build before the hide and MarkAll steps.
                        return;
                    }
                    if (UseOnlyOneTipAngle == false) 
                    {
                        safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                        safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                        safeDCCStPnt.Z = ClearProbeDist;
                        this.InsertMovePoint(safeDCCStPnt);
                    }
                }
            }

            // The maximum is assigned the same numPnts again before the form is hidden. MarkAll is
            // reached only when every flank inserted successfully.
            frmMsg.progressBarMsg.Maximum = numPnts;
            frmMsg.Hide();
            MarkAll();
        }

		/// <summary>
		/// Public entry point that only forwards to the private builder of the multi-tooth program.
		/// </summary>
		public void CreateMasterFlankFinalDCCProgram(MasterFlank masterFlk, 
            MeasParams measParams, string firstTipName, bool UseOnlyOneTipAngle,
            double ClearProbeDist, SpiralBevelType GearType)
		{
			createMasterFlankFinalDCCProgram(masterFlk, measParams, firstTipName, 
                UseOnlyOneTipAngle, ClearProbeDist, GearType);
		}

        /// <summary>
        /// Emits the DCC program for every tooth in TeethNumbers. MeasuredData[i] is paired with
        /// TeethNumbers[i] by index, so MeasuredData needs at least as many entries as
        /// TeethNumbers. Feature names carry the value TeethNumbers[i], not the loop index. As in
        /// the one-tooth builder, a failed flank returns early, leaving the form shown and MarkAll
        /// not called.
        /// </summary>
        private void createMasterFlankFinalDCCProgram(MasterFlank masterFlk, 
            MeasParams measParams, string firstTipName, bool UseOnlyOneTipAngle, 
            double ClearProbeDist, SpiralBevelType GearType)
        {
            masterFlank = masterFlk;
            string dccProgFeatureName;
            DrarenoBevelPoint[,] pnts;
            DrarenoBevelPoint[] stPnts;
            DrarenoBevelPoint[] endPnts;
            ArrayList safePnts;

            FileInfo fileInfo = new FileInfo(measParams.AlignmentFile);
            string alignFile = fileInfo.Name;
            char[] splitter = {'.'};
            // Splits the alignment file name at the first dot, as in the one-tooth builder, so
            // strArr[0] is the name up to that dot.
            string[] strArr = alignFile.Split(splitter, 2);

            frmMsg.lblMessage.Text = "Creating part program for master gear measurement...";

            int numPnts = 0;
            if (masterFlk.Flanks == FlankMode.Both)
			{
				// The per-tooth total is multiplied by the tooth count. For example, 3 teeth with
				// 5x9 grids on both flanks give 3 * (45 + 45) = 270. An empty TeethNumbers gives 0
				// and adds only the preamble.
				numPnts = masterFlk.TeethNumbers.Length
					*(masterFlk.ConvexLinesNum * masterFlk.ConvexColumnsNum + 
					masterFlk.ConcaveLinesNum * masterFlk.ConcaveColumnsNum);
			}
			else if (masterFlk.Flanks == FlankMode.Convex)
			{
				numPnts = masterFlk.TeethNumbers.Length
					*(masterFlk.ConvexLinesNum * masterFlk.ConvexColumnsNum);
			}
			else if (masterFlk.Flanks == FlankMode.Concave)
			{
				numPnts = masterFlk.TeethNumbers.Length
					*(masterFlk.ConcaveLinesNum * masterFlk.ConcaveColumnsNum);
			}
            frmMsg.progressBarMsg.Maximum = numPnts;
            frmMsg.progressBarMsg.Minimum = 0;
            frmMsg.progressBarMsg.Value = 0;
            frmMsg.Show();

            // The tip is initialised once before the preamble. Later tip changes carry over from
            // tooth to tooth through currentTipName.
            this.InitCorrectTip(currentTipName);

            InsertAlignmentRecall(strArr[0],  strArr[0]);
			InsertTouchSpeedCommand(measParams.TouchSpeed.ToString());
			InsertMoveSpeedCommand(measParams.MoveSpeed.ToString());

			InsertCompensationCommand(false);
			InsertPrehitCommand(measParams.PrehitDist.ToString());
			InsertRetractCommand(measParams.RetractDist.ToString());
            InsertCheckDistCommand("2.0");

			InsertFlyMode(measParams.FlyMode, measParams.FlyRadius);

            InsertManDCCMode(ManualDCCMode.DCCMode);

            InsertTipCommand(currentTipName, false);

            DrarenoBevelPoint safeDCCStPnt = new DrarenoBevelPoint();
            // Each pass adds the commands for one tooth, in the order of the TeethNumbers array.
            for (int i = 0; i < masterFlk.TeethNumbers.Length; i++)
            {
                // Only for the Bevel gear type, the tooth's SafeMovePoints are inserted before its
                // flanks, so the probe goes through them before reaching that tooth.
                if (GearType == SpiralBevelType.Bevel)
                {
                    safePnts = ((PointsMatrix)masterFlk.MeasuredData[i]).SafeMovePoints;
                    InsertBevelMovePointsCommand(safePnts);
                }

                // The flank order per tooth follows isConvexOnRightSide exactly as in the
                // one-tooth builder.
                if (isConvexOnRightSide == false)   // convex on left
                {
                    // Scan convex first
                    if (masterFlank.Flanks == FlankMode.Convex ||
                        masterFlk.Flanks == FlankMode.Both)
                    {
                        // For example, tooth 7 with a 5x9 convex grid gives
                        // "MASTERFLANK_CONVEX_DCCFINALPOINTS_7_5_9".
                        dccProgFeatureName = "MASTERFLANK_CONVEX_DCCFINALPOINTS_" +
                            masterFlk.TeethNumbers[i].ToString() + "_" +
                            masterFlk.ConvexLinesNum.ToString() + "_" +
                            masterFlk.ConvexColumnsNum.ToString();

                        // The data for this tooth is read from MeasuredData[i], cast to
                        // PointsMatrix.
                        pnts = ((PointsMatrix)masterFlk.MeasuredData[i]).ConvexPoints;
                        stPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).StartCVMovePoints;
                        endPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).EndCVMovePoints;
                        if (UseOnlyOneTipAngle == false) 
                        {
                            safeDCCStPnt = new DrarenoBevelPoint();
                            safeDCCStPnt.X = stPnts[0].X;
                            safeDCCStPnt.Y = stPnts[0].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                            string changeTo;

                            // The tip is checked against the first grid point of this tooth's
                            // flank. Tip changes are therefore added only where the needed tip
                            // differs from the one left by the previous flank or tooth.
                            if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                            {
                                currentTipName = changeTo;
                                InsertTipCommand(currentTipName, false);
                                InsertMovePoint(safeDCCStPnt);
                            }
                        }
                        if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts, FlankMode.Convex,
                            masterFlk.ConvexLinesNum, masterFlk.ConvexColumnsNum, firstTipName, UseOnlyOneTipAngle,
                            ClearProbeDist, measParams.MoveOut) == false)
                        {
                            // Returning here abandons all remaining flanks and teeth. Commands
                            // already added for earlier teeth stay in the program.
                            return;
                        }
                        if (UseOnlyOneTipAngle == false)
                        {
                            safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                            safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                        }
                    }
                    // Scan concave second
                    if (masterFlk.Flanks == FlankMode.Concave ||
                        masterFlk.Flanks == FlankMode.Both)
                    {
                        // The concave feature name uses the same tooth number with the concave
                        // grid size, for example "MASTERFLANK_CONCAVE_DCCFINALPOINTS_7_4_7".
                        dccProgFeatureName =
                            "MASTERFLANK_CONCAVE_DCCFINALPOINTS_" +
                            masterFlk.TeethNumbers[i].ToString() + "_" +
                            masterFlk.ConcaveLinesNum.ToString() + "_" +
                            masterFlk.ConcaveColumnsNum.ToString();
                        pnts = ((PointsMatrix)masterFlk.MeasuredData[i]).ConcavePoints;
                        stPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).StartCCMovePoints;
                        endPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).EndCCMovePoints;
                        if (UseOnlyOneTipAngle == false) 
                        {
                            safeDCCStPnt = new DrarenoBevelPoint();
                            safeDCCStPnt.X = stPnts[0].X;
                            safeDCCStPnt.Y = stPnts[0].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                            string changeTo;

                            if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                            {
                                currentTipName = changeTo;
                                InsertTipCommand(currentTipName, false);
                                InsertMovePoint(safeDCCStPnt);
                            }
                        }
                        if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts, FlankMode.Concave,
                                masterFlk.ConcaveLinesNum, masterFlk.ConcaveColumnsNum, firstTipName,
                                UseOnlyOneTipAngle, ClearProbeDist, measParams.MoveOut) == false)
                        {
                            // A concave failure also ends the loop over the teeth.
                            return;
                        }
                        if (UseOnlyOneTipAngle == false)
                        {
                            safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                            safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                        }
                    }
                }
                else   // convex on right
                {
                    // Scan concave first
                    if (masterFlk.Flanks == FlankMode.Concave ||
                        masterFlk.Flanks == FlankMode.Both)
                    {
                        // With convex on the right, each tooth starts with the concave flank.
                        dccProgFeatureName =
                            "MASTERFLANK_CONCAVE_DCCFINALPOINTS_" +
                            masterFlk.TeethNumbers[i].ToString() + "_" +
                            masterFlk.ConcaveLinesNum.ToString() + "_" +
                            masterFlk.ConcaveColumnsNum.ToString();
                        pnts = ((PointsMatrix)masterFlk.MeasuredData[i]).ConcavePoints;
                        stPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).StartCCMovePoints;
                        endPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).EndCCMovePoints;
                        if (UseOnlyOneTipAngle == false) 
                        {
                            safeDCCStPnt = new DrarenoBevelPoint();
                            safeDCCStPnt.X = stPnts[0].X;
                            safeDCCStPnt.Y = stPnts[0].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                            string changeTo;

                            if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                            {
                                currentTipName = changeTo;
                                InsertTipCommand(currentTipName, false);
                                InsertMovePoint(safeDCCStPnt);
                            }
                        }
                        if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts, FlankMode.Concave,
                            masterFlk.ConcaveLinesNum, masterFlk.ConcaveColumnsNum, firstTipName,
                            UseOnlyOneTipAngle, ClearProbeDist, measParams.MoveOut) == false)
                        {
                            return;
                        }
                        if (UseOnlyOneTipAngle == false)
                        {
                            safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                            safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                        }
                    }
                    // Scan convex second
                    if (masterFlank.Flanks == FlankMode.Convex ||
                        masterFlk.Flanks == FlankMode.Both)
                    {
                        // The convex flank follows the concave flank for this tooth, reading the
                        // CV move points of MeasuredData[i].
                        dccProgFeatureName = "MASTERFLANK_CONVEX_DCCFINALPOINTS_" +
                            masterFlk.TeethNumbers[i].ToString() + "_" +
                            masterFlk.ConvexLinesNum.ToString() + "_" +
                            masterFlk.ConvexColumnsNum.ToString();
                        pnts = ((PointsMatrix)masterFlk.MeasuredData[i]).ConvexPoints;
                        stPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).StartCVMovePoints;
                        endPnts = ((PointsMatrix)masterFlk.MeasuredData[i]).EndCVMovePoints;
                        if (UseOnlyOneTipAngle == false) 
                        {
                            safeDCCStPnt = new DrarenoBevelPoint();
                            safeDCCStPnt.X = stPnts[0].X;
                            safeDCCStPnt.Y = stPnts[0].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                            string changeTo;

                            if (NeedChangeTip(pnts[0,0], currentTipName, out changeTo) == true)
                            {
                                currentTipName = changeTo;
                                InsertTipCommand(currentTipName, false);
                                InsertMovePoint(safeDCCStPnt);
                            }
                        }
                        if (InsertBevelFlankCommand(dccProgFeatureName, pnts, stPnts, endPnts, FlankMode.Convex,
                            masterFlk.ConvexLinesNum, masterFlk.ConvexColumnsNum, firstTipName, UseOnlyOneTipAngle,
                            ClearProbeDist, measParams.MoveOut) == false)
                        {
                            // A convex failure on any tooth stops the build without hiding the
                            // form.
                            return;
                        }
                        if (UseOnlyOneTipAngle == false)
                        {
                            safeDCCStPnt.X = stPnts[endPnts.Length - 1].X;
                            safeDCCStPnt.Y = stPnts[endPnts.Length - 1].Y;
                            safeDCCStPnt.Z = ClearProbeDist;
                            this.InsertMovePoint(safeDCCStPnt);
                        }
                    }
                }
            }
            // MarkAll runs only after every tooth completed without a failed flank.
            frmMsg.progressBarMsg.Maximum = numPnts;
            frmMsg.Hide();
            MarkAll();
        }

        public void
        InsertAlignmentRecall(string ExternalAlignFile, string AlignID)
        {
            insertAlignmentRecall(ExternalAlignFile, AlignID);
        }

        /// <summary>
        /// Appends an alignment recall whose external file ID is the file name and the alignment ID
        /// joined by a colon. For example, "ref" and "ref" give "ref:ref". Unlike the other
        /// helpers, it does not call Mark on the new command.
        /// </summary>
        private void
        insertAlignmentRecall(string ExternalAlignFile, string AlignID)
        {
            PCDLRN.Commands thisCmnds = partProgram.Commands;
            PCDLRN.Command alignCmnd;
            PCDLRN.AlignCmnd alignRecall;

            string idx = ExternalAlignFile + ":" + AlignID;
            SetInsertionAtEnd();
            alignCmnd = thisCmnds.Add(ObTypeAlignment, true);
            alignRecall = alignCmnd.AlignmentCommand;
            alignRecall.ExternalFileID = idx;
            alignRecall.ExternalID = AlignID;

            // Moving the insertion point after the new command keeps later inserts behind it.
            thisCmnds.InsertionPointAfter(alignCmnd);
        }

        /// <summary>
        /// Appends a mode command whose text is "DCC" or "Manual". For any other mode value, the
        /// command is still added and marked, but its mode text is left unset. It is returned so
        /// the caller can adjust it further.
        /// </summary>
        public PCDLRN.Command InsertManDCCMode(ManualDCCMode mode)
        {
            PCDLRN.Commands thisCmnds = partProgram.Commands;

            SetInsertionAtEnd();
            PCDLRN.Command ManDccCmnd = thisCmnds.Add(ObTypeManualDccMode, true);
            if (mode == ManualDCCMode.DCCMode)
            {
                ManDccCmnd.PutText("DCC", FieldManDccMode, 0);
            }
            else if (mode == ManualDCCMode.ManualMode)
            {
                ManDccCmnd.PutText("Manual", FieldManDccMode, 0);
            }
            ManDccCmnd.Mark();
            // The insertion point is moved after this command so the next command follows it.
            thisCmnds.InsertionPointAfter(ManDccCmnd);
            return ManDccCmnd;
        }

        /// <summary>
        /// Stores three components of data as an ARRAY variable named PntID plus "A", using only
        /// data[3], data[4] and data[5], so data must have at least 6 entries. For example,
        /// data[3..5] = 0, 0, 1 with PntID "P1" gives variable "P1A" with
        /// "ARRAY(0.0000000,0.0000000,1.0000000)".
        /// </summary>
        public PCDLRN.Command InsertVectorPointArray(double[] data, string PntID)
        {
            PCDLRN.Commands thisCmnds = partProgram.Commands;
            SetInsertionAtEnd();
            // F7 formats each value with seven decimals, and the loop appends indexes 4 and 5
            // after index 3.
            string strData = "ARRAY(" + String.Format("{0:F7}", data[3]);
            string strBuff;
            for (int i = 4; i < 6; i++)
            {
                strBuff = String.Format(",{0:F7}", data[i]);
                strData += strBuff;
            }
            strData += ")";
            strBuff = PntID + "A";
            return InsertVariableCommand(strBuff, strData);
        }

		public PCDLRN.Command InsertVectorPoint(string FeatID)
		{
			return insertVectorPoint(FeatID);
		}

        /// <summary>
        /// Appends a vector point, sets its ID to FeatID and writes "NO" into FieldVectorPointFlag
        /// at index 1. It returns null when Add returns no command. The insertion point is not
        /// moved afterwards, so the next helper's SetInsertionAtEnd is what places later commands.
        /// </summary>
        private PCDLRN.Command insertVectorPoint(string FeatID)
        {
            PCDLRN.Commands thisCmnds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCmnd = thisCmnds.Add(ObTypeVectorPoint, true);
            if (newCmnd != null)
            {
                newCmnd.ID = FeatID;
                newCmnd.PutText("NO", FieldVectorPointFlag, 1);
                newCmnd.Mark();
                return newCmnd;
            }
            return null;
        }

        /// <summary>
        /// Appends a fly mode command with "ON" or "OFF" and the radius as current-culture text,
        /// and returns null when Add fails. The insertion point is not moved after it.
        /// </summary>
        public PCDLRN.Command InsertFlyMode(bool beFlyOn, double radFly)
        {
            PCDLRN.Commands thisCmnds = partProgram.Commands;

            SetInsertionAtEnd();
            PCDLRN.Command flyCmnd = thisCmnds.Add(ObTypeFlyMode, true);
            if (flyCmnd != null)
            {
                // Fly mode
                if (beFlyOn == true)
                {
                    flyCmnd.PutText("ON", FieldFlyMode, 0);
                }
                else
                {
                    flyCmnd.PutText("OFF", FieldFlyMode, 0);
                }
                // Fly distance
                flyCmnd.PutText(radFly.ToString(), FieldFlyRadius, 0);
                flyCmnd.Mark();
                return flyCmnd;
            }
            return null;
        }

        public bool InsertLoadProbe(string ProbeFile)
        {
            return insertLoadProbe(ProbeFile);
        }

        /// <summary>
        /// Appends a load-probe command naming ProbeFile. It returns false only when Add returns
        /// null; otherwise it marks the command and moves the insertion point after it.
        /// </summary>
        private bool insertLoadProbe(string ProbeFile)
        {
            PCDLRN.Commands thisCmnds = partProgram.Commands;

            SetInsertionAtEnd();
            PCDLRN.Command probeCmnd = thisCmnds.Add(ObTypeLoadProbe, true);
            if (probeCmnd != null)
            {
                probeCmnd.PutText(ProbeFile, FieldProbeFile, 0);
                probeCmnd.Mark();
                thisCmnds.InsertionPointAfter(probeCmnd);
            }
            else
                return false;

            return true;
        }

        // This is an alternative method to measure data.
        private void InsertFreeformScanCommand()
        {
            // Appends a freeform scan command at the end without setting any of its fields and
            // without moving the insertion point.
            PCDLRN.Commands thisCmnds = partProgram.Commands;

            SetInsertionAtEnd();
            thisCmnds.Add(ObTypeFreeformScan, true);
        }

        /// <summary>
        /// Runs currentCommand synchronously and then clears isExecuting. If EXECUTE throws, the
        /// flag is left unchanged.
        /// </summary>
        private void ExecutingCommand()
        {
            currentCommand.EXECUTE();
            isExecuting = false;
        }
	}
}
