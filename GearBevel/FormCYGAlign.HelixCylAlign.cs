/*
 * Appends to the open PCDLRN part program the commands that align a helical cylindrical gear. It
 * first sets DCC mode and a clearance plane and picks a probe tip vector. When CreateWCylFeatures
 * succeeds, it builds part-program variables and generic features that carry two measured flank
 * points along the helix to the pitch Z plane, then along the involute to the pitch diameter. The
 * midpoint of those corrected points, together with features named DCCCYL and DCCZPNT, feeds an
 * alignment block that ends in a DCC rotary command. Unless Keyway is set, the same correction and
 * alignment run again on a second point pair named DCCPNT, and all commands run in the order they
 * are added.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;
using PCDLRN;
namespace RalraNor.Gear
{
	public partial class FormCYGAlign : System.Windows.Forms.Form
	{


		/// <summary>
		/// Out selects the probe tip vector, since only when it is true can a tilted or horizontal
		/// tip be chosen, and Out and WShft are also passed to CreateWCylFeatures. Every path
		/// returns true, including the one where CreateWCylFeatures returns false and nothing after
		/// the tip command is added, so the result does not tell the two cases apart.
		/// </summary>
		public	bool AddDCCFeaturesAndAlignHelixCylExtern(bool Out, bool WShft)
		{
			// MdiParent is cast directly, so the form must be an MDI child of FormMain or this
			// cast throws InvalidCastException.
			FormMain mainForm = (FormMain)MdiParent;
			string Filename;
			CylGear curCylGear = mainForm.cylinderGear;
			CYGBasicParam bParams = curCylGear.BasicParams;
			CYGMeasure MesCylGear = mainForm.mesCylGear;
			CYGMeasParams MesParam = MesCylGear.measParams;
			// ICmnds adds the alignment commands directly. Each Add is followed by
			// InsertionPointAfter so that the next command lands after it.
			PCDLRN.Commands ICmnds = prtWrapper.partProgram.Commands;
			PCDLRN.Command IC = null;
			PCDLRN.AlignCmnd IAlCmnd = null;
			// This tip direction is used by the tip command and by both clearance move points near
			// the end, and GetProbeVector may replace it in the second pass.
			double[] probeVector = new double[3];
	

			// Moves the insertion point to the end so that everything below is appended after the
			// existing commands.
			prtWrapper.SetInsertionAtEnd();

			prtWrapper.InsertManDCCMode(ManualDCCMode.DCC);

			// The clearance height is passed as text in both height slots.
			prtWrapper.InsertClearPlane(0,MesCylGear.measParams.AlignClearanceHeight.ToString(),
				0, MesCylGear.measParams.AlignClearanceHeight.ToString());

			if(Out == true)
			{
                if (MesCylGear.measParams.AlignUseMultipleTipsDccCyl)
                {
                    // With multiple tips, the A angle tilts the tip in the XZ plane: A = 30 gives
                    // (cos 60°, 0, sin 60°) = (0.5, 0, 0.866). Angles at or below 0.01 degrees
                    // count as zero and give the horizontal vector (1, 0, 0).
                    double angleA = MesCylGear.measParams.AlignAAngleDccCyl;
                    if (angleA > 0.01)
                    {
                        probeVector[0] = Math.Cos((90 - angleA) * DEG2RAD);
                        probeVector[1] = 0;
                        probeVector[2] = Math.Sin((90 - angleA) * DEG2RAD);
                        GearMath.Normalize(ref probeVector);
                    }
                    else
                    {
                        probeVector[0] = 1; probeVector[1] = 0;
                        probeVector[2] = 0; GearMath.Normalize(ref probeVector);
                    }
                }
                else
                {
                    // Without multiple tips, and whenever Out is false, the tip points straight
                    // along +Z.
                    probeVector[0] = 0;
                    probeVector[1] = 0;
                    probeVector[2] = 1;
                }

			}
			else
			{
				probeVector[0] = 0;
				probeVector[1] = 0;
				probeVector[2] = 1;
			}



			// add clear plane move
			prtWrapper.InsertClearPlaneMove();

			prtWrapper.InsertTipCommand(probeVector,
				MesCylGear.measParams.AlignProbeHasWrist,true);


			//--------------MEASURE LEFT FLANK-----------------
			if(CreateWCylFeatures(1.0, Out, WShft))
			{
				// Everything from here to the final clearance move runs only when
				// CreateWCylFeatures returns true. TFR0_U and TFR0_V are the XY radius and polar
				// angle of INITPNT1, which the part program evaluates at run time.
				prtWrapper.InsertVariableCommand("TFR0_U","SQRT(INITPNT1.X^2+INITPNT1.Y^2)");
				prtWrapper.InsertVariableCommand("TFR0_V","ATAN(INITPNT1.Y/INITPNT1.X)");
				// H1_RAD is the helix angle at radius TFR0_U: the tangent of the helix angle at
				// MeasDiameter, scaled by that radius over the pitch radius. ANG_1 is how far the
				// helix turns between the point's Z and MeasZCoord. Example: helix angle 20°,
				// MeasDiameter 100, TFR0_U 50 and Z 10 above MeasZCoord give H1_RAD = 20° and
				// ANG_1 = 10 × 0.3640 / 50 = 0.0728 rad.
				Filename = string.Format("ATAN(2*TFR0_U/{0:F4} * TAN({1:F4}))",
					MesCylGear.measFeatures.featPitch.MeasDiameter,
					bParams.HelixAngle * DEG2RAD);
				prtWrapper.InsertVariableCommand("H1_RAD",Filename);
				Filename = string.Format("(INITPNT1.Z - {0:F4}) * TAN(H1_RAD)/TFR0_U",
					MesCylGear.measFeatures.featPitch.MeasZCoord);
				prtWrapper.InsertVariableCommand("ANG_1", Filename);
				// NEWV turns the point back by ANG_1, which moves it along the helix to the
				// MeasZCoord plane at the same radius.
				prtWrapper.InsertVariableCommand("NEWV","TFR0_V - ANG_1");

				// TFR0_CH is a generic point at the helix-corrected angle, with its vector copied
				// from INITPNT1. Nominal and target get identical values, so the feature carries
				// only computed data.
				IC = prtWrapper.InsertGenericFeat("TFR0_CH");
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

				// This feature reads the NEWV assigned just above. NEWV is assigned again further
				// down, so that later assignment has to stay after this feature.
				IC.SetExpression("TFR0_U*COS(NEWV)",ENUM_FIELD_TYPES.FT_X_NOM,0);
				IC.SetExpression("TFR0_U*COS(NEWV)", ENUM_FIELD_TYPES.FT_X_TARG, 0);
				IC.SetExpression("TFR0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_NOM, 0);
				IC.SetExpression("TFR0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_TARG, 0);
				// Z is written as a fixed four-decimal number rather than an expression, because
				// the corrected point lies in the pitch Z plane.
				Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
				IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_NOM,0);
				IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_TARG, 0);

				IC.SetExpression("INITPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
				IC.SetExpression("INITPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
				IC.SetExpression("INITPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
				IC.SetExpression("INITPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
				IC.SetExpression("INITPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
				IC.SetExpression("INITPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG, 0);

				// INVPHI is the involute function tan α − α of the transverse pressure angle,
				// computed here and written with four decimals. For α = 20° it is 0.3640 − 0.3491
				// = 0.0149.
				Filename = string.Format("{0:F4}",System.Math.Tan(bParams.TransvPressureAngle * DEG2RAD)
					- bParams.TransvPressureAngle * DEG2RAD);
				prtWrapper.InsertVariableCommand("INVPHI",Filename);

				prtWrapper.InsertVariableCommand("TFR0_CH_U","SQRT(TFR0_CH.X^2+TFR0_CH.Y^2)");
				prtWrapper.InsertVariableCommand("TFR0_CH_V","ATAN(TFR0_CH.Y/TFR0_CH.X)");
				// PHIR is the pressure angle at the radius of TFR0_CH, from cos φ = base diameter
				// / (2r), and DANGR = inv(PHIR) − INVPHI is the angular offset along the involute
				// back to the pitch reference. Example: base diameter 93.97 and radius 51 give
				// PHIR ≈ 0.3995 rad, inv ≈ 0.0227 and DANGR ≈ 0.0078 rad. If 2r is below the base
				// diameter, the ACOS argument exceeds 1 and has no real result.
				Filename = string.Format("ACOS({0:F4}/(2*TFR0_CH_U))", bParams.BaseCircleDiam);
				prtWrapper.InsertVariableCommand("PHIR",Filename);
				prtWrapper.InsertVariableCommand("DANGR","TAN(PHIR) - PHIR - INVPHI");
				// The right flank subtracts DANGR, while the left flank below adds DANGL, so the
				// two flanks use opposite signs.
				prtWrapper.InsertVariableCommand("NEWV","TFR0_CH_V - DANGR");


				// TF_R puts the corrected point on the MeasDiameter circle at angle NEWV and at
				// pitch Z, keeping the vector of INITPNT1.
				IC = prtWrapper.InsertGenericFeat("TF_R");
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

			
				// The diameter is formatted into the expression, so the part program computes the
				// radius as MeasDiameter/2.
				Filename = string.Format("{0:F4}/2*COS(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
			
				IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_X_NOM,0);
				IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_X_TARG, 0);
				Filename = string.Format("{0:F4}/2*SIN(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
				IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_Y_NOM, 0);
				IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_Y_TARG, 0);
				Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
				IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_NOM, 0);
				IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_TARG, 0);

				IC.SetExpression("INITPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
				IC.SetExpression("INITPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
				IC.SetExpression("INITPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
				IC.SetExpression("INITPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
				IC.SetExpression("INITPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
				IC.SetExpression("INITPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG, 0);

				//------------START OF B SIDE--------------------
				prtWrapper.InsertVariableCommand("TFL0_U","SQRT(INITPNT2.X^2+INITPNT2.Y^2)");
				// The B side repeats the chain for INITPNT2 under TFL0 names. It overwrites
				// H1_RAD, ANG_1, NEWV and INVPHI, and each overwrite comes after the previous
				// feature has used the old value.
				prtWrapper.InsertVariableCommand("TFL0_V","ATAN(INITPNT2.Y/INITPNT2.X)");
				Filename = string.Format("ATAN(2*TFL0_U/{0:F4} * TAN({1:F4}))",
					MesCylGear.measFeatures.featPitch.MeasDiameter,
					bParams.HelixAngle * DEG2RAD);
				prtWrapper.InsertVariableCommand("H1_RAD",Filename);
				Filename = string.Format("(INITPNT2.Z - {0:F4}) * TAN(H1_RAD)/TFL0_U",
					MesCylGear.measFeatures.featPitch.MeasZCoord);
				prtWrapper.InsertVariableCommand("ANG_1", Filename);
				prtWrapper.InsertVariableCommand("NEWV","TFL0_V - ANG_1");

				IC = prtWrapper.InsertGenericFeat("TFL0_CH");
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

				IC.SetExpression("TFL0_U*COS(NEWV)",ENUM_FIELD_TYPES.FT_X_NOM,0);
				IC.SetExpression("TFL0_U*COS(NEWV)", ENUM_FIELD_TYPES.FT_X_TARG, 0);
				IC.SetExpression("TFL0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_NOM, 0);
				IC.SetExpression("TFL0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_TARG, 0);
				Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
				IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_NOM,0);
				IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_TARG, 0);

				IC.SetExpression("INITPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
				IC.SetExpression("INITPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
				IC.SetExpression("INITPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
				IC.SetExpression("INITPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
				IC.SetExpression("INITPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
				IC.SetExpression("INITPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG,0);


				Filename = string.Format("{0:F4}",System.Math.Tan(bParams.TransvPressureAngle * DEG2RAD)
					- bParams.TransvPressureAngle * DEG2RAD);
				// INVPHI is recomputed here with the same value as on the right flank.
				prtWrapper.InsertVariableCommand("INVPHI",Filename);

				prtWrapper.InsertVariableCommand("TFL0_CH_U","SQRT(TFL0_CH.X^2+TFL0_CH.Y^2)");
				prtWrapper.InsertVariableCommand("TFL0_CH_V","ATAN(TFL0_CH.Y/TFL0_CH.X)");
				Filename = string.Format("ACOS({0:F4}/(2*TFL0_CH_U))", bParams.BaseCircleDiam);
				prtWrapper.InsertVariableCommand("PHIL",Filename);
				prtWrapper.InsertVariableCommand("DANGL","TAN(PHIL) - PHIL - INVPHI");
				// The sign here is opposite to the NEWV step on the right flank.
				prtWrapper.InsertVariableCommand("NEWV","TFL0_CH_V + DANGL");


				IC = prtWrapper.InsertGenericFeat("TF_L");
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
				IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

				Filename = string.Format("{0:F4}/2*COS(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
				IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_X_NOM,0);
				IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_X_TARG, 0);
				Filename = string.Format("{0:F4}/2*SIN(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
				IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_Y_NOM, 0);
				IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_Y_TARG, 0);
				Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
				IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_NOM, 0);
				IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_TARG, 0);

				IC.SetExpression("INITPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
				IC.SetExpression("INITPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
				IC.SetExpression("INITPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
				IC.SetExpression("INITPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
				IC.SetExpression("INITPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
				IC.SetExpression("INITPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG, 0);
				
				// DCCMIDP lies midway between TF_R and TF_L, which are both now at pitch diameter
				// and pitch Z. Below, it serves only as the second feature of the ALIGN_Y
				// rotation.
				prtWrapper.InsertConstMidPnt("DCCMIDP","TF_R","TF_L");


				// create the Alignment Commands to use the gear features
				prtWrapper.SetInsertionAtEnd();
				// The alignment block opens with an AUTO_TYPE command whose ID is DCCALIGN.
				IC = ICmnds.Add(OBTYPE.AUTO_TYPE, false);
				IC.ID = "DCCALIGN";
				ICmnds.InsertionPointAfter(IC);

				IC = ICmnds.Add(OBTYPE.ALIGN_IJK_Z,false);
				IAlCmnd = IC.AlignmentCommand;
				IAlCmnd.FeatID = "DCCCYL";
				IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_I;
				ICmnds.InsertionPointAfter(IC);

				IC = ICmnds.Add(OBTYPE.ALIGN_Y, false);
				IAlCmnd = IC.AlignmentCommand;
				IAlCmnd.FeatID = "DCCCYL";
				IAlCmnd.FeatID2 = "DCCMIDP";
				IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_J;
				IAlCmnd.AboutAxis = ENUM_AXIS_TYPE.AT_I;
				ICmnds.InsertionPointAfter(IC);

				// The origins come from DCCZPNT for X and from DCCCYL for Y and Z. All three use
				// ALIGN_ORIG_X as the command type and differ only in AXIS.
				IC = ICmnds.Add(OBTYPE.ALIGN_ORIG_X,false);
				IAlCmnd = IC.AlignmentCommand;
				IAlCmnd.FeatID = "DCCZPNT";
				IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_I;
				ICmnds.InsertionPointAfter(IC);

				IC = ICmnds.Add(OBTYPE.ALIGN_ORIG_X,false);
				IAlCmnd = IC.AlignmentCommand;
				IAlCmnd.FeatID = "DCCCYL";
				IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_J;
				ICmnds.InsertionPointAfter(IC);

				IC = ICmnds.Add(OBTYPE.ALIGN_ORIG_X,false);
				IAlCmnd = IC.AlignmentCommand;
				IAlCmnd.FeatID = "DCCCYL";
				IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_K;
				ICmnds.InsertionPointAfter(IC);

				// A DCC rotary command closes the block.
				IC = ICmnds.Add(OBTYPE.DCC_ROTARY_SYS,false);
				ICmnds.InsertionPointAfter(IC);


				prtWrapper.SetInsertionAtEnd();
				double clerance = MesParam.AlignClearanceDist;
				double tipDiam = bParams.TipCircleDiam;
				// The move point sits at X = tip radius plus clearance distance, so tip diameter
				// 110 and clearance 5 give X = 60.0000. Y and Z are taken from IPNT[2] and IPNT[3]
				// in the part program.
				double dist = tipDiam/2 + clerance;
				IC = prtWrapper.InsertMovePoint(probeVector);
				Filename = string.Format("{0:F4}",dist);
				IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_X_NOM, 0);
				IC.SetExpression("IPNT[2]",ENUM_FIELD_TYPES.FT_Y_NOM, 0);
				IC.SetExpression("IPNT[3]",ENUM_FIELD_TYPES.FT_Z_NOM, 0);
				ICmnds.InsertionPointAfter(IC);

	
				// When Keyway is false, a second alignment pass runs on points that
				// CreateAlignPnts creates with the DCCPNT prefix, and the expressions below refer
				// to DCCPNT1 and DCCPNT2.
				if(Keyway == false)
				{		
					// create the alignment points for the light flank and convert to angle
					// add the command to use the multiple tips
					if(MesCylGear.measParams.AlignUseMultipleTips == true)
					{
						// GetProbeVector overwrites probeVector, so the final move point also uses
						// this new direction.
						GetProbeVector(ref probeVector);
						prtWrapper.InsertTipCommand(probeVector, MesCylGear.measParams.AlignProbeHasWrist,true);
					}
					CreateAlignPnts("DCCPNT", false);


					// This repeats the first pass's helix and involute correction on DCCPNT1. The
					// variable and feature names are reused, so TFR0_CH, TF_R and the rest are
					// defined again.
					prtWrapper.InsertVariableCommand("TFR0_U","SQRT(DCCPNT1.X^2+DCCPNT1.Y^2)");
					prtWrapper.InsertVariableCommand("TFR0_V","ATAN(DCCPNT1.Y/DCCPNT1.X)");
					Filename = string.Format("ATAN(2*TFR0_U/{0:F4} * TAN({1:F4}))",
						MesCylGear.measFeatures.featPitch.MeasDiameter,
						bParams.HelixAngle * DEG2RAD);
					prtWrapper.InsertVariableCommand("H1_RAD",Filename);
					Filename = string.Format("(DCCPNT1.Z - {0:F4}) * TAN(H1_RAD)/TFR0_U",
						MesCylGear.measFeatures.featPitch.MeasZCoord);
					prtWrapper.InsertVariableCommand("ANG_1", Filename);
					prtWrapper.InsertVariableCommand("NEWV","TFR0_V - ANG_1");

					IC = prtWrapper.InsertGenericFeat("TFR0_CH");
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

					IC.SetExpression("TFR0_U*COS(NEWV)",ENUM_FIELD_TYPES.FT_X_NOM,0);
					IC.SetExpression("TFR0_U*COS(NEWV)", ENUM_FIELD_TYPES.FT_X_TARG, 0);
					IC.SetExpression("TFR0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_NOM, 0);
					IC.SetExpression("TFR0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_TARG, 0);
					Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
					IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_NOM,0);
					IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_TARG, 0);

					IC.SetExpression("DCCPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
					IC.SetExpression("DCCPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
					IC.SetExpression("DCCPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
					IC.SetExpression("DCCPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
					IC.SetExpression("DCCPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
					IC.SetExpression("DCCPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG, 0);

					Filename = string.Format("{0:F4}",System.Math.Tan(bParams.TransvPressureAngle * DEG2RAD)
						- bParams.TransvPressureAngle * DEG2RAD);
					prtWrapper.InsertVariableCommand("INVPHI",Filename);

					prtWrapper.InsertVariableCommand("TFR0_CH_U","SQRT(TFR0_CH.X^2+TFR0_CH.Y^2)");
					prtWrapper.InsertVariableCommand("TFR0_CH_V","ATAN(TFR0_CH.Y/TFR0_CH.X)");
					Filename = string.Format("ACOS({0:F4}/(2*TFR0_CH_U))", bParams.BaseCircleDiam);
					prtWrapper.InsertVariableCommand("PHIR",Filename);
					prtWrapper.InsertVariableCommand("DANGR","TAN(PHIR) - PHIR - INVPHI");
					prtWrapper.InsertVariableCommand("NEWV","TFR0_CH_V - DANGR");


					IC = prtWrapper.InsertGenericFeat("TF_R");
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

			
					Filename = string.Format("{0:F4}/2*COS(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
			
					IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_X_NOM,0);
					IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_X_TARG, 0);
					Filename = string.Format("{0:F4}/2*SIN(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
					IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_Y_NOM, 0);
					IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_Y_TARG, 0);
					Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
					IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_NOM, 0);
					IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_TARG, 0);

					IC.SetExpression("DCCPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
					IC.SetExpression("DCCPNT1.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
					IC.SetExpression("DCCPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
					IC.SetExpression("DCCPNT1.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
					IC.SetExpression("DCCPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
					IC.SetExpression("DCCPNT1.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG, 0);

					//------------START OF B SIDE--------------------
					prtWrapper.InsertVariableCommand("TFL0_U","SQRT(DCCPNT2.X^2+DCCPNT2.Y^2)");
					// The left flank on DCCPNT2 adds DANGL, as in the first pass.
					prtWrapper.InsertVariableCommand("TFL0_V","ATAN(DCCPNT2.Y/DCCPNT2.X)");
					Filename = string.Format("ATAN(2*TFL0_U/{0:F4} * TAN({1:F4}))",
						MesCylGear.measFeatures.featPitch.MeasDiameter,
						bParams.HelixAngle * DEG2RAD);
					prtWrapper.InsertVariableCommand("H1_RAD",Filename);
					Filename = string.Format("(DCCPNT2.Z - {0:F4}) * TAN(H1_RAD)/TFL0_U",
						MesCylGear.measFeatures.featPitch.MeasZCoord);
					prtWrapper.InsertVariableCommand("ANG_1", Filename);
					prtWrapper.InsertVariableCommand("NEWV","TFL0_V - ANG_1");

					IC = prtWrapper.InsertGenericFeat("TFL0_CH");
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

					IC.SetExpression("TFL0_U*COS(NEWV)",ENUM_FIELD_TYPES.FT_X_NOM,0);
					IC.SetExpression("TFL0_U*COS(NEWV)", ENUM_FIELD_TYPES.FT_X_TARG, 0);
					IC.SetExpression("TFL0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_NOM, 0);
					IC.SetExpression("TFL0_U*SIN(NEWV)", ENUM_FIELD_TYPES.FT_Y_TARG, 0);
					Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
					IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_NOM,0);
					IC.PutText(Filename,ENUM_FIELD_TYPES.FT_Z_TARG, 0);

					IC.SetExpression("DCCPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
					IC.SetExpression("DCCPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
					IC.SetExpression("DCCPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
					IC.SetExpression("DCCPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
					IC.SetExpression("DCCPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
					IC.SetExpression("DCCPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG,0);


					Filename = string.Format("{0:F4}",System.Math.Tan(bParams.TransvPressureAngle * DEG2RAD)
						- bParams.TransvPressureAngle * DEG2RAD);
					prtWrapper.InsertVariableCommand("INVPHI",Filename);

					prtWrapper.InsertVariableCommand("TFL0_CH_U","SQRT(TFL0_CH.X^2+TFL0_CH.Y^2)");
					prtWrapper.InsertVariableCommand("TFL0_CH_V","ATAN(TFL0_CH.Y/TFL0_CH.X)");
					Filename = string.Format("ACOS({0:F4}/(2*TFL0_CH_U))", bParams.BaseCircleDiam);
					prtWrapper.InsertVariableCommand("PHIL",Filename);
					prtWrapper.InsertVariableCommand("DANGL","TAN(PHIL) - PHIL - INVPHI");
					prtWrapper.InsertVariableCommand("NEWV","TFL0_CH_V + DANGL");


					IC = prtWrapper.InsertGenericFeat("TF_L");
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_X_TOL,0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_Y_TOL, 0);
					IC.SetToggleString(1,ENUM_FIELD_TYPES.FT_POLAR, 0);

					Filename = string.Format("{0:F4}/2*COS(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
					IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_X_NOM,0);
					IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_X_TARG, 0);
					Filename = string.Format("{0:F4}/2*SIN(NEWV)",MesCylGear.measFeatures.featPitch.MeasDiameter);
					IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_Y_NOM, 0);
					IC.SetExpression(Filename, ENUM_FIELD_TYPES.FT_Y_TARG, 0);
					Filename = string.Format("{0:F4}",MesCylGear.measFeatures.featPitch.MeasZCoord);
					IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_NOM, 0);
					IC.PutText(Filename, ENUM_FIELD_TYPES.FT_Z_TARG, 0);

					IC.SetExpression("DCCPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_NOM,0);
					IC.SetExpression("DCCPNT2.TI",ENUM_FIELD_TYPES.FT_ALIGN_I_TARG,0);
					IC.SetExpression("DCCPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_NOM,0);
					IC.SetExpression("DCCPNT2.TJ",ENUM_FIELD_TYPES.FT_ALIGN_J_TARG, 0);
					IC.SetExpression("DCCPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_NOM, 0);
					IC.SetExpression("DCCPNT2.TK",ENUM_FIELD_TYPES.FT_ALIGN_K_TARG, 0);
				
					// Here the midpoint is built from the corrected pitch points TF_R and TF_L of
					// this pass, as in the first pass.
					prtWrapper.InsertConstMidPnt("DCCMIDP2","TF_R","TF_L");


					// create the Alignment Commands to use the gear features
					IC = ICmnds.Add(OBTYPE.AUTO_TYPE,false);
					// The second block uses the same ID and the same command sequence, and differs
					// only in that its ALIGN_Y uses DCCMIDP2.
					IC.ID = "DCCALIGN";
					ICmnds.InsertionPointAfter(IC);

					IC = ICmnds.Add(OBTYPE.ALIGN_IJK_Z,false);
					IAlCmnd = IC.AlignmentCommand;
					IAlCmnd.FeatID = "DCCCYL";
					IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_I;
					ICmnds.InsertionPointAfter(IC);

					IC = ICmnds.Add(OBTYPE.ALIGN_Y, false);
					IAlCmnd = IC.AlignmentCommand;
					IAlCmnd.FeatID = "DCCCYL";
					IAlCmnd.FeatID2 = "DCCMIDP2";
					IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_J;
					IAlCmnd.AboutAxis = ENUM_AXIS_TYPE.AT_I;
					ICmnds.InsertionPointAfter(IC);

					IC = ICmnds.Add(OBTYPE.ALIGN_ORIG_X,false);
					IAlCmnd = IC.AlignmentCommand;
					IAlCmnd.FeatID = "DCCZPNT";
					IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_I;
					ICmnds.InsertionPointAfter(IC);

					IC = ICmnds.Add(OBTYPE.ALIGN_ORIG_X,false);
					IAlCmnd = IC.AlignmentCommand;
					IAlCmnd.FeatID = "DCCCYL";
					IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_J;
					ICmnds.InsertionPointAfter(IC);

					IC = ICmnds.Add(OBTYPE.ALIGN_ORIG_X,false);
					IAlCmnd = IC.AlignmentCommand;
					IAlCmnd.FeatID = "DCCCYL";
					IAlCmnd.AXIS = ENUM_AXIS_TYPE.AT_K;
					ICmnds.InsertionPointAfter(IC);

					IC = ICmnds.Add(OBTYPE.DCC_ROTARY_SYS,false);
					ICmnds.InsertionPointAfter(IC);
				}


				// add another point to avoid the measurement series going into a dumb loop
				clerance = MesParam.AlignClearanceDist ;
				// This recomputes the same distance as before, but probeVector may differ from the
				// first move if the second pass changed the tip.
				tipDiam = bParams.TipCircleDiam;
				dist = tipDiam/2 + clerance ;
				IC = prtWrapper.InsertMovePoint(probeVector); 
				Filename = string.Format("{0:F4}",dist);
				IC.SetExpression(Filename,ENUM_FIELD_TYPES.FT_X_NOM, 0);
				IC.SetExpression("IPNT[2]",ENUM_FIELD_TYPES.FT_Y_NOM, 0);
				IC.SetExpression("IPNT[3]",ENUM_FIELD_TYPES.FT_Z_NOM, 0);

				// The clearance plane move is the last command added on the success path.
				prtWrapper.InsertClearPlaneMove();
			}
			return true;
		}
	}
}
