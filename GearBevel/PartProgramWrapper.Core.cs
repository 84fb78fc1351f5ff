using System;
using System.Collections;
using PCDLRN;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
    /// <summary>
    /// The core of the wrapper: the part program it writes into, the message window that shows
    /// the progress, the insertion point, execution, and the plain commands (moves, modal
    /// settings, flow control, constructions, alignments, dimensions) the screens build their
    /// part programs from. Every insert appends at the end of the program unless its name says
    /// AnyWhere, marks the new command and moves the insertion point after it.
    /// </summary>
    public partial class PartProgramWrapper
    {
        private static double DEG2RAD = GearMath.DEG2RAD;

        /// <summary>The part program in the measuring host that the commands go into.</summary>
        public PCDLRN.PartProgram partProgram;
        /// <summary>Progress window the long program builds report to.</summary>
        public FormMessage frmMsg;
        /// <summary>The two measured reference points of a bevel gear.</summary>
        public DrarenoBevelPoint RefPoint1;
        public DrarenoBevelPoint RefPoint2;
        /// <summary>The tip the program currently ends with; the tip changes start from it.</summary>
        public string currentTipName = "";
        /// <summary>Flank order of the master flank programs: the left-side flank goes first.</summary>
        public bool isConvexOnRightSide;

        private MasterFlank masterFlank;
        private bool isExecuting;
        private PCDLRN.Command currentCommand;

        public PartProgramWrapper(PCDLRN.PartProgram partProgram, FormMain main)
        {
            this.partProgram = partProgram;
            this.frmMsg = new FormMessage(main);
        }

        /// <summary>Moves the insertion point after the last command of the program.</summary>
        public void SetInsertionAtEnd()
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            if (cmds.Count > 0)
                cmds.InsertionPointAfter(cmds.Item(cmds.Count));
        }

        /// <summary>Marks every command, so that the whole program runs.</summary>
        public void MarkAll()
        {
            partProgram.Commands.MarkAll(true);
        }

        /// <summary>Lets the host redraw the part after commands were added.</summary>
        public void Refresh()
        {
            partProgram.RefreshPart();
        }

        /// <summary>Runs the marked commands; true when the run finished.</summary>
        public bool Execute()
        {
            return partProgram.EXECUTE();
        }

        /// <summary>
        /// Returns the last alignment of the program and its machine-to-part matrix (null and an
        /// untouched matrix when the program has none).
        /// </summary>
        public PCDLRN.AlignCmnd GetLastAlignMatrix(ref PCDLRN.DmisMatrix matrix)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            for (int i = cmds.Count; i >= 1; i--)
            {
                PCDLRN.Command cmd = cmds.Item(i);
                if (cmd.IsAlignment)
                {
                    PCDLRN.AlignCmnd align = cmd.AlignmentCommand;
                    matrix = align.MachineToPartMatrix;
                    return align;
                }
            }
            return null;
        }

        /// <summary>Removes the feature with the given ID, if the program has one.</summary>
        public bool DeleteFeature(string featID)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            for (int i = 1; i <= cmds.Count; i++)
            {
                PCDLRN.Command cmd = cmds.Item(i);
                if (cmd.ID == featID)
                {
                    cmd.Remove();
                    return true;
                }
            }
            return false;
        }

        // Appends a command of the given type, or returns null when the host refuses it.
        private PCDLRN.Command addAtEnd(OBTYPE type)
        {
            SetInsertionAtEnd();
            return partProgram.Commands.Add(type, true);
        }

        // Marks the command and moves the insertion point after it.
        private PCDLRN.Command finish(PCDLRN.Command cmd)
        {
            if (cmd != null)
            {
                cmd.Mark();
                partProgram.Commands.InsertionPointAfter(cmd);
            }
            return cmd;
        }

        #region Moves and points

        /// <summary>Move to data[0..2]; the caller may replace the values with expressions.</summary>
        public PCDLRN.Command InsertMovePoint(double[] data)
        {
            PCDLRN.Command movePoint = addAtEnd(OBTYPE.MOVE_TO_POINT);
            if (movePoint == null)
                return null;
            movePoint.PutText(data[0].ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, 1);
            movePoint.PutText(data[1].ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, 1);
            movePoint.PutText(data[2].ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, 1);
            return finish(movePoint);
        }

        public PCDLRN.Command InsertMovePoint(DrarenoBevelPoint mvPoint)
        {
            return InsertMovePoint(new double[] { mvPoint.X, mvPoint.Y, mvPoint.Z });
        }

        /// <summary>Move to the point given by three expressions, evaluated when the program runs.</summary>
        public PCDLRN.Command InsertMovePoint(string x, string y, string z)
        {
            PCDLRN.Command movePoint = addAtEnd(OBTYPE.MOVE_TO_POINT);
            if (movePoint == null)
                return null;
            movePoint.SetExpression(x, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_X, 0);
            movePoint.SetExpression(y, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Y, 0);
            movePoint.SetExpression(z, ENUM_FIELD_TYPES.ENUM_FIELD_GOTO_Z, 0);
            return finish(movePoint);
        }

        /// <summary>Vector point at data[0..2] with the direction data[3..5].</summary>
        public PCDLRN.Command InsertVectorPoint(double[] data, string pntID)
        {
            return insertVectorPoint(new DrarenoBevelPoint(data[0], data[1], data[2], data[3], data[4], data[5]), pntID);
        }

        #endregion

        #region Modal settings

        public PCDLRN.Command InsertMoveSpeedCommand(string speed)
        {
            return insertSpeed(OBTYPE.MOVE_SPEED, speed);
        }

        public PCDLRN.Command InsertTouchSpeedCommand(string speed)
        {
            return insertSpeed(OBTYPE.TOUCH_SPEED, speed);
        }

        public PCDLRN.Command InsertScanSpeedCommand(string speed)
        {
            return insertSpeed(OBTYPE.SCAN_SPEED, speed);
        }

        public PCDLRN.Command InsertPrehitCommand(string distance)
        {
            return insertDistance(OBTYPE.PREHIT, distance);
        }

        public PCDLRN.Command InsertRetractCommand(string distance)
        {
            return insertDistance(OBTYPE.RETRACT, distance);
        }

        public PCDLRN.Command InsertCheckDistCommand(string distance)
        {
            return insertDistance(OBTYPE.CHECK_DISTANCE, distance);
        }

        /// <summary>Scan point density (points per unit length).</summary>
        public PCDLRN.Command InsertPointDensityCommand(string density)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.POINT_DENSITY);
            if (cmd == null)
                return null;
            cmd.PutText(density, ENUM_FIELD_TYPES.OBF_FLD_POINT_DENSITY, 0);
            return finish(cmd);
        }

        /// <summary>Probe compensation on or off.</summary>
        public PCDLRN.Command InsertCompensationCommand(bool on)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.PROBE_COMPENSATION);
            if (cmd == null)
                return null;
            PCDLRN.ModalCmd modal = (PCDLRN.ModalCmd)cmd.ModalCommand;
            modal.On = on;
            return finish(cmd);
        }

        // The value text is parsed with the current culture, as the screens wrote it.
        private PCDLRN.Command insertSpeed(OBTYPE type, string speed)
        {
            PCDLRN.Command cmd = addAtEnd(type);
            if (cmd == null)
                return null;
            PCDLRN.ModalCmd modal = (PCDLRN.ModalCmd)cmd.ModalCommand;
            modal.Speed = Convert.ToDouble(speed);
            return finish(cmd);
        }

        private PCDLRN.Command insertDistance(OBTYPE type, string distance)
        {
            PCDLRN.Command cmd = addAtEnd(type);
            if (cmd == null)
                return null;
            PCDLRN.ModalCmd modal = (PCDLRN.ModalCmd)cmd.ModalCommand;
            modal.DISTANCE = Convert.ToDouble(distance);
            return finish(cmd);
        }

        #endregion

        #region Flow control and comments

        /// <summary>Opens an IF block; the commands up to InsertIfEndCommand run when cond holds.</summary>
        public PCDLRN.Command InsertIfCommand(string cond)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.IF_BLOCK);
            if (cmd == null)
                return null;
            cmd.PutText(cond, ENUM_FIELD_TYPES.OBF_FLD_EXPRESSION, 0);
            return finish(cmd);
        }

        public PCDLRN.Command InsertIfEndCommand()
        {
            return finish(addAtEnd(OBTYPE.END_IF));
        }

        public PCDLRN.Command InsertElseCommand()
        {
            return finish(addAtEnd(OBTYPE.ELSE_BLOCK));
        }

        public PCDLRN.Command InsertElseEndCommand()
        {
            return finish(addAtEnd(OBTYPE.END_ELSE));
        }

        /// <summary>
        /// Opens a WHILE loop on cond, or, with isEnd, closes the loop opened last (cond unused).
        /// </summary>
        public PCDLRN.Command InsertWhileCommand(string cond, bool isEnd)
        {
            if (isEnd)
                return finish(addAtEnd(OBTYPE.END_WHILE));
            PCDLRN.Command cmd = addAtEnd(OBTYPE.WHILE_BLOCK);
            if (cmd == null)
                return null;
            cmd.PutText(cond, ENUM_FIELD_TYPES.OBF_FLD_EXPRESSION, 0);
            return finish(cmd);
        }

        /// <summary>
        /// Yes/no question to the operator. Its ID is C1, so the answer reads as C1.INPUT in the
        /// conditions that follow.
        /// </summary>
        public PCDLRN.Command InsertYESNOComment(string comment)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.COMMENT_CMND);
            if (cmd == null)
                return null;
            PCDLRN.Comment comm = (PCDLRN.Comment)cmd.CommentCommand;
            comm.CommentType = ENUM_PCD_COMMENT_TYPES.PCD_YESNO_COMMENT;
            cmd.ID = "C1";
            cmd.PutText(comment, ENUM_FIELD_TYPES.OBF_FLD_COMMENT, 1);
            return finish(cmd);
        }

        #endregion

        #region Features and constructions

        /// <summary>Generic feature; the caller fills in its values or expressions.</summary>
        public PCDLRN.Command InsertGenericFeat(string featID)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.GENERIC_FEATURE);
            if (cmd == null)
                return null;
            cmd.ID = featID;
            return finish(cmd);
        }

        /// <summary>Constructed point of the given type (origin, mid point, ...).</summary>
        public PCDLRN.Command InsertConstPoint(string featID, OBTYPE type)
        {
            PCDLRN.Command cmd = addAtEnd(type);
            if (cmd == null)
                return null;
            cmd.ID = featID;
            return finish(cmd);
        }

        public PCDLRN.Command InsertConstPlane(string featID, OBTYPE type)
        {
            return InsertConstPoint(featID, type);
        }

        /// <summary>Mid point constructed from two features.</summary>
        public PCDLRN.Command InsertConstMidPnt(string featID, string feat1, string feat2)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.CONST_MID_PNT);
            if (cmd == null)
                return null;
            cmd.ID = featID;
            PCDLRN.FeatCmd feat = cmd.FeatureCommand;
            feat.AddInputFeat(feat1);
            feat.AddInputFeat(feat2);
            return finish(cmd);
        }

        /// <summary>Best fit circle construction; the caller sets its inputs and values.</summary>
        public PCDLRN.Command InsertBestFitCircle()
        {
            return finish(addAtEnd(OBTYPE.CONST_BF_CIRCLE));
        }

        /// <summary>Basic scan of the given type and sub type; null when the host refuses it.</summary>
        public PCDLRN.Command InsertBasicScanCommand(string scanID, long type, long subType)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.BASIC_SCAN);
            if (cmd == null)
                return null;
            cmd.ID = scanID;
            cmd.PutText(type.ToString(), ENUM_FIELD_TYPES.OBF_FLD_SCAN_TYPE, 0);
            cmd.PutText(subType.ToString(), ENUM_FIELD_TYPES.OBF_FLD_SCAN_SUBTYPE, 0);
            return finish(cmd);
        }

        /// <summary>
        /// Plane of hitNum hits (DCC or manual). With useVectors the hits take their nominal
        /// values from the caller; WShft only chooses the side the probe comes from.
        /// </summary>
        public PCDLRN.Command InsertPlaneCommmand(int hitNum, string featID, bool WShft, bool useVectors)
        {
            return insertHitFeature(OBTYPE.OB_PLANE, OBTYPE.OB_END_MEAS, hitNum, featID, WShft, useVectors);
        }

        public PCDLRN.Command InsertPlaneCommand(int hitNum, string featID, bool WShft)
        {
            return insertHitFeature(OBTYPE.OB_PLANE, OBTYPE.OB_END_MEAS, hitNum, featID, WShft, false);
        }

        /// <summary>Circle of hitNum hits; Out measures an outside (boss) circle.</summary>
        public PCDLRN.Command InsertCircleCommmand(int hitNum, string featID, bool Out, bool useVectors)
        {
            return insertHitFeature(OBTYPE.OB_CIRCLE, OBTYPE.OB_END_MEAS, hitNum, featID, Out, useVectors);
        }

        // A feature block: start command, a safe-plane move where the hits use vectors, its hits
        // (an outside circle gets a safe-plane move between hits, as the callers step through the
        // block), end command. The insertion point ends after the block.
        private PCDLRN.Command insertHitFeature(OBTYPE start, OBTYPE end, int hitNum, string featID, bool Out, bool useVectors)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand = addAtEnd(start);
            if (newCommand == null)
                return null;
            newCommand.ID = featID;
            newCommand.SetToggleString(Out ? 1 : 2, ENUM_FIELD_TYPES.OBF_FLD_INOUT, 0);
            newCommand.SetToggleString(useVectors ? 2 : 1, ENUM_FIELD_TYPES.OBF_FLD_BEST_FIT_MODE, 0);
            newCommand.PutText(hitNum.ToString(), ENUM_FIELD_TYPES.OBF_FLD_CYLINDER_ATTEMPTS, 0);
            if (useVectors)
                cmds.Add(OBTYPE.MOVE_TO_SAFE_PLANE, true);
            for (int i = 0; i < hitNum; i++)
            {
                if (i > 0 && Out && start == OBTYPE.OB_CIRCLE)
                    cmds.Add(OBTYPE.MOVE_TO_SAFE_PLANE, true);
                cmds.Add(OBTYPE.HIT_CMND, true);
            }
            PCDLRN.Command endCommand = cmds.Add(end, true);
            newCommand.Mark();
            cmds.InsertionPointAfter(endCommand);
            return newCommand;
        }

        #endregion

        #region Alignments and dimensions

        // "XPLUS", "YAXIS", "ZPLUS", ... : the axis is named by its first letter.
        private static ENUM_AXIS_TYPE axisOf(string axis)
        {
            switch (axis.Trim().ToUpper()[0])
            {
                case 'X': return ENUM_AXIS_TYPE.AXIS_X;
                case 'Y': return ENUM_AXIS_TYPE.AXIS_Y;
                default: return ENUM_AXIS_TYPE.AXIS_Z;
            }
        }

        /// <summary>
        /// Starts an alignment alignID. With useInitAlign it starts from initID (a recalled
        /// "file:ID" or an alignment of the program), otherwise from the machine axes.
        /// </summary>
        public PCDLRN.Command InsertStartupAlign(string initID, string alignID, bool useInitAlign)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.MNT_ALIGN);
            if (cmd == null)
                return null;
            cmd.ID = alignID;
            if (useInitAlign)
                cmd.AlignmentCommand.InitID = initID;
            return finish(cmd);
        }

        public PCDLRN.Command InsertEndAlign()
        {
            return finish(addAtEnd(OBTYPE.END_ALIGN));
        }

        /// <summary>Levels the given axis to the feature's direction.</summary>
        public PCDLRN.Command InsertLevelAlign(string axis, string featID)
        {
            return insertAlignStep(OBTYPE.ALIGN_IJK_Z, axis, featID);
        }

        /// <summary>Sets the origin of the given axis on the feature.</summary>
        public PCDLRN.Command InsertTranslateAlign(string axis, string featID)
        {
            return insertAlignStep(OBTYPE.MNT_ALIGN_TX, axis, featID);
        }

        /// <summary>Rotates axis to the line from feat1 to feat2, about the axis about.</summary>
        public PCDLRN.Command InsertRotateCircleAlign(string axis, string feat1, string feat2, string about)
        {
            PCDLRN.Command cmd = insertAlignStep(OBTYPE.OBTYPE_CIRCLE_LINE, axis, feat1);
            if (cmd != null)
            {
                PCDLRN.AlignCmnd align = cmd.AlignmentCommand;
                align.FeatID2 = feat2;
                align.AboutAxis = axisOf(about);
            }
            return cmd;
        }

        /// <summary>Rotates the alignment about the axis by angle degrees (an expression).</summary>
        public PCDLRN.Command InsertRotateOffsetAlign(string axis, string angle)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.MNT_ALIGN_ROTATE_OFFSET);
            if (cmd == null)
                return null;
            cmd.AlignmentCommand.AboutAxis = axisOf(axis);
            cmd.SetExpression(angle, ENUM_FIELD_TYPES.OBF_FLD_ALIGN_OFFSET_ANGLE, 0);
            return finish(cmd);
        }

        private PCDLRN.Command insertAlignStep(OBTYPE type, string axis, string featID)
        {
            PCDLRN.Command cmd = addAtEnd(type);
            if (cmd == null)
                return null;
            PCDLRN.AlignCmnd align = cmd.AlignmentCommand;
            align.FeatID = featID;
            align.AXIS = axisOf(axis);
            return finish(cmd);
        }

        /// <summary>
        /// Diameter (location D) dimension dimID of the feature featID against the nominal, in the
        /// unit "MM" or "IN".
        /// </summary>
        public PCDLRN.Command InsertLocationDDim(string dimID, string featID, string unit, string nominal)
        {
            PCDLRN.Command cmd = addAtEnd(OBTYPE.DIMENSION_LOCATION_D);
            if (cmd == null)
                return null;
            cmd.PutText(dimID, ENUM_FIELD_TYPES.OBF_FLD_CMD_ID, 0);
            cmd.PutText(featID, ENUM_FIELD_TYPES.OBF_FLD_DIM_SLTN_ID1, 1);
            cmd.PutText(unit, ENUM_FIELD_TYPES.OBF_FLD_DIM_UNITS, 0);
            cmd.PutText(nominal, ENUM_FIELD_TYPES.OBF_FLD_DIM_NOMINAL, 0);
            return finish(cmd);
        }

        #endregion

        #region Tips of the bevel programs

        /// <summary>
        /// Starts the tip bookkeeping of a program from tipName: the tip the program is set to
        /// before its first tip command.
        /// </summary>
        public void InitCorrectTip(string tipName)
        {
            currentTipName = (tipName == null) ? "" : tipName;
        }

        /// <summary>
        /// True when the point was given another tip than tipName (see
        /// DrarenoBevelPoint.CalcBestTip); changeTo is that tip, or tipName when no change is due.
        /// </summary>
        public bool NeedChangeTip(DrarenoBevelPoint pnt, string tipName, out string changeTo)
        {
            changeTo = tipName;
            if (pnt == null || pnt.Tip == null || pnt.Tip.Name == null || pnt.Tip.Name == "")
                return false;
            if (pnt.Tip.Name == tipName)
                return false;
            changeTo = pnt.Tip.Name;
            return true;
        }

        #endregion
            #region Bevel flank and pitch features

        /// <summary>
        /// Public entry for the one-tooth master flank program; it forwards every argument
        /// unchanged.
        /// </summary>
        public void CreateMasterFlankDCCOneToothProgram(MasterFlank masterFlk,
            MeasParams measParams, string firstTipName, bool UseOnlyOneTipAngle,
            double ClearProbeDist, SpiralBevelType GearType)
        {
            createMasterFlankDCCOneToothProgram(masterFlk, measParams, firstTipName,
                UseOnlyOneTipAngle, ClearProbeDist, GearType);
        }

        /// <summary>
        /// One feature featID holding the grid of one flank, row by row: a move to the row's start
        /// point, the row's hits, a move to the row's end point and, with moveOut, a rise to the
        /// clearance height ClearProbeDist. With a single tip angle the grid is measured with
        /// firstTipName. Each hit advances the progress bar. False when the host refuses a command.
        /// </summary>
        public bool InsertBevelFlankCommand(string featID, DrarenoBevelPoint[,] pnts,
            DrarenoBevelPoint[] stPnts, DrarenoBevelPoint[] endPnts, FlankMode flank,
            int lines, int columns, string firstTipName, bool UseOnlyOneTipAngle,
            double ClearProbeDist, bool moveOut)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            if (UseOnlyOneTipAngle && currentTipName != firstTipName)
            {
                currentTipName = firstTipName;
                InsertTipCommand(currentTipName, false);
            }
            PCDLRN.Command feature = addAtEnd(OBTYPE.SET_CMND);
            if (feature == null)
                return false;
            feature.ID = featID;
            int rows = Math.Min(lines, pnts.GetLength(0));
            int cols = Math.Min(columns, pnts.GetLength(1));
            for (int r = 0; r < rows; r++)
            {
                if (r < stPnts.Length)
                    InsertBevelMovePoint(stPnts[r], cmds).Mark();
                for (int c = 0; c < cols; c++)
                {
                    InsertBevelHitPoint(pnts[r, c], cmds).Mark();
                    if (frmMsg.progressBarMsg.Value < frmMsg.progressBarMsg.Maximum)
                        frmMsg.progressBarMsg.Value++;
                }
                if (r < endPnts.Length)
                {
                    InsertBevelMovePoint(endPnts[r], cmds).Mark();
                    if (moveOut)
                    {
                        DrarenoBevelPoint up = new DrarenoBevelPoint(endPnts[r].X, endPnts[r].Y,
                            ClearProbeDist, endPnts[r].I, endPnts[r].J, endPnts[r].K);
                        InsertBevelMovePoint(up, cmds).Mark();
                    }
                }
            }
            PCDLRN.Command end = cmds.Add(OBTYPE.OB_END_MEAS, true);
            feature.Mark();
            cmds.InsertionPointAfter(end);
            return true;
        }

        /// <summary>
        /// One feature featID with two hits per tooth, the left-side flank first (convex first
        /// when the convex flank is on the left), each between its start and end move; a tooth's
        /// safe move point, where given, comes before its hits. The i-th entries of the lists
        /// belong to the i-th tooth.
        /// </summary>
        private bool insertBevelPitchCommands(string featID, ArrayList hitCVPoints,
            ArrayList startCVMovePoints, ArrayList endCVMovePoints, ArrayList hitCCPoints,
            ArrayList startCCMovePoints, ArrayList endCCMovePoints, ArrayList SaveMovePoints,
            string firstTipName, bool isConvexOnRightSide, bool UseSingleTipAngle,
            double ClearProbeDist)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            if (currentTipName != firstTipName)
            {
                currentTipName = firstTipName;
                InsertTipCommand(currentTipName, false);
            }
            PCDLRN.Command feature = addAtEnd(OBTYPE.SET_CMND);
            if (feature == null)
                return false;
            feature.ID = featID;
            int teeth = Math.Min(hitCVPoints.Count, hitCCPoints.Count);
            for (int i = 0; i < teeth; i++)
            {
                if (SaveMovePoints != null && i < SaveMovePoints.Count)
                    InsertBevelMovePoint((DrarenoBevelPoint)SaveMovePoints[i], cmds).Mark();
                for (int side = 0; side < 2; side++)
                {
                    bool convex = (side == 0) != isConvexOnRightSide;
                    ArrayList st = convex ? startCVMovePoints : startCCMovePoints;
                    ArrayList hit = convex ? hitCVPoints : hitCCPoints;
                    ArrayList end = convex ? endCVMovePoints : endCCMovePoints;
                    if (i < st.Count)
                        InsertBevelMovePoint((DrarenoBevelPoint)st[i], cmds).Mark();
                    InsertBevelHitPoint((DrarenoBevelPoint)hit[i], cmds).Mark();
                    if (i < end.Count)
                        InsertBevelMovePoint((DrarenoBevelPoint)end[i], cmds).Mark();
                }
            }
            PCDLRN.Command last = cmds.Add(OBTYPE.OB_END_MEAS, true);
            feature.Mark();
            cmds.InsertionPointAfter(last);
            return true;
        }

        #endregion
    }
}
