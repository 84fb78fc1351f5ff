/*
 * Generates, through prtWrapper, a looping measurement program for a cylinder gear. It saves a
 * temporary alignment and opens a while loop over the program's tooth counter I. Each pass
 * measures the left and right fillet points, optional root and tip radii and profile and lead,
 * builds a mid point SYM_T and re-aligns so the next tooth takes the measured tooth's place. The
 * inputs come from the gear and measurement objects held by the MDI parent FormMain, and every
 * loop, IF block and variable emitted here runs later in the measurement program, not in C#. Order
 * matters: each IF and WHILE opened must be closed in sequence, and program variables such as
 * NEWV, H1_RAD and INVPHI are overwritten by each construction that follows.
 */
using System;
using RalraNor.Gear.SpiralBevelGear.Lib;
using System.Windows.Forms;
using RalraNor.Gear.CylinderGear.Lib;
using System.IO;

namespace RalraNor.Gear
{
    /// <summary>
    /// FormCYGMeasure is the form for cylinder gear measurements and generating gear measure programs.
    /// </summary>
    public partial class FormCYGMeasure : Form
    {
        /// <summary>
        /// The function is used to generate the extern program for measuring cylinder gears.
        /// </summary>
        private bool GenerateExternHelixProgram()
        {
            // A null MdiParent makes frmMain null, so the next line throws NullReferenceException;
            // a parent of another type throws InvalidCastException here.
            FormMain frmMain = (FormMain)MdiParent;
            CylGear cyl = frmMain.cylinderGear;
            CYGBasicParam param = cyl.BasicParams;
            CYGMeasure measure = frmMain.mesCylGear;
            CYGMeasParams measParam = measure.measParams;
            // Pitch supplies MeasDiameter and MeasZCoord, which every TF construction below reads,
            // so they are used even when pitch itself is not measured.
            CYGPitch pitch = measure.measFeatures.featPitch;
            CYGProfile profile = measure.measFeatures.featProfile;
            CYGHelix helix = measure.measFeatures.featHelix;
            CYGTipRoot root = measure.measFeatures.featTipRoot;
            // Angular pitch in degrees, e.g. 40 teeth give 9; its half (4.5) sets the tip vectors
            // and the angle passed to the root and tip radius measurements.
            double dAngle = 360.0 / param.ToothNum;
            // Align to road align file. later after measure functions, recall this align.
            string strIfGoTo;                         
            string strWorkPlane, strPoint = "";
            // segsGroup stays null for a non-segment gear; every use below sits behind an
            // IsSegmentGear check.
            int[,] segsGroup = null; string strIf;
            // alignment file name
            FileInfo fileInfo = new FileInfo(measure.measParams.AlignmentFile);
            string roadfile = fileInfo.Name;
            // Removes the last four characters, assuming a dot plus a three-letter extension:
            // "ROAD.xyz" gives "ROAD"; a name shorter than four characters makes Substring throw
            // ArgumentOutOfRangeException.
            roadfile = roadfile.Substring(0, roadfile.Length - 4);
            // The same base name serves as both file and alignment id when the road alignment is
            // recalled in the second pass and at the very end.
            string roadface = roadfile;
            // vector is reused both as a tip direction and as a move point; the code rewrites it
            // before each use, so its content depends on the block that ran last.
            double[] vector = new double[] { 0, 0, 0 };
            double[] dTranslation_Left = new double[] { 0, 0, 0 };
            double[] dTranslation_Right = new double[] { 0, 0, 0 };
            // dClear is the shared clearance point, recomputed by CalculatePitchMovePoint before
            // the moves that use it.
            double[] dClear = new double[] { 0, 0, 0 };
            //there is no road align file. It builds cylinder tooth automatically.
            //This part should be put in front of all features measure to avoid repeated done. That cause robot get stuck.
            strWorkPlane = prtWrapper.InsertSaveAlign("TEMPALN");
            // ORIG and XYPL are built once, before the loop; the per-tooth alignment later levels
            // to XYPL and translates to ORIG, so both must exist before the while command.
            prtWrapper.InsertConstPoint("ORIG", PCDLRN.OBTYPE.CONST_ORIG_PNT);
            prtWrapper.InsertConstPlane("XYPL", PCDLRN.OBTYPE.CONST_ALN_PLN);

            // Clearance move before the loop starts; the second argument is 1 here and 0 in the
            // right-flank sections further down.
            CalculatePitchMovePoint(ref vector, 1, measParam.ClearanceDistance, measure.measParams.ClearanceHeight);
            prtWrapper.InsertMovePoint(vector);
            //define main while loop
            prtWrapper.InsertVariableCommand("I", "1");
            if (cyl.BasicParams.IsSegmentGear)
            {
                prtWrapper.InsertVariableCommand("J", "1");
            }
            if (frmMain.cylinderGear.BasicParams.IsSegmentGear)
            {
                // if I<segmentNum update to calibsegmentNum because for peeled gear, align each tooth is inpractical. it's neccessray to measure on calibration segment.
                // however, we use the original path to measure complete spur gear which is conflict to segment gear's requirement- using calibrated tooth path. So calibration gear should be set like "I<=2". 
                segsGroup = GetSegmentRange(param.SegmentIntervalsToothNo);
                // With a two-column array, Length/2 equals the row count, so this reads column 1
                // of the last row; e.g. three rows give Length 6 and index [2,1]. The loop then
                // stops at that tooth instead of ToothNum.
                strIfGoTo = string.Format("I<={0}", segsGroup[segsGroup.Length / 2 - 1, 1]);
            }
            else
                strIfGoTo = string.Format("I<={0}", param.ToothNum);
            // Opens the program loop; the InsertWhileCommand("", true) near the end closes it, and
            // everything emitted between runs once per tooth.
            prtWrapper.InsertWhileCommand(strIfGoTo, false);
            // Drops the last four characters of the saved name, then recalls TEMPALN at the top of
            // each pass, so every pass after the first starts from the rotated TEMPALN saved at
            // the bottom of the previous one.
            strWorkPlane = strWorkPlane.Substring(0, strWorkPlane.Length - 4);
            prtWrapper.InsertAlignmentRecall(strWorkPlane, "TEMPALN");

            if (measure.measParams.AAngle > 0.01)    // for quad teeth
            {
                // Quad-teeth tip: X = sin(AAngle), Z = cos(AAngle), Y = sin(half pitch); e.g.
                // AAngle 30 and 40 teeth give (0.5, 0.0785, 0.866) before normalizing. AAngle at
                // or below 0.01 counts as zero.
                vector[0] = Math.Cos((90 - measure.measParams.AAngle) * DEG2RAD);
                vector[1] = Math.Sin(dAngle / 2 * DEG2RAD);
                vector[2] = Math.Sin((90 - measure.measParams.AAngle) * DEG2RAD);
                GearMath.Normalize(ref vector);
            }
            else
            {
                //pitch,helix,profile  use this tip vector
                double factor = 1;
                if (param.Orientation == CYGearOrientation.Right)
                    factor = -1;
                // Tip in the XY plane at half the pitch angle, e.g. 40 teeth give (0.9969, 0.0785,
                // 0); Right orientation negates both components. The vector is already unit
                // length, so Normalize leaves it as is.
                vector[0] = Math.Cos(dAngle / 2 * DEG2RAD) * factor;
                vector[1] = Math.Sin(dAngle / 2 * DEG2RAD) * factor;
                vector[2] = 0.0;
                GearMath.Normalize(ref vector);
            }

            // update the progress value and refresh the progress bar
            nProgValue = 15;
            // DoEvents lets the progress bar repaint while this method runs on the UI thread; it
            // also lets any other queued UI messages run in the middle of generation.
            Application.DoEvents();

            // Clear move to the first tooth at first if else(if USEIT=2) command blocks
            if (cyl.BasicParams.IsSegmentGear && pitch.MeasureNow)
            {
                CalculatePitchMovePoint(ref dClear, 1, measParam.ClearanceDistance, measure.measParams.ClearanceHeight);
                strIf = CreateIfStringforSegment(segsGroup);
                // For segment gears with pitch measured, this IF wraps everything up to the IF end
                // emitted just before SYM_T is built.
                prtWrapper.InsertIfCommand(strIf);
            }

            if ((profile.TeethNumber != 0 && profile.MeasureNow) || (helix.TeethNumber != 0 && helix.MeasureNow))
            {
                if ((profile.TeethNumber != 0 && profile.MeasureNow) && (helix.TeethNumber != 0 && helix.MeasureNow))
                {
                    // Both features active: the two-list overload builds one condition from the
                    // profile and helix tooth lists.
                    strIfGoTo = CreateBeginningIfString(profile.TeethList, helix.TeethList, param.ToothNum);
                }
                else if (profile.TeethNumber != 0 && profile.MeasureNow)
                {
                    // Only one feature is active, so its count and list feed the single-list
                    // overload.
                    strIfGoTo = CreateBeginningIfString(true, profile.TeethNumber, profile.TeethList,
                        param.ToothNum);
                }
                else
                {
                    strIfGoTo = CreateBeginningIfString(true, helix.TeethNumber, helix.TeethList,
                        param.ToothNum);
                }
                prtWrapper.InsertIfCommand(strIfGoTo);
                //for quad tooth profile and helix measurement
                CalculatePitchMovePoint(ref dClear, 1, measParam.ClearanceDistance, -9999);
                if (param.IsSegmentGear && !measure.measFeatures.featPitch.MeasureNow)
                    dClear[2] = measure.measParams.ClearanceHeight;
                // With UserSingleOneTip no tip change is emitted in this block, so the probe keeps
                // its current tip.
                if (!measure.measParams.UserSingleOneTip)
                {
                    prtWrapper.InsertMovePoint(dClear);
                    prtWrapper.InsertTipCommand(vector, measure.measParams.ProbeHasWrist, true);
                    prtWrapper.InsertMovePoint(dClear);
                }
                // If final check
                prtWrapper.InsertIfEndCommand();
            }
            else
            {
                // With no profile or lead teeth, the tip is set only on the first tooth (I==1) and
                // kept for the rest.
                prtWrapper.InsertIfCommand("I==1");
                // for quad tooth profile and helix measurement
                CalculatePitchMovePoint(ref dClear, 1, measParam.ClearanceDistance, -9999);
                if (!measure.measParams.UserSingleOneTip)
                {
                    prtWrapper.InsertTipCommand(vector, measure.measParams.ProbeHasWrist, true);
                }
                // Unlike the branch above, this clearance move is emitted even when
                // UserSingleOneTip is set.
                prtWrapper.InsertMovePoint(dClear);
                //If final
                prtWrapper.InsertIfEndCommand();
            }

            // update the progress value and refresh the progress bar
            nProgValue = 20;
            Application.DoEvents();

            //Build dynamic feature path for segment gears
            if (cyl.BasicParams.IsSegmentGear && pitch.MeasureNow)
            {
                CalculatePitchMovePoint(ref dClear, 1, measParam.ClearanceDistance, measParam.ClearanceHeight);
                // An empty condition means no IF block and no moves are emitted for this path.
                strIf = CreateIfStringforSegLandF(segsGroup, true, true);
                if (strIf != "")
                {
                    prtWrapper.InsertIfCommand(strIf);
                    prtWrapper.InsertMovePoint(dClear);
                    prtWrapper.InsertTipCommand(vector, measure.measParams.ProbeHasWrist, true);
                    prtWrapper.InsertMovePoint(dClear); //clear move to Z clear height 
                    // After reaching clearance height, Z is set to the pitch measuring height so
                    // the last move ends at that level.
                    dClear[2] = pitch.MeasZCoord;
                    prtWrapper.InsertMovePoint(dClear); //to beginning(temperary use Z height to replace beginning Z)
                    prtWrapper.InsertIfEndCommand();
                }
                prtWrapper.InsertVariableCommand("J", "I");
            }

            //measure tooth fillet left(TFL)
            strPoint = "TFL0PNT";
            // dTranslation_Left is an array, so any values MeasureTFL0Point stores in it become
            // the I/J/K vector written for TFL0_CH and TF_L.
            MeasureTFL0Point(strPoint, dTranslation_Left);
            prtWrapper.InsertDocumentComment("The end of TFL0PNT");

            //measure root radius(RRR)
            if (root.MeasureNow && root.RootTeethNumber != 0)
            {
                // The root radius is measured only on teeth matched by the condition built from
                // the root tooth list.
                strIf = CreateIfString(true, root.RootTeethNumber, root.RootTeethList, param.ToothNum);
                prtWrapper.InsertIfCommand(strIf);
                strPoint = "RRRPNT";
                MeasureRRRPoint(strPoint, dAngle / 2);
                prtWrapper.InsertIfEndCommand();
            }
            //let probe raise above tooth prior to move to R space
            CalculatePitchMovePoint(ref vector, 1, measParam.ClearanceDistance, -9999);
            if (pitch.MeasureNow)
                prtWrapper.InsertMovePoint(vector);

            //measure tip outside radius(ROD)
            if (root.MeasureNow && root.TipTeethNumber != 0)
            {
                strIf = CreateIfString(true, root.TipTeethNumber, root.TipTeethList, param.ToothNum);
                prtWrapper.InsertIfCommand(strIf);
                strPoint = "RODPNT";
                MeasureRODPoint(strPoint, dAngle / 2);
                prtWrapper.InsertIfEndCommand();
            }
            if (!measure.measParams.UserSingleOneTip)
            {
                if (measure.measParams.AAngle > 0.01)    // for quad teeth
                {
                    vector[0] = Math.Cos((90 - measure.measParams.AAngle) * DEG2RAD);
                    // Same construction as the first quad tip, with Y negated so the tip leans the
                    // other way around the tooth.
                    vector[1] = -Math.Sin(dAngle / 2 * DEG2RAD);
                    vector[2] = Math.Sin((90 - measure.measParams.AAngle) * DEG2RAD);
                    GearMath.Normalize(ref vector);
                }
                else
                {
                    //pitch,helix,profile  use this tip vector
                    double factor = 1;
                    if (cyl.BasicParams.Orientation == CYGearOrientation.Right)
                        factor = -1;
                    vector[0] = Math.Cos(dAngle / 2 * DEG2RAD) * factor;
                    // Mirror of the first tip vector: 40 teeth with non-Right orientation give
                    // (0.9969, -0.0785, 0).
                    vector[1] = -Math.Sin(dAngle / 2 * DEG2RAD) * factor;
                    vector[2] = 0.0;
                    GearMath.Normalize(ref vector);
                }
            }

            if (pitch.MeasureNow)
            {
                // The 0 variant of the clearance point, framed by the tip change so the probe
                // moves clear before and after turning.
                CalculatePitchMovePoint(ref dClear, 0, measParam.ClearanceDistance, -9999);
                if (!measure.measParams.UserSingleOneTip)
                {
                    prtWrapper.InsertMovePoint(dClear);
                    prtWrapper.InsertTipCommand(vector, measure.measParams.ProbeHasWrist, true);
                    prtWrapper.InsertMovePoint(dClear);
                }
            }
            // update the progress value and refresh the progress bar
            nProgValue = 35;
            Application.DoEvents();
            //Measure tooth fillet right(TFR)
            strPoint = "TFR0PNT";
            // Any values MeasureTFR0Point stores in dTranslation_Right become the I/J/K vector of
            // TFR0_CH and TF_R.
            MeasureTFR0Point(strPoint, dTranslation_Right);
            prtWrapper.InsertDocumentComment("The end of TFR0PNT");

            if ((profile.MeasureNow && profile.TeethNumber != 0)
                || (helix.MeasureNow && helix.TeethNumber != 0))
            {
                // With a separate probe for profile and lead, only a clearance move is emitted
                // here; the profile and lead code goes into the second loop after that probe is
                // loaded.
                if (measure.measParams.UseDiffPrb4ProfNLead)
                {
                    CalculatePitchMovePoint(ref dClear, 0, measParam.ClearanceDistance, measure.measParams.ClearanceHeight);
                    prtWrapper.InsertMovePoint(dClear);
                }
            }
            // update the progress value and refresh the progress bar
            nProgValue = 40;
            Application.DoEvents();

            //here to calculate helix angle at measure diameter.
            double dHel = cyl.BasicParams.HelixAngle * DEG2RAD;
            if (cyl.BasicParams.HelixDirection == CYGearHelixDirection.Left)
                dHel = dHel * -1;
            // Polar radius and angle of the measured TFR0 point, computed by the program at run
            // time.
            prtWrapper.InsertVariableCommand("TFR0_U", "SQRT(TFR0PNT.X^2+TFR0PNT.Y^2)");
            prtWrapper.InsertVariableCommand("TFR0_V", "ATAN(TFR0PNT.Y/TFR0PNT.X)");
            // Helix angle at radius TFR0_U, from tan(b_r) = (r/r_m)*tan(b); at U = 50 on
            // MeasDiameter 100 it equals the base helix angle.
            strIfGoTo = string.Format("ATAN(2*TFR0_U/{0} * TAN({1:F4}))",
                pitch.MeasDiameter, dHel);
            prtWrapper.InsertVariableCommand("H1_RAD", strIfGoTo);
            // Angular shift from the point's axial offset: dZ*tan(H1)/U; e.g. dZ 2, 20 degrees, U
            // 50 give 2*0.364/50 = 0.0146 rad.
            strIfGoTo = string.Format("(TFR0PNT.Z - {0}) * TAN(H1_RAD)/TFR0_U", pitch.MeasZCoord);
            prtWrapper.InsertVariableCommand("ANG_1", strIfGoTo);
            // Rotating back by ANG_1 moves the point along the helix to the pitch measuring Z.
            prtWrapper.InsertVariableCommand("NEWV", "TFR0_V - ANG_1");

            //calculate the C code for TFR0 construction.
            PCDLRN.Command tfr0_Type;
            // TFR0_CH is the corrected point: radius TFR0_U at angle NEWV, Z fixed at MeasZCoord,
            // with the same expression in each field and its PRO counterpart.
            tfr0_Type = prtWrapper.InsertGenericFeat("TFR0_CH");
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DIM, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_THEO, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DATA_AXIS, 0);
            tfr0_Type.SetExpression("TFR0_U*COS(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_X, 0);
            tfr0_Type.SetExpression("TFR0_U*COS(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_XPRO, 0);
            tfr0_Type.SetExpression("TFR0_U*SIN(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_Y, 0);
            tfr0_Type.SetExpression("TFR0_U*SIN(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_YPRO, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_Z, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_ZPRO, 0);
            // The direction is written as fixed text with seven decimals rather than an
            // expression.
            strIfGoTo = string.Format("{0:F7}", dTranslation_Right[0]); //speed up
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_I, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_IPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Right[1]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_J, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_JPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Right[2]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_K, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_KPRO, 0);
            //Calculate the involute roll angle for the TF_R CP3 calc.
            strIfGoTo = string.Format("{0:F4}",
                Math.Tan(cyl.BasicParams.TransvPressureAngle * DEG2RAD)
                - cyl.BasicParams.TransvPressureAngle * DEG2RAD);
            prtWrapper.InsertVariableCommand("INVPHI", strIfGoTo);

            prtWrapper.InsertVariableCommand("TFR0_CH_U", "SQRT(TFR0_CH.X^2+TFR0_CH.Y^2)");//speed up
            prtWrapper.InsertVariableCommand("TFR0_CH_V", "ATAN(TFR0_CH.Y/TFR0_CH.X)");
            // Pressure angle at radius TFR0_CH_U; ACOS needs BaseCircleDiam/(2*TFR0_CH_U) at most
            // 1, so the point must lie on or outside the base circle. E.g. 93.969/96 gives about
            // 0.2061 rad.
            strIfGoTo = string.Format("ACOS({0}/(2*TFR0_CH_U))", cyl.BasicParams.BaseCircleDiam);
            prtWrapper.InsertVariableCommand("PHIR", strIfGoTo);
            // Involute roll difference between that radius and the reference angle: with the
            // numbers above, 0.0030 - 0.0149 = -0.0119 rad.
            prtWrapper.InsertVariableCommand("DANGR", "TAN(PHIR) - PHIR - INVPHI");
            // NEWV is overwritten with the angle corrected along the involute; TF_R below reads
            // this value.
            prtWrapper.InsertVariableCommand("NEWV", "TFR0_CH_V - DANGR");

            //Create the ending point for the Right Flank TF_R located on the Right
            //flank of tooth 1.  This is found by adjusting the angle to compensate
            //for the difference between the helix angle and the FTT
            tfr0_Type = prtWrapper.InsertGenericFeat("TF_R");
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DIM, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_THEO, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DATA_AXIS, 0);   //speed up
            // TF_R lies on the measuring circle of radius MeasDiameter/2 at angle NEWV; e.g.
            // MeasDiameter 100 emits "100/2*COS(NEWV)".
            strIfGoTo = string.Format("{0}/2*COS(NEWV)", pitch.MeasDiameter);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_X, 0);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_XPRO, 0);
            strIfGoTo = string.Format("{0}/2*SIN(NEWV)", pitch.MeasDiameter);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_Y, 0);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_YPRO, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_Z, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_ZPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Right[0]);//speed up
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_I, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_IPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Right[1]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_J, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_JPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Right[2]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_K, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_KPRO, 0);

            //Calculate the TFL0 Construction
            prtWrapper.InsertVariableCommand("TFL0_U", "SQRT(TFL0PNT.X^2+TFL0PNT.Y^2)");
            prtWrapper.InsertVariableCommand("TFL0_V", "ATAN(TFL0PNT.Y/TFL0PNT.X)");
            // Same formula as the right flank, with TFL0 coordinates and the same signed helix
            // angle.
            strIfGoTo = string.Format("ATAN(2*TFL0_U/{0} * TAN({1:F4}))",
                pitch.MeasDiameter.ToString(), dHel);
            prtWrapper.InsertVariableCommand("H1_RAD", strIfGoTo);
            strIfGoTo = string.Format("(TFL0PNT.Z - {0}) * TAN(H1_RAD)/TFL0_U", pitch.MeasZCoord);
            prtWrapper.InsertVariableCommand("ANG_1", strIfGoTo);
            prtWrapper.InsertVariableCommand("NEWV", "TFL0_V - ANG_1");
            tfr0_Type = prtWrapper.InsertGenericFeat("TFL0_CH");
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DIM, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_THEO, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DATA_AXIS, 0);
            tfr0_Type.SetExpression("TFL0_U*COS(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_X, 0);
            tfr0_Type.SetExpression("TFL0_U*COS(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_XPRO, 0);
            tfr0_Type.SetExpression("TFL0_U*SIN(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_Y, 0);
            tfr0_Type.SetExpression("TFL0_U*SIN(NEWV)", PCDLRN.ENUM_FIELD_TYPES.FIELD_YPRO, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_Z, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_ZPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Left[0]);//speed up
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_I, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_IPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Left[1]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_J, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_JPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Left[2]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_K, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_KPRO, 0);

            // Calculate the involute roll angle for the TF_L CP3 calc
            strIfGoTo = string.Format("{0:F4}",
                Math.Tan(cyl.BasicParams.TransvPressureAngle * DEG2RAD)
                - cyl.BasicParams.TransvPressureAngle * DEG2RAD);
            // INVPHI is emitted again with the same value as for the right flank.
            prtWrapper.InsertVariableCommand("INVPHI", strIfGoTo);
            prtWrapper.InsertVariableCommand("TFL0_CH_U", "SQRT(TFL0_CH.X^2+TFL0_CH.Y^2)");//speed up
            prtWrapper.InsertVariableCommand("TFL0_CH_V", "ATAN(TFL0_CH.Y/TFL0_CH.X)");
            strIfGoTo = string.Format("ACOS({0}/(2*TFL0_CH_U))", cyl.BasicParams.BaseCircleDiam);
            prtWrapper.InsertVariableCommand("PHIL", strIfGoTo);
            prtWrapper.InsertVariableCommand("DANGL", "TAN(PHIL) - PHIL - INVPHI");
            // Plus here against minus on the right flank: the involute correction turns the two
            // flanks in opposite directions.
            prtWrapper.InsertVariableCommand("NEWV", "TFL0_CH_V + DANGL");

            // Create the ending point for the Left Flank TF_L located on the Left
            // flank of tooth 1.  This is found by adjusting the angle to compensate
            // for the difference between the helix angle and the FTT
            tfr0_Type = prtWrapper.InsertGenericFeat("TF_L");
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DIM, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_THEO, 0);
            tfr0_Type.SetToggleString(1, PCDLRN.ENUM_FIELD_TYPES.TOGGLE_DATA_AXIS, 0);
            strIfGoTo = string.Format("{0}/2*COS(NEWV)", pitch.MeasDiameter);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_X, 0);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_XPRO, 0);
            strIfGoTo = string.Format("{0}/2*SIN(NEWV)", pitch.MeasDiameter);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_Y, 0);
            tfr0_Type.SetExpression(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_YPRO, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_Z, 0);
            tfr0_Type.PutText(pitch.MeasZCoord.ToString(), PCDLRN.ENUM_FIELD_TYPES.FIELD_ZPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Left[0]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_I, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_IPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Left[1]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_J, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_JPRO, 0);
            strIfGoTo = string.Format("{0:F7}", dTranslation_Left[2]);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_K, 0);
            tfr0_Type.PutText(strIfGoTo, PCDLRN.ENUM_FIELD_TYPES.FIELD_KPRO, 0);
            // update the progress value and refresh the progress bar
            nProgValue = 45;
            Application.DoEvents();

            // create helix points
            if ((helix.TeethNumber != 0 && helix.MeasureNow)
                || (profile.TeethNumber != 0 && profile.MeasureNow))
            {
                // With the same probe, profile and lead code is emitted inside this loop;
                // otherwise it waits for the second loop.
                if (!measure.measParams.UseDiffPrb4ProfNLead)
                {
                    CreateCode4ProfileNLead();
                }
            }
            // update the progress value and refresh the progress bar
            nProgValue = 75;
            Application.DoEvents();

            //target speed up, there is no necesssity to create next sym_t when calibration feature is pitch. 
            if (pitch.MeasureNow)
            {
                if (cyl.BasicParams.IsSegmentGear)
                {
                    // Segment gears leave the segment path through a move at the current clearance
                    // point, then one at ClearanceHeight.
                    strIf = CreateIfStringforSegLandF(segsGroup, true, false);
                    prtWrapper.InsertIfCommand(strIf);
                    prtWrapper.InsertMovePoint(dClear);
                    CalculatePitchMovePoint(ref dClear, 1, measure.measParams.ClearanceDistance, measure.measParams.ClearanceHeight);
                    prtWrapper.InsertMovePoint(dClear);
                    prtWrapper.InsertIfEndCommand();
                }
                // Increment the tooth counter, close if-then, and close while-wend
                strIfGoTo = string.Format("I=={0}", cyl.BasicParams.ToothNum);
                prtWrapper.InsertIfCommand(strIfGoTo);
                CalculatePitchMovePoint(ref vector, 0, measParam.ClearanceDistance, -9999);
                prtWrapper.InsertMovePoint(vector);
                prtWrapper.InsertClearPlaneMove();
                prtWrapper.InsertIfEndCommand();
            }

            if (cyl.BasicParams.IsSegmentGear && pitch.MeasureNow)
            {
                // Closes the segment IF opened before the profile and lead tip handling.
                prtWrapper.InsertIfEndCommand();
            }

            //to measure next tooth: constrcut Z axis, rotate measured tooth to 0 degree location.
            //and creat sym_t
            tfr0_Type = prtWrapper.InsertConstPoint("SYM_T", PCDLRN.OBTYPE.CONST_MID_PNT);
            if (cyl.BasicParams.IsSegmentGear)
            {
                // Segment gears index the TF features by J, the tooth recorded by the segment
                // path.
                tfr0_Type.PutText("TF_L[J]", PCDLRN.ENUM_FIELD_TYPES.FIELD_TYPE, 1);
                tfr0_Type.PutText("TF_R[J]", PCDLRN.ENUM_FIELD_TYPES.FIELD_TYPE, 2);
            }
            else
            {
                tfr0_Type.PutText("TF_L", PCDLRN.ENUM_FIELD_TYPES.FIELD_TYPE, 1);
                tfr0_Type.PutText("TF_R", PCDLRN.ENUM_FIELD_TYPES.FIELD_TYPE, 2);
            }
            strIfGoTo = strWorkPlane + ":TEMPALN";
            // Rebuilds TEMPALN from the saved one: level to XYPL, move the origin to ORIG, turn X+
            // toward SYM_T, then rotate by one pitch.
            prtWrapper.InsertStartupAlign(strIfGoTo, "TEMPALN", true);
            prtWrapper.InsertLevelAlign("ZPLUS", "XYPL");
            prtWrapper.InsertTranslateAlign("ZAXIS", "ORIG");
            prtWrapper.InsertTranslateAlign("XAXIS", "ORIG");
            prtWrapper.InsertTranslateAlign("YAXIS", "ORIG");
            prtWrapper.InsertRotateCircleAlign("XPLUS", "ORIG", "SYM_T", "ZPLUS");
            if (!cyl.BasicParams.IsSegmentGear)//reason to divide two method: fail to find clear proper numeric parameter for offset to make both work.
                strIfGoTo = string.Format("-360/{0}", cyl.BasicParams.ToothNum);
            else
                strIfGoTo = string.Format("(I-J+1)*(-360)/{0}", cyl.BasicParams.ToothNum);
            prtWrapper.InsertRotateOffsetAlign("ZPLUS", strIfGoTo);
            prtWrapper.InsertEndAlign();
            // The newly saved TEMPALN is what the recall at the top of the next pass picks up.
            strWorkPlane = prtWrapper.InsertSaveAlign("TEMPALN");//temporary alignment
            //Do next tooth (next I)
            strIfGoTo = "I+1";
            prtWrapper.InsertVariableCommand("I", strIfGoTo);
            //end of while loop 
            prtWrapper.InsertWhileCommand("", true);

            if ((profile.MeasureNow && profile.TeethNumber != 0) || (helix.MeasureNow && helix.TeethNumber != 0))
            {
                if (measure.measParams.UseDiffPrb4ProfNLead)
                {
                    // Second pass: the profile and lead probe is loaded, then the road alignment
                    // is recalled so this loop starts from the same frame as the first.
                    prtWrapper.InsertLoadProbe(measure.measParams.ProbeFile4ProfNLead);
                    //recall the roadalign file
                    prtWrapper.InsertAlignmentRecall(roadfile, roadface);
                    strWorkPlane = prtWrapper.InsertSaveAlign("TEMPALN");
                    prtWrapper.InsertVariableCommand("I", "1");
                    // This loop covers all ToothNum teeth, with no segment limit.
                    strIfGoTo = string.Format("I<={0}", cyl.BasicParams.ToothNum);
                    prtWrapper.InsertWhileCommand(strIfGoTo, false);
                    strWorkPlane = strWorkPlane.Substring(0, strWorkPlane.Length - 4);
                    prtWrapper.InsertAlignmentRecall(strWorkPlane, "TEMPALN");
                    if (!measure.measParams.UserSingleOneTip)
                    {
                        if (measure.measParams.AAngle > 0.01)    // for quad teeth
                        {
                            vector[0] = Math.Cos((90 - measure.measParams.AAngle) * DEG2RAD);
                            // The quad tip for this pass has no Y component, so it points straight
                            // between the flanks.
                            vector[1] = 0;
                            vector[2] = Math.Sin((90 - measure.measParams.AAngle) * DEG2RAD);
                            GearMath.Normalize(ref vector);
                        }
                        else
                        {
                            //pitch,helix,profile  use this tip vector
                            double factor = 1;
                            if (cyl.BasicParams.Orientation == CYGearOrientation.Right)
                                factor = -1;
                            vector[0] = Math.Cos(dAngle / 2 * DEG2RAD) * factor;
                            vector[1] = -Math.Sin(dAngle / 2 * DEG2RAD) * factor;
                            vector[2] = 0.0;
                            GearMath.Normalize(ref vector);
                        }
                        // A clear plane move precedes the tip change so the probe turns clear of
                        // the part.
                        prtWrapper.InsertClearPlaneMove();
                        prtWrapper.InsertTipCommand(vector, measure.measParams.ProbeHasWrist, true);
                    }
                    CreateCode4ProfileNLead();
                    //define Z axis
                    tfr0_Type = prtWrapper.InsertConstPoint("SYM_T", PCDLRN.OBTYPE.CONST_MID_PNT);
                    // TF_L and TF_R are indexed by I, reading the features produced on the same
                    // tooth in this pass.
                    tfr0_Type.PutText("TF_L[I]", PCDLRN.ENUM_FIELD_TYPES.FIELD_TYPE, 1);
                    tfr0_Type.PutText("TF_R[I]", PCDLRN.ENUM_FIELD_TYPES.FIELD_TYPE, 2);
                    //Base align on R body left flank with tip sphere
                    strIfGoTo = strWorkPlane + ":TEMPALN";
                    prtWrapper.InsertStartupAlign(strIfGoTo, "TEMPALN", true);
                    prtWrapper.InsertLevelAlign("ZPLUS", "XYPL");
                    prtWrapper.InsertTranslateAlign("ZAXIS", "ORIG");
                    prtWrapper.InsertTranslateAlign("XAXIS", "ORIG");
                    prtWrapper.InsertTranslateAlign("YAXIS", "ORIG");
                    prtWrapper.InsertRotateCircleAlign("XPLUS", "ORIG", "SYM_T", "ZPLUS");

                    //Base align on the angle of the tooth
                    strIfGoTo = string.Format("{0}", -dAngle);
                    prtWrapper.InsertRotateOffsetAlign("ZPLUS", strIfGoTo);

                    prtWrapper.InsertEndAlign();
                    strWorkPlane = prtWrapper.InsertSaveAlign("TEMPALN");

                    strIfGoTo = "I+1";
                    prtWrapper.InsertVariableCommand("I", strIfGoTo);
                    //end of while loop     
                    prtWrapper.InsertWhileCommand("", true);
                }
            }
            // update the progress value and refresh the progress bar
            nProgValue = 95;
            Application.DoEvents();
            // Restores the road alignment so the program continues from the original frame after
            // both loops.
            prtWrapper.InsertAlignmentRecall(roadfile, roadface);
            // Every path that reaches here returns true; failures surface only as exceptions.
            return true;
        }   	
    }
}
