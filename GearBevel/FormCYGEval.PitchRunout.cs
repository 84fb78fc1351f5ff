/*
 * Evaluates pitch and runout of a cylindrical gear from one probed point per tooth flank and sends
 * the results to the plotter server as a report. EvalPitchRunout reads the gear parameters and
 * measured features from the main window and works all lengths in millimetres. It turns each
 * probed point into an index angle and derives cumulative, single and jump pitch deviations for
 * both flanks, a thickness arc per tooth, and ball-centre radii for runout and over-ball span.
 * Tolerances and grades come from GearQual calls. Every result becomes a text command for
 * WriteToPlotterServer or a curve for the plot server's DrawCurve, and the report ends with a
 * "Sync 2" command.
 */
using System;
using System.Collections;
using System.Text;
using System.Resources;
using System.Windows.Forms;

using RalraNor.Gear.CylinderGear;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
    public partial class FormCYGEval : System.Windows.Forms.Form
    {

        /// <summary>
        /// Takes no arguments: every input comes from the main window's cylinder gear and
        /// measurement objects, and every output goes to the plotter. If any probed point lies at
        /// or inside the base circle, it returns before any plotter command is sent, so no report
        /// is drawn at all.
        /// </summary>
        void EvalPitchRunout()
        {
            // The gear definition, measurement parameters and measured features all hang off the
            // main window, so that window must hold a loaded gear and a finished measurement
            // before this runs.
            FormMain mainWindow = GetMainWindow();
            CylGear gear = mainWindow.cylinderGear;
            CYGBasicParam gearProcessParams = gear.BasicParams;
            CYGMeasure mesCylGear = mainWindow.mesCylGear;
            CYGMeasParams measParams = mesCylGear.measParams;
            ASCIIEncoding ue = new ASCIIEncoding();

            // featPitch supplies the probed flank points and evaluation settings. featTipRoot
            // supplies the tip and root circle results, which are only printed near the end.
            CYGPitch pitchresult = mesCylGear.measFeatures.featPitch;
            CYGTipRoot tip_root_result = mesCylGear.measFeatures.featTipRoot;

            // Unit codes used below: 0 for English and 1 for metric. Any other unit value leaves
            // −1.
            int gearUnit = -1;

            if (gearProcessParams.Unit == CYGearUnit.English)
            {
                gearUnit = 0;
            }
            else if (gearProcessParams.Unit == CYGearUnit.Metric)
            {
                gearUnit = 1;
            }

            double FACTOR_LENGTH = 0.0;

            // All geometry is computed in millimetres. FACTOR_LENGTH brings English inputs to
            // millimetres here, and dividing by the same factor returns results to the gear's own
            // unit before they are shown.
            if (gearUnit == 0)
            {
                FACTOR_LENGTH = 25.4; //1inch=25.4mm
            }
            else
            {
                FACTOR_LENGTH = 1;
            }

            double addenDendum = gearProcessParams.AddendumModifier;

            double FaceWidth = gearProcessParams.FaceWidth;

            double normmal_module = gearProcessParams.NormModule;

            // An English value is turned into a millimetre module. For example, a stored value of
            // 10 becomes 25.4 / 10 = 2.54 mm, which then feeds the pitch and base diameters.
            if (gearUnit == 0)
            {
                normmal_module = 25.4 / normmal_module;//25.4/module_imp
            }

            int nbrOfTeeth = gearProcessParams.ToothNum;

            double PressureAngle = gearProcessParams.PressAngle;

            int nbrOfteeth = nbrOfTeeth;

            int qualGrade = gearProcessParams.QualityGrade;

            // Grade as text. Below, qualGrade is set to −2 when no valid grade applies, and −2
            // turns off the tolerance lookups and the printing of the requested grade.
            String qualGrade0 = "" + qualGrade;

            int qualStdInt = (int)(gearProcessParams.QualityStandard);

            // 0 for an external gear and 1 for any other orientation. This code drives
            // Sign_OutSide below.
            int gearOrientation = 1;
            if (gearProcessParams.Orientation == CYGearOrientation.External)
            {
                gearOrientation = 0;
            }
            else
            {
                gearOrientation = 1;
            }

            double helixAngle = gearProcessParams.HelixAngle;

            // 0 for straight, 1 for left hand, 2 for right hand. A value matching none of these
            // stays 0 and is later printed as "S".
            int gearHelixDirection = 0;
            if (gearProcessParams.HelixDirection == CYGearHelixDirection.Straight)
            {
                gearHelixDirection = 0;
            }
            else if (gearProcessParams.HelixDirection == CYGearHelixDirection.Left)
            {
                gearHelixDirection = 1;
            }
            else if (gearProcessParams.HelixDirection == CYGearHelixDirection.Right)
            {
                gearHelixDirection = 2;
            }

            double pitchPressAngle = PressureAngle;

            // Normal pressure angle in radians. Only the magnitude of the helix angle is used in
            // the geometry; the hand enters through Sign_ECURS.
            double pressAngleRad = pitchPressAngle * DEG2RAD;

            double arBeta = Math.Abs(helixAngle);
            double beta = arBeta * DEG2RAD;

            // Face width in millimetres, passed only to GearQual.
            double FaceWidthImp = FACTOR_LENGTH * FaceWidth;

            // Tip and root results are taken as stored, with no FACTOR_LENGTH scaling. They are
            // printed and compared in the gear's own unit.
            double tipDiam = tip_root_result.majDiam;
            double tipRoundness = tip_root_result.actRoundness;
            double tipRunout = tip_root_result.actRunout;
            double rootDiam = tip_root_result.minDiam;

            double rootCirX = tip_root_result.actRCirX;
            double rootCirY = tip_root_result.actRCirY;

            double tipDiamCir = tip_root_result.TipDiamCircle;
            // Both tolerance offsets are added to the nominal, so a limit below nominal comes from
            // a negative offset. The same applies to the root limits below.
            double tipDiamCir_upper = tip_root_result.TipDiamCircle + tip_root_result.TipUpperTol;
            double tipDiamCir_lower = tip_root_result.TipDiamCircle + tip_root_result.TipLowerTol;

            double rootDiamCir = tip_root_result.RootDiamCircle;
            double rootDiamCir_upper = tip_root_result.RootDiamCircle + tip_root_result.RootUpperTol;
            double rootDiamCir_lower = tip_root_result.RootDiamCircle + tip_root_result.RootLowerTol;


            // −1 for a left-hand helix and +1 for straight or right hand. It sets the sign of the
            // axial component of the flank normal and the direction of the helix shift to nominal
            // Z.
            double Sign_ECURS;
            if (gearHelixDirection == 1)
            {
                Sign_ECURS = -1.0;
            }
            else
            {
                Sign_ECURS = 1.0;
            }

            // +1 for external gears and −1 for internal ones. It flips the flank normal, the
            // probe-radius term in the roll angle, the side of the tip circle, and whether the
            // ball diameter is added to or subtracted from the over-ball chord.
            double Sign_OutSide;
            if (gearOrientation == 0)
            {
                Sign_OutSide = 1.0;
            }
            else
            {
                Sign_OutSide = -1.0;
            }

            // Converts millimetre results to the display unit. With metric, 0.0127 mm shows as
            // 12.7 µm; with English, the same 0.0127 mm shows as 5.0 ten-thousandths of an inch.
            double factorMeas2Micr;
            if (gearUnit == 0)
            {
                factorMeas2Micr = 393.7007874015748; // 10000 / 25.4
            }
            else
            {
                factorMeas2Micr = 1000.0;
            }

            // Converts tolerances entered in the gear's own unit to the same display unit as
            // factorMeas2Micr. For example, 0.0005 in becomes 5.0, and 0.005 mm becomes 5.0.
            double factorImpl2Micr;
            if (gearUnit == 0)
            {
                factorImpl2Micr = 10000.0;
            }
            else
            {
                factorImpl2Micr = 1000;
            }

            // qualStdInt also selects the grade range checked below and the tolerance letters
            // printed in the report. A value outside 0–3 keeps the word "ISO".
            String qualStdWord = "ISO";
            if (qualStdInt == 0)
            {
                qualStdWord = "AGMA";
            }
            else if (qualStdInt == 1)
            {
                qualStdWord = "DIN";
            }
            else if (qualStdInt == 2)
            {
                qualStdWord = "ISO";
            }
            else if (qualStdInt == 3)
            {
                qualStdWord = "JIN";
            }


            if (qualGrade0 == "")
            {
                qualGrade = -2;
            }


            // Valid grade ranges per standard: AGMA 3–15, DIN 1–12, ISO and JIN 0–12. A grade
            // outside its range becomes −2, so no tolerance is looked up from it.
            if (qualStdInt == 0)
            {
                if (qualGrade < 3 || qualGrade > 15)
                {
                    qualGrade = -2;
                }
            }
            if (qualStdInt == 1)
            {
                if (qualGrade < 1 || qualGrade > 12)
                {
                    qualGrade = -2;
                }
            }
            if (qualStdInt == 2)
            {
                if (qualGrade < 0 || qualGrade > 12)
                {
                    qualGrade = -2;
                }
            }
            if (qualStdInt == 3)
            {
                if (qualGrade < 0 || qualGrade > 12)
                {
                    qualGrade = -2;
                }
            }



            // A ball size of 0.1 mm or less counts as not given. In that case a ball size is
            // derived from the tooth space at the tip, further down.
            double pitchError_BallSize = FACTOR_LENGTH * pitchresult.EvaParams.BallSize;

            double pitchError_MeasDiam = pitchresult.MeasDiameter;
            double pitchError_PlotMagnPitch = pitchresult.EvaParams.PlotMagnPitch;
            // A magnification of 0 is replaced by 100, so the axis labels (10000 / magnification)
            // and the frame scale (10 / magnification) never divide by zero.
            if (pitchError_PlotMagnPitch == 0)
            {
                pitchError_PlotMagnPitch = 100;
            }

            double pitchError_PlotMagnRunout = pitchresult.EvaParams.PlotMagnRunout;

            if (pitchError_PlotMagnRunout == 0)
            {
                pitchError_PlotMagnRunout = 100;
            }
            // The over-ball and thickness limits stay unscaled, in the gear's own unit. They are
            // compared with spans and thicknesses that have already been divided back by
            // FACTOR_LENGTH.
            double pitchError_MaxOverBall = pitchresult.EvaParams.MaxOverBall;
            double pitchError_MinOverBall = pitchresult.EvaParams.MinOverBall;
            double pitchError_ThickNom = pitchresult.EvaParams.ThickNom;
            double pitchError_ThickMax = pitchresult.EvaParams.ThickMax;
            double pitchError_ThickMin = pitchresult.EvaParams.ThickMin;

            // Tolerances in display units, directly comparable with mCL01, mCR111 and the other
            // display-unit results below.
            double pitchError_TolAdjPitchError = factorImpl2Micr * pitchresult.EvaParams.TolAdjPitchError;
            double pitchError_TolCumPitchError = factorImpl2Micr * pitchresult.EvaParams.TolCumPitchError;
            double pitchError_TolIndPitchError = factorImpl2Micr * pitchresult.EvaParams.TolIndPitchError;
            double pitchError_TolRunout = factorImpl2Micr * pitchresult.EvaParams.TolRunout;

            // Nominal evaluation height in millimetres. If its magnitude is 0.1 or less, it is
            // replaced by the Z of the first compensated point.
            double pitchError_ZCoordNominal = FACTOR_LENGTH * pitchresult.MeasZCoord;

            // sampling number: 0 = not used
            int samplingNbr = 0;

            int i, ii;
            int j;
            // Per-tooth work tables with 8 columns. After the point loop, columns 0–2 hold the
            // compensated X, Y and Z, columns 3–5 the unit flank normal, column 6 the base-circle
            // index angle at nominal Z, and column 7 the index angle at the pitch circle (both in
            // degrees). Columns 0–2 are then reused for cumulative pitch deviation, single pitch
            // deviation and pitch jump, as arc lengths in millimetres. Column 3 of cumPitchLeft is
            // reused for the thickness arc.
            double[,] cumPitchLeft = new double[nbrOfteeth, 8];
            for (ii = 0; ii < nbrOfteeth; ii++)
            {
                for (i = 0; i < 8; i++)
                {
                    cumPitchLeft[ii, i] = 0;
                }
            }


            double[,] cumPitchRight = new double[nbrOfteeth, 8];
            for (ii = 0; ii < nbrOfteeth; ii++)
            {
                for (i = 0; i < 8; i++)
                {
                    cumPitchRight[ii, i] = 0;
                }
            }

            // One row per tooth space. Column 0 holds the ball-centre radius, 1 the space-centre
            // angle, 2 the radius relative to space 0, 3 the over-ball span in the gear's unit,
            // and 4–5 the 1-based space numbers of each span.
            double[,] cumPitchComposite = new double[2 * nbrOfteeth, 8];
            for (ii = 0; ii < nbrOfteeth; ii++)
            {
                for (i = 0; i < 8; i++)
                {
                    cumPitchComposite[ii, i] = 0;
                }
            }

            double[,] cumPitchTotalLeft = new double[nbrOfteeth, 8];
            for (ii = 0; ii < nbrOfteeth; ii++)
            {
                for (i = 0; i < 8; i++)
                {
                    cumPitchTotalLeft[ii, i] = 0;
                }
            }


            double[,] cumPitchTotalRight = new double[nbrOfteeth, 8];
            for (ii = 0; ii < nbrOfteeth; ii++)
            {
                for (i = 0; i < 8; i++)
                {
                    cumPitchTotalRight[ii, i] = 0;
                }
            }


            // Transverse pressure angle, base diameter and base helix angle from normal module,
            // tooth count, normal pressure angle and helix angle. Example: a spur gear with module
            // 2, 20 teeth and 20° gives a 20° transverse angle, a base diameter of 40·cos20° =
            // 37.588 mm, a base radius of 18.794 mm and a base helix angle of 0.
            double transPressAngle = Math.Atan(Math.Tan(pressAngleRad) / Math.Cos(beta));
            double baseDiam2 = normmal_module * nbrOfteeth * Math.Cos(transPressAngle) / Math.Cos(beta);
            double baseRadius2 = 0.5 * baseDiam2;
            double baseHelixAngle = Math.Asin(Math.Sin(beta) * Math.Cos(pressAngleRad));

            // sinalpha is the transverse pressure angle at the pitch circle, recovered from base
            // radius over pitch radius, and inva is its involute function. In the example, a pitch
            // radius of 20 and acos(18.794/20) = 20° give inv = 0.36397 − 0.34907 = 0.014904 rad,
            // or 0.854°.
            double pitchDiam = nbrOfteeth * normmal_module / Math.Cos(beta);
            double pitchRadius = 0.5 * pitchDiam;
            double sinalpha = Math.Acos(baseRadius2 / pitchRadius);
            double inva = Math.Tan(sinalpha) - sinalpha;
            double invaAngle = inva * RAD2DEG;

            double[] pointVals = new double[7];
            // The first pass (j = 1) reads RightPoints with sideSign +1 and fills cumPitchLeft.
            // The second pass reads LeftPoints with sideSign −1 and fills cumPitchRight. This
            // order matters because the nominal Z fallback is taken from the very first point of
            // the first pass.
            for (j = 1; j < 3; j++) //right and left
            {
                double sideSign;
                if (j == 1)
                {
                    sideSign = 1.0;
                }
                else
                {
                    sideSign = -1.0;
                }

                // Each point list must hold at least nbrOfteeth entries, and each entry is cast to
                // DrarenoBevelPoint. Index ii is the tooth number counted from 0.
                for (ii = 0; ii < nbrOfteeth; ii += 1)
                {
                    double probeRadius;
                    if (j == 1)
                    {
                        pointVals[0] = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.RightPoints[ii]).X;
                        pointVals[1] = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.RightPoints[ii]).Y;
                        pointVals[2] = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.RightPoints[ii]).Z;
                        // Probe ball radius in millimetres, from the point's TipDiam.
                        probeRadius = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.RightPoints[ii]).TipDiam / 2.0;
                    }
                    else
                    {
                        pointVals[0] = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.LeftPoints[ii]).X;
                        pointVals[1] = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.LeftPoints[ii]).Y;
                        pointVals[2] = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.LeftPoints[ii]).Z;
                        probeRadius = FACTOR_LENGTH * ((DrarenoBevelPoint)pitchresult.RightPoints[ii]).TipDiam / 2.0;
                    }

                    // Radial distance of the probed point from the gear axis in the transverse
                    // plane.
                    double pointRadius = Math.Sqrt(Math.Pow(pointVals[0], 2.0) + Math.Pow(pointVals[1], 2.0));

                    // An involute flank exists only outside the base circle, so the index angle
                    // can only be computed when the point's radius exceeds the base radius.
                    if (pointRadius > baseRadius2)
                    {
                        // ct is the tangent length from the point to the base circle, which equals
                        // the base radius times the involute roll angle.
                        double ct = Math.Sqrt(pointRadius * pointRadius - Math.Pow(baseRadius2, 2.0));
                        // Polar angle of the point in degrees. acos only covers 0–180, so points
                        // with negative Y are mirrored to 180–360.
                        double cr = Math.Acos(pointVals[0] / pointRadius) * RAD2DEG;

                        if (pointVals[1] < 0.0)
                        {
                            cr = 360.0 - cr;
                        }

                        // ca is the angle of the tangent point on the base circle. Subtracting the
                        // roll angle gives cb, the angle where this flank's involute leaves the
                        // base circle; the probe radius is projected into the transverse plane
                        // with cos of the base helix angle. Example: a point at (20, 0) on the
                        // spur gear above with probe radius 0 gives ca = 20°, ct = 6.840 and cb =
                        // 20 − 20.854 = −0.854°.
                        double ca = cr + sideSign * Math.Acos(baseRadius2 / pointRadius) * RAD2DEG;
                        double cb = ca - sideSign * (ct - Sign_OutSide * probeRadius * Math.Cos(baseHelixAngle)) / baseRadius2 * RAD2DEG;		// ICS, unsymmetrical ECURS

                        // Unit flank normal. Its squared components sum to cos² + sin² of the base
                        // helix angle, which is 1. The compensation below moves the contact point
                        // by the probe radius along this normal.
                        pointVals[3] = Sign_OutSide * sideSign * Math.Sin(ca * DEG2RAD) * Math.Cos(baseHelixAngle);
                        pointVals[4] = -Sign_OutSide * sideSign * Math.Cos(ca * DEG2RAD) * Math.Cos(baseHelixAngle);
                        pointVals[5] = Sign_OutSide * sideSign * Sign_ECURS * Math.Sin(baseHelixAngle);

                        // probe radius compensation along the flank normal
                        pointVals[0] = pointVals[0] - probeRadius * pointVals[3];
                        pointVals[1] = pointVals[1] - probeRadius * pointVals[4];
                        pointVals[2] = pointVals[2] - probeRadius * pointVals[5];

                        // Only the first point of the first pass can supply the fallback nominal
                        // Z. Every later point is then referred to that same height.
                        if ((ii == 0) && (j == 1))
                        {
                            if (Math.Abs(pitchError_ZCoordNominal) <= 0.1)
                            {
                                pitchError_ZCoordNominal = pointVals[2];
                            }
                        }
                        // Moves the index angle along the helix from the point's height to the
                        // nominal height: axial distance × tan(base helix) / base radius gives the
                        // turn in radians. For a spur gear the base helix angle is 0, so there is
                        // no shift.
                        double CB1 = cb + Sign_ECURS * (pitchError_ZCoordNominal - pointVals[2]) * Math.Tan(baseHelixAngle) / baseRadius2 * RAD2DEG;

                        pointVals[6] = CB1;

                        // Adding ±inv of the pitch-circle pressure angle moves the index angle
                        // from the base circle to the pitch circle. In the example, −0.854° +
                        // 0.854° gives 0, so a point lying on the pitch circle keeps its polar
                        // angle.
                        double CB = CB1 + sideSign * invaAngle; // index angle in degree

                        if (j == 1)
                        {
                            for (i = 0; i < 7; i++)
                            {
                                cumPitchLeft[ii, i] = pointVals[i];
                            }
                            cumPitchLeft[ii, 7] = CB;
                        }
                        else
                        {
                            for (i = 0; i < 7; i++)
                            {
                                cumPitchRight[ii, i] = pointVals[i];
                            }
                            cumPitchRight[ii, 7] = CB;
                        }
                    }// if
                    else
                    {
                        // Leaves the whole evaluation as soon as one point lies at or inside the
                        // base circle. Nothing is sent to the plotter, and any results already
                        // stored are discarded.
                        return;
                    }
                }
            }

            // Base-circle angles of tooth 0 in each table. Every other tooth's cumulative
            // deviation is measured against these references.
            double CURS__C0 = cumPitchLeft[0, 6];

            double CURS__CB0 = cumPitchRight[0, 6];

            // Nominal angular pitch, for example 18° for 20 teeth.
            double partDivAngle = 360.0 / nbrOfteeth;

            //初值，后面的生成时使用
            cumPitchLeft[0, 0] = 0.0;
            cumPitchLeft[0, 1] = 0.0;

            // Tooth 0 is the reference for both flanks, so its cumulative and single deviations
            // start at zero. Overwriting its X and Y does no harm because those columns are not
            // read again as coordinates. Its single pitch is recomputed after the loops, once the
            // last tooth is known.
            cumPitchRight[0, 0] = 0.0;
            cumPitchRight[0, 1] = 0.0;

            //判断是否为齿轮齿段
            int[,] SegGearInterval = null;
            // Number of tooth ranges when the gear has segments; it stays 0 otherwise.
            int gearSegSum = 0;
            if (gearProcessParams.IsSegmentGear == true)
            {
                // Each row holds an inclusive start and end tooth number (from 1); table row
                // tooth - 1 holds that tooth. Row 0 (tooth 1) is the reference and is skipped.
                SegGearInterval = GetSegmentRange(gearProcessParams.SegmentIntervalsToothNo);
                // The range table has two columns per row, so half its element count is the number
                // of ranges.
                gearSegSum = SegGearInterval.Length / 2;
                for (int n = 0; n < gearSegSum; n++)
                {
                    int start = SegGearInterval[n, 0] - 1;
                    int end = SegGearInterval[n, 1] - 1;
                    // Starting at index 1 at least keeps the reference tooth 0 at zero, even when
                    // a range begins at tooth 1. Teeth are processed in rising order, because each
                    // one differences against row k − 1.
                    for (int k = Math.Max(start, 1); k <= end; k++)
                    {
                        double CURS__CB = cumPitchLeft[k, 6];
                        double ECURS__CBA = cumPitchRight[k, 6];

                        // The nominal position of tooth k is the reference angle minus k pitches.
                        // The wrap ((x + 180) % 360 + 360) % 360 − 180 maps any angle into [−180,
                        // 180), because C# % keeps the sign of the dividend. For example, −190
                        // becomes 170. A deviation of 0.01° at a pitch radius of 20 mm gives
                        // 0.00349 mm, shown as 3.5 µm.
                        double alphaCURS__CB0__CB = (((CURS__C0 - (CURS__CB + k * partDivAngle) + 180.0) % 360.0) + 360.0) % 360.0 - 180.0; //[-180,180]
                        double mVal_0 = pitchRadius * alphaCURS__CB0__CB * DEG2RAD;
                        cumPitchLeft[k, 0] = mVal_0;

                        double alphaCURS__CB0__CBA = (((CURS__CB0 - (ECURS__CBA + k * partDivAngle) + 180.0) % 360.0) + 360.0) % 360.0 - 180.0; //[-180,180]
                        double mVal_1 = pitchRadius * alphaCURS__CB0__CBA * DEG2RAD;
                        cumPitchRight[k, 0] = mVal_1;

                        // Single pitch deviation is the change in cumulative deviation from the
                        // previous tooth. Pitch jump is the change in single deviation from the
                        // previous tooth. Both read row k − 1, which this loop has already filled.
                        cumPitchLeft[k, 1] = mVal_0 - cumPitchLeft[k - 1, 0];
                        cumPitchRight[k, 1] = mVal_1 - cumPitchRight[k - 1, 0];

                        cumPitchLeft[k, 2] = cumPitchLeft[k, 1] - cumPitchLeft[k - 1, 1];
                        cumPitchRight[k, 2] = cumPitchRight[k, 1] - cumPitchRight[k - 1, 1];
                    }


                    // Last index of the gap after this range: the tooth before the next range's
                    // first tooth, or the last tooth when this is the final range.
                    int end_Ind = 0;
                    if (n < gearSegSum - 1)
                    {
                        end_Ind = SegGearInterval[n + 1, 0] - 2;
                    }
                    else
                    {
                        end_Ind = nbrOfteeth - 1;
                    }


                    // Teeth in the gap between ranges get zero deviations, so they do not affect
                    // the minimum, maximum and range statistics or the curves.
                    for (int k = end + 1; k <= end_Ind; k++)
                    {
                        cumPitchLeft[k, 0] = 0.000;
                        cumPitchLeft[k, 1] = 0.000;
                        cumPitchLeft[k, 2] = 0.000;

                        cumPitchRight[k, 0] = 0.000;
                        cumPitchRight[k, 1] = 0.000;
                        cumPitchRight[k, 2] = 0.000;
                    }
                }
            }
            else
            {
                // Without segments, every tooth from 1 to the last is evaluated in order against
                // the tooth 0 references.
                for (int k = 1; k < nbrOfteeth; k++)
                {
                    double CURS__CB = cumPitchLeft[k, 6];
                    double ECURS__CBA = cumPitchRight[k, 6];

                    double alphaCURS__CB0__CB = (((CURS__C0 - (CURS__CB + k * partDivAngle) + 180.0) % 360.0) + 360.0) % 360.0 - 180.0; //[-180,180]
                    double mVal_0 = pitchRadius * alphaCURS__CB0__CB * DEG2RAD;
                    cumPitchLeft[k, 0] = mVal_0;

                    double alphaCURS__CB0__CBA = (((CURS__CB0 - (ECURS__CBA + k * partDivAngle) + 180.0) % 360.0) + 360.0) % 360.0 - 180.0; //[-180,180]
                    double mVal_1 = pitchRadius * alphaCURS__CB0__CBA * DEG2RAD;
                    cumPitchRight[k, 0] = mVal_1;

                    cumPitchLeft[k, 1] = mVal_0 - cumPitchLeft[k - 1, 0];
                    cumPitchRight[k, 1] = mVal_1 - cumPitchRight[k - 1, 0];

                    cumPitchLeft[k, 2] = cumPitchLeft[k, 1] - cumPitchLeft[k - 1, 1];
                    cumPitchRight[k, 2] = cumPitchRight[k, 1] - cumPitchRight[k - 1, 1];
                }
            }


            // Closes the ring: tooth 0's single pitch and jump are taken against the last tooth,
            // which is only available after the loops. Tooth 1's jump is then redone, because it
            // was first computed while tooth 0's single pitch was still 0.
            cumPitchLeft[0, 1] = cumPitchLeft[0, 0] - cumPitchLeft[nbrOfteeth - 1, 0];
            cumPitchLeft[0, 2] = cumPitchLeft[0, 1] - cumPitchLeft[nbrOfteeth - 1, 1];
            cumPitchLeft[1, 2] = cumPitchLeft[1, 1] - cumPitchLeft[0, 1];

            cumPitchRight[0, 1] = cumPitchRight[0, 0] - cumPitchRight[nbrOfteeth - 1, 0];
            cumPitchRight[0, 2] = cumPitchRight[0, 1] - cumPitchRight[nbrOfteeth - 1, 1];
            cumPitchRight[1, 2] = cumPitchRight[1, 1] - cumPitchRight[0, 1];


            // Starting values of ±1e10 are replaced by the first tooth's value, so the extremes
            // come only from measured rows.
            double mCL0 = 1e10;
            double mCL1 = 1e10;
            double mCL2 = 1e10;

            double mCR0 = 1e10;
            double mCR1 = 1e10;
            double mCR2 = 1e10;

            double mCLMax0 = -1.0e10;
            double mCLMax1 = -1.0e10;
            double mCLMax2 = -1.0e10;

            double mCRMax0 = -1.0e10;
            double mCRMax1 = -1.0e10;
            double mCRMax2 = -1.0e10;

            //左侧
            for (i = 0; i < nbrOfteeth; i++)
            {
                mCLMax0 = Math.Max(mCLMax0, cumPitchLeft[i, 0]);
                mCL0 = Math.Min(mCL0, cumPitchLeft[i, 0]);

                mCLMax1 = Math.Max(mCLMax1, cumPitchLeft[i, 1]);
                mCL1 = Math.Min(mCL1, cumPitchLeft[i, 1]);

                mCLMax2 = Math.Max(mCLMax2, cumPitchLeft[i, 2]);
                mCL2 = Math.Min(mCL2, cumPitchLeft[i, 2]);
            }

            //右侧
            for (i = 0; i < nbrOfteeth; i++)
            {
                mCRMax0 = Math.Max(mCRMax0, cumPitchRight[i, 0]);
                mCR0 = Math.Min(mCR0, cumPitchRight[i, 0]);

                mCRMax1 = Math.Max(mCRMax1, cumPitchRight[i, 1]);
                mCR1 = Math.Min(mCR1, cumPitchRight[i, 1]);

                mCRMax2 = Math.Max(mCRMax2, cumPitchRight[i, 2]);
                mCR2 = Math.Min(mCR2, cumPitchRight[i, 2]);
            }

            // Per flank: xx01 is the range of cumulative deviations, xx111 the largest absolute
            // single deviation, xx11 the range of single deviations, and xx211 the largest
            // absolute pitch jump. All are in display units. The first three of these four kinds
            // are the values graded below as "Fp", "fp" and "fu".
            double mCL01 = factorMeas2Micr * (mCLMax0 - mCL0);
            double mCL111 = factorMeas2Micr * Math.Max(Math.Abs(mCLMax1), Math.Abs(mCL1));
            double mCL11 = factorMeas2Micr * (mCLMax1 - mCL1);
            double mCL211 = factorMeas2Micr * Math.Max(Math.Abs(mCLMax2), Math.Abs(mCL2));

            double mCR01 = factorMeas2Micr * (mCRMax0 - mCR0);
            double mCR111 = factorMeas2Micr * Math.Max(Math.Abs(mCRMax1), Math.Abs(mCR1));
            double mCR11 = factorMeas2Micr * (mCRMax1 - mCR1);
            double mCR211 = factorMeas2Micr * Math.Max(Math.Abs(mCRMax2), Math.Abs(mCR2));


            // Thickness arc per tooth, from the two pitch-circle index angles of the same row in
            // the two tables.
            double compPitchMax = -1.0e10;
            double compPitchMin = 1.0e10;
            double compPitchMean = 0.0;
            int indMax = 0;
            int indMin = 0;

            for (i = 0; i < nbrOfteeth; i++)
            {
                double CBL = cumPitchLeft[i, 7];
                double CBR = cumPitchRight[i, 7];
                // The wrapped angle between the two flanks, times the pitch radius and cos of the
                // helix angle, gives a normal arc length. Example: 9° at radius 20 mm on a spur
                // gear gives 20 · 0.15708 = 3.142 mm, half of π · 2.
                double CB = (((CBR - CBL + 180.0) % 360.0) + 360.0) % 360.0 - 180.0;
                double pitchMeasured = pitchRadius * Math.Abs(CB) * DEG2RAD * Math.Cos(beta); //pitch measured
                cumPitchLeft[i, 3] = pitchMeasured;
            }

            for (i = 0; i < nbrOfteeth; i++)
            {
                // Because of <= and >=, ties go to the later tooth. indMax and indMin are 1-based
                // tooth numbers for the report.
                if (compPitchMax <= cumPitchLeft[i, 3])
                {
                    compPitchMax = cumPitchLeft[i, 3];
                    indMax = i + 1;
                }

                if (compPitchMin >= cumPitchLeft[i, 3])
                {
                    compPitchMin = cumPitchLeft[i, 3];
                    indMin = i + 1;
                }

                compPitchMean = compPitchMean + cumPitchLeft[i, 3];
            }

            // Mean over all teeth. Dividing by FACTOR_LENGTH returns the extremes and mean to the
            // gear's unit, so they can be compared with ThickMax and ThickMin.
            compPitchMean = compPitchMean / nbrOfteeth;
            compPitchMax = compPitchMax / FACTOR_LENGTH;
            compPitchMin = compPitchMin / FACTOR_LENGTH;
            compPitchMean = compPitchMean / FACTOR_LENGTH;

            double compRunoutMax = -1.0e10;
            double compRunoutMin = 1.0e10;
            double compRunoutMean = 0.0;

            if (samplingNbr >= 2)
            {
                for (i = 0; i < nbrOfteeth; i++)
                {
                    int theSamplingIndex = i;
                    int theOffsetIndex = Imod(i + samplingNbr, nbrOfteeth);
                    double CBR = cumPitchRight[theSamplingIndex, 6];
                    double CBL = cumPitchLeft[theOffsetIndex, 6];
                    double CB = (((CBL - CBR + 180.0) % 360.0) + 360.0) % 360.0 - 180.0;
                    double mRunout1 = baseRadius2 * Math.Abs(CB) * DEG2RAD * Math.Cos(baseHelixAngle); //pitch measured
                    cumPitchLeft[i, 4] = mRunout1 / FACTOR_LENGTH;
                }

                for (i = 0; i < nbrOfteeth; i++)
                {
                    compRunoutMax = Math.Max(compRunoutMax, cumPitchLeft[i, 4]);
                    compRunoutMin = Math.Min(compRunoutMin, cumPitchLeft[i, 4]);
                    compRunoutMean = compRunoutMean + cumPitchLeft[i, 3];
                }
                compRunoutMean = compRunoutMean / nbrOfteeth;
                compRunoutMax = compRunoutMax / FACTOR_LENGTH;
                compRunoutMin = compRunoutMin / FACTOR_LENGTH;
                compRunoutMean = compRunoutMean / FACTOR_LENGTH;
            }


            // 0 means runout and over-ball span are evaluated. 1 means they could not be: no
            // usable derived ball, a non-positive ball involute, or no convergence. When it is 1,
            // the runout table, over-ball row and runout curve are skipped, and a flag is printed
            // next to the ball size.
            int methodTotalRunout = 0;
            double totalRunoutRight = 0.0;

            double totalRunoutRightM0 = 0.0;
            double totalRunoutRightM = 0.0;
            double totalRunoutRightMean = 0.0;

            int indexDeviationRightM = 0;
            int indexDeviationRightM0 = 0;

            // 1-based space numbers of the largest over-ball span. indexDeviationRightM and
            // indexDeviationRightM0 hold those of the smallest.
            int ind0 = 0;
            int ind1 = 0;

            // ball size not given: derive it from the tooth space at the tip
            if (pitchError_BallSize <= 0.1)
            {
                // The space is bounded by one flank from each table. For external gears it uses
                // the previous tooth's cumPitchLeft row; for internal gears it uses the same row.
                int leftIndex;
                if (Sign_OutSide > 0.0)
                {
                    leftIndex = Imod(-1, nbrOfteeth);
                }
                else
                {
                    leftIndex = 0;
                }

                // Angular width of the space between the two flanks, wrapped to [−180, 180).
                double CBL = cumPitchLeft[leftIndex, 6];
                double CBR = cumPitchRight[0, 6];
                double spaceAngle = (((CBL - CBR + 180.0) % 360.0) + 360.0) % 360.0 - 180.0;
                double halfSpace = 0.5 * Math.Abs(spaceAngle);
                // Tip radius: outward from the pitch radius for external gears and inward for
                // internal ones, by AddendumModifier times the module.
                double tipRadius = pitchRadius + Sign_OutSide * addenDendum * normmal_module;

                // A tip circle at or inside the base circle gives no tip pressure angle, so no
                // ball size can be derived and runout is skipped.
                if (tipRadius <= baseRadius2)
                {
                    methodTotalRunout = 1;
                }
                else
                {
                    // ballAngle starts at half the space plus or minus inv of the tip pressure
                    // angle, in degrees: tan from the tangent length, minus the angle itself.
                    double tipPressAngle = Math.Acos(baseRadius2 / tipRadius) * RAD2DEG;
                    double ballAngle = halfSpace + Sign_OutSide * Math.Sqrt(tipRadius * tipRadius - baseRadius2 * baseRadius2) / baseRadius2 * RAD2DEG - Sign_OutSide * tipPressAngle;
                    double angleShift = 0.0;
                    double zShift = 0.0;
                    double ballRadius = 0.0;
                    double zStep;
                    int iter = 0;
                    // Fixed-point loop: each pass places the ball touching the flank, then turns
                    // the contact by the axial step along the base helix. For a spur gear the base
                    // helix angle is 0, so normZ and the first zStep are 0 and the loop ends after
                    // one pass.
                    do
                    {
                        iter++;
                        double yPos = tipRadius * Math.Sin((ballAngle - angleShift) * DEG2RAD);
                        double zPrev = zShift;
                        double normY = -Math.Cos((tipPressAngle + Sign_OutSide * ballAngle - Sign_OutSide * angleShift) * DEG2RAD) * Math.Cos(baseHelixAngle);
                        double normZ = -Math.Sin(baseHelixAngle);
                        ballRadius = -yPos / normY;
                        zStep = zPrev - yPos * normZ / normY;
                        angleShift = angleShift - zStep * Math.Tan(baseHelixAngle) / (2.0 * Math.PI * baseRadius2) * 360.0;
                        zShift = zPrev - zStep;
                    } while (Math.Abs(zStep) > 0.001 && iter < 20);

                    // A run that reaches the 20th pass counts as not converged, and runout is
                    // skipped. Otherwise the ball diameter is twice the last radius.
                    if (iter < 20)
                    {
                        pitchError_BallSize = 2.0 * ballRadius;
                    }
                    else
                    {
                        methodTotalRunout = 1;
                    }
                }
            }

            if (methodTotalRunout == 0)
            {
                // For each space, the ball-centre radius is found from the involute of the
                // pressure angle at the ball centre.
                for (i = 0; i < nbrOfteeth; i++)
                {
                    int leftIndex;
                    if (Sign_OutSide > 0.0)
                    {
                        leftIndex = Imod(i - 1, nbrOfteeth);
                    }
                    else
                    {
                        leftIndex = i;
                    }

                    double CBL = cumPitchLeft[leftIndex, 6];
                    double CBR = cumPitchRight[i, 6];
                    double spaceAngle = (((CBL - CBR + 180.0) % 360.0) + 360.0) % 360.0 - 180.0;
                    // halfSpace carries the orientation sign. spaceCenter is the mid-angle of the
                    // space and later locates the ball for the over-ball chords.
                    double halfSpace = 0.5 * Sign_OutSide * spaceAngle;
                    double spaceCenter = CBR + 0.5 * spaceAngle;
                    // Involute of the pressure angle at the ball centre: ball radius over base
                    // radius (corrected by cos of the base helix) in degrees, minus half the
                    // space, with the orientation sign.
                    double invBall = Sign_OutSide * (0.5 * pitchError_BallSize / Math.Cos(baseHelixAngle) / baseRadius2 * RAD2DEG - halfSpace);

                    // A non-positive involute has no pressure angle. Runout is marked as not
                    // possible and the loop stops, leaving the later spaces unfilled.
                    if (invBall <= 0.0)
                    {
                        methodTotalRunout = 1;
                        break;
                    }

                    // Newton iteration for tan α − α = iAlpha, whose derivative is tan²α. Example:
                    // for iAlpha = 0.014904 the first step goes from 1.2 to about 0.995, and the
                    // iteration settles at 0.3491 rad (20°).
                    double tol = 1.0e-7;
                    double delta = 1.0e10;
                    double iAlpha = invBall * DEG2RAD;

                    double alphaTmp = 1.2;
                    double TotalRunoutCalcWkCirEvalRange;

                    int count = 0;
                    do
                    {
                        count++;
                        TotalRunoutCalcWkCirEvalRange = alphaTmp - (Math.Tan(alphaTmp) - alphaTmp - iAlpha) / Math.Pow(Math.Tan(alphaTmp), 2.0);
                        delta = Math.Abs(TotalRunoutCalcWkCirEvalRange - alphaTmp);
                        alphaTmp = TotalRunoutCalcWkCirEvalRange;
                    } while (delta > tol && count < 20);

                    // 20 iterations without reaching the 1e-7 step size count as failure, and
                    // runout is skipped.
                    if (count >= 20)
                    {
                        methodTotalRunout = 1;
                        break;
                    }

                    // Ball-centre radius = base radius / cos α. In the example this gives 18.794 /
                    // cos 20° = 20 mm, the pitch radius.
                    cumPitchComposite[i, 0] = baseRadius2 / Math.Cos(TotalRunoutCalcWkCirEvalRange);
                    cumPitchComposite[i, 1] = spaceCenter;
                }
            }

            if (methodTotalRunout == 0)
            {
                // Space 0 is the reference. Each space's runout is its ball-centre radius minus
                // that of space 0, so space 0 always shows 0.
                double CPCR = cumPitchComposite[0, 0];

                double runoutMax = -1.0e10;
                double runoutMin = 1.0e10;

                for (i = 0; i < nbrOfteeth; i++)
                {
                    cumPitchComposite[i, 2] = cumPitchComposite[i, 0] - CPCR;
                    runoutMax = Math.Max(runoutMax, cumPitchComposite[i, 2]);
                    runoutMin = Math.Min(runoutMin, cumPitchComposite[i, 2]);
                }

                // Total runout is the range of the relative radii, in display units.
                totalRunoutRight = runoutMax - runoutMin;
                totalRunoutRight = totalRunoutRight * factorMeas2Micr;


                int spanRow = 0;
                // With an even tooth count, space i is paired with the space half a turn away, and
                // z/2 rows are written.
                if (Imod(nbrOfteeth, 2) == 0)
                {
                    for (i = 0; i < nbrOfteeth / 2; i++)
                    {
                        double TrKompRight0 = cumPitchComposite[i, 0];
                        double TrKompRight1 = cumPitchComposite[i, 1];

                        int oppositeSpace = Imod(i + nbrOfteeth / 2, nbrOfteeth);
                        double TrKompLeft0 = cumPitchComposite[oppositeSpace, 0];
                        double TrKompLeft1 = cumPitchComposite[oppositeSpace, 1];

                        double spaceAngleDiff = (((TrKompLeft1 - TrKompRight1 + 180.0) % 360.0) + 360.0) % 360.0 - 180.0;

                        // Law of cosines gives the chord between the two ball centres, from their
                        // radii and the wrapped angle between them.
                        double ballChord = Math.Sqrt(TrKompRight0 * TrKompRight0 + TrKompLeft0 * TrKompLeft0 - 2.0 * Math.Cos(spaceAngleDiff * DEG2RAD) * TrKompRight0 * TrKompLeft0);
                        // External gears add the ball diameter to the centre chord; internal gears
                        // subtract it.
                        double overBallSpan = ballChord + Sign_OutSide * pitchError_BallSize;

                        cumPitchComposite[i, 3] = overBallSpan / FACTOR_LENGTH;
                        cumPitchComposite[i, 4] = i + 1.0;
                        cumPitchComposite[i, 5] = oppositeSpace + 1.0;
                    }
                }
                else if (Imod(nbrOfteeth, 2) == 1)
                {
                    // With an odd tooth count, each space is paired with the two spaces nearest to
                    // half a turn away, writing two rows per space. spanRow starts at −1 so the
                    // first write goes to row 0.
                    spanRow = -1;
                    for (i = 0; i < (nbrOfteeth + 1) / 2; i++)
                    {
                        double TrKompRight0 = cumPitchComposite[i, 0];
                        double TrKompRight1 = cumPitchComposite[i, 1];

                        int oppositeSpace = Imod(i + nbrOfteeth / 2, nbrOfteeth);
                        int nextOppositeSpace = Imod(i + nbrOfteeth / 2 + 1, nbrOfteeth);

                        double TrKompLeft0 = cumPitchComposite[oppositeSpace, 0];
                        double TrKompLeft1 = cumPitchComposite[oppositeSpace, 1];

                        double TrKompLeft02 = cumPitchComposite[nextOppositeSpace, 0];
                        double TrKompLeft12 = cumPitchComposite[nextOppositeSpace, 1];

                        double spaceAngleDiff = (((TrKompLeft1 - TrKompRight1 + 180.0) % 360.0) + 360.0) % 360.0 - 180.0;
                        double ballChord = Math.Sqrt(TrKompRight0 * TrKompRight0 + TrKompLeft0 * TrKompLeft0 - 2.0 * Math.Cos(spaceAngleDiff * DEG2RAD) * TrKompRight0 * TrKompLeft0);

                        double overBallSpan = ballChord + Sign_OutSide * pitchError_BallSize;

                        spanRow = spanRow + 1;
                        cumPitchComposite[spanRow, 3] = overBallSpan / FACTOR_LENGTH;
                        cumPitchComposite[spanRow, 4] = i + 1.0;
                        cumPitchComposite[spanRow, 5] = oppositeSpace + 1.0;

                        double spaceAngleDiff2 = (((TrKompLeft12 - TrKompRight1 + 180.0) % 360.0) + 360.0) % 360.0 - 180.0;
                        double ballChord2 = Math.Sqrt(TrKompRight0 * TrKompRight0 + TrKompLeft02 * TrKompLeft02 - 2.0 * Math.Cos(spaceAngleDiff2 * DEG2RAD) * TrKompRight0 * TrKompLeft02);

                        double overBallSpan2 = ballChord2 + Sign_OutSide * pitchError_BallSize;
                        spanRow = spanRow + 1;
                        // For z = 5, i runs 0–2 and writes rows 0–5. The sixth write wraps to row
                        // 0, so z rows remain.
                        spanRow = Imod(spanRow, nbrOfteeth);
                        cumPitchComposite[spanRow, 3] = overBallSpan2 / FACTOR_LENGTH;
                        cumPitchComposite[spanRow, 4] = i + 1.0;
                        cumPitchComposite[spanRow, 5] = nextOppositeSpace + 1.0;
                    }
                }
                //右齿公法线差
                {
                    // Largest, smallest and mean over-ball span, in the gear's unit, with the
                    // 1-based space numbers rounded back from the stored doubles.
                    totalRunoutRightM0 = -1.0e10;
                    totalRunoutRightM = 1.0e10;
                    totalRunoutRightMean = 0.0;

                    // Number of span rows written above: z/2 for even z and z for odd z.
                    int spanCount;
                    if (Imod(nbrOfteeth, 2) == 0)
                    {
                        spanCount = nbrOfteeth / 2;
                    }
                    else
                    {
                        spanCount = nbrOfteeth;
                    }

                    for (i = 0; i < spanCount; i++)
                    {
                        if (totalRunoutRightM0 <= cumPitchComposite[i, 3])
                        {
                            totalRunoutRightM0 = cumPitchComposite[i, 3];
                            ind0 = (int)(cumPitchComposite[i, 4] + 0.5);
                            ind1 = (int)(cumPitchComposite[i, 5] + 0.5);
                        }

                        if (totalRunoutRightM >= cumPitchComposite[i, 3])
                        {
                            totalRunoutRightM = cumPitchComposite[i, 3];
                            indexDeviationRightM = (int)(cumPitchComposite[i, 4] + 0.5);
                            indexDeviationRightM0 = (int)(cumPitchComposite[i, 5] + 0.5);
                        }

                        totalRunoutRightMean = totalRunoutRightMean + cumPitchComposite[i, 3];
                    }
                    totalRunoutRightMean = totalRunoutRightMean / spanCount;
                }
            }

            // Gap spaces between segment ranges get zero runout. This comes after total runout has
            // been computed, so it changes only the plotted curve.
            if (methodTotalRunout == 0 && gearProcessParams.IsSegmentGear)
            {
                for (int k = 0; k < gearSegSum; k++)
                {
                    int start = SegGearInterval[k, 0] - 1;
                    int end = SegGearInterval[k, 1] - 1;

                    int end_Ind = 0;
                    if (k < gearSegSum - 1)
                    {
                        end_Ind = SegGearInterval[k + 1, 0] - 2;
                    }
                    else
                    {
                        end_Ind = nbrOfteeth - 1;
                    }


                    for (i = end + 1; i < end_Ind; i++)
                    {
                        cumPitchComposite[i, 2] = 0.000;
                    }
                }
            }

            // The "T" calls receive the requested grade and the tolerance fields by reference.
            // Whatever GearQual leaves in them is what is printed and compared below.
            int Request_Quality = qualGrade;

            if (qualGrade >= 0)
            {
                // Tolerance lookups use only the cumPitchLeft statistics, and run only when a
                // valid grade was given.
                GearQual(qualStdInt, "T", "Fp", ref Request_Quality, ref pitchError_TolCumPitchError, mCL01,
                    normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
                GearQual(qualStdInt, "T", "fp", ref Request_Quality, ref pitchError_TolIndPitchError, mCL111,
                    normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
                GearQual(qualStdInt, "T", "fu", ref Request_Quality, ref pitchError_TolAdjPitchError, mCL211,
                    normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
                if (methodTotalRunout == 0)
                {
                    GearQual(qualStdInt, "T", "Fr", ref Request_Quality, ref pitchError_TolRunout, totalRunoutRight,
                        normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
                }
            }

            // Each "Q" call gets its own grade variable, starting at −2. The report prints it as a
            // number when 0 or above, as "XX" (or "**" for runout) when −1, and leaves the cell
            // empty when it stays −2. Integral_Quality is shared by all of these calls.
            double Integral_Quality = 0.0;
            int min_qualityCL01 = -2;
            int min_qualityCR01 = -2;
            int min_qualityCL111 = -2;
            int min_qualityCR111 = -2;
            int min_qualityCL211 = -2;
            int min_qualityCR211 = -2;
            int min_qualityTotalRunout = -2;

            GearQual(qualStdInt, "Q", "Fp", ref min_qualityCL01, ref Integral_Quality, mCL01,
                normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
            GearQual(qualStdInt, "Q", "Fp", ref min_qualityCR01, ref Integral_Quality, mCR01,
                normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
            GearQual(qualStdInt, "Q", "fp", ref min_qualityCL111, ref Integral_Quality, mCL111,
                normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
            GearQual(qualStdInt, "Q", "fp", ref min_qualityCR111, ref Integral_Quality, mCR111,
                normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
            GearQual(qualStdInt, "Q", "fu", ref min_qualityCL211, ref Integral_Quality, mCL211,
                normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
            GearQual(qualStdInt, "Q", "fu", ref min_qualityCR211, ref Integral_Quality, mCR211,
                normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
            if (methodTotalRunout == 0)
            {
                GearQual(qualStdInt, "Q", "Fr", ref min_qualityTotalRunout, ref Integral_Quality, totalRunoutRight,
                    normmal_module, arBeta, pitchDiam, FaceWidthImp, nbrOfTeeth, gearUnit);
            }

            String evenOdd = "";

            // The Chinese layout is used only for the "zh-CN" culture; every other culture gets
            // the English layout.
            int language = 1;
            if (mainWindow.culture == "zh-CN")
            {
                language = 0;
            }
            else
            {
                language = 1;
            }

            switch (language)
            {
                case 1:
                    evenOdd += "GearPitchRunoutLayout_en.xml";
                    break;
                case 0:
                    evenOdd += "GearPitchRunoutLayout_zh.xml";
                    break;
                case 2:
                    evenOdd += "GearPitchRunoutLayout_fr.xml";
                    break;
                case 3:
                    evenOdd += "GearPitchRunoutLayout_de.xml";
                    break;
                case 4:
                    evenOdd += "GearPitchRunoutLayout_it.xml";
                    break;
                case 5:
                    evenOdd += "GearPitchRunoutLayout_es.xml";
                    break;
                default:
                    break;
            }

            // The layout frame must be loaded first, because every later AddString, DrawString and
            // DrawCurve command refers to its tables and plot fields by name.
            String outStr = "";
            outStr = "LoadFrame ";
            outStr += evenOdd;
            WriteToPlotterServer(outStr);

            outStr = "SetMargins 0, 17, 15, 12, 9";
            WriteToPlotterServer(outStr);

            // Header table T1 with part, serial, machine, inspector, date and standard. The two
            // numbers after the text place it in the table. Text is inserted without escaping, so
            // a double quote in these fields would break the command.
            String cmdOut = "AddString  \"T1\",\"" + mainWindow.evaCylGear.plotInfo.PartNumber + "\", 1, 3";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\"" + mainWindow.evaCylGear.plotInfo.Notation + "\", 2, 3";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\" \", 3, 3";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\"" + mainWindow.evaCylGear.plotInfo.SerialNumber + "\", 4, 3";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\" \", 5, 3";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\"" + mainWindow.evaCylGear.plotInfo.MachineID + "\", 6, 3";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\"" + mainWindow.evaCylGear.plotInfo.Inspector + "\", 1, 9";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\"" + mainWindow.evaCylGear.plotInfo.DateTime + "\", 2, 9";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T1\",\"" + qualStdWord + "\", 3, 9";
            WriteToPlotterServer(cmdOut);

            // Gear data go in column 6 of T1: tooth count, module to 3 decimals, pressure and
            // helix angles to 5 decimals, hand, and face width.
            String temp_str = String.Format("{0}", nbrOfTeeth);
            cmdOut = "AddString  \"T1\",\"" + temp_str + "\", 1, 6";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F3}", normmal_module);
            cmdOut = "AddString  \"T1\",\"" + temp_str + "\", 2, 6";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F5}", pitchPressAngle);
            cmdOut = "AddString  \"T1\", \"" + temp_str + "\", 3, 6";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F5}", arBeta);
            cmdOut = "AddString  \"T1\", \"" + temp_str + "\", 4, 6";
            WriteToPlotterServer(cmdOut);


            // Helix hand as S, LH or RH. Any code other than 0 or 1 prints RH.
            if (gearHelixDirection == 0)
            {
                cmdOut = "AddString  \"T1\", \"S\", 5, 6";
            }
            else if (gearHelixDirection == 1)
            {
                cmdOut = "AddString  \"T1\", \"LH\", 5, 6";
            }
            else
            {
                cmdOut = "AddString  \"T1\", \"RH\", 5, 6";
            }
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F3}", FaceWidth);
            cmdOut = "AddString  \"T1\", \"" + temp_str + "\", 6, 6";
            WriteToPlotterServer(cmdOut);

            // Unit label for the report: "Inch" only for English, "mm" otherwise.
            if (gearUnit == 0)
            {
                cmdOut = "AddString  \"T1\", \"Inch\", 6, 9";
            }
            else
            {
                cmdOut = "AddString  \"T1\", \"mm\", 6, 9";
            }
            WriteToPlotterServer(cmdOut);


            // Axis labels for the four pitch plots and the runout plot, as positive and negative
            // full-scale values. With a magnification of 100, the metric labels read 100 and −100.
            if (gearUnit == 1)
            {

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV1\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV1\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV2\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV2\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV3\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV3\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV4\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV4\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnRunout + 0.5));
                cmdOut = "DrawString \"PLOFLD2\\PV5\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnRunout + 0.5));
                cmdOut = "DrawString \"PLOFLD2\\NV5\", \"" + temp_str + " @@03BCm\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);
            }
            else
            {
                // Inch labels use the same value divided by 2.54. With a magnification of 100,
                // 39.37 rounds to 39.
                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV1\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV1\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV2\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV2\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV3\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV3\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\PV4\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnPitch / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD1\\NV4\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", (int)(10000.0 / pitchError_PlotMagnRunout / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD2\\PV5\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0}", -(int)(10000.0 / pitchError_PlotMagnRunout / 2.54 + 0.5));
                cmdOut = "DrawString \"PLOFLD2\\NV5\", \"" + temp_str + " x10-4 @@0022\", 0, 0, 30, 5, 0, \"AR\", 3, \"Black\", 131073, 0";
                WriteToPlotterServer(cmdOut);
            }

            // Table T5 holds the cumPitchRight results in columns 3–9 and the cumPitchLeft results
            // in columns 10–16. Rows: 1 single pitch, 2 cumulative, 3 jump, 4 single-pitch range.
            temp_str = String.Format("{0:F1}", mCR111);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 3";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F1}", mCR01);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 3";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F1}", mCR211);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 3";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F1}", mCR11);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 4, 3";
            WriteToPlotterServer(cmdOut);

            // A flag string is printed only when the value exceeds its tolerance and the tolerance
            // is above 0.01, so an unset tolerance never flags.
            if ((mCR111 > pitchError_TolIndPitchError) && (pitchError_TolIndPitchError > 0.01))
            {
                cmdOut = "AddString  \"T5\", \"@@25C4\", 1, 4";
                WriteToPlotterServer(cmdOut);
            }

            if ((mCR01 > pitchError_TolCumPitchError) && (pitchError_TolCumPitchError > 0.01))
            {
                cmdOut = "AddString  \"T5\", \"@@25C4\", 2, 4";
                WriteToPlotterServer(cmdOut);
            }

            if ((mCR211 > pitchError_TolAdjPitchError) && (pitchError_TolAdjPitchError > 0.01))
            {
                cmdOut = "AddString  \"T5\", \"@@25C4\", 3, 4";
                WriteToPlotterServer(cmdOut);
            }

            // Tolerance letter per row for the chosen standard; index 4 is for runout. AGMA marks
            // rows 1 and runout; DIN rows 1–3 and runout; ISO and JIN rows 1–2 and runout. Row 4
            // always stays blank.
            String[] tolChar = new String[5];
            tolChar[0] = " ";
            tolChar[1] = " ";
            tolChar[2] = " ";
            tolChar[3] = " ";
            tolChar[4] = " ";
            //右
            if (qualStdInt == 0)
            {
                tolChar[0] = "A";
                tolChar[4] = tolChar[0];
            }
            else if (qualStdInt == 1)
            {
                tolChar[0] = "D";
                tolChar[1] = tolChar[0];
                tolChar[2] = tolChar[0];
                tolChar[4] = tolChar[0];
            }
            else if (qualStdInt == 2)
            {
                tolChar[0] = "I";
                tolChar[1] = tolChar[0];
                tolChar[4] = tolChar[0];
            }
            else if (qualStdInt == 3)
            {
                tolChar[0] = "J";
                tolChar[1] = tolChar[0];
                tolChar[4] = tolChar[0];
            }

            // The letter is printed in two cells on each side. The grade cells below are filled
            // only for rows whose letter is not blank.
            cmdOut = "AddString  \"T5\", \"" + tolChar[0] + "\", 1, 5";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[0] + "\", 1, 8";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[0] + "\", 1, 12";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[0] + "\", 1, 15";
            WriteToPlotterServer(cmdOut);

            //右
            cmdOut = "AddString  \"T5\", \"" + tolChar[1] + "\", 2, 5";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[1] + "\", 2, 8";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[1] + "\", 2, 12";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[1] + "\", 2, 15";
            WriteToPlotterServer(cmdOut);

            //左
            cmdOut = "AddString  \"T5\", \"" + tolChar[2] + "\", 3, 5";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[2] + "\", 3, 8";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[2] + "\", 3, 12";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[2] + "\", 3, 15";
            WriteToPlotterServer(cmdOut);

            //左
            cmdOut = "AddString  \"T5\", \"" + tolChar[3] + "\", 4, 5";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[3] + "\", 4, 8";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[3] + "\", 4, 12";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + tolChar[3] + "\", 4, 15";
            WriteToPlotterServer(cmdOut);

            //右
            if (min_qualityCR111 >= 0)
            {
                // Achieved grade for the cumPitchRight single pitch. The same pattern follows for
                // the other five values: a number when 0 or above, "XX" when −1, and nothing when
                // still −2.
                temp_str = String.Format("{0}", min_qualityCR111);
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 6";
                WriteToPlotterServer(cmdOut);
            }
            else if (min_qualityCR111 == -1)
            {
                temp_str = String.Format("{0}", "XX");
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 6";
                WriteToPlotterServer(cmdOut);
            }

            //右
            if (min_qualityCR01 >= 0)
            {
                temp_str = String.Format("{0}", min_qualityCR01);
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 6";
                WriteToPlotterServer(cmdOut);
            }
            else if (min_qualityCR01 == -1)
            {
                temp_str = String.Format("{0}", "XX");
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 6";
                WriteToPlotterServer(cmdOut);
            }

            //右
            if (min_qualityCR211 >= 0)
            {
                temp_str = String.Format("{0}", min_qualityCR211);
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 6";
                WriteToPlotterServer(cmdOut);
            }
            else if (min_qualityCR211 == -1)
            {
                temp_str = String.Format("{0}", "XX");
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 6";
                WriteToPlotterServer(cmdOut);
            }

            //左
            if (min_qualityCL111 >= 0)
            {
                temp_str = String.Format("{0}", min_qualityCL111);
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 13";
                WriteToPlotterServer(cmdOut);
            }
            else if (min_qualityCL111 == -1)
            {
                temp_str = String.Format("{0}", "XX");
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 13";
                WriteToPlotterServer(cmdOut);
            }

            //左
            if (min_qualityCL01 >= 0)
            {
                temp_str = String.Format("{0}", min_qualityCL01);
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 13";
                WriteToPlotterServer(cmdOut);
            }
            else if (min_qualityCL01 == -1)
            {
                temp_str = String.Format("{0}", "XX");
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 13";
                WriteToPlotterServer(cmdOut);
            }

            //左
            if (min_qualityCL211 >= 0)
            {
                temp_str = String.Format("{0}", min_qualityCL211);
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 13";
                WriteToPlotterServer(cmdOut);
            }
            else if (min_qualityCL211 == -1)
            {
                temp_str = String.Format("{0}", "XX");
                cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 13";
                WriteToPlotterServer(cmdOut);
            }

            // The same tolerance is printed on both sides, since the lookup above used only the
            // cumPitchLeft values.
            temp_str = String.Format("{0:F1}", pitchError_TolIndPitchError);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 7";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 14";
            WriteToPlotterServer(cmdOut);


            temp_str = String.Format("{0:F1}", pitchError_TolCumPitchError);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 7";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 14";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F1}", pitchError_TolAdjPitchError);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 7";
            WriteToPlotterServer(cmdOut);

            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 14";
            WriteToPlotterServer(cmdOut);


            // Requested grade, printed only when valid and only on rows whose standard letter is
            // not blank.
            if (qualGrade >= 0)
            {
                temp_str = String.Format("{0}", qualGrade);
                if (tolChar[0] != " ")
                {
                    cmdOut = "AddString  \"T5\",\"" + temp_str + "\", 1, 9";
                    WriteToPlotterServer(cmdOut);

                    cmdOut = "AddString  \"T5\",\"" + temp_str + "\", 1, 16";
                    WriteToPlotterServer(cmdOut);
                }

                if (tolChar[1] != " ")
                {
                    cmdOut = "AddString  \"T5\",\"" + temp_str + "\", 2, 9";
                    WriteToPlotterServer(cmdOut);

                    cmdOut = "AddString  \"T5\",\"" + temp_str + "\", 2, 16";
                    WriteToPlotterServer(cmdOut);
                }
                if (tolChar[2] != " ")
                {
                    cmdOut = "AddString  \"T5\",\"" + temp_str + "\", 3, 9";
                    WriteToPlotterServer(cmdOut);

                    cmdOut = "AddString  \"T5\",\"" + temp_str + "\", 3, 16";
                    WriteToPlotterServer(cmdOut);
                }
            }


            // cumPitchLeft results, with the same row layout as the right side.
            temp_str = String.Format("{0:F1}", mCL111);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 1, 10";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F1}", mCL01);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 2, 10";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F1}", mCL211);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 3, 10";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F1}", mCL11);
            cmdOut = "AddString  \"T5\", \"" + temp_str + "\", 4, 10";
            WriteToPlotterServer(cmdOut);

            if ((mCL111 > pitchError_TolIndPitchError) && (pitchError_TolIndPitchError > 0.01))
            {
                cmdOut = "AddString  \"T5\", \"@@25C4\", 1, 11";
                WriteToPlotterServer(cmdOut);
            }

            if ((mCL01 > pitchError_TolCumPitchError) && (pitchError_TolCumPitchError > 0.01))
            {
                cmdOut = "AddString  \"T5\", \"@@25C4\", 2, 11";
                WriteToPlotterServer(cmdOut);
            }

            if ((mCL211 > pitchError_TolAdjPitchError) && (pitchError_TolAdjPitchError > 0.01))
            {
                cmdOut = "AddString  \"T5\", \"@@25C4\", 3, 11";
                WriteToPlotterServer(cmdOut);
            }


            // Runout table T7 is filled only when runout was evaluated.
            if (methodTotalRunout == 0)
            {

                temp_str = String.Format("{0:F1}", totalRunoutRight);
                cmdOut = "AddString  \"T7\", \"" + temp_str + "\", 1, 3";
                WriteToPlotterServer(cmdOut);

                if (totalRunoutRight > pitchError_TolRunout && pitchError_TolRunout > 0.01)
                {
                    cmdOut = "AddString  \"T7\", \"@@25C4\", 1, 4";
                    WriteToPlotterServer(cmdOut);
                }

                cmdOut = "AddString  \"T7\", \"" + tolChar[4] + "\", 1, 5";
                WriteToPlotterServer(cmdOut);

                cmdOut = "AddString  \"T7\", \"" + tolChar[4] + "\", 1, 8";
                WriteToPlotterServer(cmdOut);

                // "**" here plays the role that "XX" plays in table T5.
                if (min_qualityTotalRunout >= 0)
                {
                    temp_str = String.Format("{0}", min_qualityTotalRunout);
                    cmdOut = "AddString  \"T7\", \"" + temp_str + "\", 1, 6";
                    WriteToPlotterServer(cmdOut);
                }
                else if (min_qualityTotalRunout == -1)
                {
                    temp_str = String.Format("{0}", "**");
                    cmdOut = "AddString  \"T7\", \"" + temp_str + "\", 1, 6";
                    WriteToPlotterServer(cmdOut);
                }


                temp_str = String.Format("{0:F1}", pitchError_TolRunout);
                cmdOut = "AddString  \"T7\", \"" + temp_str + "\", 1, 7";
                WriteToPlotterServer(cmdOut);


                if (qualGrade >= 0)
                {
                    if (tolChar[4] != " ")
                    {
                        temp_str = String.Format("{0}", qualGrade);
                        cmdOut = "AddString  \"T7\", \"" + temp_str + "\", 1, 9";
                        WriteToPlotterServer(cmdOut);
                    }
                }

            }


            // The ball size is always printed in the gear's unit, whether it was given or derived.
            // The flag next to it marks that runout could not be evaluated.
            temp_str = String.Format("{0:F4}", pitchError_BallSize / FACTOR_LENGTH);
            cmdOut = "AddString  \"T7\", \"" + temp_str + "\", 1, 12";
            WriteToPlotterServer(cmdOut);

            if (methodTotalRunout == 1)
            {
                cmdOut = "AddString  \"T7\", \"@@25C4\", 1, 13";
                WriteToPlotterServer(cmdOut);
            }

            // Over-ball row of T9: limits, range, largest span and its space pair, smallest span
            // and its pair, and mean. Each span is flagged when outside the limits.
            if (methodTotalRunout == 0)
            {
                temp_str = String.Format("({0:F4},{1:F4})", pitchError_MaxOverBall, pitchError_MinOverBall);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 1, 2";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0:F4}", totalRunoutRightM0 - totalRunoutRightM);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 1, 3";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0:F4}", totalRunoutRightM0);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 1, 4";
                WriteToPlotterServer(cmdOut);

                if ((totalRunoutRightM0 > pitchError_MaxOverBall) || (totalRunoutRightM0 < pitchError_MinOverBall))
                {
                    cmdOut = "AddString  \"T9\", \"@@25C4\", 1, 5";
                    WriteToPlotterServer(cmdOut);
                }

                temp_str = String.Format("({0},{1})", ind0, ind1);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 1, 6";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0:F4}", totalRunoutRightM);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 1, 7";
                WriteToPlotterServer(cmdOut);

                if ((totalRunoutRightM > pitchError_MaxOverBall) || (totalRunoutRightM < pitchError_MinOverBall))
                {
                    cmdOut = "AddString  \"T9\", \"@@25C4\", 1, 8";
                    WriteToPlotterServer(cmdOut);
                }

                temp_str = String.Format("({0},{1})", indexDeviationRightM, indexDeviationRightM0);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 1, 9";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0:F4}", totalRunoutRightMean);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 1, 10";
                WriteToPlotterServer(cmdOut);

                if ((totalRunoutRightMean > pitchError_MaxOverBall) || (totalRunoutRightMean < pitchError_MinOverBall))
                {
                    cmdOut = "AddString  \"T9\", \"@@25C4\", 1, 11";
                    WriteToPlotterServer(cmdOut);
                }

            }

            // Thickness row: the limits when both exceed 0.1, otherwise the nominal when its
            // magnitude is between 0.1 and 1000.
            if ((pitchError_ThickMax > 0.1) && (pitchError_ThickMin > 0.1))
            {
                temp_str = String.Format("({0:F4},{1:F4})", pitchError_ThickMax, pitchError_ThickMin);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 2";
                WriteToPlotterServer(cmdOut);
            }
            else if ((Math.Abs(pitchError_ThickNom) > 0.1) && (Math.Abs(pitchError_ThickNom) < 1000))
            {
                temp_str = String.Format("{0:F4}", pitchError_ThickNom);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 2";
                WriteToPlotterServer(cmdOut);
            }

            // Thickness range, extremes with their 1-based tooth numbers, and mean, in the gear's
            // unit. Flags appear only when both limits are set.
            temp_str = String.Format("{0:F4}", compPitchMax - compPitchMin);
            cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 3";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F4}", compPitchMax);
            cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 4";
            WriteToPlotterServer(cmdOut);


            if ((pitchError_ThickMax > 0.1) && (pitchError_ThickMin > 0.1))
            {
                if ((compPitchMax > pitchError_ThickMax) || (compPitchMax < pitchError_ThickMin))
                {
                    cmdOut = "AddString  \"T9\", \"@@25C4\", 2, 5";
                    WriteToPlotterServer(cmdOut);
                }
            }


            temp_str = String.Format("{0}", indMax);
            cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 6";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F4}", compPitchMin);
            cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 7";
            WriteToPlotterServer(cmdOut);

            if ((pitchError_ThickMax > 0.1) && (pitchError_ThickMin > 0.1))
            {
                if ((compPitchMin > pitchError_ThickMax) || (compPitchMin < pitchError_ThickMin))
                {
                    cmdOut = "AddString  \"T9\", \"@@25C4\", 2, 8";
                    WriteToPlotterServer(cmdOut);
                }
            }

            temp_str = String.Format("{0}", indMin);
            cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 9";
            WriteToPlotterServer(cmdOut);

            temp_str = String.Format("{0:F4}", compPitchMean);
            cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 2, 10";
            WriteToPlotterServer(cmdOut);

            if ((pitchError_ThickMax > 0.1) && (pitchError_ThickMin > 0.1))
            {
                if ((compPitchMean > pitchError_ThickMax) || (compPitchMean < pitchError_ThickMin))
                {
                    cmdOut = "AddString  \"T9\", \"@@25C4\", 2, 11";
                    WriteToPlotterServer(cmdOut);
                }
            }



            // The tip circle row appears only when tip teeth were measured and the tip/root check
            // box is on.
            if (tip_root_result.TipTeethNumber != 0 && chkTipRootCir.Checked)
            {
                if ((tipDiamCir_upper > 0.1) && (tipDiamCir_lower > 0.1))
                {
                    temp_str = String.Format("({0:F4},{1:F4})", tipDiamCir_upper, tipDiamCir_lower);
                    cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 3, 2";
                    WriteToPlotterServer(cmdOut);
                }
                else if ((Math.Abs(tipDiamCir) > 0.1) && (Math.Abs(tipDiamCir) < 1000))
                {
                    temp_str = String.Format("{0:F4}", tipDiamCir);
                    cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 3, 2";
                    WriteToPlotterServer(cmdOut);
                }


                // The range cell shows roundness minus runout. Roundness, runout and diameter are
                // each flagged against the tip diameter limits.
                temp_str = String.Format("{0:F4}", tipRoundness - tipRunout);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 3, 3";
                WriteToPlotterServer(cmdOut);


                temp_str = String.Format("{0:F4}", tipRoundness);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 3, 4";
                WriteToPlotterServer(cmdOut);


                if ((tipDiamCir_upper > 0.1) && (tipDiamCir_lower > 0.1))
                {
                    if ((tipRoundness > tipDiamCir_upper) || (tipRoundness < tipDiamCir_lower))
                    {
                        cmdOut = "AddString  \"T9\", \"@@25C4\", 3, 5";
                        WriteToPlotterServer(cmdOut);
                    }
                }

                temp_str = String.Format("{0:F4}", tipRunout);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 3, 7";
                WriteToPlotterServer(cmdOut);

                if ((tipDiamCir_upper > 0.1) && (tipDiamCir_lower > 0.1))
                {
                    if ((tipRunout > tipDiamCir_upper) || (tipRunout < tipDiamCir_lower))
                    {
                        cmdOut = "AddString  \"T9\", \"@@25C4\", 3, 8";
                        WriteToPlotterServer(cmdOut);
                    }
                }

                temp_str = String.Format("{0:F4}", tipDiam);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 3, 10";
                WriteToPlotterServer(cmdOut);

                if ((tipDiamCir_upper > 0.1) && (tipDiamCir_lower > 0.1))
                {
                    if ((tipDiam > tipDiamCir_upper) || (tipDiam < tipDiamCir_lower))
                    {
                        cmdOut = "AddString  \"T9\", \"@@25C4\", 3, 11";
                        WriteToPlotterServer(cmdOut);
                    }
                }

            }


            // The root circle row follows the same rules as the tip row, but with the root values
            // and root limits.
            if (tip_root_result.RootTeethNumber != 0 && chkTipRootCir.Checked)
            {

                if ((rootDiamCir_upper > 0.1) && (rootDiamCir_lower > 0.1))
                {
                    temp_str = String.Format("({0:F4},{1:F4})", rootDiamCir_upper, rootDiamCir_lower);
                    cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 4, 2";
                    WriteToPlotterServer(cmdOut);
                }
                else if ((Math.Abs(rootDiamCir) > 0.1) && (Math.Abs(rootDiamCir) < 1000))
                {
                    temp_str = String.Format("{0:F4}", rootDiamCir);
                    cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 4, 2";
                    WriteToPlotterServer(cmdOut);
                }


                // The range cell shows rootCirX minus rootCirY. Both values and the root diameter
                // are flagged against the root diameter limits.
                temp_str = String.Format("{0:F4}", rootCirX - rootCirY);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 4, 3";
                WriteToPlotterServer(cmdOut);

                temp_str = String.Format("{0:F4}", rootCirX);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 4, 4";
                WriteToPlotterServer(cmdOut);

                if ((rootDiamCir_upper > 0.1) && (rootDiamCir_lower > 0.1))
                {
                    if ((rootCirX > rootDiamCir_upper) || (rootCirX < rootDiamCir_lower))
                    {
                        cmdOut = "AddString  \"T9\", \"@@25C4\", 4, 5";
                        WriteToPlotterServer(cmdOut);
                    }
                }

                temp_str = String.Format("{0:F4}", rootCirY);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 4, 7";
                WriteToPlotterServer(cmdOut);

                if ((rootDiamCir_upper > 0.1) && (rootDiamCir_lower > 0.1))
                {
                    if ((rootCirY > rootDiamCir_upper) || (rootCirY < rootDiamCir_lower))
                    {
                        cmdOut = "AddString  \"T9\", \"@@25C4\", 4, 8";
                        WriteToPlotterServer(cmdOut);
                    }
                }

                temp_str = String.Format("{0:F4}", rootDiam);
                cmdOut = "AddString  \"T9\", \"" + temp_str + "\", 4, 10";
                WriteToPlotterServer(cmdOut);

                if ((rootDiamCir_upper > 0.1) && (rootDiamCir_lower > 0.1))
                {
                    if ((rootDiam > rootDiamCir_upper) || (rootDiam < rootDiamCir_lower))
                    {
                        cmdOut = "AddString  \"T9\", \"@@25C4\", 4, 11";
                        WriteToPlotterServer(cmdOut);
                    }
                }

            }


            //输出数据；
            uint nPointNbr = (uint)nbrOfteeth;
            // One point per tooth, with the x value set to the 1-based tooth number. The y values
            // are deviations in millimetres, not converted to display units.
            System.Collections.ArrayList pointsList = new System.Collections.ArrayList();

            for (int j1 = 0; j1 < nPointNbr; j1++)
            {
                RalraNor.Gear.SpiralBevelGear.Plot.LPoint point = new RalraNor.Gear.SpiralBevelGear.Plot.LPoint();
                point.x = j1 + 1;
                point.y = cumPitchRight[j1, 1];
                point.p = 0.0;
                point.d = 0.0;
                point.cls = 0;
                point.pta = 0;
                point.dva = 0;
                pointsList.Add(point);
            }

            // The four PLOFLD1 curves differ only in their data column, name, and fourth numeric
            // argument (5, 42.5, 80, 117.5).
            mainWindow.svrBevelReport.plotServer.DrawCurve(
                RalraNor.Gear.SpiralBevelGear.Plot.CurveStyle.DASHDOT,
                "PLOFLD1",
                22.0f,
                5.0f,
                "Name1",
                RalraNor.Gear.SpiralBevelGear.Plot.CurveColors.BLUE,
                pointsList);

            // The list is cleared and refilled for each curve.
            pointsList.Clear();
            for (int j1 = 0; j1 < nPointNbr; j1++)
            {
                RalraNor.Gear.SpiralBevelGear.Plot.LPoint point = new RalraNor.Gear.SpiralBevelGear.Plot.LPoint();
                point.x = j1 + 1;
                point.y = cumPitchRight[j1, 0];
                point.p = 0.0;
                point.d = 0.0;
                point.cls = 0;
                point.pta = 0;
                point.dva = 0;
                pointsList.Add(point);
            }

            mainWindow.svrBevelReport.plotServer.DrawCurve(
                RalraNor.Gear.SpiralBevelGear.Plot.CurveStyle.DASHDOT,
                "PLOFLD1",
                22.0f,
                42.5f,
                "Name2",
                RalraNor.Gear.SpiralBevelGear.Plot.CurveColors.BLUE,
                pointsList);

            pointsList.Clear();
            for (int j1 = 0; j1 < nPointNbr; j1++)
            {
                RalraNor.Gear.SpiralBevelGear.Plot.LPoint point = new RalraNor.Gear.SpiralBevelGear.Plot.LPoint();
                point.x = j1 + 1;
                point.y = cumPitchLeft[j1, 1];
                point.p = 0.0;
                point.d = 0.0;
                point.cls = 0;
                point.pta = 0;
                point.dva = 0;
                pointsList.Add(point);
            }

            mainWindow.svrBevelReport.plotServer.DrawCurve(
                RalraNor.Gear.SpiralBevelGear.Plot.CurveStyle.DASHDOT,
                "PLOFLD1",
                22.0f,
                80.0f,
                "Name3",
                RalraNor.Gear.SpiralBevelGear.Plot.CurveColors.BLUE,
                pointsList);

            pointsList.Clear();
            for (int j1 = 0; j1 < nPointNbr; j1++)
            {
                RalraNor.Gear.SpiralBevelGear.Plot.LPoint point = new RalraNor.Gear.SpiralBevelGear.Plot.LPoint();
                point.x = j1 + 1;
                point.y = cumPitchLeft[j1, 0];
                point.p = 0.0;
                point.d = 0.0;
                point.cls = 0;
                point.pta = 0;
                point.dva = 0;
                pointsList.Add(point);
            }

            mainWindow.svrBevelReport.plotServer.DrawCurve(
                RalraNor.Gear.SpiralBevelGear.Plot.CurveStyle.DASHDOT,
                "PLOFLD1",
                22.0f,
                117.5f,
                "Name4",
                RalraNor.Gear.SpiralBevelGear.Plot.CurveColors.BLUE,
                pointsList);

            // The runout curve and its frame scale are drawn only when runout was evaluated. The
            // pitch frame is scaled in both cases.
            if (methodTotalRunout == 0)
            {
                pointsList.Clear();

                for (int j1 = 0; j1 < nPointNbr; j1++)
                {
                    RalraNor.Gear.SpiralBevelGear.Plot.LPoint point = new RalraNor.Gear.SpiralBevelGear.Plot.LPoint();
                    point.x = j1 + 1;
                    point.y = cumPitchComposite[j1, 2];
                    point.p = 0.0;
                    point.d = 0.0;
                    point.cls = 0;
                    point.pta = 0;
                    point.dva = 0;
                    pointsList.Add(point);
                }

                mainWindow.svrBevelReport.plotServer.DrawCurve(
                    RalraNor.Gear.SpiralBevelGear.Plot.CurveStyle.DASHDOT,
                    "PLOFLD2",
                    22.0f,
                    5.0f,
                    "Name5",
                    RalraNor.Gear.SpiralBevelGear.Plot.CurveColors.BLUE,
                    pointsList);

                // Frame scale is 10 / magnification. A magnification of 100 sends 0.100.
                temp_str = String.Format("{0:F3}", 10.0 / pitchError_PlotMagnPitch);
                outStr = "SetFramePScale \"PLOFLD1\", 1, " + temp_str + ", 50, 0";
                WriteToPlotterServer(outStr);

                temp_str = String.Format("{0:F3}", 10.0 / pitchError_PlotMagnRunout);
                outStr = "SetFramePScale \"PLOFLD2\", 1, " + temp_str + ", 50, 0";
                WriteToPlotterServer(outStr);
            }
            else
            {
                temp_str = String.Format("{0:F3}", 10.0 / pitchError_PlotMagnPitch);
                outStr = "SetFramePScale \"PLOFLD1\", 1, " + temp_str + ", 50, 0";
                WriteToPlotterServer(outStr);
            }

            // Sent last, after all table, label and curve commands for this report.
            cmdOut = "Sync 2";
            WriteToPlotterServer(cmdOut);

        }

    }
}
