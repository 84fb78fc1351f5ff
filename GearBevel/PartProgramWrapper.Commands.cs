/*
 * Builds measurement commands in an open part program through the PCDLRN automation objects:
 * comments, variables, tips, clearance-plane settings and moves, vector and move points, alignment
 * saves, a 2D distance dimension and cylinder features with their hits. Most methods follow one
 * pattern on the Commands collection of the partProgram field. They call SetInsertionAtEnd, Add a
 * command of a given OBTYPE, and fill its fields through PutText, SetToggleString or a typed
 * sub-object. They then Mark it and move the insertion point after it. The AnyWhere variants and
 * the list-based move-point helper skip SetInsertionAtEnd, and the two single-point bevel helpers
 * take the Commands collection from the caller. The cylinder builders call the comment, tip and
 * clearance helpers between their hits, so those commands sit inside the hit sequence before
 * END_CYLINDER closes it.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using PCDLRN;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
    public partial class PartProgramWrapper
    {
        /// <summary>
        /// Appends a 2D dimension between two features and returns it, or returns null when Add
        /// fails. DimID goes into the command ID. Feat1, Feat2 and the text "(CENTER TO CENTER)"
        /// fill slots 1, 2 and 3 of the same field type. The toggle choices, the "10.00" tolerance
        /// text and "M" are fixed, so every call yields the same settings apart from the three
        /// names.
        /// </summary>
        public PCDLRN.Command InsertDimension2DDistance(string DimID, string Feat1, string Feat2) 
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand = null;
            SetInsertionAtEnd();
            newCommand = cmds.Add(OBTYPE.DIMENSION_2D, true);
            if (newCommand != null) {
                newCommand.PutText(DimID, ENUM_FIELD_TYPES.OBF_FLD_CMD_ID, 0);
                newCommand.PutText(Feat1, ENUM_FIELD_TYPES.OBF_FLD_DIM_SLTN_ID1, 1);
                newCommand.PutText(Feat2, ENUM_FIELD_TYPES.OBF_FLD_DIM_SLTN_ID1, 2);
                newCommand.PutText("(CENTER TO CENTER)", ENUM_FIELD_TYPES.OBF_FLD_DIM_SLTN_ID1, 3);
                newCommand.SetToggleString(2, ENUM_FIELD_TYPES.OBS_DIM_SIZE_OR_RADIUS, 0);
                newCommand.SetToggleString(1, ENUM_FIELD_TYPES.OBS_REF_ANGLE, 0);
                newCommand.SetToggleString(2, ENUM_FIELD_TYPES.OBS_REL_POSTN, 0);
                newCommand.SetToggleString(1, ENUM_FIELD_TYPES.OBS_OTD_NOMI, 0);
                newCommand.SetToggleString(1, ENUM_FIELD_TYPES.OBS_GUT_EINH, 0);
                newCommand.PutText("10.00", ENUM_FIELD_TYPES.OBF_FLD_GUT_OTOL, 0);
                newCommand.SetToggleString(3, ENUM_FIELD_TYPES.OBS_GUT_OTOL, 0);
                newCommand.PutText("M", ENUM_FIELD_TYPES.OBF_FLD_GUT_ARTAB, 0);
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Adds a tip command whose direction is given by data[0..2]. Each component is written
        /// with 7 decimals, so 0.5 becomes "0.5000000". HasWrist only chooses the ID, "T1A0B0" or
        /// "TIP1"; tipFeatureExists is not read.
        /// </summary>
        public PCDLRN.Command InsertTipCommand(double[] data, bool HasWrist, bool tipFeatureExists) 
        {             
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand = null;            
            SetInsertionAtEnd();
            // data needs at least three elements, or IndexOutOfRangeException is thrown before any
            // command is added. F7 formatting follows the current culture, so the decimal
            // separator may be a comma.
            string tX = string.Format("{0:F7}", data[0]);
            string tY = string.Format("{0:F7}", data[1]);
            string tZ = string.Format("{0:F7}", data[2]);
            newCommand = cmds.Add(OBTYPE.TIP_CMND, true);
            if (newCommand != null) {
                if (HasWrist) {
                    newCommand.PutText("T1A0B0", ENUM_FIELD_TYPES.OBF_FLD_CMD_ID, 0);
                } else {
                    newCommand.PutText("TIP1", ENUM_FIELD_TYPES.OBF_FLD_CMD_ID, 0);
                }
                newCommand.PutText(tX, ENUM_FIELD_TYPES.OBF_FLD_TIP_X, 0);
                newCommand.PutText(tY, ENUM_FIELD_TYPES.OBF_FLD_TIP_Y, 0);
                newCommand.PutText(tZ, ENUM_FIELD_TYPES.OBF_FLD_TIP_Z, 0);
                newCommand.PutText("0", ENUM_FIELD_TYPES.OBF_FLD_TIP_DIAMETER, 0);
                // The same fields are then rewritten with the text 0, 0, 1 and 0, so that is what
                // they hold as text. The direction from data reaches the command only through the
                // SetExpression calls that follow.
                newCommand.PutText("0", ENUM_FIELD_TYPES.OBF_FLD_TIP_X, 0);
                newCommand.PutText("0", ENUM_FIELD_TYPES.OBF_FLD_TIP_Y, 0);
                newCommand.PutText("1", ENUM_FIELD_TYPES.OBF_FLD_TIP_Z, 0);
                newCommand.PutText("0", ENUM_FIELD_TYPES.OBF_FLD_TIP_DIAMETER, 0);
                // Each expression is the same F7 string as above; for example, data {0, 0.7071068,
                // 0.7071068} gives X "0.0000000" and Y and Z "0.7071068".
                newCommand.SetExpression(tX, ENUM_FIELD_TYPES.OBF_FLD_TIP_X, 0);
                newCommand.SetExpression(tY, ENUM_FIELD_TYPES.OBF_FLD_TIP_Y, 0);
                newCommand.SetExpression(tZ, ENUM_FIELD_TYPES.OBF_FLD_TIP_Z, 0);
                newCommand.SetExpression("0", ENUM_FIELD_TYPES.OBF_FLD_TIP_DIAMETER, 0);
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Walks two Parent links up from the part program to reach the Application that owns it;
        /// insertTipCommand uses it to activate the application before execution.
        /// </summary>
        public PCDLRN.Application GetApplication() {
            return partProgram.Parent.Parent;
        }

        /// <summary>
        /// Passes both arguments unchanged to insertTipCommand and returns its command.
        /// </summary>
        public PCDLRN.Command InsertTipCommand(string tipID, bool action)
        {
            return insertTipCommand(tipID, action);
        }

        /// <summary>
        /// Appends a tip command selecting tipID. With action false it only adds the command, marks
        /// it and moves the insertion point. With action true it first removes a trailing tip
        /// command, so repeated calls do not stack tip selections at the end. It then runs the new
        /// command on a worker thread and moves the insertion point only after that finishes.
        /// </summary>
        private PCDLRN.Command insertTipCommand(string tipID, bool action)
        {
            PCDLRN.Application app = GetApplication();
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand = null;
            SetInsertionAtEnd();
            if (action) {
                // Item is indexed here by Count, so the lookup targets the final command in the
                // collection.
                if (cmds.Item(cmds.Count).Type == OBTYPE.TIP_CMND) {
                    cmds.Item(cmds.Count).Remove();
                }

                newCommand = cmds.Add(OBTYPE.TIP_CMND, true);
                // The cast to ActiveTip exposes TipID, which selects the tip by name instead of
                // through the field writes the array overload uses.
                PCDLRN.ActiveTip tip = (PCDLRN.ActiveTip)newCommand.ActiveTipCommand;
                tip.TipID = tipID;
                newCommand.Mark();

                // isExecuting is set true before the thread starts so the wait loop below runs.
                // currentCommand is assigned first so it is in place when ExecutingCommand begins.
                isExecuting = true;
                currentCommand = newCommand;
                app.SetActive();

                ThreadStart threadStart = new ThreadStart(ExecutingCommand);
                Thread t = new Thread(threadStart);
                t.Start();

                // Busy-waits on the UI thread, pumping Windows messages with DoEvents so forms
                // stay responsive. It leaves only once isExecuting becomes false; if it never
                // does, this call never returns.
                while (isExecuting) {
                    System.Windows.Forms.Application.DoEvents();
                }
                cmds.InsertionPointAfter(newCommand);
            } else {
                newCommand = cmds.Add(OBTYPE.TIP_CMND, true);
                PCDLRN.ActiveTip tip = (PCDLRN.ActiveTip)newCommand.ActiveTipCommand;
                tip.TipID = tipID;
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
            }
            return newCommand;
        }

        /// <summary>
        /// Appends a variable command with VarID and InitVal written at index 1 of their fields and
        /// returns it, or returns null when Add fails. Unlike most inserters here, it does not move
        /// the insertion point past the new command.
        /// </summary>
        public PCDLRN.Command InsertVariableCommand(string VarID, string InitVal) {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.VARIABLE_CMND, true);
            if (newCommand != null) {
                newCommand.PutText(VarID, ENUM_FIELD_TYPES.OBF_FLD_VARIABLE_ID, 1);
                newCommand.PutText(InitVal, ENUM_FIELD_TYPES.OBF_FLD_VARIABLE_VAL, 1);
                newCommand.Mark();
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Adds a move-to-clearance-plane command without calling SetInsertionAtEnd, so it goes
        /// wherever the Commands insertion point currently is. It returns false only when Add gives
        /// null.
        /// </summary>
        public bool InsertClearPlaneMoveAnyWhere() {
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.MOVE_TO_SAFE_PLANE, true);
            if (newCommand != null) {
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same steps as InsertClearPlaneMoveAnyWhere except SetInsertionAtEnd runs first.
        /// InsertCylinderCommmand and InsertExternalCylinderCommmand call this between adding the
        /// cylinder command and its hits.
        /// </summary>
        public bool InsertClearPlaneMove() {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.MOVE_TO_SAFE_PLANE, true);
            if (newCommand != null) {
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return true;
            }
            return false;
        }

        public bool InsertClearPlaneAnyWhere(int axis, string clrHeight, int pass, string passHeight)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.CLEAR_PLANE, true);
            if (newCommand != null) {
                PCDLRN.ModalCmd modal = (PCDLRN.ModalCmd)newCommand.ModalCommand;
                modal.ClearPlane = (ENUM_PLANE_TYPE)axis;
                modal.PassPlane = (ENUM_PLANE_TYPE)pass;
                modal.DISTANCE = Convert.ToDouble(clrHeight);
                modal.Distance2 = Convert.ToDouble(passHeight);
                cmds.InsertionPointAfter(newCommand);
                return true;
            }            
            return false;
        }

        /// <summary>
        /// Forwards to insertClearPlane, which differs from InsertClearPlaneAnyWhere only by
        /// calling SetInsertionAtEnd before Add.
        /// </summary>
        public bool InsertClearPlane(int axis, string clrHeight, int pass, string passHeight)
        {
            return insertClearPlane(axis, clrHeight, pass, passHeight);
        }

        private bool insertClearPlane(int axis, string clrHeight, int pass, string passHeight) {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.CLEAR_PLANE, true);
            if (newCommand != null) {
                PCDLRN.ModalCmd modal = (PCDLRN.ModalCmd)newCommand.ModalCommand;
                modal.ClearPlane = (ENUM_PLANE_TYPE)axis;
                modal.PassPlane = (ENUM_PLANE_TYPE)pass;
                // A parse failure here throws after Add has already put the command in the
                // program, so it stays with the plane types set but without these distances.
                modal.DISTANCE = Convert.ToDouble(clrHeight);
                modal.Distance2 = Convert.ToDouble(passHeight);
                cmds.InsertionPointAfter(newCommand);
                return true;
            }            
            return false;
        }

        /// <summary>
        /// Forwards to insertPlaneMove, whose steps match InsertClearPlaneMove.
        /// </summary>
        public bool InsertPlaneMove()
        {
            return insertPlaneMove();
        }

        private bool insertPlaneMove() {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.MOVE_TO_SAFE_PLANE, true);
            if (newCommand != null) {
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return true;
            }            
            return false;
        }

        /// <summary>
        /// Adds an operator note (PCD_OPER_NOTE) with the text at index 1 of the comment field. It
        /// reports success as a bool instead of returning the command.
        /// </summary>
        public bool insertOperatorComment1(string comment) {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.COMMENT_CMND, true);
            if (newCommand != null) {
                PCDLRN.Comment comm = (PCDLRN.Comment)newCommand.CommentCommand;
                comm.CommentType = ENUM_PCD_COMMENT_TYPES.PCD_OPER_NOTE;
                newCommand.PutText(comment, ENUM_FIELD_TYPES.OBF_FLD_COMMENT, 1);
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return true;
            }            
            return false;
        }

        /// <summary>
        /// Same steps as InsertOperatorComment, but the comment is typed as a documentation
        /// comment; returns the command or null.
        /// </summary>
        public PCDLRN.Command InsertDocumentComment(string comment) {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.COMMENT_CMND, true);
            if (newCommand != null) {
                PCDLRN.Comment comm = (PCDLRN.Comment)newCommand.CommentCommand;
                comm.CommentType = PCDLRN.ENUM_PCD_COMMENT_TYPES.PCD_DOCU_COMMENT;
                newCommand.PutText(comment, ENUM_FIELD_TYPES.OBF_FLD_COMMENT, 1);
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Despite its name, this sets the type to PCD_PROGRAM_COMMENT; insertOperatorComment1 is
        /// the one that writes PCD_OPER_NOTE. InsertCylinderCommmand calls this between hits when
        /// it changes tips.
        /// </summary>
        public PCDLRN.Command InsertOperatorComment(string comment) {            
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.COMMENT_CMND, true);
            if (newCommand != null) {
                PCDLRN.Comment comm = (PCDLRN.Comment)newCommand.CommentCommand;
                comm.CommentType = ENUM_PCD_COMMENT_TYPES.PCD_PROGRAM_COMMENT;
                newCommand.PutText(comment, ENUM_FIELD_TYPES.OBF_FLD_COMMENT, 1);
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Forwards to insertVectorPoint.
        /// </summary>
        public PCDLRN.Command InsertVectorPoint(DrarenoBevelPoint bvPoint, string pntID) {
            return insertVectorPoint(bvPoint, pntID);
        }

        /// <summary>
        /// Appends a vector point named pntID. The nominal move fields and the vector fields get
        /// the same values from bvPoint: X goes to both MOVE_NOM_X and VECTOR_X, and likewise for
        /// Y, Z, I, J and K. The mode text is "NO", and values come from double.ToString under the
        /// current culture.
        /// </summary>
        private PCDLRN.Command insertVectorPoint(DrarenoBevelPoint bvPoint, string pntID) {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command newCommand = cmds.Add(OBTYPE.VECTOR_POINT, true);
            newCommand.ID = pntID;
            if (newCommand != null) {
                newCommand.PutText("NO", ENUM_FIELD_TYPES.OBF_FLD_VECTOR_MODE, 0);
                newCommand.PutText(bvPoint.X.ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, 0);
                newCommand.PutText(bvPoint.X.ToString(), ENUM_FIELD_TYPES.OBF_FLD_VECTOR_X, 0);
                newCommand.PutText(bvPoint.Y.ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, 0);
                newCommand.PutText(bvPoint.Y.ToString(), ENUM_FIELD_TYPES.OBF_FLD_VECTOR_Y, 0);
                newCommand.PutText(bvPoint.Z.ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, 0);
                newCommand.PutText(bvPoint.Z.ToString(), ENUM_FIELD_TYPES.OBF_FLD_VECTOR_Z, 0);
                newCommand.PutText(bvPoint.I.ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_I, 0);
                newCommand.PutText(bvPoint.I.ToString(), ENUM_FIELD_TYPES.OBF_FLD_VECTOR_I, 0);
                newCommand.PutText(bvPoint.J.ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_J, 0);
                newCommand.PutText(bvPoint.J.ToString(), ENUM_FIELD_TYPES.OBF_FLD_VECTOR_J, 0);
                newCommand.PutText(bvPoint.K.ToString(), ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_K, 0);
                newCommand.PutText(bvPoint.K.ToString(), ENUM_FIELD_TYPES.OBF_FLD_VECTOR_K, 0);
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand);
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Forwards to insertSaveAlign, which uses alignName as the file name exactly as given.
        /// </summary>
        public string InsertSaveAlign(string alignName, string alignID) {
            return insertSaveAlign(alignName, alignID);
        }
        
        /// <summary>
        /// Appends an alignment save whose external ID is AlignID and whose file is AlignID plus
        /// ".aln"; for example, "A1" yields "A1.aln", which is returned. Mode is set by toggle 1,
        /// and the command is neither marked nor executed here.
        /// </summary>
        public string InsertSaveAlign(string AlignID) {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command save = cmds.Add(OBTYPE.ALIGN_CMND, true);
            PCDLRN.AlignCmnd alignCmnd = save.AlignmentCommand;
            alignCmnd.ExternalID = AlignID;
            string fName = AlignID + ".aln";
            alignCmnd.ExternalFileID = fName; 
            save.SetToggleString(1, ENUM_FIELD_TYPES.OBF_FLD_ALIGN_MODE, 0);
            cmds.InsertionPointAfter(save);
            return fName;
        }

        /// <summary>
        /// Differs from the one-argument overload in three ways: the file name is alignName
        /// unchanged, the mode is written as the text MACHINETOPARTS, and EXECUTE runs the command
        /// at once, before the insertion point moves.
        /// </summary>
        private string insertSaveAlign(string alignName, string alignID) {
            PCDLRN.Commands cmds = partProgram.Commands;
            SetInsertionAtEnd();
            PCDLRN.Command save = cmds.Add(OBTYPE.ALIGN_CMND, true);
            PCDLRN.AlignCmnd alignCmnd = save.AlignmentCommand;
            alignCmnd.ExternalID = alignID;
            string fName = alignName;
            alignCmnd.ExternalFileID = fName;
            save.PutText("MACHINETOPARTS", ENUM_FIELD_TYPES.OBF_FLD_ALIGN_MODE, 0);
            save.EXECUTE();
            cmds.InsertionPointAfter(save);
            return fName;
        }

        /// <summary>
        /// Forwards to insertCylinderCommand.
        /// </summary>
        public PCDLRN.Command InsertCylinderCommand(int hitNum, int Row, string FeatID, bool Out)
        {
            return insertCylinderCommand(hitNum, Row, FeatID, Out);
        }

        /// <summary>
        /// Appends a cylinder with hitNum * Row hit commands and closes it with END_CYLINDER. With
        /// Out true, a clearance-plane move precedes each hit after the first: hitNum 4 and Row 2
        /// give 8 hits and 7 moves. The IN or OUT text and the attempt count are written after the
        /// hits exist. The insertion point then moves past END_CYLINDER, and a product of 0 or less
        /// adds no hits.
        /// </summary>
        private PCDLRN.Command insertCylinderCommand(int hitNum, int Row, string FeatID, bool Out)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand, newCommand1;
            string moveType = "IN";
            SetInsertionAtEnd();
            if (Out) {
                moveType = "OUT";
            } else {
                moveType = "IN";
            }
            newCommand = cmds.Add(OBTYPE.CYLINDER_CMND, true);
            if (newCommand != null)
            {
                newCommand.ID = FeatID;
                int totHits = hitNum * Row;
                for (int i = 0; i < totHits; i++) {
                    if (i != 0) {
                        if (Out) {
                            newCommand1 = cmds.Add(OBTYPE.MOVE_TO_SAFE_PLANE, true);
                        } 
                    }                    
                    newCommand1 = cmds.Add(OBTYPE.HIT_CMND, true);
                }
                newCommand.PutText(moveType, ENUM_FIELD_TYPES.OBF_FLD_CYLINDER_OUT, 0);
                newCommand.PutText(totHits.ToString(), ENUM_FIELD_TYPES.OBF_FLD_CYLINDER_ATTEMPTS, 0);
                newCommand1 = cmds.Add(OBTYPE.END_CYLINDER, true);    
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand1);
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Appends a cylinder with HitNum hits; Out picks toggle 1 for the cylinder's out field,
        /// otherwise 2. Dcc adds a clearance move and then plain hits. Without Dcc, plain hits are
        /// added unless UseMultipleTips, UseMultipleTipsInManCYL and Out are all true, because
        /// &amp;&amp; binds tighter than || and the condition reduces to that. In that case each
        /// hit gets its own tip command, and each hit after the first is preceded by an operator
        /// comment.
        /// </summary>
        public PCDLRN.Command InsertCylinderCommmand(int HitNum, string FeatID, bool Out, bool UseMultipleTips, bool UseMultipleTipsInManCYL, double AAngle, bool Dcc)
        {
            SetInsertionAtEnd();
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand, tipCmd = null;
            int bevComp = 2;
            string val;
            double[] toolVec = { 0.0, 0.0, 1.0 };
            if (Out) {
                bevComp = 1;
            }
            int AngConvFact = 0;
            // Integer division: HitNum 8 gives halfHits 4 and ang 90, so the second half of the
            // hits reuses the angles of the first (0, 90, 180, 270 twice). HitNum below 2 gives
            // halfHits 0 and ang positive infinity, since dividing a double by zero does not
            // throw.
            int halfHits = HitNum / 2;            
            double ang = 360.0 / halfHits;            
            newCommand = cmds.Add(OBTYPE.CYLINDER_CMND, true);
            if (newCommand != null) {
                newCommand.ID = FeatID;
                if (Dcc) {
                    InsertClearPlaneMove();
                    for (int i = 0; i < HitNum; i++) {
                        tipCmd = cmds.Add(OBTYPE.HIT_CMND, true);
                    }
                } else {
                    if (!UseMultipleTips || (UseMultipleTips && !UseMultipleTipsInManCYL || !Out)) {                        
                        for (int i = 0; i < HitNum; i++) {
                            tipCmd = cmds.Add(OBTYPE.HIT_CMND, true);                        
                        }                    
                    } else {                        
                        for (int i = 0; i < HitNum; i++) {
                            if (i != 0) {                                
                                string txt = "Move the machine to a clear position for a possible probe rotation";
                                InsertOperatorComment(txt);
                            }
                            // For odd HitNum the last index is 2 * halfHits, so AngConvFact
                            // becomes halfHits. For example, HitNum 5 gives halfHits 2 and ang
                            // 180, and the fifth hit's azimuth term is 2 * 180 = 360 before
                            // scaling.
                            if (i < halfHits) {
                                AngConvFact = i;
                            } else {
                                AngConvFact = i - halfHits;
                            }
                            // Azimuth is AngConvFact * ang and elevation is 90 - AAngle, both
                            // scaled by DEG2RAD. AngConvFact 0 gives (cos of elevation, 0, sin of
                            // elevation). AAngle 90 makes the elevation term 0, so toolVec[2] is 0
                            // and the vector lies in the XY plane.
                            toolVec[0] = Math.Cos(AngConvFact * ang * DEG2RAD) * Math.Cos((90.0 - AAngle) * DEG2RAD);
                            toolVec[1] = Math.Sin(AngConvFact * ang * DEG2RAD) * Math.Cos((90.0 - AAngle) * DEG2RAD);
                            toolVec[2] = Math.Sin((90.0 - AAngle) * DEG2RAD);
                            GearMath.Normalize(ref toolVec);                            
                            // InsertTipCommand reads only toolVec[0..2] and HasWrist, so every tip
                            // here carries the ID T1A0B0.
                            InsertTipCommand(toolVec, true, true);                        
                            tipCmd = cmds.Add(OBTYPE.HIT_CMND, true);
                        }
                    }                    
                }
                // The out toggle and attempt count are written after all hits are in place;
                // END_CYLINDER is then added and the insertion point moved past it.
                newCommand.SetToggleString(bevComp, ENUM_FIELD_TYPES.OBF_FLD_CYLINDER_OUT, 0);
                val = String.Format("{0}", HitNum);                
                newCommand.PutText(val, ENUM_FIELD_TYPES.OBF_FLD_CYLINDER_ATTEMPTS, 0);
                tipCmd = cmds.Add(OBTYPE.END_CYLINDER, true);                
                newCommand.Mark();
                cmds.InsertionPointAfter(tipCmd);
                return newCommand;
            }
            return null;            
        }

        /// <summary>
        /// Appends a cylinder whose HitNum hits are each framed by move points built from toolVec,
        /// which stays (0, 0, 1) throughout. Between consecutive hits a tip command and another
        /// move point are added, so HitNum 3 yields 3 hits and 2 tips. The out toggle is always 1
        /// and Out is not read; Dcc only adds a leading clearance move.
        /// </summary>
        public PCDLRN.Command InsertExternalCylinderCommmand(int HitNum, string FeatID, bool Out, bool Dcc)
        {
            PCDLRN.Commands cmds = partProgram.Commands;
            PCDLRN.Command newCommand = null;
            PCDLRN.Command newCommand1 = null;
            SetInsertionAtEnd();
            double[] toolVec = { 0.0, 0.0, 1.0 };
            newCommand = cmds.Add(OBTYPE.CYLINDER_CMND, true);
            if (newCommand != null)
            {
                newCommand.ID = FeatID;
                if (Dcc) {
                    InsertClearPlaneMove();
                }
                for (int i = 0; i < HitNum; i++) {
                    InsertMovePoint(toolVec);                
                    newCommand1 = cmds.Add(OBTYPE.HIT_CMND, true);
                    InsertMovePoint(toolVec);
                    // The last hit has no following tip, so the block ends with a move point just
                    // before END_CYLINDER.
                    if (i < HitNum - 1) {
                        InsertTipCommand(toolVec, true,true);
                        InsertMovePoint(toolVec);
                    }
                }
                newCommand.SetToggleString(1, ENUM_FIELD_TYPES.OBF_FLD_CYLINDER_OUT, 0);
                string val = String.Format("{0}", HitNum);
                newCommand.PutText(val, ENUM_FIELD_TYPES.OBF_FLD_CYLINDER_ATTEMPTS, 0);
                newCommand1 = cmds.Add(OBTYPE.END_CYLINDER, true);
                newCommand.Mark();
                cmds.InsertionPointAfter(newCommand1);
                return newCommand;
            }
            return null;
        }

        /// <summary>
        /// Forwards to insertBevelMovePointsCommand and returns the last move command it added.
        /// </summary>
        public PCDLRN.Command InsertBevelMovePointsCommand(ArrayList SafeMovePoints) {
            return insertBevelMovePointsCommand(SafeMovePoints);            
        }

        /// <summary>
        /// Adds one move-to-point command per DrarenoBevelPoint, in list order. Every element has to
        /// be a DrarenoBevelPoint or the cast throws. An empty list adds nothing and returns null.
        /// </summary>
        private PCDLRN.Command insertBevelMovePointsCommand(ArrayList SafeMovePoints) {            
            PCDLRN.Commands cmds = partProgram.Commands;
            string X, Y, Z, I, J, K;
            PCDLRN.Command movePoint = null;
            if (SafeMovePoints.Count > 0) {
                // Each point's six values come from double.ToString under the current culture and
                // go into index 1 of the nominal move fields.
                for (int i = 0; i < SafeMovePoints.Count; i++) {
                    X = ((DrarenoBevelPoint)SafeMovePoints[i]).X.ToString();
                    Y = ((DrarenoBevelPoint)SafeMovePoints[i]).Y.ToString();
                    Z = ((DrarenoBevelPoint)SafeMovePoints[i]).Z.ToString();
                    I = ((DrarenoBevelPoint)SafeMovePoints[i]).I.ToString();
                    J = ((DrarenoBevelPoint)SafeMovePoints[i]).J.ToString();
                    K = ((DrarenoBevelPoint)SafeMovePoints[i]).K.ToString();
                    movePoint = cmds.Add(OBTYPE.MOVE_TO_POINT, true);
                    movePoint.PutText(X, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, 1);
                    movePoint.PutText(Y, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, 1);
                    movePoint.PutText(Z, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, 1);
                    movePoint.PutText(I, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_I, 1);
                    movePoint.PutText(J, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_J, 1);
                    movePoint.PutText(K, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_K, 1);
                    movePoint.Mark();
                }
                // Only the last command sets the insertion point and is returned, so with three
                // points the insertion point ends after the third.
                cmds.InsertionPointAfter(movePoint);
                return movePoint;
            }
            return null;
        }
        
        /// <summary>
        /// Adds one move-to-point command to the caller's cmds from mvPoint's X, Y, Z, I, J and K.
        /// Unlike the list version, it neither marks the command nor moves the insertion point,
        /// leaving both to the caller.
        /// </summary>
        public PCDLRN.Command InsertBevelMovePoint(DrarenoBevelPoint mvPoint, PCDLRN.Commands cmds)        
        {
            string X = mvPoint.X.ToString();
            string Y = mvPoint.Y.ToString();
            string Z = mvPoint.Z.ToString();
            string I = mvPoint.I.ToString();
            string J = mvPoint.J.ToString();
            string K = mvPoint.K.ToString();
            PCDLRN.Command movePoint = cmds.Add(OBTYPE.MOVE_TO_POINT, true);
            movePoint.PutText(X, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, 1);
            movePoint.PutText(Y, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, 1);
            movePoint.PutText(Z, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, 1);
            movePoint.PutText(I, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_I, 1);
            movePoint.PutText(J, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_J, 1);
            movePoint.PutText(K, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_K, 1);                    
            return movePoint;
        }

        /// <summary>
        /// Same as InsertBevelMovePoint but adds a hit command; the coordinates still go into the
        /// nominal move fields at index 1. The command is not marked and the insertion point is
        /// left unchanged.
        /// </summary>
        public PCDLRN.Command InsertBevelHitPoint(DrarenoBevelPoint hitPoint, PCDLRN.Commands cmds)
        {
            string X = hitPoint.X.ToString();
            string Y = hitPoint.Y.ToString();
            string Z = hitPoint.Z.ToString();
            string I = hitPoint.I.ToString();
            string J = hitPoint.J.ToString();
            string K = hitPoint.K.ToString();
            PCDLRN.Command movePoint = cmds.Add(OBTYPE.HIT_CMND, true);
            movePoint.PutText(X, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_X, 1);              
            movePoint.PutText(Y, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Y, 1);              
            movePoint.PutText(Z, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_Z, 1);              
            movePoint.PutText(I, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_I, 1);              
            movePoint.PutText(J, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_J, 1);              
            movePoint.PutText(K, ENUM_FIELD_TYPES.OBF_FLD_MOVE_NOM_K, 1);              
            return movePoint;
        }

        /// <summary>
        /// Passes all twelve arguments in the same order to insertBevelPitchCommands and returns
        /// its result.
        /// </summary>
        public bool InsertBevelPitchCommands(string featID, ArrayList hitCVPoints, ArrayList startCVMovePoints, ArrayList endCVMovePoints, ArrayList hitCCPoints, ArrayList startCCMovePoints, ArrayList endCCMovePoints, ArrayList SaveMovePoints, string firstTipName, bool isConvexOnRightSide, bool UseSingleTipAngle, double ClearProbeDist)
        {            
            return insertBevelPitchCommands(featID, hitCVPoints, startCVMovePoints, endCVMovePoints, hitCCPoints, startCCMovePoints, endCCMovePoints, SaveMovePoints, firstTipName, isConvexOnRightSide, UseSingleTipAngle, ClearProbeDist);
        }        
    }
}
