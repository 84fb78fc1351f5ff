/*
 * Three main-form menu handlers and one helper, all gated by the form's shared busy and dialog
 * flags plus isFileOpened and gearType. The parameter handler copies the current gear model and
 * measurement settings into a cylindrical or spiral bevel parameter dialog, keeps a single dialog
 * instance in a form field, and raises isModifyDlgOpened so other menus refuse to act while it is
 * up. The alignment handler posts a prompt and passes the work to BuildAlignFile. The data viewer
 * handler builds a fresh viewer per click, fills its selector combos for the gear type, and asks
 * it to draw the first view. CalcTeethListString turns a count of teeth to measure into an evenly
 * spaced, comma-separated list of tooth numbers.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using RalraNor.Gear.CylinderGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Lib;

namespace RalraNor.Gear
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /*
          This subfunction responds to cylindrical / bevel gear parameters modification request.
         */
        private void modifyGeometricParametersToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Any running job, PC-DMIS load or open dialog makes the click a no-op, so only one of
            // these dialogs can be active at a time and the model is never copied into a form
            // while another form may be changing it.
            if (isExecuting || isPcdmisLoading || isAlignDlgOpened || isMeasureDlgOpened ||
                isAnalysisDlgOpened || isModifyDlgOpened || isNewFileDlgOpened)
            {
                return;
            }

            // Messages come from the "Gear.strings" resources embedded in the running assembly, so
            // the text follows the UI culture.
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            if (false == isFileOpened)
            {
                // Without an opened file, the gear and measurement objects read below would not
                // hold a loaded part, so the handler stops after warning the user.
                MessageBox.Show(rm.GetString("NoFileOpenedError"));
                return;
            }

            // Cylindrical gear
            if (gearType == GearType.CylGear)
            {
                // Reuses the existing cylindrical dialog when one is recorded; otherwise a new one
                // is built with this form as its owner so it can report back.
                if (isModifyDlgOpened && frmCYGParams != null)
                {
                    frmCYGParams.Show();
                }
                else
                {
                    frmCYGParams = new FormCYGParamsDef(this);
                }
                // The flag is raised before the controls are filled, so a second click during
                // filling is already blocked by the guard above.
                isModifyDlgOpened = true;

                //Basic parameters
                frmCYGParams.txtCYGTeethNumber.Text = cylinderGear.BasicParams.ToothNum.ToString();
                // "{0:F4}" always gives four decimals, for example a module of 2.5 shows as
                // "2.5000"; the measurement fields further down use plain ToString() and keep
                // their natural precision.
                frmCYGParams.txtCYGNormModule.Text = String.Format("{0:F4}", cylinderGear.BasicParams.NormModule);
                frmCYGParams.txtHelixAngle.Text = String.Format("{0:F4}", cylinderGear.BasicParams.HelixAngle);
                frmCYGParams.txtCYGPressAngle.Text = String.Format("{0:F4}", cylinderGear.BasicParams.PressAngle);
                frmCYGParams.txtCYGFaceWidth.Text = String.Format("{0:F4}", cylinderGear.BasicParams.FaceWidth);
                frmCYGParams.txtCYGAddenModifier.Text = String.Format("{0:F4}", cylinderGear.BasicParams.AddendumModifier);
                frmCYGParams.txtTipCircleDiam.Text = String.Format("{0:F4}", cylinderGear.BasicParams.TipCircleDiam);
                frmCYGParams.txtRootCircleDiam.Text = String.Format("{0:F4}", cylinderGear.BasicParams.RootCircleDiam);
                // The segment-gear check box and the interval string travel together; the string
                // is copied as stored, with no parsing here.
                frmCYGParams.chkSegmentGear.Checked = cylinderGear.BasicParams.IsSegmentGear;
                frmCYGParams.txtIntervalNo.Text = cylinderGear.BasicParams.SegmentIntervalsToothNo;

                // The switch has no default, so a standard outside these four leaves every quality
                // radio button in whatever state the dialog already had.
                switch (cylinderGear.BasicParams.QualityStandard)
                {
                    case CYGQualityStandard.AGMA:
                        frmCYGParams.rdoAGMA.Checked = true;
                        break;
                    case CYGQualityStandard.DIN:
                        frmCYGParams.rdoDIN.Checked = true;
                        break;
                    case CYGQualityStandard.ISO:
                        frmCYGParams.rdoISO.Checked = true;
                        break;
                    case CYGQualityStandard.JIS:
                        frmCYGParams.rdoJIS.Checked = true;
                        break;
                }
                // The grade is shown as its ToString() text, independent of which standard radio
                // button was chosen.
                frmCYGParams.txtGrade.Text = cylinderGear.BasicParams.QualityGrade.ToString();

                // A spur gear only checks the spur button; helix direction is read only for
                // non-spur gears, and a direction that is neither Left nor Right checks no helix
                // button.
                if (cylinderGear.BasicParams.GearType == CYGearType.Spur)
                {
                    frmCYGParams.rdoSpur.Checked = true;
                }
                else
                {
                    if (cylinderGear.BasicParams.HelixDirection == CYGearHelixDirection.Left)
                    {
                        frmCYGParams.rdoLeftHelix.Checked = true;
                    }
                    else if (cylinderGear.BasicParams.HelixDirection == CYGearHelixDirection.Right)
                    {
                        frmCYGParams.rdoRightHelix.Checked = true;
                    }
                }

                // Orientation and unit switches also have no default, so unknown values leave
                // those radio groups unchanged.
                switch (cylinderGear.BasicParams.Orientation)
                {
                    case CYGearOrientation.External:
                        frmCYGParams.rdoExtGear.Checked = true;
                        break;
                    case CYGearOrientation.Internal:
                        frmCYGParams.rdoIntGear.Checked = true;
                        break;
                }

                switch (cylinderGear.BasicParams.Unit)
                {
                    case CYGearUnit.MM:
                        frmCYGParams.rdoMM.Checked = true;
                        break;
                    case CYGearUnit.INCH:
                        frmCYGParams.rdoInch.Checked = true;
                        break;
                }

                //Pitch measurement & evaluation parameters
                frmCYGParams.chkCYGPitchMeasureNow.Checked = mesCylGear.measFeatures.featPitch.MeasureNow;
                // Pitch settings are read from the measurement object mesCylGear, not from the
                // geometry object, so geometry and measurement plans are filled from two separate
                // sources.
                frmCYGParams.txtCYGPitchMeasDiam.Text = mesCylGear.measFeatures.featPitch.MeasDiameter.ToString();
                frmCYGParams.txtCYGPitchMeasZCoord.Text = mesCylGear.measFeatures.featPitch.MeasZCoord.ToString();
                frmCYGParams.txtCYGPlotMagnPitchErr.Text = mesCylGear.measFeatures.featPitch.EvaParams.PlotMagnPitch.ToString();
                frmCYGParams.txtCYGPlotMagnRunoutErr.Text = mesCylGear.measFeatures.featPitch.EvaParams.PlotMagnRunout.ToString();
                frmCYGParams.txtCYGPitchEvalTolCumError.Text = mesCylGear.measFeatures.featPitch.EvaParams.TolCumPitchError.ToString();
                frmCYGParams.txtCYGPitchEvalTolIndError.Text = mesCylGear.measFeatures.featPitch.EvaParams.TolIndPitchError.ToString();
                frmCYGParams.txtCYGPitchEvalTolAdjError.Text = mesCylGear.measFeatures.featPitch.EvaParams.TolAdjPitchError.ToString();
                frmCYGParams.txtCYGPitchEvalTolRunout.Text = mesCylGear.measFeatures.featPitch.EvaParams.TolRunout.ToString();
                frmCYGParams.txtCYGPitchEvalThickNominal.Text = mesCylGear.measFeatures.featPitch.EvaParams.ThickNom.ToString();
                frmCYGParams.txtCYGPitchEvalThickMax.Text = mesCylGear.measFeatures.featPitch.EvaParams.ThickMax.ToString();
                frmCYGParams.txtCYGPitchEvalThickMin.Text = mesCylGear.measFeatures.featPitch.EvaParams.ThickMin.ToString();
                frmCYGParams.txtCYGPitchEvalBallSize.Text = mesCylGear.measFeatures.featPitch.EvaParams.BallSize.ToString();
                frmCYGParams.txtCYGPitchEvalMaxDimOverBall.Text = mesCylGear.measFeatures.featPitch.EvaParams.MaxOverBall.ToString();
                frmCYGParams.txtCYGPitchEvalMinDimOverBall.Text = mesCylGear.measFeatures.featPitch.EvaParams.MinOverBall.ToString();

                //Profile measurement & evaluation parameters
                frmCYGParams.chkCYGProfileMeasureNow.Checked = mesCylGear.measFeatures.featProfile.MeasureNow;
                // Assigning a NumericUpDown Value outside its Minimum to Maximum range throws
                // ArgumentOutOfRangeException, so the stored tooth count must fit the limits set
                // on this control.
                frmCYGParams.numProfTeethNum.Value = mesCylGear.measFeatures.featProfile.TeethNumber;
                // The count and the tooth list are filled independently; nothing here checks that
                // the list holds that many entries.
                frmCYGParams.txtCYGProfileMeasEditToothNo.Text = mesCylGear.measFeatures.featProfile.TeethList;
                frmCYGParams.txtCYGProfileMeasStartDiam.Text = mesCylGear.measFeatures.featProfile.StartDiameter.ToString();
                frmCYGParams.txtCYGProfileMeasEndDiam.Text = mesCylGear.measFeatures.featProfile.EndDiameter.ToString();
                frmCYGParams.txtCYGProfileMeasZCoord.Text = mesCylGear.measFeatures.featProfile.ZCoordMeas.ToString();
                frmCYGParams.txtCYGProfileEvalStartRange.Text = mesCylGear.measFeatures.featProfile.EvaParams.StartEvalRange.ToString();
                frmCYGParams.txtCYGProfileEvalEndRange.Text = mesCylGear.measFeatures.featProfile.EvaParams.EndEvalRange.ToString();
                frmCYGParams.txtCYGProfileEvalTolTotalDev.Text = mesCylGear.measFeatures.featProfile.EvaParams.TolTotalDev.ToString();
                frmCYGParams.txtCYGProfileEvalTolAngDev.Text = mesCylGear.measFeatures.featProfile.EvaParams.TolAngleDev.ToString();
                frmCYGParams.txtCYGProfileEvalTolFormDev.Text = mesCylGear.measFeatures.featProfile.EvaParams.TolFormDev.ToString();
                frmCYGParams.txtCYGProfileEvalTolProfError.Text = mesCylGear.measFeatures.featProfile.EvaParams.TolProfError.ToString();
                frmCYGParams.txtCYGProfileEvalMagnRange.Text = mesCylGear.measFeatures.featProfile.EvaParams.MagnRange.ToString();
                frmCYGParams.txtCYGProfileEvalMagnDev.Text = mesCylGear.measFeatures.featProfile.EvaParams.MagnDev.ToString();
                frmCYGParams.txtCYGProfileEvalMaxCrown.Text = mesCylGear.measFeatures.featProfile.EvaParams.MaxCrown.ToString();
                frmCYGParams.txtCYGProfileEvalMinCrown.Text = mesCylGear.measFeatures.featProfile.EvaParams.MinCrown.ToString();
                // The crown check box decides crown evaluation; the crown limits above are filled
                // even when it is off.
                frmCYGParams.chkCYGProfileEvalCrown.Checked = mesCylGear.measFeatures.featProfile.EvaParams.EvalCrown;

                //Helix measurement & evaluation parameters
                frmCYGParams.chkCYGHelixMeasureNow.Checked = mesCylGear.measFeatures.featHelix.MeasureNow;
                // Same NumericUpDown range rule as for profile teeth applies to the helix tooth
                // count.
                frmCYGParams.numHelixTeethNum.Value = mesCylGear.measFeatures.featHelix.TeethNumber;
                frmCYGParams.txtCYGHelixMeasEditToothNo.Text = mesCylGear.measFeatures.featHelix.TeethList;
                frmCYGParams.txtCYGHelixMeasStartZCoord.Text = mesCylGear.measFeatures.featHelix.StartZCoord.ToString();
                frmCYGParams.txtCYGHelixMeasEndZCoord.Text = mesCylGear.measFeatures.featHelix.EndZCoord.ToString();
                frmCYGParams.txtCYGHelixMeasDiam.Text = mesCylGear.measFeatures.featHelix.MeasDiameter.ToString();
                frmCYGParams.txtCYGHelixEvalStartRange.Text = mesCylGear.measFeatures.featHelix.EvaParams.StartEvalRange.ToString();
                frmCYGParams.txtCYGHelixEvalEndRange.Text = mesCylGear.measFeatures.featHelix.EvaParams.EndEvalRange.ToString();
                frmCYGParams.txtCYGHelixEvalTolTotalDev.Text = mesCylGear.measFeatures.featHelix.EvaParams.TolTotalDev.ToString();
                frmCYGParams.txtCYGHelixEvalTolAngDev.Text = mesCylGear.measFeatures.featHelix.EvaParams.TolAngleDev.ToString();
                frmCYGParams.txtCYGHelixEvalTolFormDev.Text = mesCylGear.measFeatures.featHelix.EvaParams.TolFormDev.ToString();
                // The lead-error text box is fed from TolHelixError.
                frmCYGParams.txtCYGHelixEvalTolLeadError.Text = mesCylGear.measFeatures.featHelix.EvaParams.TolHelixError.ToString();
                frmCYGParams.txtCYGHelixEvalMagnRange.Text = mesCylGear.measFeatures.featHelix.EvaParams.MagnRange.ToString();
                frmCYGParams.txtCYGHelixEvalMagnDev.Text = mesCylGear.measFeatures.featHelix.EvaParams.MagnDev.ToString();
                frmCYGParams.txtCYGHelixEvalMaxCrown.Text = mesCylGear.measFeatures.featHelix.EvaParams.MaxCrown.ToString();
                frmCYGParams.txtCYGHelixEvalMinCrown.Text = mesCylGear.measFeatures.featHelix.EvaParams.MinCrown.ToString();
                frmCYGParams.chkCYGHelixEvalCrown.Checked = mesCylGear.measFeatures.featHelix.EvaParams.EvalCrown;

                //Tip&Root measurement & evaluation parameters
                frmCYGParams.chkCYGTipRootMeasureNow.Checked = mesCylGear.measFeatures.featTipRoot.MeasureNow;
                // Tip and root each carry their own tooth count, tooth list, diameter, Z position
                // and upper and lower tolerances, and both counts go into NumericUpDown controls
                // with the same range rule.
                frmCYGParams.numTipTeethNo.Value = mesCylGear.measFeatures.featTipRoot.TipTeethNumber;
                frmCYGParams.txtTipTeethNo.Text = mesCylGear.measFeatures.featTipRoot.TipTeethList;
                frmCYGParams.txtCYGTipDiam.Text = mesCylGear.measFeatures.featTipRoot.TipDiamCircle.ToString();
                frmCYGParams.txtCYGTipZCoord.Text = mesCylGear.measFeatures.featTipRoot.TipMeasZCoord.ToString();
                frmCYGParams.txtCYGTipUpperTol.Text = mesCylGear.measFeatures.featTipRoot.TipUpperTol.ToString();
                frmCYGParams.txtCYGTipLowerTol.Text = mesCylGear.measFeatures.featTipRoot.TipLowerTol.ToString();
                frmCYGParams.numRootTeethNo.Value = mesCylGear.measFeatures.featTipRoot.RootTeethNumber;
                frmCYGParams.txtRootTeethNo.Text = mesCylGear.measFeatures.featTipRoot.RootTeethList;
                frmCYGParams.txtCYGRootDiam.Text = mesCylGear.measFeatures.featTipRoot.RootDiamCircle.ToString();
                frmCYGParams.txtCYGRootZCoord.Text = mesCylGear.measFeatures.featTipRoot.RootMeasZCoord.ToString();
                frmCYGParams.txtCYGRootUpperTol.Text = mesCylGear.measFeatures.featTipRoot.RootUpperTol.ToString();
                frmCYGParams.txtCYGRootLowerTol.Text = mesCylGear.measFeatures.featTipRoot.RootLowerTol.ToString();

                //Plot Information
                frmCYGParams.txtPartNumber.Text = evaCylGear.plotInfo.PartNumber;
                // The part-machine text box shows ProgramNo.
                frmCYGParams.txtPartMachineNo.Text = evaCylGear.plotInfo.ProgramNo;
                frmCYGParams.txtNotation.Text = evaCylGear.plotInfo.Notation;
                frmCYGParams.txtInspector.Text = evaCylGear.plotInfo.Inspector;
                frmCYGParams.txtMachineID.Text = evaCylGear.plotInfo.MachineID;
                frmCYGParams.txtSerialNumber.Text = evaCylGear.plotInfo.SerialNumber;
                frmCYGParams.txtDrawingNo.Text = evaCylGear.plotInfo.DrawingNo;
                frmCYGParams.txtDateTime.Text = evaCylGear.plotInfo.DateTime;

                // Show is non-modal, so this handler returns at once and the dialog's own code
                // handles acceptance and clearing the flag.
                frmCYGParams.Show();
            }

            // Spiral bevel gear
            if (gearType == GearType.SpiralBevelGear)
            {
                // Comma-joined topography tooth numbers built further down for the text box.
                string RowAndColumn;        //Teeth list string
                int i;

                // Reuses the recorded bevel dialog if present; unlike the cylindrical branch the
                // flag is raised only when a new dialog is built, and raised again after Show.
                if (isModifyDlgOpened && frmBVGParams != null)
                {
                    frmBVGParams.Show();
                }
                else
                {
                    frmBVGParams = new FormGearParams(this);
                    isModifyDlgOpened = true;
                }
                // nCallingDlg is set to 0 here; the dialog may be opened from other places with
                // other values.
                frmBVGParams.nCallingDlg = 0;
                // Clearing and re-adding leaves exactly the basic, pitch and topography tabs in
                // this order, hiding any other tab the dialog defines.
                frmBVGParams.tabCtrlParams.TabPages.Clear();
                frmBVGParams.tabCtrlParams.TabPages.Add(frmBVGParams.tabPageBasicParameters);
                frmBVGParams.tabCtrlParams.TabPages.Add(frmBVGParams.tabPagePitch);
                frmBVGParams.tabCtrlParams.TabPages.Add(frmBVGParams.tabPageTopography);

                //Basic Geometric Parameters
                frmBVGParams.txtNumberOfTeeth.Text = ((BevelGear)bevelGears[0]).BasicParams.ToothNum.ToString();
                frmBVGParams.txtNormModule.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.NormModule);
                frmBVGParams.txtMeanSpiralAngle.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.MeanSpiralAngle);
                frmBVGParams.txtToothWidth.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.ToothWidth);
                // The pitch-cone distance box shows OuterPitchConeDist.
                frmBVGParams.txtPitchConeDist.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.OuterPitchConeDist);
                // Each of the pitch, root and face cones is shown as a half angle plus the Z
                // coordinate of its apex, all with four decimals.
                frmBVGParams.txtHalfPitchConeAng.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.ConePitch.halfAngle);
                frmBVGParams.txtZCoordOfPitchCome.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.ConePitch.zCoordOfApex);
                frmBVGParams.txtHalfRootConeAng.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.ConeRoot.halfAngle);
                frmBVGParams.txtZCoordOfRootCone.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.ConeRoot.zCoordOfApex);
                frmBVGParams.txtHalfFaceConeAng.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.ConeFace.halfAngle);
                frmBVGParams.txtZCoordOfFaceCone.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.ConeFace.zCoordOfApex);
                frmBVGParams.txtMountingDist.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.MountingDist);
                frmBVGParams.txtDiffAngle.Text = String.Format("{0:F4}", ((BevelGear)bevelGears[0]).BasicParams.DifferenceAngle);
                frmBVGParams.chkConvexOnRightSide.Checked = ((BevelGear)bevelGears[0]).BasicParams.IsConvexOnRightSide;

                // The standard and quality number are stored on dialog properties as well as in
                // the radio buttons and grade box, so the dialog keeps them even if the controls
                // are changed.
                frmBVGParams.EvalStandard = ((BevelGear)bevelGears[0]).BasicParams.EvalStandard;
                frmBVGParams.QualityNumberCV = ((BevelGear)bevelGears[0]).BasicParams.QualityNumber;

                // No default case: an EvaluationStandards value other than these three checks no
                // standard radio button.
                switch (((BevelGear)bevelGears[0]).BasicParams.EvalStandard)
                {
                    case EvaluationStandards.AGMA2009:
                        frmBVGParams.rdoAGMA2009.Checked = true;
                        break;
                    case EvaluationStandards.AGMA290:
                        frmBVGParams.rdoAGMA290.Checked = true;
                        break;
                    case EvaluationStandards.DIN3965:
                        frmBVGParams.rdoDIN3965.Checked = true;
                        break;
                }
                frmBVGParams.txtGrade.Text = ((BevelGear)bevelGears[0]).BasicParams.QualityNumber.ToString();

                // Combo indexes follow the item order in the dialog: 0 is Spiral and 1 is Hypoid;
                // other types leave the selection as it was.
                switch (((BevelGear)bevelGears[0]).BasicParams.GearType)
                {
                    case SpiralBevelType.Spiral:
                        frmBVGParams.cboGearType.SelectedIndex = 0;
                        break;
                    case SpiralBevelType.Hypoid:
                        frmBVGParams.cboGearType.SelectedIndex = 1;
                        break;
                }
                // Orientation uses index 0 for External and 1 for Internal, and any other value
                // leaves the combo unchanged.
                if (((BevelGear)bevelGears[0]).BasicParams.Orientation == GearOrientation.External)
                {
                    frmBVGParams.cboGearOrientation.SelectedIndex = 0;
                }
                else if (((BevelGear)bevelGears[0]).BasicParams.Orientation == GearOrientation.Internal)
                {
                    frmBVGParams.cboGearOrientation.SelectedIndex = 1;
                }
                // The units combo lists mm first (index 0) and inch second (index 1), as
                // FormGearParams reads it back.
                if (((BevelGear)bevelGears[0]).BasicParams.Unit == BevelUnit.MM)
                {
                    frmBVGParams.cboUnits.SelectedIndex = 0;
                }
                else if (((BevelGear)bevelGears[0]).BasicParams.Unit == BevelUnit.INCH)
                {
                    frmBVGParams.cboUnits.SelectedIndex = 1;
                }

                //Master related stuff
                frmBVGParams.txtMasterFlankFile.Text = ((BevelGear)bevelGears[0]).MasterFlk.GleasonFile;
                frmBVGParams.UpdateListView(((BevelGear)bevelGears[0]).MasterFlk);
                //Pitch/Runout stuff
                frmBVGParams.chkCYGPitchMeasureNow.Checked = mesBevel.measFeatures.featPitch.MeasureNow;
                frmBVGParams.txtPitchMeasConvexRow.Text = mesBevel.measFeatures.featPitch.RowInMasterGridConvex.ToString();
                frmBVGParams.txtPitchMeasConvexCol.Text = mesBevel.measFeatures.featPitch.ColInMasterGridConvex.ToString();
                frmBVGParams.txtPitchMeasConcaveRow.Text = mesBevel.measFeatures.featPitch.RowInMasterGridConcave.ToString();
                frmBVGParams.txtPitchMeasConcaveCol.Text = mesBevel.measFeatures.featPitch.ColInMasterGridConcave.ToString();
                // Pitch tolerances are paired CV and CC values for convex and concave flanks;
                // runout has a single total value.
                frmBVGParams.txtPitchEvalPlotMagn.Text = mesBevel.measFeatures.featPitch.EvaParams.PlotMagnication.ToString();
                frmBVGParams.txtPitchEvalTolTotalIndexVariationCV.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCV.ToString();
                frmBVGParams.txtPitchEvalTolTotalIndexVariationCC.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.totalIndexVariationCC.ToString();
                frmBVGParams.txtPitchEvalTolAdjacentPitchVariationCV.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.adjacentPitchVariationCV.ToString();
                frmBVGParams.txtPitchEvalTolAdjacentPitchVariationCC.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.adjacentPitchVariationCC.ToString();
                frmBVGParams.txtPitchEvalTolPitchVariationCV.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.pitchVariationCV.ToString();
                frmBVGParams.txtPitchEvalTolPitchVariationCC.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.pitchVariationCC.ToString();
                frmBVGParams.txtPitchEvalTolSpacingVariationCV.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.spacingVariationCV.ToString();
                frmBVGParams.txtPitchEvalTolSpacingVariationCC.Text = mesBevel.measFeatures.featPitch.EvaParams.tolPitch.spacingVariationCC.ToString();
                frmBVGParams.txtPitchEvalTolRunout.Text = mesBevel.measFeatures.featPitch.EvaParams.tolRunout.totalRunoutErr.ToString();

                //Topography related stuff
                switch (mesBevel.measFeatures.featTopograph.Flank)
                {
                    case FlankMode.BothFlanks:
                        frmBVGParams.cboTopoMeasFlankSel.SelectedIndex = 0;
                        break;
                    case FlankMode.ConvexFlank:
                        frmBVGParams.cboTopoMeasFlankSel.SelectedIndex = 1;
                        break;
                    case FlankMode.ConcaveFlank:
                        frmBVGParams.cboTopoMeasFlankSel.SelectedIndex = 2;
                        break;
                }
                // Builds a comma-joined list with no trailing comma, for example TeethNumbers {3,
                // 10, 17} gives "3,10,17", and an empty array leaves the string empty.
                RowAndColumn = "";
                for (i = 0; i < mesBevel.measFeatures.featTopograph.TeethNumbers.Length; i++)
                {
                    if (i == 0)
                    {
                        RowAndColumn += mesBevel.measFeatures.featTopograph.TeethNumbers[i].ToString();
                    }
                    else
                    {
                        RowAndColumn += ("," + mesBevel.measFeatures.featTopograph.TeethNumbers[i].ToString());
                    }
                }
                frmBVGParams.chkTopoMeasureNow.Checked = mesBevel.measFeatures.featTopograph.MeasureNow;
                // The count goes into a NumericUpDown with the usual range rule, and the list text
                // is built from the array, so the two can differ in length.
                frmBVGParams.numTopoTeethNum.Value = mesBevel.measFeatures.featTopograph.NumOfTeeth;
                frmBVGParams.txtTopoMeasTeethNum.Text = RowAndColumn;
                frmBVGParams.txtTopoPlotMagn.Text = mesBevel.measFeatures.featTopograph.EvalParams.PlotMagnication.ToString();
                // Topography tolerances are convex and concave pairs for total deviation, the
                // lines at face and root, and the profiles at toe and heel.
                frmBVGParams.txtTopoTotalDevCV.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.totalDeviationCV.ToString();
                frmBVGParams.txtTopoTotalDevCC.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.totalDeviationCC.ToString();
                frmBVGParams.txtTopoLineAtFaceCV.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtFaceCV.ToString();
                frmBVGParams.txtTopoLineAtFaceCC.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtFaceCC.ToString();
                frmBVGParams.txtTopoLineAtRootCV.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtRootCV.ToString();
                frmBVGParams.txtTopoLineAtRootCC.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.lineAtRootCC.ToString();
                frmBVGParams.txtTopoProfileAtToeCV.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtToeCV.ToString();
                frmBVGParams.txtTopoProfileAtToeCC.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtToeCC.ToString();
                frmBVGParams.txtTopoProfileAtHeelCV.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtHeelCV.ToString();
                frmBVGParams.txtTopoProfileAtHeelCC.Text = mesBevel.measFeatures.featTopograph.EvalParams.Tolerance.profileAtHeelCC.ToString();

                frmBVGParams.Show();
                isModifyDlgOpened = true;
            }
        }

        /// <summary>
        /// Returns evenly spaced 1-based tooth numbers starting at tooth 1. For ToothNum 20 and
        /// ToothNumToMeas 4, Ratio is 5 and the result is "1,6,11,16". For ToothNum 10 and 4, Ratio
        /// is 2.5 and the values 3.5 and 8.5 round to even through Convert.ToInt32, giving
        /// "1,4,6,8".
        /// </summary>
        private string CalcTeethListString(int ToothNumToMeas, int ToothNum)
        {
            string RowAndColumn;        //Teeth list string
            string TeethListString;
            int i;

            // Double division means a ToothNumToMeas of 0 gives an infinite Ratio instead of an
            // exception; the loop then never runs, so the result is still an empty string.
            double Ratio = (double)ToothNum / (double)ToothNumToMeas;

            // The first entry is always tooth 1; the comma after it is added only when more
            // entries will follow.
            if (ToothNumToMeas > 1)
            {
                TeethListString = "1,";
            }
            else if (ToothNumToMeas == 1)
            {
                TeethListString = "1";
            }
            else
            {
                TeethListString = "";
            }

            // Entry i is round(i * Ratio + 1); only the last index omits the trailing comma, so
            // the list never ends with a separator.
            for (i = 1; i < ToothNumToMeas; i++)
            {
                if (i != (ToothNumToMeas - 1))
                {
                    RowAndColumn = String.Format("{0},", Convert.ToInt32(i * Ratio + 1));
                }
                else
                {
                    RowAndColumn = String.Format("{0}", Convert.ToInt32(i * Ratio + 1));
                }
                TeethListString += RowAndColumn;
            }

            return TeethListString;
        }

        private void alignmentCreationToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Same busy and open-dialog guard as the parameter handler.
            if (isExecuting || isPcdmisLoading || isAlignDlgOpened || isMeasureDlgOpened ||
                isAnalysisDlgOpened || isModifyDlgOpened || isNewFileDlgOpened)
            {
                return;
            }

            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            // The prompt is posted to the status label before the file check, so it shows even
            // when the error box follows.
            lblMessage.Text = rm.GetString("InputAlignParams");

            //************************ Creation of alignment file ************************
            if (true == isFileOpened)
            {
                // The alignment file is built only with a part file loaded.
                BuildAlignFile();
            }
            else
            {
                MessageBox.Show(rm.GetString("NoFileOpenedError"));
            }
        }

        /*
          This subfunction responds to data display request.
         */
		private void dataViewerToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Lighter guard than the other menus: the viewer opens even while a parameter,
			// alignment, measurement or analysis dialog is up, and it returns silently with no
			// file loaded.
			if (isExecuting || isPcdmisLoading || !isFileOpened)
			{
				return;
			}

            //****************** Show data viewer ******************
            if (gearType == GearType.CylGear)
            {
                // A new viewer is created on every click, so several viewers can be open at once.
                FormDataViewer frmDataViewer = new FormDataViewer(this);

                // gearType 0 marks a cylindrical gear in the viewer and matches the first argument
                // of the Display call below.
                frmDataViewer.gearType = 0;

                // Three feature types for cylindrical gears; index 0 is Pitch/Runout, which the
                // initial display shows.
                frmDataViewer.cboTFeatType.Items.Clear();
                frmDataViewer.cboTFeatType.Items.Add("Pitch/Runout");
                frmDataViewer.cboTFeatType.Items.Add("Profile");
                frmDataViewer.cboTFeatType.Items.Add("Helix/Lead");
                frmDataViewer.cboTFeatType.SelectedIndex = 0;

                // Cylindrical flanks are BOTH, LEFT and RIGHT; the bevel branch uses CV and CC in
                // the same positions.
                frmDataViewer.cboTFlank.Items.Clear();
                frmDataViewer.cboTFlank.Items.Add("BOTH");
                frmDataViewer.cboTFlank.Items.Add("LEFT");
                frmDataViewer.cboTFlank.Items.Add("RIGHT");
                frmDataViewer.cboTFlank.SelectedIndex = 0;

                // The tooth combo starts with only "All".
                frmDataViewer.cboTToothNo.Items.Clear();
                frmDataViewer.cboTToothNo.Items.Add("All");
                frmDataViewer.cboTToothNo.SelectedIndex = 0;

                // Tooth count and the profile and helix tooth lists are passed to the viewer as
                // stored.
                frmDataViewer.TeethNum = this.cylinderGear.BasicParams.ToothNum;
                frmDataViewer.profileTeethList = this.mesCylGear.measFeatures.featProfile.TeethList;
                frmDataViewer.helixTeethList = this.mesCylGear.measFeatures.featHelix.TeethList;

                frmDataViewer.Show();
                //Display the data in the first tab
                if ((null != mesCylGear) && (null != mesCylGear.measFeatures))
                {
                    // Draws the first feature type, first flank and first tooth entry after the
                    // form is shown.
                    frmDataViewer.Display(0, 0, 0, 0);
                }
            }

            if (gearType == GearType.SpiralBevelGear)
            {
                FormDataViewer frmDataViewer = new FormDataViewer(this);

                // gearType 1 marks the spiral bevel layout, with Pitch/Runout and Topography as
                // feature types.
                frmDataViewer.gearType = 1;

                frmDataViewer.cboTFeatType.Items.Clear();
                frmDataViewer.cboTFeatType.Items.Add("Pitch/Runout");
                frmDataViewer.cboTFeatType.Items.Add("Topography");
                frmDataViewer.cboTFeatType.SelectedIndex = 0;

                frmDataViewer.cboTFlank.Items.Clear();
                frmDataViewer.cboTFlank.Items.Add("BOTH");
                frmDataViewer.cboTFlank.Items.Add("CV");
                frmDataViewer.cboTFlank.Items.Add("CC");
                frmDataViewer.cboTFlank.SelectedIndex = 0;

                frmDataViewer.cboTToothNo.Items.Clear();
                frmDataViewer.cboTToothNo.Items.Add("All");
                frmDataViewer.cboTToothNo.SelectedIndex = 0;
                
                // The bevel tooth count again comes from the first bevelGears element cast to
                // BevelGear.
                frmDataViewer.TeethNum = ((BevelGear)bevelGears[0]).BasicParams.ToothNum;
                // The viewer gets the topography tooth numbers as an integer array, whereas the
                // cylindrical branch passes tooth lists as strings.
                frmDataViewer.topoTeethList = mesBevel.measFeatures.featTopograph.TeethNumbers;

                frmDataViewer.Show();
                //Display the data in the first tab
                if ((null != mesBevel) && (null != mesBevel.measFeatures))
                {
                    // Shows the first view for a bevel gear, with the leading 1 matching the
                    // viewer's gearType.
                    frmDataViewer.Display(1, 0, 0, 0);
                }
            }
		}
    }
}
