using System;
using System.Drawing;

namespace RalraNor.Gear
{
	public partial class FormCYGAlign
	{
		#region Align Helix

		/// <summary>
		/// Add DCC Features and align the Helix with Wall or Shaft Start Points
		/// </summary>
		/// <param name="Out">TRUE if measuring tip is positioned INSIDE the Helix surface, else FALSE.</param>
		/// <param name="WShft">TRUE for WALL start points, FALSE for SHAFT start points</param>
		public bool AddDCCFeaturesAndAlignHelixExtern(bool Out, bool WShft)
		{
			// Requires this form to be an MDI child of FormMain. A null parent passes the cast but
			// fails on the next member access. Any other parent type throws here.
			FormMain mdiForm = (FormMain)MdiParent;

			// Step 0 - Variables & Constants
			const int NPTS = 1;

			CylinderGear.Lib.CylGear gear = mdiForm.cylinderGear;
			CylinderGear.Lib.CYGBasicParam gearData = gear.BasicParams;
			CylinderGear.Lib.CYGMeasParams settings = mdiForm.mesCylGear.measParams;

			// +Z is the default probe vector for the first tip command.
			double[] AN = new double[3];
			string s;

			PCDLRN.Commands cmnds = prtWrapper.partProgram.Commands;
			PCDLRN.Command aCmnd = null;
			PCDLRN.AlignCmnd aAln = null;

			// Get User Specified Values
			double Zcl = settings.AlignClearanceHeight;
			// Dm and zAnchor come from the pitch measurement made before this method. Both passes
			// use them unchanged.
			double Dm = mdiForm.mesCylGear.measFeatures.featPitch.MeasDiameter;
			double Beta = gear.BasicParams.HelixAngle;
			double zAnchor = mdiForm.mesCylGear.measFeatures.featPitch.MeasZCoord;

			// Move to end and set Manual DCC Mode
			prtWrapper.SetInsertionAtEnd();
			prtWrapper.InsertManDCCMode(RalraNor.Gear.SpiralBevelGear.Lib.ManualDCCMode.DCC);
			// Zcl is written with ToString as the clearance value for both planes.
			prtWrapper.InsertClearPlane(0, Zcl.ToString(), 0, Zcl.ToString());

			// Set the default probe vector
			AN[0] = 0.0; AN[1] = 0.0; AN[2] = 1.0;
			//---
			// If multiple tips are used, insert the default tip & move to clear height
			if (settings.AlignUseMultipleTips)
			{
				prtWrapper.InsertTipCommand(AN, settings.AlignProbeHasWrist, true);
				prtWrapper.InsertClearPlaneMove();
			}
			//---
			// Create Right Flank Points using script
			if (this.CreateFeatures(NPTS, Out, WShft))
			{
				// Add Variables that will be used to compute other Variables
				prtWrapper.InsertVariableCommand(
					"TFR0_U",
					"SQRT(INITPNT1.X^2+INITPNT1.Y^2)");
				// ATAN of Y/X returns only -90..90 degrees and needs a nonzero X. U*COS(NEWV) and
				// U*SIN(NEWV) rebuild the point only when X is positive.
				prtWrapper.InsertVariableCommand(
					"TFR0_V",
					"ATAN(INITPNT1.Y/INITPNT1.X)");

				// Add Variable to compute Beta at the Right Flank Point
				s = string.Format(
					"ATAN(2*TFR0_U/{0:F4} * TAN({1:F4}))",
					Dm, Beta * DEG2RAD);
				// Helix angle at the point's radius, from tan(beta_r) = 2r/Dm * tan(beta). With Dm
				// = 100, r = 55 and beta = 20°: 1.1 * 0.3640 = 0.4004, so H1_RAD = 0.3813 rad
				// (21.83°).
				prtWrapper.InsertVariableCommand("H1_RAD", s);

				// Add Variable to compute the angle between Right Flank Tangent 
				// and Radial Vector Zero Helix Angle
				s = string.Format(
					"(INITPNT1.Z - {0:F4}) * TAN(H1_RAD)/TFR0_U",
					zAnchor);
				// Turns the point's axial offset from the anchor height into a roll angle in
				// radians. With Z - zAnchor = 5, tan = 0.4004 and r = 55, ANG_1 = 0.0364 rad
				// (2.09°). NEWV then places the point on the helix at Z = zAnchor, which is why Z
				// is fixed to zAnchor below.
				prtWrapper.InsertVariableCommand("ANG_1", s);

				// Add Variable to compute the Roll Angle of the Int'l Trace Point 
				// with No Crowning/Axial Profile Deviations
				prtWrapper.InsertVariableCommand("NEWV", "TFR0_V - ANG_1");

				// Add DCC to Compute the new X and Y values of the 
				// Corrected Right Flank Point (TFR0_CH)
				aCmnd = prtWrapper.InsertGenericFeat("TFR0_CH");
				// The same three toggles are set on every computed point here; keep them alike so
				// all points are defined the same way.
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
				// Measured and nominal get the same expression, so the point carries no deviation
				// of its own.
				aCmnd.SetExpression("TFR0_U*COS(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
				aCmnd.SetExpression("TFR0_U*COS(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
				aCmnd.SetExpression("TFR0_U*SIN(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
				aCmnd.SetExpression("TFR0_U*SIN(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
				s = string.Format("{0:F4}", zAnchor);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
				// The vector is taken from the theoretical vector of the start point this chain is
				// built from.
				aCmnd.SetExpression("INITPNT1.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
				aCmnd.SetExpression("INITPNT1.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
				aCmnd.SetExpression("INITPNT1.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
				aCmnd.SetExpression("INITPNT1.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
				aCmnd.SetExpression("INITPNT1.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
				aCmnd.SetExpression("INITPNT1.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);

				// Add Variables that will be used to compute the Feature ( TF_R )
				s = string.Format(
					"{0:F4}",
					Math.Tan(gearData.TransvPressureAngle * DEG2RAD) -
					gearData.TransvPressureAngle * DEG2RAD);
				// Involute function inv(alpha) = tan(alpha) - alpha of the transverse pressure
				// angle. It is computed here and written into the program as a constant with four
				// decimals. For 20°: 0.36397 - 0.34907 gives "0.0149".
				prtWrapper.InsertVariableCommand("INVPHI", s);
				prtWrapper.InsertVariableCommand(
					"TFR0_CH_U",
					"SQRT(TFR0_CH.X^2+TFR0_CH.Y^2)");
				prtWrapper.InsertVariableCommand(
					"TFR0_CH_V",
					"ATAN(TFR0_CH.Y/TFR0_CH.X)");
				s = string.Format(
					"ACOS({0:F4}/(2*TFR0_CH_U))", gearData.BaseCircleDiam);
				// Pressure angle at the corrected point's radius, from cos(phi) = db / 2r. ACOS
				// needs db <= 2r, so the point must lie on or outside the base circle. With db =
				// 93.97 and r = 55: 0.8543 gives phi = 0.5466 rad.
				prtWrapper.InsertVariableCommand("PHIR", s);
				// Roll angle between the point's radius and the pitch circle along the involute,
				// inv(phi) - inv(alpha). For the numbers above: 0.0619 - 0.0149 = 0.0470 rad.
				prtWrapper.InsertVariableCommand(
					"DANGR", "TAN(PHIR) - PHIR - INVPHI");
				// The right flank subtracts DANGR and the left flank adds DANGL. The two flanks
				// unwind toward the pitch circle in opposite directions, so swapping a sign moves
				// the point away from the pitch circle.
				prtWrapper.InsertVariableCommand(
					"NEWV", "TFR0_CH_V - DANGR");

				// Add a point command to compute the Roll Angle of the 
				// Int'l Right Flank Trace Point (TF_R)
				aCmnd = prtWrapper.InsertGenericFeat("TF_R");
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
				// TF_R sits on the measured pitch circle, radius Dm/2, at the rolled angle NEWV.
				s = string.Format("{0:F4}/2*COS(NEWV)", Dm);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
				s = string.Format("{0:F4}/2*SIN(NEWV)", Dm);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
				s = string.Format("{0:F4}", zAnchor);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
				aCmnd.SetExpression("INITPNT1.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
				aCmnd.SetExpression("INITPNT1.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
				aCmnd.SetExpression("INITPNT1.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
				aCmnd.SetExpression("INITPNT1.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
				aCmnd.SetExpression("INITPNT1.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
				aCmnd.SetExpression("INITPNT1.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);
				//-------
				// Add Variable to compute current Int'l to 
				// Left Flank Point with No Crowning/Axial Profile Deviations
				prtWrapper.InsertVariableCommand(
					"TFL0_U",
					"SQRT(INITPNT2.X^2+INITPNT2.Y^2)");
				prtWrapper.InsertVariableCommand(
					"TFL0_V",
					"ATAN(INITPNT2.Y/INITPNT2.X)");

				// Add Variable to compute Beta at the Left Flank Point
				s = string.Format(
					"ATAN(2*TFL0_U/{0:F4} * TAN({1:F4}))",
					 Dm, Beta * DEG2RAD);
				// H1_RAD, ANG_1, NEWV and INVPHI are reassigned for the left flank. Each program
				// variable must be inserted after the feature that last reads its earlier value
				// and before the next one that uses it. Reordering these blocks makes a feature
				// read the other flank's values.
				prtWrapper.InsertVariableCommand("H1_RAD", s);

				// Add Variable to compute the angle between Left Flank Tangent 
				// and Radial Vector Zero Helix Angle
				s = string.Format(
					"(INITPNT2.Z - {0:F4}) * TAN(H1_RAD)/TFL0_U",
					zAnchor);
				prtWrapper.InsertVariableCommand("ANG_1", s);

				// Add Variable to compute the Roll Angle of the Int'l Trace Point 
				// with No Crowning/Axial Profile Deviations
				prtWrapper.InsertVariableCommand("NEWV", "TFL0_V - ANG_1");

				// Add DCC to Compute the new X and Y values of the 
				// Corrected Left Flank Point (TFL0_CH)
				aCmnd = prtWrapper.InsertGenericFeat("TFL0_CH");
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
				aCmnd.SetExpression("TFL0_U*COS(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
				aCmnd.SetExpression("TFL0_U*COS(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
				aCmnd.SetExpression("TFL0_U*SIN(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
				aCmnd.SetExpression("TFL0_U*SIN(NEWV)",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
				s = string.Format("{0:F4}", zAnchor);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
				aCmnd.SetExpression("INITPNT2.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
				aCmnd.SetExpression("INITPNT2.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
				aCmnd.SetExpression("INITPNT2.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
				aCmnd.SetExpression("INITPNT2.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
				aCmnd.SetExpression("INITPNT2.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
				aCmnd.SetExpression("INITPNT2.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);

				// Add Variables that will be used to compute the 
				// Actual Function Start Point on the Left Flank ( TF_L )
				s = string.Format(
					"{0:F4}",
					Math.Tan(gearData.TransvPressureAngle * DEG2RAD) -
					gearData.TransvPressureAngle * DEG2RAD);
				prtWrapper.InsertVariableCommand("INVPHI", s);
				prtWrapper.InsertVariableCommand(
					"TFL0_CH_U",
					"SQRT(TFL0_CH.X^2+TFL0_CH.Y^2)");
				prtWrapper.InsertVariableCommand(
					"TFL0_CH_V",
					"ATAN(TFL0_CH.Y/TFL0_CH.X)");
				s = string.Format(
					"ACOS({0:F4}/(2*TFL0_CH_U))",
					gearData.BaseCircleDiam);
				prtWrapper.InsertVariableCommand("PHIL", s);
				prtWrapper.InsertVariableCommand(
					"DANGL", "TAN(PHIL) - PHIL - INVPHI");
				prtWrapper.InsertVariableCommand(
					"NEWV", "TFL0_CH_V + DANGL");

				// Add Feature to Compute the Roll Angle of the 
				// Int'l Left Flank Trace Point (TF_L)
				aCmnd = prtWrapper.InsertGenericFeat("TF_L");
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
				aCmnd.SetToggleString(1,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
				s = string.Format("{0:F4}/2*COS(NEWV)", Dm);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
				s = string.Format("{0:F4}/2*SIN(NEWV)", Dm);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
				aCmnd.SetExpression(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
				s = string.Format("{0:F4}", zAnchor);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
				aCmnd.PutText(s,
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
				aCmnd.SetExpression("INITPNT2.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
				aCmnd.SetExpression("INITPNT2.TI",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
				aCmnd.SetExpression("INITPNT2.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
				aCmnd.SetExpression("INITPNT2.TJ",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
				aCmnd.SetExpression("INITPNT2.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
				aCmnd.SetExpression("INITPNT2.TK",
					PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);
				//-------
				// Force insertion pnt to end and Insert a constant to contain
				// the Int'l Assigned Helix Anchor Point
				prtWrapper.InsertConstMidPnt("DCCMIDP", "TF_R", "TF_L");
				//---
				// Insert Dcc Align Helix Commands
				prtWrapper.SetInsertionAtEnd();

				#region Align Helix

				// Add a DCC Alignment
				aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_ALIGNDCC, false);
				aCmnd.ID = "DCCALIGN";
				//---
				// Align the Plane using the Flanks
				aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_ALIGNPLANE, false);
				aAln = aCmnd.AlignmentCommand;
				aAln.FeatID = "DCCPLN";
				aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_Z;
				//---
				// Create a Line and Force it to match the Int'l Assigned Helix Anchor Point
				aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_CIRCLE_LINE, false);
				aAln = aCmnd.AlignmentCommand;
				aAln.FeatID = "DCCCIR";
				aAln.FeatID2 = "DCCMIDP";
				aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_X;
				aAln.AboutAxis = PCDLRN.ENUM_AXIS_TYPE.AXIS_Z;
				//---
				// Level the Plane to the Z-Axis
				aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_LEVEL_TO_AXIS, false);
				aAln = aCmnd.AlignmentCommand;
				aAln.FeatID = "DCCPLN";
				aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_Z;
				//---
				// Level the Line to the X-Axis
				aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_LEVEL_TO_AXIS, false);
				aAln = aCmnd.AlignmentCommand;
				aAln.FeatID = "DCCCIR";
				aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_X;
				//---
				// Level the Line to the Y-Axis
				aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_LEVEL_TO_AXIS, false);
				aAln = aCmnd.AlignmentCommand;
				aAln.FeatID = "DCCCIR";
				aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_Y;
				//---
				// Store Into Align 1
				aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_STORE_TO_CURR_ALIGN, false);
				// Moves the insertion point past the stored alignment so later commands measure in
				// it.
				cmnds.InsertionPointAfter(aCmnd);

				#endregion Align Helix

				// Move to End and set Clear Plane
				prtWrapper.SetInsertionAtEnd();

				// Without a keyway, refine the alignment with measured points
				if (!Keyway)
				{
					// Insert the probe tip used for the alignment points
					if (chkUseMultipleTips.Checked)
					{
						// GetProbeVector overwrites the default +Z vector in AN.
						GetProbeVector(ref AN);
						prtWrapper.InsertTipCommand(AN, chkProbeHasWrist.Checked, true);
					}
					//---
					// Create the Alignment Points on both Flanks
					CreateAlignPnts("DCCPNT", false);

					// Radius and angle of the measured Right Flank Point
					prtWrapper.InsertVariableCommand(
						"TFR0_U",
						"SQRT(DCCPNT1.X^2+DCCPNT1.Y^2)");
					prtWrapper.InsertVariableCommand(
						"TFR0_V",
						"ATAN(DCCPNT1.Y/DCCPNT1.X)");

					// Beta at the measured Right Flank Point
					s = string.Format(
						"ATAN(2*TFR0_U/{0:F4} * TAN({1:F4}))",
						Dm, Beta * DEG2RAD);
					prtWrapper.InsertVariableCommand("H1_RAD", s);

					// Angle between Right Flank Tangent and Radial Vector
					s = string.Format(
						"(DCCPNT1.Z - {0:F4}) * TAN(H1_RAD)/TFR0_U",
						zAnchor);
					prtWrapper.InsertVariableCommand("ANG_1", s);
					prtWrapper.InsertVariableCommand("NEWV", "TFR0_V - ANG_1");

					// Corrected Right Flank Point (TFR0_CH)
					aCmnd = prtWrapper.InsertGenericFeat("TFR0_CH");
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
					aCmnd.SetExpression("TFR0_U*COS(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
					aCmnd.SetExpression("TFR0_U*COS(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
					aCmnd.SetExpression("TFR0_U*SIN(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
					aCmnd.SetExpression("TFR0_U*SIN(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
					s = string.Format("{0:F4}", zAnchor);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
					aCmnd.SetExpression("DCCPNT1.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
					aCmnd.SetExpression("DCCPNT1.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
					aCmnd.SetExpression("DCCPNT1.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
					aCmnd.SetExpression("DCCPNT1.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
					aCmnd.SetExpression("DCCPNT1.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
					aCmnd.SetExpression("DCCPNT1.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);

					// Variables for the Right Flank Trace Point ( TF_R )
					s = string.Format(
						"{0:F4}",
						Math.Tan(gearData.TransvPressureAngle * DEG2RAD) -
						gearData.TransvPressureAngle * DEG2RAD);
					prtWrapper.InsertVariableCommand("INVPHI", s);
					prtWrapper.InsertVariableCommand(
						"TFR0_CH_U",
						"SQRT(TFR0_CH.X^2+TFR0_CH.Y^2)");
					prtWrapper.InsertVariableCommand(
						"TFR0_CH_V",
						"ATAN(TFR0_CH.Y/TFR0_CH.X)");
					s = string.Format(
						"ACOS({0:F4}/(2*TFR0_CH_U))", gearData.BaseCircleDiam);
					prtWrapper.InsertVariableCommand("PHIR", s);
					prtWrapper.InsertVariableCommand(
						"DANGR", "TAN(PHIR) - PHIR - INVPHI");
					prtWrapper.InsertVariableCommand(
						"NEWV", "TFR0_CH_V - DANGR");

					// Right Flank Trace Point (TF_R)
					aCmnd = prtWrapper.InsertGenericFeat("TF_R");
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
					s = string.Format("{0:F4}/2*COS(NEWV)", Dm);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
					s = string.Format("{0:F4}/2*SIN(NEWV)", Dm);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
					s = string.Format("{0:F4}", zAnchor);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
					aCmnd.SetExpression("DCCPNT1.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
					aCmnd.SetExpression("DCCPNT1.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
					aCmnd.SetExpression("DCCPNT1.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
					aCmnd.SetExpression("DCCPNT1.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
					aCmnd.SetExpression("DCCPNT1.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
					aCmnd.SetExpression("DCCPNT1.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);
					//-------
					// Radius and angle of the measured Left Flank Point
					prtWrapper.InsertVariableCommand(
						"TFL0_U",
						"SQRT(DCCPNT2.X^2+DCCPNT2.Y^2)");
					prtWrapper.InsertVariableCommand(
						"TFL0_V",
						"ATAN(DCCPNT2.Y/DCCPNT2.X)");

					// Beta at the measured Left Flank Point
					s = string.Format(
						"ATAN(2*TFL0_U/{0:F4} * TAN({1:F4}))",
						Dm, Beta * DEG2RAD);
					prtWrapper.InsertVariableCommand("H1_RAD", s);

					// Angle between Left Flank Tangent and Radial Vector
					s = string.Format(
						"(DCCPNT2.Z - {0:F4}) * TAN(H1_RAD)/TFL0_U",
						zAnchor);
					prtWrapper.InsertVariableCommand("ANG_1", s);
					prtWrapper.InsertVariableCommand("NEWV", "TFL0_V - ANG_1");

					// Corrected Left Flank Point (TFL0_CH)
					aCmnd = prtWrapper.InsertGenericFeat("TFL0_CH");
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
					aCmnd.SetExpression("TFL0_U*COS(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
					aCmnd.SetExpression("TFL0_U*COS(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
					aCmnd.SetExpression("TFL0_U*SIN(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
					aCmnd.SetExpression("TFL0_U*SIN(NEWV)",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
					s = string.Format("{0:F4}", zAnchor);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
					aCmnd.SetExpression("DCCPNT2.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
					aCmnd.SetExpression("DCCPNT2.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
					aCmnd.SetExpression("DCCPNT2.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
					aCmnd.SetExpression("DCCPNT2.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
					aCmnd.SetExpression("DCCPNT2.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
					aCmnd.SetExpression("DCCPNT2.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);

					// Variables for the Left Flank Trace Point ( TF_L )
					s = string.Format(
						"{0:F4}",
						Math.Tan(gearData.TransvPressureAngle * DEG2RAD) -
						gearData.TransvPressureAngle * DEG2RAD);
					prtWrapper.InsertVariableCommand("INVPHI", s);
					prtWrapper.InsertVariableCommand(
						"TFL0_CH_U",
						"SQRT(TFL0_CH.X^2+TFL0_CH.Y^2)");
					prtWrapper.InsertVariableCommand(
						"TFL0_CH_V",
						"ATAN(TFL0_CH.Y/TFL0_CH.X)");
					s = string.Format(
						"ACOS({0:F4}/(2*TFL0_CH_U))",
						gearData.BaseCircleDiam);
					prtWrapper.InsertVariableCommand("PHIL", s);
					prtWrapper.InsertVariableCommand(
						"DANGL", "TAN(PHIL) - PHIL - INVPHI");
					prtWrapper.InsertVariableCommand(
						"NEWV", "TFL0_CH_V + DANGL");

					// Left Flank Trace Point (TF_L)
					aCmnd = prtWrapper.InsertGenericFeat("TF_L");
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_U, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_V, 0);
					aCmnd.SetToggleString(1,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_THETAWOL, 0);
					s = string.Format("{0:F4}/2*COS(NEWV)", Dm);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P1_P2, 0);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P1_P2, 0);
					s = string.Format("{0:F4}/2*SIN(NEWV)", Dm);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P2_P3, 0);
					aCmnd.SetExpression(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P2_P3, 0);
					s = string.Format("{0:F4}", zAnchor);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_MEAS1_P3_P1, 0);
					aCmnd.PutText(s,
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM1_P3_P1, 0);
					aCmnd.SetExpression("DCCPNT2.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_I, 0);
					aCmnd.SetExpression("DCCPNT2.TI",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_I_OR_ROTA_X1, 0);
					aCmnd.SetExpression("DCCPNT2.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_J, 0);
					aCmnd.SetExpression("DCCPNT2.TJ",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_J_OR_ROTA_Y1, 0);
					aCmnd.SetExpression("DCCPNT2.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_K, 0);
					aCmnd.SetExpression("DCCPNT2.TK",
						PCDLRN.ENUM_FIELD_TYPES.I_FIELD_NOM_K_OR_ROTA_Z1, 0);
					//-------
					// Midpoint of the corrected Trace Points
					prtWrapper.InsertConstMidPnt("DCCMIDP2", "TF_R", "TF_L");

					// Add a second DCC Alignment
					aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_ALIGNDCC, false);
					aCmnd.ID = "DCCALIGN";
					//---
					aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_ALIGNPLANE, false);
					aAln = aCmnd.AlignmentCommand;
					aAln.FeatID = "DCCPLN";
					aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_Z;
					//---
					aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_CIRCLE_LINE, false);
					aAln = aCmnd.AlignmentCommand;
					aAln.FeatID = "DCCCIR";
					aAln.FeatID2 = "DCCMIDP2";
					aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_X;
					aAln.AboutAxis = PCDLRN.ENUM_AXIS_TYPE.AXIS_Z;
					//---
					aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_LEVEL_TO_AXIS, false);
					aAln = aCmnd.AlignmentCommand;
					aAln.FeatID = "DCCPLN";
					aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_Z;
					//---
					aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_LEVEL_TO_AXIS, false);
					aAln = aCmnd.AlignmentCommand;
					aAln.FeatID = "DCCCIR";
					aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_X;
					//---
					aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_LEVEL_TO_AXIS, false);
					aAln = aCmnd.AlignmentCommand;
					aAln.FeatID = "DCCCIR";
					aAln.AXIS = PCDLRN.ENUM_AXIS_TYPE.AXIS_Y;
					//---
					aCmnd = cmnds.Add(PCDLRN.OBTYPE.OBTYPE_STORE_TO_CURR_ALIGN, false);
					cmnds.InsertionPointAfter(aCmnd);
				}
				// Runs after either pass, but only when CreateFeatures succeeded.
				prtWrapper.InsertClearPlaneMove();
			}
			else
			{
				// Only the DCC mode, the clearance plane and the optional tip and clearance move
				// have been inserted, and no alignment.
				return false;
			}
			return true;
		}

		#endregion Align Helix
	}
}
