/*
 * Builds and inserts alignment routines into a PCDLRN part program for a cylindrical gear, and
 * derives gear geometry from the parameters held by the MDI parent FormMain. The form reads shared
 * state from FormMain (gear parameters, measurement settings, PCDLRN flags) and writes derived
 * values back into those same objects. Program commands go through prtWrapper and the part
 * program's Commands collection, where each Add lands at the current insertion point. Every block
 * therefore ends by moving that point past its last command. The manual alignment is built first,
 * because the DCC features refer to MANPLN, MANCIR and the manual midpoint by name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PCDLRN;
using RalraNor.Gear.CylinderGear.Lib;

namespace RalraNor.Gear;

public partial class FormCYGAlign : Form
{
	private void FormCYGAlign_Load(object sender, EventArgs e)
	{
		// The form must be shown as an MDI child of FormMain; otherwise this cast fails, and the
		// same holds in every method that reads MdiParent.
		FormMain formMain = (FormMain)MdiParent;
		// Any unit other than Metric is labelled as inches here, while CalcValues tests for Inch
		// instead.
		if (formMain.cylinderGear.BasicParams.Unit == CYGearUnit.Metric)
		{
			lblPrehitUnit.Text = "(mm)";
			lblRetractUnit.Text = "(mm)";
			lblClearHeightUnit.Text = "(mm)";
			lblFlyRadUnit.Text = "(mm)";
			lblClearDistUnit.Text = "(mm)";
		}
		else
		{
			lblPrehitUnit.Text = "(inches)";
			lblRetractUnit.Text = "(inches)";
			lblClearHeightUnit.Text = "(inches)";
			lblFlyRadUnit.Text = "(inches)";
			lblClearDistUnit.Text = "(inches)";
		}
	}

	/// <summary>
	/// Derives transverse pressure angle, pitch and base circle diameters, tooth thickness and
	/// space width, and writes them into the shared BasicParams. It may also move the profile
	/// feature's start or end diameter. Worked metric case with NormModule 2, no helix, 20 teeth,
	/// 20° pressure angle and zero modifier: diamPitch 0.5, pitch circle 40, base circle 37.588,
	/// addendum 2, dedendum 2.5, tooth thickness and space width both 3.1416.
	/// </summary>
	private void CalcValues()
	{
		FormMain formMain = (FormMain)MdiParent;
		CylinderGear.Lib.CylGear cylinderGear = formMain.cylinderGear;
		CylinderGear.Lib.CYGBasicParam basicParams = cylinderGear.BasicParams;
		CYGMeasure mesCylGear = formMain.mesCylGear;
		CYGProfile featProfile = mesCylGear.measFeatures.featProfile;
		double diamPitch = 0.0;
		double helixAngle = 0.0;
		double transvPitch = 0.0;
		double addendum = 0.0;
		double dedendum = 0.0;
		double toothThickness = 0.0;
		double unitFactor = 0.0;
		double helixRad = 0.0;
		double spaceWidth = 0.0;
		double circularPitch = 0.0;
		// Every length below comes out in the gear's own unit, because metric input is turned into
		// an inverse-module "pitch" while inch input uses the value directly as diametral pitch.
		// unitFactor scales the small fixed offsets further down.
		if (basicParams.Unit == CYGearUnit.Inch)
		{
			diamPitch = basicParams.NormModule;
			unitFactor = 1.0;
		}
		else
		{
			diamPitch = 1.0 / basicParams.NormModule;
			unitFactor = 25.4;
		}
		if (basicParams.Unit == CYGearUnit.Inch)
		{
			if (basicParams.Orientation == CYGearOrientation.Internal)
			{
				majorDiam = -(1.0 / basicParams.NormModule) * 2.5;
			}
			else
			{
				majorDiam = 1.0 / basicParams.NormModule * 4.5;
			}
		}
		else if (basicParams.Orientation == CYGearOrientation.Internal)
		{
			majorDiam = -basicParams.NormModule * 2.5;
		}
		else
		{
			majorDiam = basicParams.NormModule * 4.5;
		}
		helixAngle = basicParams.HelixAngle;
		// If the direction is neither Right nor Left, helixRad stays 0 and the gear is treated as
		// spur. The sign only matters elsewhere, since only Math.Cos of it is used here.
		if (basicParams.HelixDirection == CYGearHelixDirection.Right)
		{
			helixRad = Math.Abs(helixAngle * Math.PI / 180.0);
		}
		else if (basicParams.HelixDirection == CYGearHelixDirection.Left)
		{
			helixRad = 0.0 - Math.Abs(helixAngle * Math.PI / 180.0);
		}
		transvPitch = diamPitch * Math.Cos(helixRad);
		// For a helical gear the normal pressure angle is projected onto the transverse plane. For
		// example, 20° normal with a 30° helix gives atan(tan 20° / cos 30°) = 22.80°.
		if (helixAngle > 0.0)
		{
			basicParams.TransvPressureAngle = Math.Atan(Math.Tan(basicParams.PressAngle * DEG2RAD) / Math.Cos(helixRad)) * RAD2DEG;
		}
		else
		{
			basicParams.TransvPressureAngle = basicParams.PressAngle;
		}
		circularPitch = Math.PI / transvPitch;
		basicParams.PitchCircleDiam = basicParams.ToothNum / transvPitch;
		if (basicParams.TransvPressureAngle > 0.0)
		{
			basicParams.BaseCircleDiam = basicParams.PitchCircleDiam * Math.Cos(basicParams.TransvPressureAngle * DEG2RAD);
		}
		// Keeps the measured profile from reaching inside the base circle, where the involute is
		// undefined. An external gear moves its start diameter and an internal gear its end
		// diameter. The diameter ends up 0.0001 beyond the base circle in inches, or 0.00254 in
		// mm.
		if (basicParams.Orientation != CYGearOrientation.Internal)
		{
			if (basicParams.BaseCircleDiam > featProfile.StartDiameter)
			{
				featProfile.StartDiameter = basicParams.BaseCircleDiam + 0.0001 * unitFactor;
			}
		}
		else if (basicParams.BaseCircleDiam > featProfile.EndDiameter)
		{
			featProfile.EndDiameter = basicParams.BaseCircleDiam + 0.0001 * unitFactor;
		}
		addendum = (1.0 + basicParams.AddendumModifier) / transvPitch;
		// Coarse inch pitches (20 or less) and all metric gears use a 1.25 dedendum factor, and
		// finer inch pitches use 1.2. For example, diametral pitch 24 gives 1.2 / 24 = 0.05.
		if (basicParams.Unit == CYGearUnit.Metric || transvPitch <= 20.0)
		{
			dedendum = 1.25 / transvPitch;
		}
		else
		{
			dedendum = 1.2 / transvPitch;
		}
		if (basicParams.Orientation != CYGearOrientation.Internal)
		{
			toothThickness = circularPitch / 2.0 + 2.0 * (basicParams.AddendumModifier / transvPitch) * Math.Tan(basicParams.TransvPressureAngle * Math.PI / 180.0);
		}
		else
		{
			// For internal gears the shift term combines the modifier with dedendum minus
			// addendum, so it depends on the two values computed just above.
			double profileShift = 2.0 * basicParams.AddendumModifier / transvPitch + dedendum - addendum;
			toothThickness = circularPitch / 2.0 - 2.0 * profileShift * Math.Tan(basicParams.TransvPressureAngle * Math.PI / 180.0);
		}
		basicParams.CalcToothThickness = toothThickness;
		spaceWidth = circularPitch - toothThickness;
		basicParams.SpaceWidth = spaceWidth;
	}

	/// <summary>
	/// Close runs before the parent's flags are cleared, so code reacting to the close still sees
	/// the dialog marked as open.
	/// </summary>
	private void btnClose_Click(object sender, EventArgs e)
	{
		FormMain formMain = (FormMain)MdiParent;
		formMain.lblMessage.Text = "";
		Close();
		formMain.isAlignDlgOpened = false;
		formMain.frmCYGAlign = null;
	}

	/// <summary>
	/// Creates the PCDLRN COM application by ProgID. On failure the user sees the exception
	/// message, and failLoadingPcdmis is set with isPcdmisLoading cleared. On success the loaded
	/// flag is set and the application's visibility follows isPcdmisVisible.
	/// </summary>
	private void StartPcdmis()
	{
		FormMain formMain = (FormMain)MdiParent;
		object pcdObject = null;
		try
		{
			pcdObject = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.Application");
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
			formMain.failLoadingPcdmis = true;
			formMain.isPcdmisLoading = false;
			return;
		}
		// If creation failed, the method has already returned without setting isPcdmisLoaded.
		formMain.pcdApplication = pcdObject as PCDLRN.Application;
		formMain.isPcdmisLoaded = true;
		formMain.isPcdmisLoading = false;
		formMain.pcdApplication.Visible = formMain.isPcdmisVisible;
	}

	/// <summary>
	/// Appends the manual alignment section. It takes a midpoint of MANPNT1 and MANPNT2, then
	/// branches at run time on whether C1.INPUT equals the localized "no" string. That branch
	/// recalls the saved alignment and re-clocks it with MANCIR and the midpoint. The other branch
	/// builds MANALIGN from STARTUP using MANPLN, MANCIR and the midpoint. The method returns true
	/// in all cases.
	/// </summary>
	public bool AddExternManAlign()
	{
		FormMain formMain = (FormMain)MdiParent;
		CylinderGear.Lib.CylGear cylinderGear = formMain.cylinderGear;
		CylinderGear.Lib.CYGBasicParam basicParams = cylinderGear.BasicParams;
		CYGMeasure mesCylGear = formMain.mesCylGear;
		PCDLRN.Commands objCommands = prtWrapper.partProgram.Commands;
		PCDLRN.Command objCommand = null;
		PCDLRN.AlignCmnd alignmentCommand = null;
		FileInfo fileInfo = new FileInfo(txtAlignmentFile.Text);
		string alignmentName = fileInfo.Name;
		// Drops the last four characters to strip the extension, so "GEAR1.aln" becomes "GEAR1".
		// Names shorter than four characters make Substring throw.
		alignmentName = alignmentName.Substring(0, alignmentName.Length - 4);
		double helixAngle = basicParams.HelixAngle;
		// Left-hand helices carry a negative angle into the helical offset expression further
		// down.
		if (basicParams.HelixDirection == CYGearHelixDirection.Left)
		{
			helixAngle *= -1.0;
		}
		// Spur gears name the midpoint MANMIDP, and helical gears name it MANMID, because the
		// helical branch refers to MANMID in its OFFSETV expression.
		if (basicParams.GearType == CYGearType.Spur)
		{
			prtWrapper.InsertConstMidPnt("MANMIDP", "MANPNT1", "MANPNT2");
			prtWrapper.SetInsertionAtEnd();
			prtWrapper.InsertVariableCommand("NO_STRING", "GETSETTING(\"LangStr(NO)\")");
			prtWrapper.InsertIfCommand("C1.INPUT==NO_STRING");
			prtWrapper.SetInsertionAtEnd();
			prtWrapper.InsertAlignmentRecall(alignmentName, alignmentName);
			// In each alignment block the type 1 command gets the MANALIGN ID, and a type 19
			// command closes it. Moving the insertion point after the closing command keeps the
			// following IF/ELSE markers outside the block.
			objCommand = objCommands.Add((OBTYPE)1, false);
			objCommand.ID = "MANALIGN";
			alignmentCommand = objCommand.AlignmentCommand;
			objCommands.InsertionPointAfter(objCommand);
			objCommand = objCommands.Add((OBTYPE)14, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID2 = "MANMIDP";
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			alignmentCommand.AboutAxis = (ENUM_AXIS_TYPE)0;
			objCommands.InsertionPointAfter(objCommand);
			objCommand = objCommands.Add((OBTYPE)19, false);
			objCommands.InsertionPointAfter(objCommand);
			prtWrapper.InsertIfEndCommand();
			prtWrapper.InsertElseCommand();
			objCommand = objCommands.Add((OBTYPE)1, false);
			objCommand.ID = "MANALIGN";
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.InitID = "STARTUP";
			objCommand = objCommands.Add((OBTYPE)2, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANPLN";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)14, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID2 = "MANMIDP";
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			alignmentCommand.AboutAxis = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANPLN";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)2;
			objCommand = objCommands.Add((OBTYPE)19, false);
			objCommands.InsertionPointAfter(objCommand);
			prtWrapper.InsertElseEndCommand();
		}
		else
		{
			prtWrapper.InsertConstMidPnt("MANMID", "MANPNT1", "MANPNT2");
			prtWrapper.SetInsertionAtEnd();
			prtWrapper.InsertVariableCommand("NO_STRING", "GETSETTING(\"LangStr(NO)\")");
			prtWrapper.InsertIfCommand("C1.INPUT==NO_STRING");
			prtWrapper.SetInsertionAtEnd();
			prtWrapper.InsertAlignmentRecall(alignmentName, alignmentName);
			objCommand = objCommands.Add((OBTYPE)1, false);
			objCommand.ID = "MANALIGN";
			alignmentCommand = objCommand.AlignmentCommand;
			objCommands.InsertionPointAfter(objCommand);
			objCommand = objCommands.Add((OBTYPE)14, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.FeatID2 = "MANMID";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			alignmentCommand.AboutAxis = (ENUM_AXIS_TYPE)0;
			objCommands.InsertionPointAfter(objCommand);
			objCommand = objCommands.Add((OBTYPE)19, false);
			objCommands.InsertionPointAfter(objCommand);
			prtWrapper.InsertIfEndCommand();
			prtWrapper.InsertElseCommand();
			objCommand = objCommands.Add((OBTYPE)1, false);
			objCommand.ID = "MANALIGN";
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.InitID = "STARTUP";
			objCommand = objCommands.Add((OBTYPE)2, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANPLN";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)14, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.FeatID2 = "MANMID";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			alignmentCommand.AboutAxis = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANPLN";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "MANCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)2;
			objCommand = objCommands.Add((OBTYPE)19, false);
			objCommands.InsertionPointAfter(objCommand);
			prtWrapper.InsertElseEndCommand();
			// Helical gears get an extra rotation that moves the clocking from the midpoint's
			// height to the pitch feature's Z. For example, with a 20° right-hand helix, MANMID 10
			// above that Z and a pitch diameter of 40: OFFSETV = 10·tan(−20°) = −3.640, and ROTA =
			// atan(−3.640 / 20) ≈ −10.3°, where 57.29577951 converts radians to degrees.
			string shtExpression = $"(MANMID.Z - {mesCylGear.measFeatures.featPitch.MeasZCoord:F4}) * TAN({-helixAngle * DEG2RAD:F4})";
			prtWrapper.InsertVariableCommand("OFFSETV", shtExpression);
			shtExpression = $"ATAN(OFFSETV/{basicParams.PitchCircleDiam / 2.0:F4}) * 57.29577951";
			prtWrapper.InsertVariableCommand("ROTA", shtExpression);
			prtWrapper.SetInsertionAtEnd();
			objCommand = objCommands.Add((OBTYPE)1, false);
			objCommand.ID = "MANALIGN";
			prtWrapper.InsertRotateOffsetAlign("ZPLUS", "ROTA");
			objCommand = objCommands.Add((OBTYPE)19, false);
			objCommands.InsertionPointAfter(objCommand);
		}
		return true;
	}

	/// <summary>
	/// Inserts the DCC plane DCCPLN, a plane-only DCCALIGN, and the DCC circle DCCCIR, then clears
	/// the plane and measures the INITPNT alignment or keyway points. It returns false if the
	/// wrapper returns no plane or circle command, and any commands already inserted stay in the
	/// program. The dir parameter is not read.
	/// </summary>
	private bool CreateFeatures(double dir, bool Out, bool WShft)
	{
		PCDLRN.Commands objCommands = prtWrapper.partProgram.Commands;
		int planePoints = (int)numPlanePointsNum.Value;
		int circlePoints = (int)numCirclePointsNum.Value;
		double planeStep = (Convert.ToDouble(txtPlaneEndAngle.Text) - Convert.ToDouble(txtPlaneStartAngle.Text)) / planePoints * DEG2RAD;
		double circleStep = (Convert.ToDouble(txtCircleEndAngle.Text) - Convert.ToDouble(txtCircleStartAngle.Text)) / circlePoints * DEG2RAD;
		string shtExpression = $"{Convert.ToDouble(txtPlaneStartAngle.Text) * DEG2RAD:F4}";
		prtWrapper.InsertVariableCommand("PSANG", shtExpression);
		shtExpression = $"{Convert.ToDouble(txtCircleStartAngle.Text) * DEG2RAD:F4}";
		prtWrapper.InsertVariableCommand("CSANG", shtExpression);
		// The plane hits reuse the radius of MANPLN's first hit, measured from the Z axis.
		shtExpression = "SQRT(MANPLN.HIT[1].X^2 + MANPLN.HIT[1].Y^2)";
		prtWrapper.InsertVariableCommand("PRAD", shtExpression);
		PCDLRN.Command objCommand = prtWrapper.InsertPlaneCommmand(planePoints, "DCCPLN", WShft, useVectors: true);
		if (objCommand != null)
		{
			// The Next calls walk the returned command's hit records in the order the wrapper
			// created them. The count of steps must match that layout, or expressions land on the
			// wrong hit.
			objCommand.Next();
			for (int i = 1; i <= planePoints; i++)
			{
				objCommand.Next();
				shtExpression = $"PRAD * COS(PSANG + {(i - 1) * planeStep:F4})";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)7, 0);
				shtExpression = $"PRAD * SIN(PSANG + {(i - 1) * planeStep:F4})";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)8, 0);
				shtExpression = "0.0";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)9, 0);
				shtExpression = "MANPLN.I";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)16, 0);
				shtExpression = "MANPLN.J";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)17, 0);
				shtExpression = "MANPLN.K";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)18, 0);
			}
		}
		else
		{
			return false;
		}
		objCommand = objCommands.Add((OBTYPE)1, false);
		objCommand.ID = "DCCALIGN";
		objCommands.InsertionPointAfter(objCommand);
		objCommand = objCommands.Add((OBTYPE)2, false);
		AlignCmnd alignmentCommand = objCommand.AlignmentCommand;
		alignmentCommand.FeatID = "DCCPLN";
		alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
		objCommands.InsertionPointAfter(objCommand);
		objCommand = objCommands.Add((OBTYPE)19, false);
		objCommands.InsertionPointAfter(objCommand);
		objCommand = prtWrapper.InsertCircleCommmand(circlePoints, "DCCCIR", Out, useVectors: true);
		if (objCommand != null)
		{
			// The circle's nominal diameter and hit radius follow MANCIR.D, and every hit sits at
			// the Z of MANCIR's first hit.
			objCommand.SetExpression("MANCIR.D", (PCDLRN.ENUM_FIELD_TYPES)34, 0);
			objCommand.Next();
			for (int i = 1; i <= circlePoints; i++)
			{
				objCommand.Next();
				// With Out set, one extra step is taken from the second hit on to match the layout
				// of the circle command built with Out.
				if (i > 1 && Out)
				{
					objCommand.Next();
				}
				shtExpression = $"(MANCIR.D/2) * COS(CSANG + {(i - 1) * circleStep:F4})";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)7, 0);
				shtExpression = $"(MANCIR.D/2) * SIN(CSANG + {(i - 1) * circleStep:F4})";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)8, 0);
				shtExpression = "MANCIR.HIT[1].Z";
				objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)9, 0);
				// Out points the approach vectors away from the axis, for an outside diameter.
				// Otherwise they point toward the axis, for a bore.
				if (Out)
				{
					shtExpression = $"COS(CSANG + {(i - 1) * circleStep:F4})";
					objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)16, 0);
					shtExpression = $"SIN(CSANG + {(i - 1) * circleStep:F4})";
					objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)17, 0);
				}
				else
				{
					shtExpression = $"-COS(CSANG + {(i - 1) * circleStep:F4})";
					objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)16, 0);
					shtExpression = $"-SIN(CSANG + {(i - 1) * circleStep:F4})";
					objCommand.SetExpression(shtExpression, (PCDLRN.ENUM_FIELD_TYPES)17, 0);
				}
				objCommand.SetExpression("0.0", (PCDLRN.ENUM_FIELD_TYPES)18, 0);
			}
		}
		else
		{
			return false;
		}
		double[] probeVector = new double[3];
		prtWrapper.InsertClearPlaneMove();
		if (chkUseMultipleTips.Checked)
		{
			GetProbeVector(ref probeVector);
			prtWrapper.InsertTipCommand(probeVector, chkProbeHasWrist.Checked, tipFeatureExists: true);
		}
		// Keyway is read from the form's state. INITPNT is the prefix under which the later
		// midpoint finds INITPNT1 and INITPNT2.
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

	/// <summary>
	/// Appends the complete DCC alignment: DCC mode, a clear plane at the configured height, an
	/// optional tip along +Z, then the features from CreateFeatures. Next comes DCCALIGN from
	/// DCCPLN, DCCCIR and the INITPNT midpoint, which relies on CreateFeatures having run first.
	/// For non-keyway parts it measures DCCPNT points and re-clocks on their midpoint DCCMIDP2.
	/// </summary>
	public bool AddDCCFeaturesAndAlignExtern(bool Out, bool WShft)
	{
		FormMain formMain = (FormMain)MdiParent;
		double[] probeVector = new double[3];
		PCDLRN.Commands objCommands = prtWrapper.partProgram.Commands;
		PCDLRN.Command objCommand = null;
		PCDLRN.AlignCmnd alignmentCommand = null;
		double alignClearanceHeight = formMain.mesCylGear.measParams.AlignClearanceHeight;
		prtWrapper.SetInsertionAtEnd();
		prtWrapper.InsertManDCCMode(SpiralBevelGear.Lib.ManualDCCMode.DCC);
		// The clearance height is written as text through ToString, so the program receives the
		// value in the current culture's number format.
		prtWrapper.InsertClearPlane(0, alignClearanceHeight.ToString(), 0, alignClearanceHeight.ToString());
		probeVector[0] = 0.0;
		probeVector[1] = 0.0;
		probeVector[2] = 1.0;
		if (chkUseMultipleTips.Checked)
		{
			prtWrapper.InsertTipCommand(probeVector, chkProbeHasWrist.Checked, tipFeatureExists: true);
			prtWrapper.InsertClearPlaneMove();
		}
		// The hard-coded 1.0 passed here is ignored by CreateFeatures.
		if (CreateFeatures(1.0, Out, WShft))
		{
			prtWrapper.InsertConstMidPnt("DCCMIDP", "INITPNT1", "INITPNT2");
			prtWrapper.SetInsertionAtEnd();
			objCommand = objCommands.Add((OBTYPE)1, false);
			objCommand.ID = "DCCALIGN";
			objCommand = objCommands.Add((OBTYPE)2, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "DCCPLN";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)14, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "DCCCIR";
			alignmentCommand.FeatID2 = "DCCMIDP";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			alignmentCommand.AboutAxis = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "DCCPLN";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "DCCCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
			objCommand = objCommands.Add((OBTYPE)4, false);
			alignmentCommand = objCommand.AlignmentCommand;
			alignmentCommand.FeatID = "DCCCIR";
			alignmentCommand.AXIS = (ENUM_AXIS_TYPE)2;
			objCommand = objCommands.Add((OBTYPE)19, false);
			objCommands.InsertionPointAfter(objCommand);
			prtWrapper.SetInsertionAtEnd();
			if (!Keyway)
			{
				// The tip may have been switched inside CreateFeatures, so it is set again before
				// the second set of points.
				if (chkUseMultipleTips.Checked)
				{
					GetProbeVector(ref probeVector);
					prtWrapper.InsertTipCommand(probeVector, chkProbeHasWrist.Checked, tipFeatureExists: true);
				}
				// The second alignment repeats the first but clocks on DCCMIDP2. This requires
				// CreateAlignPnts to create DCCPNT1 and DCCPNT2.
				CreateAlignPnts("DCCPNT", false);
				prtWrapper.InsertConstMidPnt("DCCMIDP2", "DCCPNT1", "DCCPNT2");
				objCommand = objCommands.Add((OBTYPE)1, false);
				objCommand.ID = "DCCALIGN";
				objCommand = objCommands.Add((OBTYPE)2, false);
				alignmentCommand = objCommand.AlignmentCommand;
				alignmentCommand.FeatID = "DCCPLN";
				alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
				objCommand = objCommands.Add((OBTYPE)14, false);
				alignmentCommand = objCommand.AlignmentCommand;
				alignmentCommand.FeatID = "DCCCIR";
				alignmentCommand.FeatID2 = "DCCMIDP2";
				alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
				alignmentCommand.AboutAxis = (ENUM_AXIS_TYPE)0;
				objCommand = objCommands.Add((OBTYPE)4, false);
				alignmentCommand = objCommand.AlignmentCommand;
				alignmentCommand.FeatID = "DCCPLN";
				alignmentCommand.AXIS = (ENUM_AXIS_TYPE)0;
				objCommand = objCommands.Add((OBTYPE)4, false);
				alignmentCommand = objCommand.AlignmentCommand;
				alignmentCommand.FeatID = "DCCCIR";
				alignmentCommand.AXIS = (ENUM_AXIS_TYPE)1;
				objCommand = objCommands.Add((OBTYPE)4, false);
				alignmentCommand = objCommand.AlignmentCommand;
				alignmentCommand.FeatID = "DCCCIR";
				alignmentCommand.AXIS = (ENUM_AXIS_TYPE)2;
				objCommand = objCommands.Add((OBTYPE)19, false);
				objCommands.InsertionPointAfter(objCommand);
			}
			prtWrapper.InsertClearPlaneMove();
		}
		else
			return false;
		return true;
	}
}
