/*
 * MDI child form code that turns the parent window's cylinder-gear parameters into measurement
 * geometry and text for a part program. Every method casts MdiParent to FormMain and works on the
 * same shared objects: cylinderGear.BasicParams and mesCylGear with its features. CalcValues
 * derives pitch, base-circle, tooth-thickness and space-width values and writes them back into
 * BasicParams. The point methods and CalculatePitchMovePoint read those stored values, so they
 * reflect current parameters only after CalcValues has run. The string builders produce
 * tooth-selection conditions of "(I == n)" terms joined by OR, and the two Start helpers set
 * loading flags on FormMain.
 */
using System;
using RalraNor.Gear.SpiralBevelGear.Lib;
using System.Windows.Forms;
using RalraNor.Gear.CylinderGear.Lib;

namespace RalraNor.Gear
{
	public partial class FormCYGMeasure : System.Windows.Forms.Form
	{
		/// <summary>
		/// Lets the user pick an alignment file, starting in the parent's DefAlignPath; the text
		/// box changes only when the dialog returns OK, so cancelling keeps the previous path.
		/// </summary>
		private void btnCYGAlnFileBrowse_Click(object sender, System.EventArgs e)
		{
			FormMain pMain = (FormMain)MdiParent;
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.InitialDirectory = pMain.DefAlignPath;
			ofd.RestoreDirectory = true;
			ofd.Filter = "Alignment File(*.aln)|*.aln";
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				txtCYGAlnFile.Text = ofd.FileName;
			}
		}

		/// <summary>
		/// Only records a chosen part-program path in the text box and writes no file here; with
		/// OverwritePrompt off, choosing an existing file gives no warning.
		/// </summary>
		private void lblCYGProgFileBrowse_Click(object sender, System.EventArgs e)
		{
			FormMain pMain = (FormMain)MdiParent;
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Title = "Specify a part program";
			sfd.OverwritePrompt = false;
			sfd.RestoreDirectory = true;
			sfd.Filter = "Part Program(*.prg)|*.prg";
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				txtCYGProgramFile.Text = sfd.FileName;
			}
		}

		/// <summary>
		/// The A-angle label and box are enabled exactly while the box is checked, and Apply is
		/// enabled on every change in either direction.
		/// </summary>
		private void chkCYGUseMultipleTips_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox	chk = (CheckBox)sender;

			if (chk.Checked)
			{
				lblCYGAAngle.Enabled = true;
				txtCYGAAngle.Enabled = true;
			}
			else
			{
				lblCYGAAngle.Enabled = false;
				txtCYGAAngle.Enabled = false;
			}
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Creates the bevel report server only when the loaded flag is false, and initializes it
		/// with the startup path only when the inited flag is false; creation must come first
		/// because Initialize is called on the field it fills.
		/// </summary>
		private void StartPlotSvr()
		{
			FormMain pMain = (FormMain)MdiParent;
			if (pMain.isPlotSvrLoaded == false)
			{
				pMain.svrBevelReport = new RalraNor.Gear.SpiralBevelGear.Plot.BevelReportServer();
			}
			if (pMain.isPlotSvrInited == false)
			{
				pMain.svrBevelReport.Initialize(Application.StartupPath);
			}
			// All three flags are set after both steps, so a second call skips both creation and
			// initialization.
			pMain.isPlotSvrLoading = false;
			pMain.isPlotSvrLoaded = true;
			pMain.isPlotSvrInited = true;
		}

		/// <summary>
		/// Starts the measuring application through late-bound COM creation and records the outcome
		/// in FormMain's flags.
		/// </summary>
		private void StartPcdmis()
		{
			FormMain pMain = (FormMain)MdiParent;

			Type pcdAppType = null;
			object pcdApp = null;

			try
			{
				pcdApp = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.Application");
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message);
				// On failure the user sees the exception text, failLoadingPcdmis is raised and
				// loading ends, while isPcdmisLoaded stays as it was and pcdApplication is not
				// assigned.
				pMain.failLoadingPcdmis = true;
				pMain.isPcdmisLoading = false;
				return;
			}
			// Creation succeeded here, so pcdApplication holds the created application for the
			// Visible assignment.
			pMain.pcdApplication = pcdApp as PCDLRN.Application;
			pMain.isPcdmisLoaded = true;
			pMain.isPcdmisLoading = false;
			pMain.pcdApplication.Visible = pMain.isPcdmisVisible;
		}

		/// <summary>
		/// Derives gear geometry from BasicParams and the measurement features and stores the
		/// results back into BasicParams and the profile and helix features.
		/// </summary>
		private void CalcValues()
		{
			FormMain pMain = (FormMain)MdiParent;
	
			RalraNor.Gear.CylinderGear.Lib.CylGear	gear = pMain.cylinderGear;
			RalraNor.Gear.CylinderGear.Lib.CYGBasicParam	prm	= gear.BasicParams;

			CYGMeasure mcg = pMain.mesCylGear;
			RalraNor.Gear.CylinderGear.Lib.CYGMeasParams prm2 = mcg.measParams;

			RalraNor.Gear.CylinderGear.Lib.CYGPitch		feaPitch = mcg.measFeatures.featPitch;
			RalraNor.Gear.CylinderGear.Lib.CYGProfile	feaProfile = mcg.measFeatures.featProfile;
			RalraNor.Gear.CylinderGear.Lib.CYGHelix		feaHelix = mcg.measFeatures.featHelix;

			double BaseAngle;
			double ToothThick;
			double HelixAngle;
			double Module, NormalModule;
			double TemptHel;

			double SpaceWidth;
			double AddendumMod;
			double HeightModFactor;
			double ChangeDepthDiams;

			// Any unit other than MilliMeter scales lengths by 25.4 before they are multiplied by
			// a scan density.
			double unitsFactor = 1;
			if (prm.Unit != RalraNor.Gear.CylinderGear.Lib.CYGearUnit.MilliMeter)
				unitsFactor = 25.4;

			double TempBuff;
			// Point count is half the diameter span times the density, made positive and
			// truncated; for example, Start 40 and End 50 in millimetres with density 2 give (10 /
			// 2) * 2 = 10 points.
			TempBuff = (feaProfile.EndDiameter - feaProfile.StartDiameter) / 2 * unitsFactor;
			feaProfile.PointsNumber = (int)System.Math.Abs(TempBuff * feaProfile.ScanDensity);

			TempBuff = System.Math.Abs(feaHelix.StartZCoord - feaHelix.EndZCoord) * unitsFactor;
			// Helix points are the Z span times the density plus one; a 20 mm span at density 1
			// gives 21 points, and an empty span still gives 1.
			feaHelix.PointsNumber = (int)(TempBuff * feaHelix.ScanDensity) + 1;

			// Inch gears use NormModule directly with a depth step of 1.0; otherwise its
			// reciprocal is used with a step of 25.4, so NormModule 2 gives NormalModule 0.5.
			if (prm.Unit == RalraNor.Gear.CylinderGear.Lib.CYGearUnit.Inch)
			{
				NormalModule = prm.NormModule;
				ChangeDepthDiams =  1.0;
			}
			else
			{
				NormalModule = 1.0 / prm.NormModule;
				ChangeDepthDiams = 25.4;
			}

			HelixAngle = prm.HelixAngle;
			
			// Right hand gives a positive helix angle in radians and Left a negative one; any
			// other direction gives 0, so the cosine below is 1 and the helix has no effect.
			if (prm.HelixDirection ==  RalraNor.Gear.CylinderGear.Lib.CYGearHelixDirection.Right)
			{
				TemptHel = Math.Abs(HelixAngle * Math.PI / 180);
			}
			else if (prm.HelixDirection ==  RalraNor.Gear.CylinderGear.Lib.CYGearHelixDirection.Left)
			{
				TemptHel = -Math.Abs(HelixAngle * Math.PI / 180);
			}
			else
			{
				TemptHel = 0;
			}

			// Module here is a reciprocal quantity: pitch diameter is ToothNum / Module, so with
			// Module 0.5 and 30 teeth the diameter is 60.
			Module = NormalModule * Math.Cos(TemptHel);
			
			// Only a positive HelixAngle converts the pressure angle; for 20 degrees at a 30
			// degree helix, tan 20 / cos 30 is about 0.420, giving roughly 22.8 degrees.
			if (HelixAngle > 0.0)
			{
				prm.TransvPressureAngle = Math.Atan(Math.Tan(prm.PressAngle * DEG2RAD) / Math.Cos(TemptHel)) * RAD2DEG;
			}
			else
			{
				prm.TransvPressureAngle = prm.PressAngle;
			}
			// pi / Module equals the pitch circle circumference divided by the tooth count; Module
			// 0.5 gives about 6.283.
			BaseAngle = Math.PI / Module;
			prm.PitchCircleDiam = prm.ToothNum / Module;
			// When the transverse pressure angle is zero or negative, BaseCircleDiam keeps
			// whatever value it already had.
			if (prm.TransvPressureAngle > 0.0)
			{
				prm.BaseCircleDiam = prm.PitchCircleDiam * Math.Cos(prm.TransvPressureAngle * DEG2RAD);
			}
			// The profile start (or, for Concave, end) diameter is pushed just past the base
			// circle by 0.0001 times the depth step, for example 0.00254 for non-inch gears; the
			// point count above was computed before this change.
			if (prm.Orientation != RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				if(prm.BaseCircleDiam > mcg.measFeatures.featProfile.StartDiameter)
					mcg.measFeatures.featProfile.StartDiameter = prm.BaseCircleDiam + (0.0001 * ChangeDepthDiams);
			}
			else
			{
				if(prm.BaseCircleDiam > mcg.measFeatures.featProfile.EndDiameter)
					mcg.measFeatures.featProfile.EndDiameter = prm.BaseCircleDiam + (0.0001 * ChangeDepthDiams);
			}
			AddendumMod = (1.0 + prm.AddendumModifier) / Module;
			// The 1.2 factor applies only to non-millimetre gears whose Module exceeds 20; every
			// other case uses 1.25.
			if(prm.Unit == RalraNor.Gear.CylinderGear.Lib.CYGearUnit.MilliMeter || Module <= 20)
				HeightModFactor = 1.25 / Module;
			else // Inch gear and module > 20
				HeightModFactor = 1.2 / Module;
			// With AddendumModifier 0 and Module 0.5, a non-Concave gear gets half of 6.283, about
			// 3.1416.
			if (prm.Orientation != RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{	
				ToothThick = BaseAngle / 2 + 2 * (prm.AddendumModifier / Module) * Math.Tan(prm.TransvPressureAngle * Math.PI / 180);
			}
			else
			{
				// For the same inputs a Concave gear gets HeightModFactor 2.5 and AddendumMod 2,
				// so 3.1416 - 2 * 0.5 * tan 20 is about 2.778.
				ToothThick = BaseAngle / 2 - 2 * (2 * prm.AddendumModifier / Module + HeightModFactor - AddendumMod) * Math.Tan(prm.TransvPressureAngle * Math.PI / 180);
			}
			prm.CalcToothThickness = ToothThick;
			// Space width is the rest of the pitch; continuing the Concave example, 6.283 - 2.778
			// is about 3.505.
			SpaceWidth = BaseAngle - ToothThick;
			prm.SpaceWidth = SpaceWidth;
		}

		/// <summary>
		/// Fills data[0..2] with a move point on the tip circle at the angle of the pitch-line
		/// measuring point, shifted in X by width; data needs at least three elements.
		/// </summary>
		private void CalculatePitchMovePoint(ref double[] data, int Dir, double width, double depth)
		{
			FormMain pMain = (FormMain)MdiParent;

			RalraNor.Gear.CylinderGear.Lib.CylGear	gear = pMain.cylinderGear;

			RalraNor.Gear.CylinderGear.Lib.CYGBasicParam	prm	= gear.BasicParams;
			
			CYGMeasure mcg = pMain.mesCylGear;
			RalraNor.Gear.CylinderGear.Lib.CYGMeasParams prm2 = mcg.measParams;

			int yDirection = 1;
			double NormalToothThickness, AngularOffset, PitchAngleOffset, PitchPointOffset, TipDiamRadius, PitchPoint;
			double PitchDiam = mcg.measFeatures.featPitch.MeasDiameter;
			double TransPressureAngle = prm.TransvPressureAngle;
	

			// Dir 0 keeps the point on the positive Y side, and any nonzero Dir mirrors it.
			if(Dir != 0)
				yDirection = -1;

			width = System.Math.Abs(width);

			// Concave gears measure across the space rather than the tooth, and the clearance
			// shift is turned toward negative X.
			if(prm.Orientation == RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				NormalToothThickness = prm.SpaceWidth;
				width = -1.0 * width;
			}
			else
				NormalToothThickness = prm.CalcToothThickness;

			// If the pitch measuring diameter is smaller than the base circle, the ratio exceeds 1
			// and Math.Acos returns NaN, which then reaches every output coordinate.
			PitchAngleOffset = System.Math.Acos(prm.BaseCircleDiam / PitchDiam);
			double InvolutePressAngle = System.Math.Tan(TransPressureAngle * Math.PI / 180) - TransPressureAngle * Math.PI / 180;
			PitchPointOffset = System.Math.Tan(PitchAngleOffset) - PitchAngleOffset;
			// Both offsets use the involute function tan(a) - a, so the thickness is carried from
			// the pressure angle to the measuring diameter before being divided by it.
			AngularOffset = NormalToothThickness - PitchDiam * (PitchPointOffset - InvolutePressAngle);
			PitchPoint = AngularOffset / PitchDiam;
			TipDiamRadius = prm.TipCircleDiam / 2.0;
			data[0] = TipDiamRadius * System.Math.Cos( -1.0 * PitchPoint ) + width;
			data[1] = yDirection * TipDiamRadius * System.Math.Sin( -1.0 * PitchPoint );
			// -9999 in depth selects the pitch feature's Z coordinate; any other value is used as
			// given.
			if(depth == -9999)
				data[2] = mcg.measFeatures.featPitch.MeasZCoord;
			else
				data[2] = depth;
			return;

		}

		/// <summary>
		/// Builds the left-flank pitch point: position at the pitch measuring radius in VecPt[0..2]
		/// and unit direction in VecPt[3..5], copies the direction into dataL, and passes the point
		/// to prtWrapper; every shown path returns true.
		/// </summary>
		public bool MeasureTFL0Point(string PntID, double[] dataL)
		{
			FormMain pMain = (FormMain)MdiParent;
	
			RalraNor.Gear.CylinderGear.Lib.CylGear	gear = pMain.cylinderGear;
			RalraNor.Gear.CylinderGear.Lib.CYGBasicParam	prm	= gear.BasicParams;

			CYGMeasure mcg = pMain.mesCylGear;
			RalraNor.Gear.CylinderGear.Lib.CYGMeasParams prm2 = mcg.measParams;

			RalraNor.Gear.CylinderGear.Lib.CYGPitch		feaPitch = mcg.measFeatures.featPitch;
			RalraNor.Gear.CylinderGear.Lib.CYGProfile	feaProfile = mcg.measFeatures.featProfile;
			RalraNor.Gear.CylinderGear.Lib.CYGHelix		feaHelix = mcg.measFeatures.featHelix;

			double NormalToothThickness, TransPressureAngle1;
			double AngularOffset, PitchAngleOffset, PitchPointOffset, PitchPoint;
			double ThirdCircleRadius, PressAngleEvo;
			double TansToInvFactor;
			double PitchDiameter;
			double[] VecPt = new double[6];
			double[] VecPtTr = new double[3];

			
			PitchDiameter = feaPitch.MeasDiameter;
			TransPressureAngle1 = prm.TransvPressureAngle;
			if (prm.Orientation == RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				NormalToothThickness = prm.SpaceWidth;
			}
			else
			{
				NormalToothThickness = prm.CalcToothThickness;
			}

			// Atan of Tan gives back the helix angle in radians for angles below 90 degrees; the
			// sign is then flipped for right-hand gears.
			TansToInvFactor = System.Math.Atan(System.Math.Tan(prm.HelixAngle * DEG2RAD));
			PitchAngleOffset = System.Math.Acos(prm.BaseCircleDiam / PitchDiameter);
			if (prm.HelixDirection == RalraNor.Gear.CylinderGear.Lib.CYGearHelixDirection.Right)
				TansToInvFactor *= -1;
			PressAngleEvo = System.Math.Tan(TransPressureAngle1 * DEG2RAD) - TransPressureAngle1 * DEG2RAD;
			PitchPointOffset = System.Math.Tan(PitchAngleOffset) - PitchAngleOffset;

			// Same thickness transfer as in CalculatePitchMovePoint, here using the pitch
			// feature's MeasDiameter and the stored transverse pressure angle.
			AngularOffset = NormalToothThickness - PitchDiameter * (PitchPointOffset - PressAngleEvo);
			PitchPoint = AngularOffset / PitchDiameter;

			ThirdCircleRadius = PitchDiameter / 2.0;

			// The XY part is scaled by the square root of one minus the Z part squared, so the
			// three direction components form a unit vector by construction.
			if(prm.Orientation != RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				dataL[2] = VecPt[5] = System.Math.Sin(TansToInvFactor);
				dataL[0] = VecPt[3] = System.Math.Sin((PitchAngleOffset -PitchPoint) ) * System.Math.Sqrt(1-System.Math.Pow(-System.Math.Sin(TansToInvFactor),2));
				dataL[1] = VecPt[4] = System.Math.Cos((PitchAngleOffset -PitchPoint) )* System.Math.Sqrt(1-System.Math.Pow(-System.Math.Sin(TansToInvFactor),2));
				GearMath.Normalize(ref dataL); // Normalized direction
				VecPt[0] = ThirdCircleRadius * System.Math.Cos( -1.0 * PitchPoint );
				VecPt[1] = -1.0 * ThirdCircleRadius * System.Math.Sin( -1.0 * PitchPoint );
				VecPt[2] = feaPitch.MeasZCoord;
			}
			else
			{
				// Concave gears keep the same Z component but reverse the XY part of the
				// direction.
				dataL[2] = VecPt[5] = System.Math.Sin(TansToInvFactor);
				dataL[0] = VecPt[3] = -System.Math.Sin((PitchAngleOffset -PitchPoint) ) * System.Math.Sqrt(1-System.Math.Pow(-System.Math.Sin(TansToInvFactor),2));
				dataL[1] = VecPt[4] = -System.Math.Cos((PitchAngleOffset -PitchPoint) )* System.Math.Sqrt(1-System.Math.Pow(-System.Math.Sin(TansToInvFactor),2)); //opposite
				VecPt[0] = ThirdCircleRadius * System.Math.Cos( -1.0 * PitchPoint );
				VecPt[1] = -1.0 * ThirdCircleRadius * System.Math.Sin( -1.0 * PitchPoint );
				VecPt[2] = feaPitch.MeasZCoord;
			}
			VecPtTr[0] = VecPt[0] + TCirD;
			VecPtTr[1] = VecPt[1];
			VecPtTr[2] = VecPt[2];

			// The same six values with the same ID are handed to both prtWrapper insert calls.
			prtWrapper.InsertVectorPointArray(VecPt, PntID);
			prtWrapper.InsertVectorPoint(VecPt, PntID);
			return true;
		}
		/// <summary>
		/// Builds a root-circle point: Concave uses the point on the positive X axis pointing
		/// toward negative X, others use the point at the given angle pointing radially outward;
		/// direction Z is always 0.
		/// </summary>
		public bool MeasureRRRPoint(string PntID, double angle)
		{
			FormMain pMain = (FormMain)MdiParent;
	
			RalraNor.Gear.CylinderGear.Lib.CylGear	gear = pMain.cylinderGear;
			RalraNor.Gear.CylinderGear.Lib.CYGBasicParam	prm	= gear.BasicParams;

			CYGMeasure mcg = pMain.mesCylGear;
			RalraNor.Gear.CylinderGear.Lib.CYGMeasParams prm2 = mcg.measParams;
			
			RalraNor.Gear.CylinderGear.Lib.CYGPitch		feaPitch = mcg.measFeatures.featPitch;
			RalraNor.Gear.CylinderGear.Lib.CYGProfile	feaProfile = mcg.measFeatures.featProfile;
			RalraNor.Gear.CylinderGear.Lib.CYGHelix		feaHelix = mcg.measFeatures.featHelix;
			RalraNor.Gear.CylinderGear.Lib.CYGTipRoot	feaTipRoot = mcg.measFeatures.featTipRoot;

			double[] pt = new double[6];

			if(prm.Orientation == RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				pt[5]=0;
				pt[3] = -1.0;
				pt[0] = feaTipRoot.RootDiamCircle / 2.0;
				pt[4] = 0.0;
				pt[1] = 0.0;
				pt[2] = feaTipRoot.RootMeasZCoord;
			}
			else
			{
				// For angle 90, the point is (0, RootDiamCircle / 2) with direction (0, 1).
				pt[5] = 0;
				pt[3] = System.Math.Cos(angle * DEG2RAD);
				pt[0] = pt[3] * (feaTipRoot.RootDiamCircle / 2.0);
				pt[4] = System.Math.Sin(angle * DEG2RAD);
				pt[1] = pt[4] * (feaTipRoot.RootDiamCircle / 2.0);
				pt[2] = feaTipRoot.RootMeasZCoord;
			}

			prtWrapper.InsertVectorPointArray(pt, PntID);
			prtWrapper.InsertVectorPoint(pt, PntID);
			return true;
		}
		/// <summary>
		/// Builds a tip-circle point, the mirror of the root case: Concave places it at the given
		/// angle with the radial direction reversed, and others place it on the positive X axis
		/// with direction +X.
		/// </summary>
		public bool MeasureRODPoint(string PntID, double angle)
		{
			FormMain pMain = (FormMain)MdiParent;
	
			RalraNor.Gear.CylinderGear.Lib.CylGear	gear = pMain.cylinderGear;
			RalraNor.Gear.CylinderGear.Lib.CYGBasicParam	prm	= gear.BasicParams;

			CYGMeasure mcg = pMain.mesCylGear;
			RalraNor.Gear.CylinderGear.Lib.CYGMeasParams prm2 = mcg.measParams;
			
			RalraNor.Gear.CylinderGear.Lib.CYGPitch		feaPitch = mcg.measFeatures.featPitch;
			RalraNor.Gear.CylinderGear.Lib.CYGProfile	feaProfile = mcg.measFeatures.featProfile;
			RalraNor.Gear.CylinderGear.Lib.CYGHelix		feaHelix = mcg.measFeatures.featHelix;
			RalraNor.Gear.CylinderGear.Lib.CYGTipRoot	feaTipRoot = mcg.measFeatures.featTipRoot;

			double[] pt = new double[6];
			double IF = 1.0;
			if(prm.Orientation == RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				pt[5] = 0.0;
				pt[3] = System.Math.Cos(angle*DEG2RAD);
				pt[0] = pt[3] * (feaTipRoot.TipDiamCircle / 2.0);
				pt[4] = System.Math.Sin(angle*DEG2RAD);
				pt[1] = pt[4] * (feaTipRoot.TipDiamCircle / 2.0);
				pt[2] = feaTipRoot.TipMeasZCoord;
				pt[3]*= -1;
				pt[4]*= -1;
			}
			else
			{
				pt[5] = 0.0;
				pt[3] = 1.0 * IF;
				pt[0] = feaTipRoot.TipDiamCircle / 2.0;
				pt[4] = 0.0;
				pt[1] = 0.0;
				pt[2] = feaTipRoot.TipMeasZCoord;
			}

			prtWrapper.InsertVectorPointArray(pt, PntID);
			prtWrapper.InsertVectorPoint(pt, PntID);
			return true;
		}
		/// <summary>
		/// Right-flank counterpart of the left-flank method: the position uses the negative
		/// pitch-point angle, so it mirrors the left point across the X axis, and the direction is
		/// copied into dataR.
		/// </summary>
		public bool MeasureTFR0Point(string PntID, double[] dataR)
		{
			FormMain pMain = (FormMain)MdiParent;
	
			RalraNor.Gear.CylinderGear.Lib.CylGear	gear = pMain.cylinderGear;
			RalraNor.Gear.CylinderGear.Lib.CYGBasicParam	prm	= gear.BasicParams;

			CYGMeasure mcg = pMain.mesCylGear;
			RalraNor.Gear.CylinderGear.Lib.CYGMeasParams prm2 = mcg.measParams;

			RalraNor.Gear.CylinderGear.Lib.CYGPitch		feaPitch = mcg.measFeatures.featPitch;
			RalraNor.Gear.CylinderGear.Lib.CYGProfile	feaProfile = mcg.measFeatures.featProfile;
			RalraNor.Gear.CylinderGear.Lib.CYGHelix		feaHelix = mcg.measFeatures.featHelix;
			RalraNor.Gear.CylinderGear.Lib.CYGTipRoot	feaTipRoot = mcg.measFeatures.featTipRoot;

			double NormalToothThickness, TransPressureAngle1;
			double AngularOffset, PitchAngleOffset, PitchPointOffset, PitchPoint;
			double ThirdCircleRadius, PressAngleEvo;
			double TansToInvFactor;
			double PitchDiameter; 
			double[] VecPt = new double[6];
			double[] VecPtTr = new double[3];

			

			PitchDiameter = feaPitch.MeasDiameter;
			TransPressureAngle1 = prm.TransvPressureAngle;

			if (prm.Orientation == RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				NormalToothThickness = prm.SpaceWidth;
			}
			else
			{
				NormalToothThickness = prm.CalcToothThickness;
			}
			TansToInvFactor = System.Math.Atan(System.Math.Tan(prm.HelixAngle * DEG2RAD));
			if (prm.HelixDirection == RalraNor.Gear.CylinderGear.Lib.CYGearHelixDirection.Right)
				TansToInvFactor *= -1;
			PitchAngleOffset = System.Math.Acos(prm.BaseCircleDiam / PitchDiameter); 
			PressAngleEvo = System.Math.Tan(TransPressureAngle1 * DEG2RAD) - TransPressureAngle1 * DEG2RAD;
			PitchPointOffset = System.Math.Tan(PitchAngleOffset) - PitchAngleOffset;
			AngularOffset = NormalToothThickness - PitchDiameter * (PitchPointOffset - PressAngleEvo);
			PitchPoint = AngularOffset / PitchDiameter;

			ThirdCircleRadius = PitchDiameter / 2.0;
			

			if(prm.Orientation != RalraNor.Gear.CylinderGear.Lib.CYGearOrientation.Concave)
			{
				// VecPt[5] must be assigned first because the next two lines read it to scale the
				// XY components.
				dataR[2] = VecPt[5] = -System.Math.Sin(TansToInvFactor);
				dataR[0] = VecPt[3] = System.Math.Sin((PitchAngleOffset -PitchPoint) ) * System.Math.Sqrt(1-System.Math.Pow(VecPt[5],2));
				dataR[1] = VecPt[4] = -System.Math.Cos((PitchAngleOffset -PitchPoint) )* System.Math.Sqrt(1-System.Math.Pow(VecPt[5],2));
				VecPt[0] = ThirdCircleRadius * System.Math.Cos( -1.0 * PitchPoint );
				VecPt[1] = ThirdCircleRadius * System.Math.Sin( -1.0 * PitchPoint );
				VecPt[2] = feaPitch.MeasZCoord;
			}
			else
			{
				// In the Concave case the Z direction keeps the helix sign, and X is negated
				// instead of Y.
				VecPt[0] = ThirdCircleRadius * System.Math.Cos( -1.0 * PitchPoint );
				VecPt[1] = ThirdCircleRadius * System.Math.Sin( -1.0 * PitchPoint );
				VecPt[2] = feaPitch.MeasZCoord;
				dataR[2] = VecPt[5] = System.Math.Sin(TansToInvFactor);
				dataR[0] = VecPt[3] = -System.Math.Sin((PitchAngleOffset -PitchPoint) ) * System.Math.Sqrt(1-System.Math.Pow(VecPt[5],2));
				dataR[1] = VecPt[4] = System.Math.Cos((PitchAngleOffset -PitchPoint) )* System.Math.Sqrt(1-System.Math.Pow(VecPt[5],2));
			}
			VecPtTr[0] = VecPt[0] + TCirD;
			VecPtTr[1] = VecPt[1];
			VecPtTr[2] = VecPt[2];

			prtWrapper.InsertVectorPointArray(VecPt, PntID);
			prtWrapper.InsertVectorPoint(VecPt, PntID);
			return true;
		}
		/// <summary>
		/// Returns condition text for the chosen teeth: user-defined numbers as given, or EqSp
		/// equally spaced teeth; an empty user list returns an empty string.
		/// </summary>
		public string CreateIfString(bool UDfnd, int EqSp, string UserDefined, int TotTeeth)
		{
			string		retValue = "";
			string		value;
			char[]		charSeparator;
			string[]	teeth;

			if(UDfnd) 
			{
				if(UserDefined.Trim() == "") return "" ;
				retValue = "";
				value = UserDefined;
				charSeparator = new char[]{','};
				teeth = UserDefined.Split(charSeparator);
				for(int i = 0; i < teeth.Length; i++)
				{
					value = teeth[i];
					value.Trim();
					// Convert.ToInt32 accepts surrounding spaces but throws FormatException for
					// empty or non-numeric entries such as "3,,7"; "3,7" gives "(I == 3) OR (I ==
					// 7)".
					int onetoothnum = Convert.ToInt32(value);
					if(i == 0)
						retValue += String.Format("(I == {0})", onetoothnum);
					else
						retValue += String.Format(" OR (I == {0})", onetoothnum);
				}
			}
			else
			{
				// The step is TotTeeth / EqSp rounded, with an exact .5 rounding down; EqSp 0
				// throws DivideByZeroException at the integer division.
				double EqSpE = (double)TotTeeth / (double)EqSp;
				int EqSpI = TotTeeth / EqSp;
				double EqSpEE = (double)EqSpI + 0.5;
				if((EqSpE - EqSpEE) > 0)
					EqSpI++;
				retValue = String.Format("(I == 1)");
				// For 20 teeth and EqSp 3 the step becomes 7, giving "(I == 1) OR (I == 9) OR (I
				// == 16)".
				for(int i=1; i < EqSp; ++i)
				{
					value = String.Format(" OR (I == {0})", i*EqSpI+2);
					retValue += value;
				}
			}

			return retValue;
		}
		/// <summary>
		/// Combines two comma lists of tooth numbers, adds one to each, and appends them after "(I
		/// == 1)"; if either list is blank, nothing is returned.
		/// </summary>
		private string CreateBeginningIfString(string UserDefined1, string UserDefined2, int TotTeeth)
		{
			string			retValue = "";
			char[]			charSeparator = new char[]{','};
			string[]		teeth1, teeth2;
			int[]			allteeth;
			int				ElemNumber = 0;

			UserDefined1 = UserDefined1.Trim();
			UserDefined2 = UserDefined2.Trim();
			if(UserDefined1 == "" || UserDefined2 == "") return "";
				
			retValue = "(I == 1)";
			teeth1 = UserDefined1.Split(charSeparator);
			teeth2 = UserDefined2.Split(charSeparator);
			int l1 = teeth1.Length;
			int l2 = teeth2.Length;
			allteeth = new int[teeth1.Length + teeth2.Length];
			ElemNumber = 0;
			for(int i = 0; i < teeth1.Length; i++)
			{
				allteeth[i] = Convert.ToInt32(teeth1[i]);
				ElemNumber++;
			}
			int t1 = ElemNumber;
			for(int i = 0; i < teeth2.Length; i++)
			{
				allteeth[i+t1] = Convert.ToInt32(teeth2[i]);
				ElemNumber++;
			}
			// For lists "3,5" and "8" the result is "(I == 1) OR (I == 4) OR (I == 6) OR (I ==
			// 9)".
			for(int i = 0; i < ElemNumber; i++)
			{
				int tempval = allteeth[i];
				tempval++;
				retValue += String.Format(" OR (I == {0})", tempval);
			}

			return retValue;
		}
		/// <summary>
		/// Same selection as CreateIfString but shifted for a sequence that starts earlier:
		/// user-defined teeth are raised by one after a leading "(I == 1)".
		/// </summary>
		private string CreateBeginningIfString(bool UDfnd, int EqSp, string UserDefined, int TotTeeth)
		{
			string		retValue = "";
			string		value;
			char[]		charSeparator;
			string[]	teeth;

			if(UDfnd) 
			{
				if(UserDefined.Trim() == "") return "" ;
				retValue = "(I == 1)";
				value = UserDefined;
				charSeparator = new char[]{','};
				teeth = UserDefined.Split(charSeparator);
				foreach(string one in teeth)
				{
					one.Trim();
					int onetoothnum = Convert.ToInt32(one);
					onetoothnum++;
					retValue += String.Format(" OR (I == {0})", onetoothnum);
				}
			}
			else
			{
				// The step is rounded as in CreateIfString, and EqSp 0 throws the same way.
				double EqSpE = (double)TotTeeth / (double)EqSp;
				int EqSpI = TotTeeth / EqSp; 
				double EqSpEE = (double)EqSpI + 0.5;
				if((EqSpE - EqSpEE) > 0)
					EqSpI++;
				// The equal-spacing list starts with 1 and 2 and offsets by 3, so 20 teeth with
				// EqSp 3 give "(I == 1) OR (I == 2) OR (I == 10) OR (I == 17)".
				retValue = String.Format("(I == 1) OR (I == 2)");
				for(int i=1; i < EqSp; ++i)
				{
					value = String.Format(" OR (I == {0})", i*EqSpI+3);
					retValue += value;
				}
			}

			return retValue;
		}
		public void CreateCode4ProfileNLead()
		{
			FormMain pMain = (FormMain)MdiParent;
	
			RalraNor.Gear.CylinderGear.Lib.CylGear	gear = pMain.cylinderGear;
			RalraNor.Gear.CylinderGear.Lib.CYGBasicParam	prm	= gear.BasicParams;

			CYGMeasure mcg = pMain.mesCylGear;
			RalraNor.Gear.CylinderGear.Lib.CYGMeasParams prm2 = mcg.measParams;

			RalraNor.Gear.CylinderGear.Lib.CYGPitch		feaPitch = mcg.measFeatures.featPitch;
			RalraNor.Gear.CylinderGear.Lib.CYGProfile	feaProfile = mcg.measFeatures.featProfile;
			RalraNor.Gear.CylinderGear.Lib.CYGHelix		feaHelix = mcg.measFeatures.featHelix;

			RalraNor.Gear.CylinderGear.Lib.CYGTipRoot	feaTipRoot = mcg.measFeatures.featTipRoot;

			double[] MoveData = new double[3]; 

			// When a separate probe is used for profile and lead, a move point is inserted first
			// at the positive-Y side, offset by the clearance at the probe-change height, where
			// -9999 selects the pitch Z.
			if(prm2.UseDiffPrb4ProfNLead == true)
			{
				CalculatePitchMovePoint(ref MoveData, 0, prm2.ClearanceDistance, prm2.ChangeProbeHeight);
				prtWrapper.InsertMovePoint(MoveData);
			}

			ScanProfileAndLead();
		}
		/// <summary>
		/// Maps the boundary type to a label number: Left 1, Right 2, Above and Initial 3, Below 5,
		/// and any other value 0.
		/// </summary>
		public int SetBoundary(RalraNor.Gear.CylinderGear.Lib.BoundaryType type)
		{
			int errLbl = 0;
			if(type == RalraNor.Gear.CylinderGear.Lib.BoundaryType.Above)
				errLbl = 3;
			if(type == RalraNor.Gear.CylinderGear.Lib.BoundaryType.Below)
				errLbl = 5;
			if(type == RalraNor.Gear.CylinderGear.Lib.BoundaryType.Left)
				errLbl = 1;
			if(type == RalraNor.Gear.CylinderGear.Lib.BoundaryType.Right)
				errLbl = 2;
			if(type == RalraNor.Gear.CylinderGear.Lib.BoundaryType.Initial)
				errLbl = 3;
			return errLbl;
		}

	}
}
