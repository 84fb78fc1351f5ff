/*
 * Builds a gear measurement part program by emitting commands through prtWrapper in order. It
 * saves a temporary alignment and opens a counter loop over the teeth. Each pass measures the two
 * flank pitch points, plus optional tip, root and profile/lead features, then rotates the
 * alignment about Z by one tooth pitch and increments the counter. When a separate probe is set
 * for profile and lead, further loops using that probe follow the first one, each restarting from
 * the recalled alignment file. initVect is shared between steps: every CalculatePitchMovePoint
 * call overwrites it by ref before the next move point is emitted.
 */
using System;
using RalraNor.Gear.SpiralBevelGear.Lib;
using System.Windows.Forms;
using RalraNor.Gear;
using RalraNor.Gear.CylinderGear.Lib;
using MODGEARHXFILELib;
namespace RalraNor.Gear
{
    public partial class FormCYGMeasure : Form
    {
        // Generate gear measurement part program

        private bool GenerateInternSpurProgram()
        {
            // The parent window holds the gear definition and the measurement settings. A parent
            // that is not a FormMain makes this cast throw.
            FormMain form = (FormMain)MdiParent;
            CylGear myCylGear = form.cylinderGear;
            CYGBasicParam clpm = myCylGear.BasicParams;
            CYGMeasure myMesCylGear = form.mesCylGear;
            CYGMeasParams measpm = myMesCylGear.measParams;
            CYGPitch myPitch = myMesCylGear.measFeatures.featPitch;
            CYGProfile myProfile = myMesCylGear.measFeatures.featProfile;
            CYGHelix myHelix = myMesCylGear.measFeatures.featHelix;
            CYGTipRoot myTipRoot = myMesCylGear.measFeatures.featTipRoot;
            // Angular pitch in degrees. For example, a 40-tooth gear gives 9.0, and half of it
            // (4.5) sets the flank approach directions below.
            double gap = 360.0 / clpm.ToothNum;
            string loadcmd, ifcmd = "", retalifile;
            double[] initVect = new double[3];
            double[] adjustVect = new double[3];
            double[] offlist = new double[3];
            double[] vectors = new double[3];
            double[] mv_vectors = new double[3];
            // Stays null unless the gear is a segment gear; every read of it is guarded by
            // IsSegmentGear.
            int[,] basicIntervals = null;		// measured teeth intervals for segment gears

            string align, alignoffset;

            string aliFilename, assignvariable;

            System.IO.FileInfo fi;

            // Only the file name of the alignment file is kept; its directory is dropped.
            fi = new System.IO.FileInfo(myMesCylGear.measParams.AlignmentFile);
            aliFilename = fi.Name;
            // Removes the last four characters, e.g. "GEAR01.ali" becomes "GEAR01". A name shorter
            // than four characters makes Substring throw.
            aliFilename = aliFilename.Substring(0, aliFilename.Length - 4);
            // The same stem serves as both the file and the assigned name whenever the original
            // alignment is recalled, both before each extra probe loop and at the end.
            assignvariable = aliFilename;
            // Alignment Recall
            alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");

            // For Segment Gear - Force to measure all teeth ODG
            prtWrapper.InsertClearPlaneMove();
            prtWrapper.InsertVariableCommand("I", "1");

            if (clpm.IsSegmentGear)
            {
                // Generate  <While> command
                basicIntervals = GetSegmentRange(clpm.SegmentIntervalsToothNo);
                // Length of a two-dimensional array counts every element, so with two columns
                // Length/2 - 1 is the last row. For example, 3 intervals give Length 6, row 2,
                // column 1: the end tooth of the last interval becomes the loop bound.
                loadcmd = string.Format("I<={0}", basicIntervals[basicIntervals.Length / 2 - 1, 1]);
            }
            else
            {
                // For a full gear the loop runs once per tooth, e.g. "I<=40".
                loadcmd = string.Format("I<={0}", clpm.ToothNum);
            }
            // Passing false opens the loop; the later InsertWhileCommand("", true) after the
            // counter increment is the matching end.
            prtWrapper.InsertWhileCommand(loadcmd, false);
            // The saved alignment name loses its last four characters before recall, the same
            // trimming used on the alignment file name.
            alignoffset = alignoffset.Substring(0, alignoffset.Length - 4);
            // Each pass starts from TEMPALN, which the end of the previous pass has rotated by one
            // pitch, so the same local coordinates reach the next tooth.
            prtWrapper.InsertAlignmentRecall(alignoffset, "TEMPALN");
            string strIfCommand;
            // For a segment gear with pitch measurement, this If skips teeth outside the
            // intervals. The extra InsertIfEndCommand before the alignment rotation closes it.
            if (clpm.IsSegmentGear && myPitch.MeasureNow)
            {
                strIfCommand = CreateIfStringforSegment(basicIntervals);
                prtWrapper.InsertIfCommand(strIfCommand);
                strIfCommand = CreateIfStringforSegLandF(basicIntervals, true, true);
            }
            double[] movpoint4paro = new double[3];
            // With a single tip, no tip orientation is emitted and only the approach move point is
            // written.
            if (!measpm.UserSingleOneTip)
            {
                // Tilted flanks use a direction in the XZ plane. For example, AAngle 30 gives
                // (-cos 60, 0, sin 60) = (-0.5, 0, 0.866), which is already unit length.
                if (measpm.AAngle > 0.01)  //' if the teeth surface is not parallal to the Z axis.
                {
                    initVect[0] = -System.Math.Cos((90.0 - measpm.AAngle) * DEG2RAD);
                    initVect[1] = 0;
                    initVect[2] = System.Math.Sin((90.0 - measpm.AAngle) * DEG2RAD);
                    GearMath.Normalize(ref initVect);
                    prtWrapper.InsertClearPlaneMove();

                    prtWrapper.InsertTipCommand(initVect, measpm.ProbeHasWrist, true);
                    prtWrapper.InsertClearPlaneMove();
                    // initVect enters as the tip direction and leaves as the right-flank approach
                    // point for tooth 1. The tip command above must therefore be emitted before
                    // this call replaces it.
                    CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, -9999);        //' rightflank move point for teeth i=1.
                    movpoint4paro[0] = initVect[0];
                    movpoint4paro[1] = initVect[1];
                    movpoint4paro[2] = measpm.ChangeProbeHeight;
                    prtWrapper.InsertMovePoint(movpoint4paro);
                    prtWrapper.InsertMovePoint(initVect);
                }
                else
                {
                    // Insert tip command for first movment of first tooth measure point finding
                    // Insert move point command for first movment of first tooth measure point finding
                    initVect[0] = -System.Math.Cos(gap / 2.0 * DEG2RAD);
                    // Untilted flanks use a horizontal direction turned by minus half a pitch.
                    // With gap 9 this is (-cos 4.5, -sin 4.5, 0), about (-0.997, -0.078, 0).
                    initVect[1] = -System.Math.Sin(gap / 2.0 * DEG2RAD);
                    initVect[2] = 0;
                    GearMath.Normalize(ref initVect);
                    prtWrapper.InsertTipCommand(initVect, measpm.ProbeHasWrist, true);

                    CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, -9999);        //' rightflank move point for teeth i=1.
                    prtWrapper.InsertMovePoint(initVect);
                }
                // When pitch is off but profile or helix is on, this block is emitted inside an If
                // over the selected tooth list, so only those teeth get the extra orientation and
                // clearance moves.
                if (!myPitch.MeasureNow && (myProfile.MeasureNow || myHelix.MeasureNow))
                {
                    ifcmd = this.CreateIfString(true, myProfile.TeethNumber, myProfile.TeethList, clpm.ToothNum);
                    prtWrapper.InsertIfCommand(ifcmd);
                    prtWrapper.InsertClearPlaneMove();
                    prtWrapper.InsertTipCommand(initVect, measpm.ProbeHasWrist, true);
                    // This call passes ClearanceHeight instead of -9999 as the last argument.
                    CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, measpm.ClearanceHeight);        //' rightflank move point for teeth i=1.
                    prtWrapper.InsertClearPlaneMove();
                    prtWrapper.InsertIfEndCommand();
                }
            }
            else
            {
                //' rightflank move point for teeth i=1.
                CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, -9999);

                prtWrapper.InsertMovePoint(initVect);
            }

            // Measuring rightflank pitch point
            retalifile = "TFL0PNT";
            // The name passed here labels this measurement block, and the same label appears in
            // the closing document comment.
            MeasureTFL0Point(retalifile, vectors);
            prtWrapper.InsertDocumentComment("The end of TFL0PNT");
            // Tip points are measured only on listed teeth. The If generated from TipTeethList
            // restricts the block, and a zero count skips the whole block.
            if (myTipRoot.MeasureNow && myTipRoot.TipTeethNumber != 0)
            {
                ifcmd = this.CreateIfString(true, myTipRoot.TipTeethNumber, myTipRoot.TipTeethList, clpm.ToothNum);
                prtWrapper.InsertIfCommand(ifcmd);
                //' rightflank move point for teeth add one more teeth.
                CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, -9999);

                prtWrapper.InsertMovePoint(initVect);
                retalifile = "RODPNT";
                // Half the pitch is passed as the angular offset for the tip point.
                MeasureRODPoint(retalifile, gap / 2.0);
                //' leftflank move point for teeth i=1.
                CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, -9999);
                // The move point is recomputed and emitted before the If closes, so the probe ends
                // at the same approach position whether or not the tip block ran.
                prtWrapper.InsertMovePoint(initVect);
                prtWrapper.InsertIfEndCommand();
            }
            // Root points follow the same rule as tip points, using RootTeethList and
            // RootTeethNumber.
            if (myTipRoot.MeasureNow && myTipRoot.RootTeethNumber != 0)
            {
                ifcmd = this.CreateIfString(true, myTipRoot.RootTeethNumber, myTipRoot.RootTeethList, clpm.ToothNum);
                prtWrapper.InsertIfCommand(ifcmd);
                retalifile = "RRRPNT";
                MeasureRRRPoint(retalifile, gap / 2.0);
                prtWrapper.InsertIfEndCommand();
            }
            if (!measpm.UserSingleOneTip)
            {
                if (measpm.AAngle > 0.0)  //' if the teeth surface is not parallal to the Z axis.
                {
                    offlist[0] = -System.Math.Cos((90.0 - measpm.AAngle) * DEG2RAD);
                    offlist[1] = 0;
                    offlist[2] = System.Math.Sin((90.0 - measpm.AAngle) * DEG2RAD);

                    //' Leftflank move point for teeth i=1.
                    CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(initVect);
                    prtWrapper.InsertClearPlaneMove();
                    prtWrapper.InsertTipCommand(offlist, measpm.ProbeHasWrist, true);
                    prtWrapper.InsertClearPlaneMove();
                    //' leftflank move point for i teeth.
                    CalculatePitchMovePoint(ref initVect, 0, measpm.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(initVect);
                }
                else
                {
                    offlist[0] = -System.Math.Cos(gap / 2.0 * DEG2RAD);
                    offlist[1] = System.Math.Sin(gap / 2.0 * DEG2RAD);
                    offlist[2] = 0;
                    //' Leftflank move point for teeth i=1.
                    CalculatePitchMovePoint(ref initVect, 1, measpm.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(initVect);
                    prtWrapper.InsertTipCommand(offlist, measpm.ProbeHasWrist, true);
                    //' leftflank move point for i teeth.
                    CalculatePitchMovePoint(ref initVect, 0, measpm.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(initVect);
                }
            }
            // Measuring leftflank pitch point
            retalifile = "TFR0PNT";
            MeasureTFR0Point(retalifile, mv_vectors);
            prtWrapper.InsertDocumentComment("The end of TFR0PNT");
            // Profile or lead is measured inside the main loop only when it shares the pitch
            // probe. Otherwise it waits for the separate probe loops after this loop.
            if ((myProfile.MeasureNow && (myProfile.TeethNumber) != 0) || (myHelix.MeasureNow && (myHelix.TeethNumber) != 0))
            {
                if (!measpm.UseDiffPrb4ProfNLead)
                {
                    //' leftflank move point for i teeth.
                    CalculatePitchMovePoint(ref initVect, 0, measpm.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(initVect);
                    // Profile Lead Measurement
                    this.CreateCode4ProfileNLead();
                }
            }
            //' Leftflank move point for 0 teeth.
            CalculatePitchMovePoint(ref initVect, 0, measpm.ClearanceDistance, -9999);
            // The move point is always computed but is emitted only when pitch is measured.
            if (myPitch.MeasureNow)
            {
                prtWrapper.InsertMovePoint(initVect);
            }
            if (clpm.IsSegmentGear)
            {
                ifcmd = string.Format("I=={0}", basicIntervals[basicIntervals.Length / 2 - 1, 1]);
            }
            else
            {
                ifcmd = string.Format("I=={0}", clpm.ToothNum);
            }
            // On the final tooth, e.g. "I==40", the probe retracts to the clearance plane before
            // the loop ends.
            prtWrapper.InsertIfCommand(ifcmd);
            prtWrapper.InsertClearPlaneMove();
            prtWrapper.InsertIfEndCommand();
            if (clpm.IsSegmentGear && myPitch.MeasureNow)
            {
                prtWrapper.InsertIfEndCommand();
            }
            // Reopens the saved TEMPALN so the rotation below is added to it.
            align = alignoffset + ":" + "TEMPALN";
            prtWrapper.InsertStartupAlign(align, "TEMPALN", true);

            // The rotation is written as an expression, e.g. "-360/40", and is evaluated by the
            // program rather than here.
            alignoffset = string.Format("-360/{0}", clpm.ToothNum);
            prtWrapper.InsertRotateOffsetAlign("ZPLUS", alignoffset);
            prtWrapper.InsertEndAlign();

            // Saving the rotated alignment under TEMPALN again is what moves the next pass to the
            // next tooth.
            alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");

            // Increment the counter variable by one
            loadcmd = "I+1";
            prtWrapper.InsertVariableCommand("I", loadcmd);
            // Generate  <While> command
            prtWrapper.InsertWhileCommand("", true);

            // When both profile and helix use the separate probe, a single loop covers both.
            // Otherwise the else branch emits a separate loop for each one that is enabled.
            if (((myProfile.MeasureNow) && (myProfile.TeethNumber) != 0) && ((myHelix.MeasureNow) && (myHelix.TeethNumber) != 0) && measpm.UseDiffPrb4ProfNLead)
            {
                // Load Profile and Lead measurement probe.
                prtWrapper.InsertLoadProbe(measpm.ProbeFile4ProfNLead);
                // TEMPALN has been rotated by every pass of the first loop, so the original
                // alignment is recalled and saved again before this loop starts.
                prtWrapper.InsertAlignmentRecall(aliFilename, assignvariable);
                alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");
                prtWrapper.InsertVariableCommand("I", "1");

                // This loop always runs to ToothNum, with no segment bound and no tooth-list If.
                // Every tooth passes through CreateCode4ProfileNLead.
                loadcmd = "I<=" + clpm.ToothNum;
                prtWrapper.InsertWhileCommand(loadcmd, false);
                alignoffset = alignoffset.Substring(0, alignoffset.Length - 4);
                prtWrapper.InsertAlignmentRecall(alignoffset, "TEMPALN");

                //'----------------------------------------------------------
                if (!measpm.UserSingleOneTip)
                {
                    if (measpm.AAngle > 0.01)  //' if the teeth surface is not parallal to the Z axis.
                    {
                        // Unlike the first loop, the X component is positive here. For example,
                        // AAngle 30 gives (0.5, 0, 0.866).
                        adjustVect[0] = System.Math.Cos((90.0 - measpm.AAngle) * DEG2RAD);
                        adjustVect[1] = 0;
                        adjustVect[2] = System.Math.Sin((90.0 - measpm.AAngle) * DEG2RAD);
                        GearMath.Normalize(ref adjustVect);
                    }
                    else
                    {
                        adjustVect[0] = -System.Math.Cos(gap / 2.0 * DEG2RAD);
                        adjustVect[1] = System.Math.Sin(gap / 2.0 * DEG2RAD);
                        adjustVect[2] = 0;
                        GearMath.Normalize(ref adjustVect);
                    }
                    prtWrapper.InsertClearPlaneMove();
                    prtWrapper.InsertTipCommand(adjustVect, measpm.ProbeHasWrist, true);
                }
                this.CreateCode4ProfileNLead();
                align = alignoffset + ":" + "TEMPALN";
                prtWrapper.InsertStartupAlign(align, "TEMPALN", true);
                alignoffset = string.Format("{0}", -gap);
                prtWrapper.InsertRotateOffsetAlign("ZPLUS", alignoffset);
                prtWrapper.InsertEndAlign();

                alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");

                // Increment the counter variable by one
                loadcmd = "I+1";
                prtWrapper.InsertVariableCommand("I", loadcmd);
                // Generate  <While> command
                prtWrapper.InsertWhileCommand("", true);
                //'-----------------------------------------------------------------------
            }
            else
            {
                //'-----------------------------------------------------------------------
                if ((myProfile.MeasureNow) && (myProfile.TeethNumber != 0) && measpm.UseDiffPrb4ProfNLead)
                {
                    // Load Profile and Lead measurement probe.
                    prtWrapper.InsertLoadProbe(measpm.ProbeFile4ProfNLead);
                    prtWrapper.InsertAlignmentRecall(aliFilename, assignvariable);
                    alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");
                    prtWrapper.InsertVariableCommand("I", "1");

                    loadcmd = "I<=" + clpm.ToothNum;
                    prtWrapper.InsertWhileCommand(loadcmd, false);
                    alignoffset = alignoffset.Substring(0, alignoffset.Length - 4);
                    prtWrapper.InsertAlignmentRecall(alignoffset, "TEMPALN");
                    // Unlike the combined loop, profile teeth are filtered by ProfileTeethList
                    // through this If.
                    ifcmd = this.CreateIfString(true, myProfile.TeethNumber, myProfile.TeethList, clpm.ToothNum);
                    //'----------------------------------------------------------
                    prtWrapper.InsertIfCommand(ifcmd);

                    if (!measpm.UserSingleOneTip)
                    {
                        if (measpm.AAngle > 0.01)  //' if the teeth surface is not parallal to the Z axis.
                        {
                            adjustVect[0] = System.Math.Cos((90.0 - measpm.AAngle) * DEG2RAD);
                            adjustVect[1] = 0;
                            adjustVect[2] = System.Math.Sin((90.0 - measpm.AAngle) * DEG2RAD);
                            GearMath.Normalize(ref adjustVect);
                        }
                        else
                        {
                            adjustVect[0] = -System.Math.Cos(gap / 2.0 * DEG2RAD);
                            adjustVect[1] = System.Math.Sin(gap / 2.0 * DEG2RAD);
                            adjustVect[2] = 0;
                            GearMath.Normalize(ref adjustVect);
                        }
                        prtWrapper.InsertClearPlaneMove();
                        prtWrapper.InsertTipCommand(adjustVect, measpm.ProbeHasWrist, true);
                    }
                    this.CreateCode4ProfileNLead();
                    prtWrapper.InsertIfEndCommand();
                    align = alignoffset + ":" + "TEMPALN";
                    prtWrapper.InsertStartupAlign(align, "TEMPALN", true);
                    alignoffset = string.Format("{0}", -gap);
                    prtWrapper.InsertRotateOffsetAlign("ZPLUS", alignoffset);
                    prtWrapper.InsertEndAlign();

                    alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");

                    // Increment the counter variable by one
                    loadcmd = "I+1";
                    prtWrapper.InsertVariableCommand("I", loadcmd);
                    // Generate  <While> command
                    prtWrapper.InsertWhileCommand("", true);
                }
                //'-----------------------------------------------------------------------
                if ((myHelix.MeasureNow) && (myHelix.TeethNumber != 0) && measpm.UseDiffPrb4ProfNLead)
                {
                    // Load Lead measurement probe.
                    prtWrapper.InsertLoadProbe(measpm.ProbeFile4ProfNLead);
                    prtWrapper.InsertAlignmentRecall(aliFilename, assignvariable);
                    alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");
                    prtWrapper.InsertVariableCommand("I", "1");
                    loadcmd = "I<=" + clpm.ToothNum;
                    prtWrapper.InsertWhileCommand(loadcmd, false);
                    alignoffset = alignoffset.Substring(0, alignoffset.Length - 4);
                    prtWrapper.InsertAlignmentRecall(alignoffset, "TEMPALN");

                    // Only teeth in the helix list run the lead code inside this If.
                    ifcmd = this.CreateIfString(true, myHelix.TeethNumber, myHelix.TeethList, clpm.ToothNum);
                    //'----------------------------------------------------------
                    prtWrapper.InsertIfCommand(ifcmd);

                    if (!measpm.UserSingleOneTip)
                    {
                        if (measpm.AAngle > 0.01)  //' if the teeth surface is not parallal to the Z axis.
                        {
                            adjustVect[0] = System.Math.Cos((90.0 - measpm.AAngle) * DEG2RAD);
                            adjustVect[1] = 0;
                            adjustVect[2] = System.Math.Sin((90.0 - measpm.AAngle) * DEG2RAD);
                            GearMath.Normalize(ref adjustVect);
                        }
                        else
                        {
                            adjustVect[0] = -System.Math.Cos(gap / 2.0 * DEG2RAD);
                            adjustVect[1] = System.Math.Sin(gap / 2.0 * DEG2RAD);
                            adjustVect[2] = 0;
                            GearMath.Normalize(ref adjustVect);
                        }
                        prtWrapper.InsertClearPlaneMove();
                        prtWrapper.InsertTipCommand(adjustVect, measpm.ProbeHasWrist, true);
                    }
                    this.CreateCode4ProfileNLead();
                    prtWrapper.InsertIfEndCommand();
                    align = alignoffset + ":" + "TEMPALN";
                    prtWrapper.InsertStartupAlign(align, "TEMPALN", true);
                    alignoffset = string.Format("{0}", -gap);
                    prtWrapper.InsertRotateOffsetAlign("ZPLUS", alignoffset);
                    prtWrapper.InsertEndAlign();

                    alignoffset = prtWrapper.InsertSaveAlign("TEMPALN");

                    // Increment the counter variable by one
                    loadcmd = "I+1";
                    prtWrapper.InsertVariableCommand("I", loadcmd);
                    // Generate  <While> command
                    prtWrapper.InsertWhileCommand("", true);
                }
                //'-----------------------------------------------------------------------
            }

            // Recalling the original alignment file leaves the program out of the last rotated
            // TEMPALN state.
            prtWrapper.InsertAlignmentRecall(aliFilename, assignvariable);

            // No path in this method returns false; a failure surfaces as an exception instead.
            return true;

        }
    }
}
