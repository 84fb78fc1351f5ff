/*
 * Computes helix measuring points for both flanks of a cylindrical gear and writes a
 * tooth-by-tooth measuring program through the prtWrapper part-program wrapper. Every method reads
 * the gear and measuring settings from the MDI parent form, which must be a FormMain or the cast
 * throws. GenerateInitProgram writes the header commands and then moves insertion to the end.
 * GenerateExternSpurProgram appends a WHILE loop over the counter I, and each pass recalls a saved
 * alignment, probes one tooth, then rotates that alignment by one tooth and saves it again.
 * GetSegmentRange turns the segment text into rows that the two IF-string builders use to limit
 * probing to segment teeth. nProgValue is raised between stages.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Collections.Generic;

using RalraNor.Gear;
using PCDLRN;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
    public partial class FormCYGMeasure : System.Windows.Forms.Form
    {
        //计算直齿轮的展成规划线测量点
        public bool CalculateLeadPoints(ref point6[] pDataR, ref point6[] pDataL)
        {
            FormMain Parent = (FormMain)this.MdiParent;
            CylGear cylinderGear = Parent.cylinderGear;
            CYGBasicParam paraBasic = cylinderGear.BasicParams;
            CYGMeasure cygMeasure = Parent.mesCylGear;
            CYGMeasParams measParams = cygMeasure.measParams;
            CYGPitch Pitch = cygMeasure.measFeatures.featPitch;
            CYGProfile Profile = cygMeasure.measFeatures.featProfile;
            CYGHelix Helix = cygMeasure.measFeatures.featHelix;
            CYGTipRoot TipRoot = cygMeasure.measFeatures.featTipRoot;

            int nMoves;
            int nSub, i, iLeadNum;
            double dSubLen, dPaceL, dLen;
            double dBH2, dBL,dR2;
            // dRange is the helix end Z and dAllRange the length of the whole helix span. The
            // profile Z splits that span into an end-side part and a remaining part.
            double dRange = Helix.EndZCoord;
            double dAllRange = Math.Abs(Helix.StartZCoord - Helix.EndZCoord);
            double dProfileZ = Profile.ZCoordMeas;
            int iHelixNum = Helix.PointsNumber;

            double dCylDiam = Pitch.MeasDiameter;
            point6[] pStru = null;
            point6[] pStruHand = null;

            pStruHand = new point6[Helix.PointsNumber];
            pStru = new point6[Helix.PointsNumber];
            // nSub is the share of the helix points in the end-side part, rounded down. For
            // example, start Z 0, end Z 20, profile Z 10 and 11 points give (int)(10 / 20 * 11) =
            // 5. It is forced to at least 1 so the division by nSub below is defined.
            nSub = (int)((dRange - dProfileZ) / dAllRange * iHelixNum);
            if (nSub == 0) nSub = 1;
            // nMoves counts the steps left for the other part: 11 - 1 - 5 = 5 in the example.
            nMoves = Helix.PointsNumber - 1 - nSub;
            iLeadNum = nSub + 1;

            // The step is the smaller of the remaining length over nMoves and the end-side length
            // over nSub. In the example, (20 - 20 + 10) / 5 = 2 and (20 - 10) / 5 = 2, so dSubLen
            // stays 2.
            dSubLen = (dAllRange - dRange + dProfileZ) / nMoves;
            if ((dRange - dProfileZ) / nSub < dSubLen) 
                dSubLen = (dRange - dProfileZ) / nSub;

            // dR2 is the Z of the first point, nSub steps past the profile Z: 10 + 5 * 2 = 20. The
            // points then run down from Z 20 to 20 - 10 * 2 = 0.
            dR2 = dProfileZ + nSub * dSubLen;

            // dPaceL equals dCylDiam, so the ratio inside Atan is 1 and dBeta is the helix angle
            // in radians. Its sign is negative for right hand, and it is zero for straight teeth.
            dPaceL = dCylDiam;
            double dBeta = Math.Atan(dPaceL / dCylDiam * Math.Tan(paraBasic.HelixAngle * DEG2RAD));
            if (paraBasic.HelixDirection == CYGearHelixDirection.Right)  dBeta *= -1;
            if (paraBasic.HelixDirection == CYGearHelixDirection.Straight) dBeta = 0;

            // The arc whose two flanks are probed is the space width for internal gears and the
            // tooth thickness otherwise.
            double dToothPitch;
            if(paraBasic.Orientation == CYGearOrientation.Internal)
                dToothPitch = paraBasic.SpaceWidth;
            else
                dToothPitch = paraBasic.CalcToothThickness;

            // dAlpha_t is the transverse pressure angle at the measuring diameter, from cos α =
            // base diameter / measuring diameter. Math.Acos returns NaN when the measuring
            // diameter is below the base diameter. The involute tan α − α is taken at that angle
            // and at the gear's transverse pressure angle.
            double dAlpha_t = Math.Acos(paraBasic.BaseCircleDiam / dPaceL);
            double dInvAlpha_t = Math.Tan(dAlpha_t) - dAlpha_t;
            double dInvAlphaw_t = Math.Tan(paraBasic.TransvPressureAngle * DEG2RAD) - paraBasic.TransvPressureAngle * DEG2RAD;
            
            // dBL carries the arc to the measuring circle by subtracting diameter times the
            // involute difference. Dividing by the diameter gives dBetaL, half the angle that arc
            // spans, so the two flank points sit at ∓dBetaL on a circle of radius dOffset.
            dBL = dToothPitch * (dPaceL / dCylDiam) - dPaceL * (dInvAlpha_t - dInvAlphaw_t);
            double dBetaL = dBL / dPaceL;
            double dOffset = dPaceL / 2;
            for (i = 0; i < Helix.PointsNumber; i++)
            {
                // dLen is the axial distance from the profile Z, falling by dSubLen per point.
                // dBH2 is the extra turn a helical flank makes over that distance: axial length
                // times tan β, divided by the radius d/2. It is forced to 0 for straight teeth.
                dLen = dR2 - i * dSubLen - dProfileZ;
                dBH2 = 2 * dLen * Math.Tan(-dBeta) / dPaceL;
                if (paraBasic.HelixDirection == CYGearHelixDirection.Straight)
                    dBH2 = 0;
                pStruHand[i] = new point6();
                pStru[i] = new point6();
                // For external gears, the normal's k is ∓sin β, and its i and j come from the
                // pressure angle scaled by √(1 − k²), so the normal has unit length. pStruHand and
                // pStru sit on opposite sides of the tooth centre, both turned by dBH2.
                if (paraBasic.Orientation != CYGearOrientation.Internal)
                {
                    pStruHand[i].xyzijk[5] = -Math.Sin(dBeta);
                    pStruHand[i].xyzijk[3] = Math.Sin(dAlpha_t - dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStruHand[i].xyzijk[4] = -Math.Cos(dAlpha_t - dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStruHand[i].xyzijk[0] = dOffset * Math.Cos(-dBetaL + dBH2);
                    pStruHand[i].xyzijk[1] = dOffset * Math.Sin(-dBetaL + dBH2);
                    pStruHand[i].xyzijk[2] = dLen + dProfileZ;

                    pStru[i].xyzijk[5] = Math.Sin(dBeta);
                    // pStru reuses pStruHand's k in the scale factor. Both k values have the same
                    // square, so the normal still has unit length.
                    pStru[i].xyzijk[3] = -Math.Sin(-dAlpha_t + dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStru[i].xyzijk[4] = Math.Cos(-dAlpha_t + dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStru[i].xyzijk[0] = dOffset * Math.Cos(dBetaL + dBH2);
                    pStru[i].xyzijk[1] = dOffset * Math.Sin(dBetaL + dBH2);
                    pStru[i].xyzijk[2] = dLen + dProfileZ;
                }
                else
                {
                    // Internal gears keep the same positions and Z values; only the signs and
                    // angles that build the i and j normal components differ from the external
                    // case.
                    pStruHand[i].xyzijk[5] = -Math.Sin(dBeta);
                    pStruHand[i].xyzijk[3] = -Math.Sin(dAlpha_t - dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStruHand[i].xyzijk[4] = Math.Cos(dAlpha_t - dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStruHand[i].xyzijk[0] = dOffset * Math.Cos(-dBetaL + dBH2);
                    pStruHand[i].xyzijk[1] = dOffset * Math.Sin(-dBetaL + dBH2);
                    pStruHand[i].xyzijk[2] = dLen + dProfileZ;

                    pStru[i].xyzijk[5] = Math.Sin(dBeta);
                    pStru[i].xyzijk[3] = -Math.Sin(dAlpha_t - dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStru[i].xyzijk[4] = -Math.Cos(dAlpha_t - dBetaL + dBH2)
                        * Math.Sqrt(1 - Math.Pow(pStruHand[i].xyzijk[5], 2));
                    pStru[i].xyzijk[0] = dOffset * Math.Cos(dBetaL + dBH2);
                    pStru[i].xyzijk[1] = dOffset * Math.Sin(dBetaL + dBH2);
                    pStru[i].xyzijk[2] = dLen + dProfileZ;
                }
            }

            // Copies the points into the caller's arrays in reverse order, so index 0 holds the
            // last computed point (Z 0 in the example) and Z rises along the arrays. Both arrays
            // must already have at least Helix.PointsNumber slots, and each slot gets a new point6
            // filled value by value.
            int l = 0;
            for (i = Helix.PointsNumber; i > 0; i--)
            {
                pDataL[l] = new point6();
                pDataR[l] = new point6();

                for (int n = 0; n < 6; n++)
                {
                    pDataR[l].xyzijk[n] = pStruHand[i - 1].xyzijk[n];
                    pDataL[l].xyzijk[n] = pStru[i - 1].xyzijk[n];
                }
                l++;
            }

            return true;
        }

        //生成规划测量的初始程序
        private bool GenerateInitProgram(double[] data)
        {
            FormMain Parent = (FormMain)this.MdiParent;
            // The localized operator message comes from the Gear.strings resources of the
            // executing assembly.
            System.Resources.ResourceManager InstRM =
                new System.Resources.ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());

            CylGear cylinderGear = Parent.cylinderGear;
            CYGBasicParam paraBasic = cylinderGear.BasicParams;
            CYGMeasure cygMeasure = Parent.mesCylGear;
            CYGMeasParams measParams = cygMeasure.measParams;

            PCDLRN.Application pcdApp = Parent.pcdApplication;
            PartPrograms prtPrgs = pcdApp.PartPrograms;

            string TempName;
            // The alignment name is the alignment file's name minus its last four characters. A
            // name shorter than four characters makes Remove throw.
            FileInfo fInfo = new FileInfo(measParams.AlignmentFile);
            TempName = fInfo.Name.Remove(fInfo.Name.Length - 4, 4);

            // The header is written in this order: the operator prompt, recall of that alignment
            // under the same name, DCC mode, the clearance plane at the probe-change height, the
            // tip vector passed in as data, fly mode from the checkbox, then move speed, touch
            // speed, prehit and retract.
            prtWrapper.InsertOperatorComment(InstRM.GetString("AutoMoveSafePos"));

            prtWrapper.InsertAlignmentRecall(TempName, TempName);
            prtWrapper.InsertManDCCMode(ManualDCCMode.ManualFullDCC);

            prtWrapper.InsertClearPlane(0, measParams.ChangeProbeHeight.ToString(), 0, "0.0");
            prtWrapper.InsertTipCommand(data, measParams.ProbeHasWrist, true);
            prtWrapper.InsertFlyMode(chkCYGFlyOn.Checked, measParams.FlyRad);

            prtWrapper.InsertMoveSpeedCommand(measParams.MoveSpeed.ToString());
            prtWrapper.InsertTouchSpeedCommand(measParams.TouchSpeed.ToString());
            prtWrapper.InsertPrehitCommand(measParams.PrehitDist.ToString());
            prtWrapper.InsertRetractCommand(measParams.RetractDist.ToString());

            // Moving insertion to the end lets the commands generated later follow this header.
            prtWrapper.SetInsertionAtEnd();

            return true;
        }

        /// <summary>
        /// Parses the segment text into a two-column array of first and last tooth numbers, one row
        /// per comma-separated entry. For example, "1-5, 10-15" gives {{1,5},{10,15}}.
        /// </summary>
        private int[,] GetSegmentRange(string strRange)
        {
            FormMain Parent = (FormMain)this.MdiParent;
            CylGear cylinderGear = Parent.cylinderGear;
            CYGBasicParam paraBasic = cylinderGear.BasicParams;
            int iToothNum = paraBasic.ToothNum;

            char[] cSeparator = { ',' };
            // The split is capped at the tooth count, so any entries past that count stay joined
            // in the last piece. Each entry needs a dash, or strArray[1] throws, and non-numeric
            // parts make Convert.ToInt32 throw.
            string[] strRangeArray = strRange.Split(cSeparator, iToothNum);
            int len = strRangeArray.Length;
            int[,] iRangeArray = new int[len, 2];
            char[] cDelimiter = { '-' };
            for (int i = 0; i < len; i++)
            {
                string strTemp = strRangeArray[i];
                string[] strArray = strTemp.Split(cDelimiter, 2);
                iRangeArray[i, 0] = Convert.ToInt32(strArray[0].Trim());
                iRangeArray[i, 1] = Convert.ToInt32(strArray[1].Trim());
            }

            return iRangeArray;
        }

        private string CreateIfStringforSegment(int[,] segArray)
        {
            int i;
            int iBegin = 0;
            int iEnd = 0;
            if (segArray == null || segArray.Length == 0)
                return "";
            // Length on a two-column array counts every element, so half of it is the number of
            // rows.
            int iTime = segArray.Length / 2;
            string strTemp = "";
            string strReturn = "";

            for (i = 0; i < iTime; i++)
            {
                iBegin = segArray[i, 0];
                iEnd = segArray[i, 1];
                strTemp = string.Format("((I>={0})AND(I<={1}))", iBegin, iEnd);
                strReturn += strTemp;
                // OR is placed between terms and never after the last one.
                if (iTime > 1 && i != iTime - 1)
                    strReturn += "OR";
            }

            return strReturn;
        }

        /// <summary>
        /// With first set, it tests the first tooth of each segment but skips a segment starting at
        /// tooth 1; otherwise it tests the last tooth of each segment. yes chooses == joined by OR,
        /// while no chooses &lt;&gt; joined by AND. For {{1,5},{10,15}} with yes, first gives
        /// (I==10) and last gives (I==5)OR(I==15). A lone segment starting at 1 gives "" when first
        /// is set.
        /// </summary>
        private string CreateIfStringforSegLandF(int[,] segArray, bool yes, bool first)
        {
            int i, j;
            int iBegin = 0;
            int iEnd = 0;
            string strTemp = "";
            string strReturn = "";
            if (segArray == null || segArray.Length == 0)
                return "";
            int iTime = segArray.Length / 2;

            for (i = 0; i < iTime; i++)
            {
                iBegin = segArray[i, 0];
                iEnd = segArray[i, 1];

                // The loop walks every tooth of the segment, but only the first or the last one
                // adds a term.
                for (j = iBegin; j <= iEnd; j++)
                {
                    if (first)
                    {
                        if ((j == iBegin) && (iBegin != 1))
                        {
                            // The joining operator is appended unless the term comes from the last
                            // segment.
                            if (i == iTime - 1)
                            {
                                if (yes)
                                    strTemp = string.Format("(I=={0})", j);
                                else
                                    strTemp = string.Format("(I<>{0})", j);
                            }
                            else
                            {
                                if (yes)
                                    strTemp = string.Format("(I=={0})OR", j);
                                else
                                    strTemp = string.Format("(I<>{0})AND", j);
                            }
                            strReturn += strTemp;
                        }
                    }
                    else
                    {
                        if (j == iEnd)
                        {
                            if (i == iTime - 1)
                                if (yes)
                                    strTemp = string.Format("(I=={0})", j);
                                else
                                    strTemp = string.Format("(I<>{0})", j);
                            else
                                if (yes)
                                    strTemp = string.Format("(I=={0})OR", j);
                                else
                                    strTemp = string.Format("(I<>{0})AND", j);
                            strReturn += strTemp;
                        }
                    }
                }
            }
            return strReturn;
        }

        //生成外齿轮的测量程序
        private bool GenerateExternSpurProgram()
        {
            FormMain Parent = (FormMain)this.MdiParent;
            CylGear cylinderGear = Parent.cylinderGear;
            CYGBasicParam paraBasic = cylinderGear.BasicParams;
            CYGMeasure cygMeasure = Parent.mesCylGear;
            CYGMeasParams measParams = cygMeasure.measParams;

            CYGPitch Pitch = cygMeasure.measFeatures.featPitch;
            CYGProfile Profile = cygMeasure.measFeatures.featProfile;
            CYGHelix Helix = cygMeasure.measFeatures.featHelix;
            CYGTipRoot TipRoot = cygMeasure.measFeatures.featTipRoot;

            double dAngPerTooth = 360.0/paraBasic.ToothNum;
            double[] dEnd = new double[3];
            double[] dPoint1 = new double[3];
            double[] dPoint2 = new double[3];
            double[] pDataE = new double[3] { 0, 0, 1 };
            double[] pData = new double[3];
            int[,] segRange = null;
            char[] cSeparetor = {'.'};
            string strAlignment;
            string strTemp3, strTemp5, strRange;
            string strUpOrDown;
            double side;
            string TempName;
            int index;
            double dSide;
            string strPoint;

            // DoEvents processes pending window messages between stages so the form stays
            // responsive while the program is generated.
            System.Windows.Forms.Application.DoEvents();
            // The current alignment is saved as TEMPALN. The returned name, cut at its first dot,
            // is recalled at the top of every pass.
            strAlignment = prtWrapper.InsertSaveAlign("TEMPALN");

            // Before the loop, the probe moves to the side-1 clearance point at the probe-change
            // height and then down to the pitch measuring Z.
            CalculatePitchMovePoint(ref dEnd, 1, measParams.ClearanceDistance, measParams.ChangeProbeHeight);
            prtWrapper.InsertMovePoint(dEnd);
            dEnd[2] = Pitch.MeasZCoord;
            prtWrapper.InsertMovePoint(dEnd);

            //跳齿测量F和L的循环体
            prtWrapper.InsertVariableCommand("I", "1");
            strTemp5 = "";
            if (paraBasic.IsSegmentGear)
            {
                segRange = GetSegmentRange(paraBasic.SegmentIntervalsToothNo);
                strTemp5 = string.Format("I<={0}",segRange[segRange.Length/2-1,1]);
            }
            else
               strTemp5 = string.Format("I<={0}", paraBasic.ToothNum);
            prtWrapper.InsertWhileCommand(strTemp5, false);

            string[] strArray = strAlignment.Split(cSeparetor, 2);
            strAlignment = strArray[0];
            prtWrapper.InsertAlignmentRecall(strAlignment, "TEMPALN");

            nProgValue = 15;
            System.Windows.Forms.Application.DoEvents();

            // With several tip orientations, the first flank tip is chosen here. An A angle above
            // 0.01 tilts it in the XZ plane by 90 − A degrees. Otherwise it lies flat at half the
            // tooth angle, (cos 9°, sin 9°, 0) for 20 teeth, reversed for internal gears.
            if (!measParams.UserSingleOneTip)
            {
                if (measParams.AAngle > 0.01)
                {
                    pDataE[0] = Math.Cos((90 - measParams.AAngle) * Math.PI / 180);
                    pDataE[1] = 0;
                    pDataE[2] = Math.Sin((90 - measParams.AAngle) * Math.PI / 180);
                    GearMath.Normalize(ref pDataE);
                }
                else
                {
                    side = 1;
                    if (paraBasic.Orientation == CYGearOrientation.Internal)
                        side = -1;
                    pDataE[0] = Math.Cos(dAngPerTooth / 2 * DEG2RAD) * side;
                    pDataE[1] = Math.Sin(dAngPerTooth / 2 * DEG2RAD) * side;
                    pDataE[2] = 0;
                    GearMath.Normalize(ref pDataE);
                }
                // When profile or helix teeth are set, an IF over their tooth lists guards the tip
                // change. The side-1 clearance move is inserted before and after it, raised to the
                // clearance height if pitch is not measured.
                if ((Profile.TeethNumber != 0 && Profile.MeasureNow) || (Helix.TeethNumber != 0 && Helix.MeasureNow))
                {
                    if ((Profile.TeethNumber != 0 && Profile.MeasureNow) && (Helix.TeethNumber != 0 && Helix.MeasureNow))
                        strRange = CreateBeginningIfString(Profile.TeethList, Helix.TeethList, paraBasic.ToothNum);
                    else if(Profile.TeethNumber != 0 && Profile.MeasureNow)
                        strRange = CreateBeginningIfString(true, Profile.TeethNumber, Profile.TeethList, paraBasic.ToothNum);
                    else
                        strRange = CreateBeginningIfString(true, Helix.TeethNumber, Helix.TeethList, paraBasic.ToothNum);
                    prtWrapper.InsertIfCommand(strRange);
                    CalculatePitchMovePoint(ref dEnd, 1, measParams.ClearanceDistance, -9999);
                    if (!Pitch.MeasureNow)
                        dEnd[2] = measParams.ClearanceHeight;
                    prtWrapper.InsertMovePoint(dEnd);
                    
                    prtWrapper.InsertTipCommand(pDataE, measParams.ProbeHasWrist, true);
                    prtWrapper.InsertMovePoint(dEnd);
                    prtWrapper.InsertIfEndCommand();
                }
                else
                {
                    // With no profile or helix teeth, the tip change is issued only on the first
                    // pass.
                    prtWrapper.InsertIfCommand("I==1");
                    prtWrapper.InsertTipCommand(pDataE, measParams.ProbeHasWrist, true);

                    CalculatePitchMovePoint(ref dEnd, 1, measParams.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(dEnd);
                    prtWrapper.InsertIfEndCommand();
                }
            }
            else
            {
                // A single tip needs no orientation change, only the side-1 clearance move on the
                // listed teeth.
                if ((Profile.TeethNumber != 0 && Profile.MeasureNow) || (Helix.TeethNumber != 0 && Helix.MeasureNow))
                {
                    if ((Profile.TeethNumber != 0 && Profile.MeasureNow) && (Helix.TeethNumber != 0 && Helix.MeasureNow))
                        strRange = CreateBeginningIfString(Profile.TeethList, Helix.TeethList, paraBasic.ToothNum);
                    else if (Profile.TeethNumber != 0 && Profile.MeasureNow)
                        strRange = CreateBeginningIfString(true, Profile.TeethNumber, Profile.TeethList, paraBasic.ToothNum);
                    else
                        strRange = CreateBeginningIfString(true, Helix.TeethNumber, Helix.TeethList, paraBasic.ToothNum);
                    prtWrapper.InsertIfCommand(strRange);
                    CalculatePitchMovePoint(ref dEnd, 1, measParams.ClearanceDistance, -9999);
                    if (!Pitch.MeasureNow)
                        dEnd[2] = measParams.ClearanceHeight;
                    prtWrapper.InsertMovePoint(dEnd);

                    prtWrapper.InsertIfEndCommand();
                }
            }

            nProgValue = 20;
            System.Windows.Forms.Application.DoEvents();

            // For a segment gear with pitch measured, an IF over all segments opens here and
            // closes just before the alignment rotation, so teeth between segments get no probing.
            // Inside it, the first tooth of a segment not starting at 1 re-approaches: clearance
            // move, tip, clearance move again, then down to the pitch Z.
            if (paraBasic.IsSegmentGear && Pitch.MeasureNow)
            {
                strTemp3 = "";
                CalculatePitchMovePoint(ref pData, 1, measParams.ClearanceDistance, measParams.ClearanceHeight);
                strTemp3 = CreateIfStringforSegment(segRange);
                prtWrapper.InsertIfCommand(strTemp3);

                strTemp3 = CreateIfStringforSegLandF(segRange, true, true);
                if (strTemp3 !="")
                {
                    prtWrapper.InsertIfCommand(strTemp3);
                    prtWrapper.InsertMovePoint(pData);
                    prtWrapper.InsertTipCommand(pDataE, measParams.ProbeHasWrist, true);
                    prtWrapper.InsertMovePoint(pData);
                    pData[2] = Pitch.MeasZCoord;
                    prtWrapper.InsertMovePoint(pData);
                    prtWrapper.InsertIfEndCommand();
                }
            }

            strTemp3 = "TFL0PNT";
            // MeasureTFL0Point inserts its commands under the name TFL0PNT, given dPoint1. A
            // document comment marks where those commands end.
            MeasureTFL0Point(strTemp3, dPoint1);
            prtWrapper.InsertDocumentComment("The end of TFL0PNT");

            // Root and tip points are inserted only for teeth in their lists, each with half the
            // tooth angle. A side-1 clearance move lies between the two.
            if (TipRoot.MeasureNow && TipRoot.RootTeethNumber != 0)
            {
                strUpOrDown = CreateIfString(true, TipRoot.RootTeethNumber, TipRoot.RootTeethList, paraBasic.ToothNum);
                prtWrapper.InsertIfCommand(strUpOrDown);
                strTemp3 = "RRRPNT";
                MeasureRRRPoint(strTemp3, dAngPerTooth/2);
                prtWrapper.InsertIfEndCommand();
            }
            CalculatePitchMovePoint(ref dEnd, 1, measParams.ClearanceDistance, -9999);
            prtWrapper.InsertMovePoint(dEnd);

            if (TipRoot.MeasureNow && TipRoot.TipTeethNumber !=0)
            {
                strUpOrDown = CreateIfString(true, TipRoot.TipTeethNumber, TipRoot.TipTeethList, paraBasic.ToothNum);
                prtWrapper.InsertIfCommand(strUpOrDown);
                strTemp3 = "RODPNT";
                MeasureRODPoint(strTemp3, dAngPerTooth / 2);
                prtWrapper.InsertIfEndCommand();
            }
            // The probe then goes to the side-0 clearance point before the other flank.
            CalculatePitchMovePoint(ref pData, 0, measParams.ClearanceDistance, -9999);
            prtWrapper.InsertMovePoint(pData);

            // The second tip mirrors the first. A positive A angle gives the same tilt; otherwise
            // the flat vector has its Y part negated, (cos 9°, −sin 9°, 0) for 20 teeth.
            if (!measParams.UserSingleOneTip)
            {
                if (measParams.AAngle > 0)
                {
                    dEnd[0] = Math.Cos((90 - measParams.AAngle) * DEG2RAD);
                    dEnd[1] = 0;
                    dEnd[2] = Math.Sin((90 - measParams.AAngle) * DEG2RAD);
                    GearMath.Normalize(ref dEnd);
                }
                else
                {
                    dSide = 1;
                    if (paraBasic.Orientation == CYGearOrientation.Internal)
                        dSide = -1;
                    dEnd[0] = Math.Cos(dAngPerTooth / 2 * DEG2RAD) * dSide;
                    dEnd[1] = -Math.Sin(dAngPerTooth / 2 * DEG2RAD) * dSide;
                    dEnd[2] = 0;
                    GearMath.Normalize(ref dEnd);
                }
                prtWrapper.InsertTipCommand(dEnd, measParams.ProbeHasWrist, true);
                prtWrapper.InsertMovePoint(pData);
            }

            nProgValue = 25;
            System.Windows.Forms.Application.DoEvents();

            // MeasureTFR0Point inserts its commands under the name TFR0PNT, given dPoint2.
            strTemp3 = "TFR0PNT";
            MeasureTFR0Point(strTemp3,dPoint2);
            prtWrapper.InsertDocumentComment("The end of TFR0PNT");

            nProgValue = 30;
            System.Windows.Forms.Application.DoEvents();

            // When profile or lead use the same probe, their code sits inside this tooth loop.
            // With a separate probe, it goes into the second loop below.
            if ((Profile.TeethNumber != 0 && Profile.MeasureNow) || (Helix.TeethNumber != 0 && Helix.MeasureNow))
            {
                if (!measParams.UseDiffPrb4ProfNLead)
                {
                    CreateCode4ProfileNLead();
                }
            }
            nProgValue = 50;
            System.Windows.Forms.Application.DoEvents();
            if (cygMeasure.measFeatures.featPitch.MeasureNow)
            {
                if (paraBasic.IsSegmentGear)
                {
                    strPoint = CreateIfStringforSegLandF(segRange, true, false);
                    prtWrapper.InsertIfCommand(strPoint);
                    CalculatePitchMovePoint(ref dEnd, 1, cygMeasure.measParams.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(dEnd);
                    dEnd[2] = cygMeasure.measParams.ClearanceHeight;
                    prtWrapper.InsertMovePoint(dEnd);
                    prtWrapper.InsertIfEndCommand();
                }
                else
                {
                    strUpOrDown = string.Format("I=={0}", paraBasic.ToothNum);
                    prtWrapper.InsertIfCommand(strUpOrDown);
                    CalculatePitchMovePoint(ref dEnd, 0, cygMeasure.measParams.ClearanceDistance, -9999);
                    prtWrapper.InsertMovePoint(dEnd);
                    prtWrapper.InsertClearPlaneMove();
                    prtWrapper.InsertIfEndCommand();
                }
            }

            // Closes the segment IF opened before the first flank point.
            if (paraBasic.IsSegmentGear && cygMeasure.measFeatures.featPitch.MeasureNow)
                prtWrapper.InsertIfEndCommand();

            strTemp3 = strAlignment + ":TEMPALN";
            prtWrapper.InsertStartupAlign(strTemp3, "TEMPALN", true);
            strTemp3 = string.Format("-360/{0}", paraBasic.ToothNum);
            prtWrapper.InsertRotateOffsetAlign("ZPLUS", strTemp3);
            prtWrapper.InsertEndAlign();

            strAlignment = prtWrapper.InsertSaveAlign("TEMPALN");
            strTemp3 = "I+1";
            prtWrapper.InsertVariableCommand("I", strTemp3);
            prtWrapper.InsertWhileCommand("", true);

            nProgValue = 55;

            // With a separate profile-and-lead probe, a second loop loads that probe, recalls the
            // base alignment, and steps through every tooth up to the tooth count, ignoring
            // segments.
            if ((Profile.TeethNumber != 0 && Profile.MeasureNow) || (Helix.TeethNumber != 0 && Helix.MeasureNow))
            {
                if (measParams.UseDiffPrb4ProfNLead)
                {
                    prtWrapper.InsertLoadProbe(measParams.ProbeFile4ProfNLead);
                    TempName = new FileInfo(measParams.AlignmentFile).Name;
                    TempName = TempName.Remove(TempName.Length - 4, 4);
                    prtWrapper.InsertAlignmentRecall(TempName, TempName);
                    strAlignment = prtWrapper.InsertSaveAlign("TEMPALN");
                    prtWrapper.InsertVariableCommand("I", "1");
                    strTemp3 = string.Format("I<={0}", paraBasic.ToothNum);
                    prtWrapper.InsertWhileCommand(strTemp3, false);
                    // Here the saved name is shortened by dropping its last four characters
                    // instead of cutting at a dot.
                    index = strAlignment.Length;
                    strAlignment = strAlignment.Remove(index - 4, 4);
                    prtWrapper.InsertAlignmentRecall(strAlignment, "TEMPALN");

                    // The tip vector is built as before the first loop. A clearance-plane move
                    // precedes the tip change.
                    if (!measParams.UserSingleOneTip)
                    {
                        if (measParams.AAngle > 0)
                        {
                            dEnd[0] = Math.Cos((90 - measParams.AAngle) * DEG2RAD);
                            dEnd[1] = 0;
                            dEnd[2] = Math.Sin((90 - measParams.AAngle) * DEG2RAD);
                            GearMath.Normalize(ref dEnd);
                        }
                        else
                        {
                            dSide = 1;
                            if (paraBasic.Orientation == CYGearOrientation.Internal)
                                dSide = -1;
                            dEnd[0] = Math.Cos(dAngPerTooth / 2 * DEG2RAD) * dSide;
                            dEnd[1] = -Math.Sin(dAngPerTooth / 2 * DEG2RAD) * dSide;
                            dEnd[2] = 0;
                            GearMath.Normalize(ref dEnd);
                        }
                        prtWrapper.InsertClearPlaneMove();
                        prtWrapper.InsertTipCommand(dEnd, measParams.ProbeHasWrist, true);
                    }
                    CreateCode4ProfileNLead();

                    // The per-tooth rotation is written here as the number −dAngPerTooth, −18 for
                    // 20 teeth.
                    strTemp3 = strAlignment + ":TEMPALN";
                    prtWrapper.InsertStartupAlign(strTemp3, "TEMPALN", true);
                    strTemp3 = string.Format("{0}", -dAngPerTooth);
                    prtWrapper.InsertRotateOffsetAlign("ZPLUS", strTemp3);
                    prtWrapper.InsertEndAlign();

                    strAlignment = prtWrapper.InsertSaveAlign("TEMPALN");
                    strTemp3 = "I+1";
                    prtWrapper.InsertVariableCommand("I", strTemp3);
                    prtWrapper.InsertWhileCommand("", true);
                }
            }
            // The program ends by recalling the alignment named in the alignment-file box, minus
            // its last four characters.
            FileInfo fInfo = new FileInfo(txtCYGAlnFile.Text);
            strAlignment = fInfo.Name;
            strAlignment = strAlignment.Substring(0, strAlignment.Length - 4);
            TempName = strAlignment;
            prtWrapper.InsertAlignmentRecall(strAlignment, TempName);

            nProgValue = 100;
            System.Windows.Forms.Application.DoEvents();

            return true;

        }
    }
}
