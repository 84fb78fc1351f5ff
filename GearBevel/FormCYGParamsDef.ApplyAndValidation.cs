/*
 * Collects the cylindrical gear definition from this dialog's tabs, checks it, and hands it to
 * whichever window opened the dialog. The check-box and radio handlers switch groups of inputs on
 * and off, and the shared text handler marks each text box as filled or empty in its Tag.
 * ValidateAll combines those Tag flags to enable OK and Apply. On OK or Apply, TryApply runs
 * OnApply, which parses each tab present in the tab control into basicCylParams, measFeature and
 * plotInfo. It then copies them to the main form, the new-data form or the evaluation form, chosen
 * by nCallingDlg.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using RalraNor.Gear.CylinderGear.Lib;

namespace RalraNor.Gear
{
  public partial class FormCYGParamsDef : System.Windows.Forms.Form
  {

    private void chkSegmentGear_CheckedChanged(object sender, System.EventArgs e)
    {
      // The segment settings group can only be edited while the box is checked. Apply is switched
      // on here, but ValidateAll's last step sets it again from the OK button's state, so a form
      // with empty required fields still leaves Apply disabled.
      CheckBox ckbCheck = (CheckBox)sender;
      this.grpSegSetting.Enabled = ckbCheck.Checked;
      btnApply.Enabled = true;
      ValidateAll();
    }

    private void rdoSpur_CheckedChanged(object sender, System.EventArgs e)
    {
      // A spur gear has no helix angle, so its input is greyed out. The left and right helix
      // handlers below turn it back on when either of them becomes checked.
      RadioButton rdoSpur = (RadioButton)sender;
      if (rdoSpur.Checked)
      {
        this.lblHelixAng.Enabled = false;
        this.txtHelixAngle.Enabled = false;
      }
      else
      {
        this.lblHelixAng.Enabled = true;
        this.txtHelixAngle.Enabled = true;
      }
    }

    private void rdoLeftHelix_CheckedChanged(object sender, System.EventArgs e)
    {
      // This runs on both check and uncheck, so the helix angle input follows whichever helix
      // direction is currently selected.
      RadioButton rdoLeftHelix = (RadioButton)sender;
      if (rdoLeftHelix.Checked)
      {
        this.lblHelixAng.Enabled = true;
        this.txtHelixAngle.Enabled = true;
      }
      else
      {
        this.lblHelixAng.Enabled = false;
        this.txtHelixAngle.Enabled = false;
      }
    }

    private void rdoRightHelix_CheckedChanged(object sender, System.EventArgs e)
    {
      // This mirrors the left helix handler; selecting either direction makes the helix angle
      // editable.
      RadioButton rdoRightHelix = (RadioButton)sender;
      if (rdoRightHelix.Checked)
      {
        this.lblHelixAng.Enabled = true;
        this.txtHelixAngle.Enabled = true;
      }
      else
      {
        this.lblHelixAng.Enabled = false;
        this.txtHelixAngle.Enabled = false;
      }
    }

    private void btnClose_Click(object sender, System.EventArgs e)
    {
      // The main form and, when the dialog was opened from another form, that parent are taken
      // before Close is called. The parent is shown again after this dialog goes away, and the
      // main form's flags are cleared so it no longer treats the modify dialog as open.
      FormMain frmMain = (FormMain)MdiParent;
      Form frmParent = null;
      // When the main form opened the dialog there is no separate parent to bring back, so
      // frmParent stays null and nothing is shown.
      if (nCallingDlg != SpiralGear.Lib.SCGCallingDialog.MainForm)
      {
        frmParent = this.parentForm;
      }

      this.Close();
      if (frmParent != null)
      {
        frmParent.Show();
      }
      frmMain.isModifyDlgOpened = false;
      frmMain.frmCYGParams = null;
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      // OK closes the dialog only when TryApply succeeds. On a parse error or a failed check, the
      // dialog stays open so the user can correct the input.
      FormMain frmMain = (FormMain)MdiParent;
      Form frmParent = this.parentForm;
      if (!TryApply())
      {
        return;
      }
      this.Close();
      if (frmParent != null)
      {
        // A parent is shown again only for the non-main-form callers, which matches the Close
        // button's behaviour.
        if (nCallingDlg != SpiralGear.Lib.SCGCallingDialog.MainForm)
        {
          frmParent.Show();
        }
      }

      // These flags are reset only on a successful apply, after the dialog has closed.
      frmMain.isModifyDlgOpened = false;
      frmMain.frmCYGParams = null;

    }

    private void chkCYGPitchMeasureNow_CheckedChanged(object sender, System.EventArgs e)
    {
      // The measurement and evaluation groups for pitch are enabled together. ValidateAll only
      // checks their fields while this box is checked, and OnApply only parses them then.
      CheckBox chkMeasureNow = (CheckBox)sender;
      if (chkMeasureNow.Checked)
      {
        this.grpCYGPitchMeas.Enabled = true;
        this.grpCYGPitchEval.Enabled = true;
      }
      else
      {
        this.grpCYGPitchMeas.Enabled = false;
        this.grpCYGPitchEval.Enabled = false;
      }
    }

    private void chkCYGProfileMeasureNow_CheckedChanged(object sender, System.EventArgs e)
    {
      // Turning this off greys out the profile groups and removes their fields from ValidateAll.
      // OnApply still parses the profile tab whenever it is present, whatever this box's state.
      CheckBox chkMeasureNow = (CheckBox)sender;
      if (chkMeasureNow.Checked)
      {
        this.grpCYGProfileMeas.Enabled = true;
        this.grpCYGProfileEval.Enabled = true;
      }
      else
      {
        this.grpCYGProfileMeas.Enabled = false;
        this.grpCYGProfileEval.Enabled = false;
      }
    }

    private void chkCYGHelixMeasureNow_CheckedChanged(object sender, System.EventArgs e)
    {
      // This works like the profile switch. While the box is unchecked the helix fields are
      // ignored by ValidateAll, but OnApply still parses them.
      CheckBox chkMeasureNow = (CheckBox)sender;
      if (chkMeasureNow.Checked)
      {
        this.grpCYGHelixMeas.Enabled = true;
        this.grpCYGHelixEval.Enabled = true;
      }
      else
      {
        this.grpCYGHelixMeas.Enabled = false;
        this.grpCYGHelixEval.Enabled = false;
      }
    }

    private void chkCYGTipRootMeasureNow_CheckedChanged(object sender, System.EventArgs e)
    {
      // Both tip-circle and root-circle parameter groups follow this single check box.
      CheckBox chkMeasureNow = (CheckBox)sender;
      if (chkMeasureNow.Checked)
      {
        this.grpCYGTipCircleMeasParams.Enabled = true;
        this.grpCYGRootCircleMeasParams.Enabled = true;
      }
      else
      {
        this.grpCYGTipCircleMeasParams.Enabled = false;
        this.grpCYGRootCircleMeasParams.Enabled = false;
      }
    }

    private void chkCYGProfileMeasEditToothNo_CheckedChanged(object sender, System.EventArgs e)
    {
      // The tooth list box can only be edited while partial measurement is checked. Its text is
      // read by OnApply as a comma-separated list of tooth numbers.
      CheckBox chkPartialMeas = (CheckBox)sender;
      if (chkPartialMeas.Checked)
      {
        this.txtCYGProfileMeasEditToothNo.Enabled = true;
      }
      else
      {
        this.txtCYGProfileMeasEditToothNo.Enabled = false;
      }
    }

    private void chkCYGHelixMeasEditToothNo_CheckedChanged(object sender, System.EventArgs e)
    {
      CheckBox chkPartialMeas = (CheckBox)sender;
      if (chkPartialMeas.Checked)
      {
        this.txtCYGHelixMeasEditToothNo.Enabled = true;
      }
      else
      {
        this.txtCYGHelixMeasEditToothNo.Enabled = false;
      }
    }

    private void chkCYGProfileEvalCrown_CheckedChanged(object sender, System.EventArgs e)
    {
      // The crown limit labels and text boxes are enabled as a set. OnApply reads both crown
      // values only when this box is checked.
      CheckBox chkEvalCrown = (CheckBox)sender;
      if (chkEvalCrown.Checked)
      {
        this.lblCYGProfileEvalMaxCrown.Enabled = true;
        this.lblCYGProfileEvalMinCrown.Enabled = true;
        this.txtCYGProfileEvalMaxCrown.Enabled = true;
        this.txtCYGProfileEvalMinCrown.Enabled = true;
      }
      else
      {
        this.lblCYGProfileEvalMaxCrown.Enabled = false;
        this.lblCYGProfileEvalMinCrown.Enabled = false;
        this.txtCYGProfileEvalMaxCrown.Enabled = false;
        this.txtCYGProfileEvalMinCrown.Enabled = false;
      }
    }

    private void chkCYGHelixEvalCrown_CheckedChanged(object sender, System.EventArgs e)
    {
      // This is the helix counterpart of the profile crown switch. ValidateAll adds both crown
      // fields to its check only while this is checked.
      CheckBox chkEvalCrown = (CheckBox)sender;
      if (chkEvalCrown.Checked)
      {
        this.lblCYGHelixEvalMaxCrown.Enabled = true;
        this.lblCYGHelixEvalMinCrown.Enabled = true;
        this.txtCYGHelixEvalMaxCrown.Enabled = true;
        this.txtCYGHelixEvalMinCrown.Enabled = true;
      }
      else
      {
        this.lblCYGHelixEvalMaxCrown.Enabled = false;
        this.lblCYGHelixEvalMinCrown.Enabled = false;
        this.txtCYGHelixEvalMaxCrown.Enabled = false;
        this.txtCYGHelixEvalMinCrown.Enabled = false;
      }
    }

    public static int GetToothNumberFromList(string str)
    {
      // Counts the entries in a comma-separated tooth list, counting empty entries too. For
      // example, "3,7,12" gives 3 and "3,,7" gives 3. Blank or all-whitespace input returns 0
      // before any split is done.
      int ToothNumber = 0;
      str = str.Trim();
      if (str == "")
      {
        return 0;
      }
      string[] strArr;
      char[] charArr = new char[] { ',' };
      // The split is capped at the trimmed length as its maximum number of pieces.
      strArr = str.Split(charArr, str.Length);
      ToothNumber = strArr.Length;
      return ToothNumber;
    }

    public static int GetToothNoFromString(string str, int index)
    {
      // Returns the tooth number at a zero-based position in a comma-separated list. For example,
      // "3, 7,12" with index 1 gives 7. An index past the last entry throws
      // IndexOutOfRangeException, and a non-numeric entry throws FormatException from Convert.
      char[] charArr = new char[] { ',' };
      string[] strArr = str.Split(charArr);
      return Convert.ToInt32(strArr[index].Trim());
    }

    private void txtCYGHelixMeasEditToothNo_TextChanged(object sender, System.EventArgs e)
    {
    }

    private void txtCYGProfileMeasEditToothNo_TextChanged(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Fill the memory with the parameters in the text box.
    /// </summary>
    /// <returns>
    /// false: wrong data is input
    /// true: operation is successful
    /// </returns>
    private bool OnApply()
    {
      // OnApply writes to this form's basicCylParams, measFeature and plotInfo, one tab at a time,
      // and only then to the parent chosen by nCallingDlg. Any text that Convert cannot parse
      // throws FormatException, which stops the method partway. TryApply reports that exception,
      // and the parent is then left untouched.
      Form frmParent = this.parentForm;

      // The resource strings supply the zero-teeth error messages and the unit labels shown in the
      // main form's status strip.
      ResourceManager resources = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

      ArrayList aryLeftFlankProfil = null;
      ArrayList aryRightFlankProfil = null;

      // Each section runs only if its tab page is still in the tab control. When a page has been
      // removed, the matching fields keep whatever values they held before.
      if (tabCtrlGearDef.TabPages.IndexOf(tabPageParams) != -1)
      {
        basicCylParams.ToothNum = Convert.ToInt32(txtCYGTeethNumber.Text);
        basicCylParams.NormModule = Convert.ToDouble(txtCYGNormModule.Text);
        basicCylParams.HelixAngle = Convert.ToDouble(txtHelixAngle.Text);
        basicCylParams.PressAngle = Convert.ToDouble(txtCYGPressAngle.Text);
        basicCylParams.FaceWidth = Convert.ToDouble(txtCYGFaceWidth.Text);
        basicCylParams.AddendumModifier = Convert.ToDouble(this.txtCYGAddenModifier.Text);
        basicCylParams.TipCircleDiam = Convert.ToDouble(this.txtTipCircleDiam.Text);
        basicCylParams.RootCircleDiam = Convert.ToDouble(this.txtRootCircleDiam.Text);

        // The gear type and the helix direction are derived together. A spur gear always gets
        // None. A helical gear gets Left or Right from the radio buttons, and None if neither is
        // checked.
        if (rdoSpur.Checked == true)
        {
          basicCylParams.GearType = CYGearType.Spur;
          basicCylParams.HelixDirection = CYGearHelixDirection.None;  // HelixDirection is a meaningless term for Spur gear.
        }
        else
        {
          basicCylParams.GearType = CYGearType.Helical;
          if (rdoLeftHelix.Checked == true)
          {
            basicCylParams.HelixDirection = CYGearHelixDirection.Left;
          }
          else if (rdoRightHelix.Checked == true)
          {
            basicCylParams.HelixDirection = CYGearHelixDirection.Right;
          }
          else
          {
            basicCylParams.HelixDirection = CYGearHelixDirection.None;
          }
        }

        if (rdoExtGear.Checked == true)
        {
          basicCylParams.Orientation = CYGearOrientation.ExternalGear;
        }
        else
        {
          basicCylParams.Orientation = CYGearOrientation.InternalGear;
        }

        if (rdoMM.Checked == true)
        {
          basicCylParams.Unit = CYGearUnit.Millimeter;
        }
        else
        {
          basicCylParams.Unit = CYGearUnit.Inch;
        }

        basicCylParams.QualityGrade = Convert.ToInt32(txtGrade.Text);

        // These are separate checks rather than an else chain. If none of the four buttons is
        // checked, QualityStandard keeps its earlier value.
        if (rdoAGMA.Checked)
        {
          basicCylParams.QualityStandard = CYGQualityStandard.AGMA;
        }
        if (rdoDIN.Checked)
        {
          basicCylParams.QualityStandard = CYGQualityStandard.DIN;
        }
        if (rdoISO.Checked)
        {
          basicCylParams.QualityStandard = CYGQualityStandard.ISO;
        }
        if (rdoJIS.Checked)
        {
          basicCylParams.QualityStandard = CYGQualityStandard.JIS;
        }

        // This check runs after the basic fields above have already been written into
        // basicCylParams. A false return therefore leaves them changed in that object, but they
        // are not passed on to any parent.
        if (basicCylParams.ToothNum <= 0)
        {
          MessageBox.Show("Invalid parameter is defined, Tooth number must be an integer larger than 0", "PC-DMIS Gear", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

        if (chkSegmentGear.Checked)
        {
          // The interval text is a comma-separated list of start-end pairs, such as "1-10, 11-20".
          // The first pair must start at tooth 1, and no pair may start after it ends. Taking
          // "1-10, 11-20" as a worked case: it passes as (1,10) and then (11,20), while "2-10"
          // fails on the first-segment rule.
          string strInput = txtIntervalNo.Text;
          char[] charArr1 = new char[] { ',' };
          char[] charArr2 = new char[] { '-' };
          strInput = strInput.Trim();
          string[] strEndToothArr = strInput.Split(charArr1);
          string[] strStartEndPair = null;
          string strSegment = "";
          try
          {
            for (int i = 0; i < strEndToothArr.Length; i++)
            {
              strSegment = strEndToothArr[i];
              strSegment = strSegment.Trim();
              strStartEndPair = strSegment.Split(charArr2);
              int nStartTooth = Convert.ToInt32(strStartEndPair[0]);
              // An entry with no '-' has only one piece, so indexing [1] throws. A non-numeric
              // piece throws from Convert. The catch below turns both cases into a message and a
              // false return.
              int nEndTooth = Convert.ToInt32(strStartEndPair[1]);
              if ((i == 0) && (nStartTooth != 1))
              {
                MessageBox.Show("Invalid tooth segment is defined, the start tooth index should be 1 in the first segment.", "PC-DMIS Gear", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
              }
              if (nStartTooth > nEndTooth)
              {
                MessageBox.Show("Invalid tooth segment is defined.", "PC-DMIS Gear", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
              }
            }
          }
          catch (System.Exception ex)
          {
            MessageBox.Show("Invalid tooth segment is defined, " + ex.Message, "PC-DMIS Gear");
            return false;
          }
        }

        // The segment flag and the raw interval text are stored even when the gear is not
        // segmented, so the text survives toggling the option.
        basicCylParams.IsSegmentGear = this.chkSegmentGear.Checked;
        basicCylParams.SegmentIntervalsToothNo = this.txtIntervalNo.Text;
      }

      if (tabCtrlGearDef.TabPages.IndexOf(tabPagePitch) != -1)
      {
        // The pitch MeasureNow flag is always stored. Its measurement and evaluation values are
        // parsed only when it is on, so disabled pitch fields may hold any text.
        measFeature.featPitch.MeasureNow = chkCYGPitchMeasureNow.Checked;
        if (chkCYGPitchMeasureNow.Checked)
        {
          measFeature.featPitch.MeasDiameter = Convert.ToDouble(this.txtCYGPitchMeasDiam.Text);
          measFeature.featPitch.MeasZCoord = Convert.ToDouble(this.txtCYGPitchMeasZCoord.Text);
          measFeature.featPitch.EvaParams.PlotMagnPitch = Convert.ToInt32(this.txtCYGPlotMagnPitchErr.Text);
          measFeature.featPitch.EvaParams.PlotMagnRunout = Convert.ToInt32(this.txtCYGPlotMagnRunoutErr.Text);
          measFeature.featPitch.EvaParams.TolCumPitchError = Convert.ToDouble(this.txtCYGPitchEvalTolCumError.Text);
          measFeature.featPitch.EvaParams.TolIndPitchError = Convert.ToDouble(this.txtCYGPitchEvalTolIndError.Text);
          measFeature.featPitch.EvaParams.TolAdjPitchError = Convert.ToDouble(this.txtCYGPitchEvalTolAdjError.Text);
          measFeature.featPitch.EvaParams.TolRunout = Convert.ToDouble(this.txtCYGPitchEvalTolRunout.Text);
          measFeature.featPitch.EvaParams.ThickNom = Convert.ToDouble(this.txtCYGPitchEvalThickNominal.Text);
          measFeature.featPitch.EvaParams.ThickMax = Convert.ToDouble(this.txtCYGPitchEvalThickMax.Text);
          measFeature.featPitch.EvaParams.ThickMin = Convert.ToDouble(this.txtCYGPitchEvalThickMin.Text);
          measFeature.featPitch.EvaParams.BallSize = Convert.ToDouble(this.txtCYGPitchEvalBallSize.Text);
          measFeature.featPitch.EvaParams.MaxOverBall = Convert.ToDouble(this.txtCYGPitchEvalMaxDimOverBall.Text);
          measFeature.featPitch.EvaParams.MinOverBall = Convert.ToDouble(this.txtCYGPitchEvalMinDimOverBall.Text);
        }
      }

      if (tabCtrlGearDef.TabPages.IndexOf(tabPageProfile) != -1)
      {
        // The raw list is kept as typed, and TeethNumber is the count of its comma entries. For
        // example, "3,7,12" gives 3, while "" or "0" gives 0, meaning no teeth are chosen.
        measFeature.featProfile.TeethList = this.txtCYGProfileMeasEditToothNo.Text;
        string teethList = measFeature.featProfile.TeethList;
        teethList.Trim();
        if ((teethList == "") || (teethList == "0"))
        {
          measFeature.featProfile.TeethNumber = 0;
        }
        else
        {
          char[] charArr = new char[] { ',' };
          string[] arrTeethIndex = teethList.Split(charArr);
          // An empty or non-numeric entry, as from a trailing comma, throws FormatException here,
          // which TryApply shows, rather than later when the measuring program is made.
          foreach (string tooth in arrTeethIndex) Convert.ToInt32(tooth);
          measFeature.featProfile.TeethNumber = arrTeethIndex.Length;
        }

        // Unlike pitch, every profile value is parsed whether or not MeasureNow is checked, so an
        // unparseable disabled field still fails the apply.
        measFeature.featProfile.StartDiameter = Convert.ToDouble(this.txtCYGProfileMeasStartDiam.Text);
        measFeature.featProfile.EndDiameter = Convert.ToDouble(this.txtCYGProfileMeasEndDiam.Text);
        measFeature.featProfile.ZCoordMeas = Convert.ToDouble(this.txtCYGProfileMeasZCoord.Text);
        measFeature.featProfile.EvaParams.StartEvalRange = Convert.ToDouble(this.txtCYGProfileEvalStartRange.Text);
        measFeature.featProfile.EvaParams.EndEvalRange = Convert.ToDouble(this.txtCYGProfileEvalEndRange.Text);

        measFeature.featProfile.EvaParams.TolTotalDev = Convert.ToDouble(this.txtCYGProfileEvalTolTotalDev.Text);
        measFeature.featProfile.EvaParams.TolAngleDev = Convert.ToDouble(this.txtCYGProfileEvalTolAngDev.Text);
        measFeature.featProfile.EvaParams.TolFormDev = Convert.ToDouble(this.txtCYGProfileEvalTolFormDev.Text);
        measFeature.featProfile.EvaParams.TolProfError = Convert.ToDouble(this.txtCYGProfileEvalTolProfError.Text);

        measFeature.featProfile.EvaParams.MagnRange = Convert.ToDouble(this.txtCYGProfileEvalMagnRange.Text);
        measFeature.featProfile.EvaParams.MagnDev = Convert.ToDouble(this.txtCYGProfileEvalMagnDev.Text);
        // The crown limits are read only when crown evaluation is on; otherwise MaxCrown and
        // MinCrown keep their previous values.
        if (this.chkCYGProfileEvalCrown.Checked)
        {
          measFeature.featProfile.EvaParams.MaxCrown = Convert.ToDouble(this.txtCYGProfileEvalMaxCrown.Text);
          measFeature.featProfile.EvaParams.MinCrown = Convert.ToDouble(this.txtCYGProfileEvalMinCrown.Text);
        }
        measFeature.featProfile.EvaParams.EvalCrown = this.chkCYGProfileEvalCrown.Checked;

        measFeature.featProfile.MeasureNow = this.chkCYGProfileMeasureNow.Checked;
        // Measuring the profile with no teeth chosen is rejected, except in independent analysis
        // mode, where a zero count is accepted.
        if ((measFeature.featProfile.MeasureNow == true) && (measFeature.featProfile.TeethNumber == 0) && (nCallingDlg != SpiralGear.Lib.SCGCallingDialog.IndependentAnalysis))
        {
          System.Windows.Forms.MessageBox.Show(resources.GetString("NonZeroTeetnNumberProfile"));
          return false;
        }
      }

      if (tabCtrlGearDef.TabPages.IndexOf(tabPageHelix) != -1)
      {
        // The helix tooth list is handled the same way as the profile list: "" or "0" gives 0, and
        // otherwise the count is the number of comma entries, each of which must parse as an
        // integer.
        measFeature.featHelix.TeethList = this.txtCYGHelixMeasEditToothNo.Text;
        string teethList = measFeature.featHelix.TeethList;
        teethList.Trim();
        if ((teethList == "") || (teethList == "0"))
        {
          measFeature.featHelix.TeethNumber = 0;
        }
        else
        {
          char[] charArr = new char[] { ',' };
          string[] arrTeethIndex = teethList.Split(charArr);
          foreach (string tooth in arrTeethIndex) Convert.ToInt32(tooth);
          measFeature.featHelix.TeethNumber = arrTeethIndex.Length;
        }

        measFeature.featHelix.StartZCoord = Convert.ToDouble(this.txtCYGHelixMeasStartZCoord.Text);
        measFeature.featHelix.EndZCoord = Convert.ToDouble(this.txtCYGHelixMeasEndZCoord.Text);
        measFeature.featHelix.MeasDiameter = Convert.ToDouble(this.txtCYGHelixMeasDiam.Text);
        measFeature.featHelix.EvaParams.StartEvalRange = Convert.ToDouble(this.txtCYGHelixEvalStartRange.Text);
        measFeature.featHelix.EvaParams.EndEvalRange = Convert.ToDouble(this.txtCYGHelixEvalEndRange.Text);

        measFeature.featHelix.EvaParams.TolTotalDev = Convert.ToDouble(this.txtCYGHelixEvalTolTotalDev.Text);
        measFeature.featHelix.EvaParams.TolAngleDev = Convert.ToDouble(this.txtCYGHelixEvalTolAngDev.Text);
        measFeature.featHelix.EvaParams.TolFormDev = Convert.ToDouble(this.txtCYGHelixEvalTolFormDev.Text);
        measFeature.featHelix.EvaParams.TolHelixError = Convert.ToDouble(this.txtCYGHelixEvalTolLeadError.Text);

        measFeature.featHelix.EvaParams.MagnRange = Convert.ToDouble(this.txtCYGHelixEvalMagnRange.Text);
        measFeature.featHelix.EvaParams.MagnDev = Convert.ToDouble(this.txtCYGHelixEvalMagnDev.Text);
        if (this.chkCYGHelixEvalCrown.Checked)
        {
          measFeature.featHelix.EvaParams.MaxCrown = Convert.ToDouble(this.txtCYGHelixEvalMaxCrown.Text);
          measFeature.featHelix.EvaParams.MinCrown = Convert.ToDouble(this.txtCYGHelixEvalMinCrown.Text);
        }
        measFeature.featHelix.EvaParams.EvalCrown = this.chkCYGHelixEvalCrown.Checked;

        measFeature.featHelix.MeasureNow = this.chkCYGHelixMeasureNow.Checked;
        // This has the same rule as for profile: measuring the helix needs at least one listed
        // tooth, unless the dialog serves independent analysis.
        if ((measFeature.featHelix.MeasureNow == true) && (measFeature.featHelix.TeethNumber == 0) && (nCallingDlg != SpiralGear.Lib.SCGCallingDialog.IndependentAnalysis))
        {
          System.Windows.Forms.MessageBox.Show(resources.GetString("NonZeroTeetnNumberHelix"));
          return false;
        }
      }

      if (tabCtrlGearDef.TabPages.IndexOf(tabPageTipRoot) != -1)
      {
        // Tip and root each have their own tooth list, counted with the same comma rule as the
        // profile list.
        measFeature.featTipRoot.TipTeethList = this.txtTipTeethNo.Text;
        string teethList = measFeature.featTipRoot.TipTeethList;
        teethList.Trim();
        if ((teethList == "") || (teethList == "0"))
        {
          measFeature.featTipRoot.TipTeethNumber = 0;
        }
        else
        {
          char[] charArr = new char[] { ',' };
          string[] arrTeethIndex = teethList.Split(charArr);
          foreach (string tooth in arrTeethIndex) Convert.ToInt32(tooth);
          measFeature.featTipRoot.TipTeethNumber = arrTeethIndex.Length;
        }

        measFeature.featTipRoot.TipDiamCircle = Convert.ToDouble(this.txtCYGTipDiam.Text);
        measFeature.featTipRoot.TipMeasZCoord = Convert.ToDouble(this.txtCYGTipZCoord.Text);
        measFeature.featTipRoot.TipUpperTol = Convert.ToDouble(this.txtCYGTipUpperTol.Text);
        measFeature.featTipRoot.TipLowerTol = Convert.ToDouble(this.txtCYGTipLowerTol.Text);

        // RootTeethNumber is given the numeric control's value first, and the root list count
        // written below then replaces it.
        measFeature.featTipRoot.RootTeethNumber = (int)this.numRootTeethNo.Value;
        measFeature.featTipRoot.RootTeethList = this.txtRootTeethNo.Text;
        teethList = measFeature.featTipRoot.RootTeethList;
        teethList.Trim();
        if ((teethList == "") || (teethList == "0"))
        {
          measFeature.featTipRoot.RootTeethNumber = 0;
        }
        else
        {
          char[] charArr = new char[] { ',' };
          string[] arrTeethIndex = teethList.Split(charArr);
          foreach (string tooth in arrTeethIndex) Convert.ToInt32(tooth);
          measFeature.featTipRoot.RootTeethNumber = arrTeethIndex.Length;
        }

        measFeature.featTipRoot.RootDiamCircle = Convert.ToDouble(this.txtCYGRootDiam.Text);
        measFeature.featTipRoot.RootMeasZCoord = Convert.ToDouble(this.txtCYGRootZCoord.Text);
        measFeature.featTipRoot.RootUpperTol = Convert.ToDouble(this.txtCYGRootUpperTol.Text);
        measFeature.featTipRoot.RootLowerTol = Convert.ToDouble(this.txtCYGRootLowerTol.Text);

        measFeature.featTipRoot.MeasureNow = this.chkCYGTipRootMeasureNow.Checked;
        // With neither tip nor root teeth listed, there is nothing to measure, so MeasureNow is
        // forced off even if the box is checked.
        if ((measFeature.featTipRoot.TipTeethNumber == 0) && (measFeature.featTipRoot.RootTeethNumber == 0))
        {
          measFeature.featTipRoot.MeasureNow = false;
        }
      }

      if (tabCtrlGearDef.TabPages.IndexOf(tabPageAnalysisSetup) != -1)
      {
        // The report header text is copied as typed. None of these fields is parsed or checked.
        plotInfo.PartNumber = this.txtPartNumber.Text;
        plotInfo.ProgramNo = this.txtPartMachineNo.Text;
        plotInfo.Notation = this.txtNotation.Text;
        plotInfo.Inspector = this.txtInspector.Text;
        plotInfo.MachineID = this.txtMachineID.Text;
        plotInfo.SerialNumber = this.txtSerialNumber.Text;
        plotInfo.DrawingNo = this.txtDrawingNo.Text;
        plotInfo.DateTime = this.txtDateTime.Text;
      }

      // In main form mode, parentForm must be the FormMain itself for these casts. The measured
      // points and data arrays are read from the current measFeatures first, because the next
      // assignments replace that object with this form's measFeature. Putting the saved arrays
      // back into the new object keeps data already measured when only the definition changes.
      if (nCallingDlg == SpiralGear.Lib.SCGCallingDialog.MainForm)
      {
        aryLeftFlankProfil = ((FormMain)frmParent).mesCylGear.measFeatures.featPitch.LeftPoints;
        aryRightFlankProfil = ((FormMain)frmParent).mesCylGear.measFeatures.featPitch.RightPoints;
        ArrayList aryLeftFlankHelix = ((FormMain)frmParent).mesCylGear.measFeatures.featProfile.MeasuredData;
        ArrayList aryRightFlankHelix = ((FormMain)frmParent).mesCylGear.measFeatures.featHelix.MeasuredData;

        ((FormMain)frmParent).cylinderGear.BasicParams = basicCylParams;

        ((FormMain)frmParent).mesCylGear.measFeatures = measFeature;
        ((FormMain)frmParent).mesCylGear.measFeatures.featPitch.LeftPoints = aryLeftFlankProfil;
        ((FormMain)frmParent).mesCylGear.measFeatures.featPitch.RightPoints = aryRightFlankProfil;
        ((FormMain)frmParent).mesCylGear.measFeatures.featProfile.MeasuredData = aryLeftFlankHelix;
        ((FormMain)frmParent).mesCylGear.measFeatures.featHelix.MeasuredData = aryRightFlankHelix;

        ((FormMain)frmParent).evaCylGear.plotInfo = plotInfo;
        // The status strip unit label follows the millimetre/inch choice, using the MM or INCH
        // resource string.
        if (rdoMM.Checked == true)
        {
          ((FormMain)frmParent).tssUnits.Text = resources.GetString("MM");
        }
        else
        {
          ((FormMain)frmParent).tssUnits.Text = resources.GetString("INCH");
        }
      }

      if (nCallingDlg == SpiralGear.Lib.SCGCallingDialog.NewDataCollection)
      {
        // In new-data-collection mode, the parent is a FormNew. The main form is reached through
        // that parent's MdiParent, and all three parameter sets are handed to it.
        FormMain MainForm = (FormMain)((FormNew)frmParent).MdiParent;

        ((FormNew)frmParent).basicCYGParam = basicCylParams;
        ((FormNew)frmParent).measCYGFeature = measFeature;
        ((FormNew)frmParent).plotInfo = plotInfo;
        if (rdoMM.Checked == true)
        {
          MainForm.tssUnits.Text = resources.GetString("MM");
        }
        else
        {
          MainForm.tssUnits.Text = resources.GetString("INCH");
        }
      }

      if (nCallingDlg == SpiralGear.Lib.SCGCallingDialog.IndependentAnalysis)
      {
        // In independent analysis mode, the parent is a FormCYGEval. It gets the basic parameters
        // and the measurement features, and the main form's unit label is updated as in the other
        // modes.
        FormMain MainForm = (FormMain)((FormCYGEval)frmParent).MdiParent;

        aryLeftFlankProfil = MainForm.mesCylGear.measFeatures.featPitch.LeftPoints;
        aryRightFlankProfil = MainForm.mesCylGear.measFeatures.featPitch.RightPoints;
        ArrayList aryLeftFlankHelix = MainForm.mesCylGear.measFeatures.featProfile.MeasuredData;
        ArrayList aryRightFlankHelix = MainForm.mesCylGear.measFeatures.featHelix.MeasuredData;

        ((FormCYGEval)frmParent).basicCYGParam = basicCylParams;
        ((FormCYGEval)frmParent).measCYGFeature = measFeature;

        MainForm.mesCylGear.measFeatures.featPitch.LeftPoints = aryLeftFlankProfil;
        MainForm.mesCylGear.measFeatures.featPitch.RightPoints = aryRightFlankProfil;
        MainForm.mesCylGear.measFeatures.featProfile.MeasuredData = aryLeftFlankHelix;
        MainForm.mesCylGear.measFeatures.featHelix.MeasuredData = aryRightFlankHelix;

        if (rdoMM.Checked == true)
        {
          MainForm.tssUnits.Text = resources.GetString("MM");
        }
        else
        {
          MainForm.tssUnits.Text = resources.GetString("INCH");
        }
      }

      return true;
    }

    private bool TryApply()
    {
      try
      {
        // Convert raises FormatException on non-numeric text anywhere in OnApply. That exception
        // is shown here with its message and reported as a failed apply, so both the OK and Apply
        // buttons see a plain false.
        return OnApply();
      }
      catch (FormatException ex)
      {
        MessageBox.Show("Invalid parameter is defined, " + ex.Message);
        return false;
      }
    }

    private void btnApply_Click(object sender, System.EventArgs e)
    {
      // Apply stays enabled after a failure so the user can correct the input and retry. After a
      // success it is switched off until an edit enables it again.
      if (TryApply())
      {
        btnApply.Enabled = false;
      }
    }

    private void ValidateAll()
    {
      FormMain MainForm = (FormMain)MdiParent;
      bool bStatus = true;

      // Each Tag must already hold a bool, as set by txtControl_TextChanged; the casts throw if a
      // Tag is still null. OK starts out as the AND of the basic gear fields.
      btnOK.Enabled =
        (bool)txtCYGNormModule.Tag && (bool)txtCYGTeethNumber.Tag && (bool)txtCYGPressAngle.Tag
        && (bool)txtCYGAddenModifier.Tag && (bool)txtCYGFaceWidth.Tag && (bool)txtGrade.Tag
        && (bool)txtHelixAngle.Tag && (bool)txtTipCircleDiam.Tag && (bool)txtRootCircleDiam.Tag;

      // Each optional section adds its fields to the result only while its switch is checked, so
      // blank fields in a disabled section never block OK.
      if (this.chkSegmentGear.Checked)
      {
        bStatus = (bool)txtIntervalNo.Tag;
        btnOK.Enabled &= bStatus;
      }

      if (this.chkCYGPitchMeasureNow.Checked)
      {
        bStatus = (bool)txtCYGPitchMeasDiam.Tag && (bool)txtCYGPitchMeasZCoord.Tag
          && (bool)txtCYGPlotMagnPitchErr.Tag && (bool)txtCYGPlotMagnRunoutErr.Tag
          && (bool)txtCYGPitchEvalTolCumError.Tag && (bool)txtCYGPitchEvalTolIndError.Tag
          && (bool)txtCYGPitchEvalTolAdjError.Tag && (bool)txtCYGPitchEvalTolRunout.Tag
          && (bool)txtCYGPitchEvalBallSize.Tag && (bool)txtCYGPitchEvalMinDimOverBall.Tag
          && (bool)txtCYGPitchEvalMaxDimOverBall.Tag && (bool)txtCYGPitchEvalThickNominal.Tag
          && (bool)txtCYGPitchEvalThickMin.Tag && (bool)txtCYGPitchEvalThickMax.Tag;
        btnOK.Enabled &= bStatus;
      }

      if (this.chkCYGProfileMeasureNow.Checked)
      {
        bStatus = (bool)txtCYGProfileMeasStartDiam.Tag && (bool)txtCYGProfileMeasEndDiam.Tag
          && (bool)txtCYGProfileMeasZCoord.Tag && (bool)txtCYGProfileMeasEditToothNo.Tag
          && (bool)txtCYGProfileEvalStartRange.Tag && (bool)txtCYGProfileEvalEndRange.Tag
          && (bool)txtCYGProfileEvalMagnDev.Tag && (bool)txtCYGProfileEvalMagnRange.Tag
          && (bool)txtCYGProfileEvalTolAngDev.Tag && (bool)txtCYGProfileEvalTolTotalDev.Tag
          && (bool)txtCYGProfileEvalTolFormDev.Tag && (bool)txtCYGProfileEvalTolProfError.Tag;
        // The crown limits count only when crown evaluation is also checked, so they are nested
        // inside the profile section's check.
        if (this.chkCYGProfileEvalCrown.Checked)
        {
          bStatus &= (bool)txtCYGProfileEvalMaxCrown.Tag;
          bStatus &= (bool)txtCYGProfileEvalMinCrown.Tag;
        }
        btnOK.Enabled &= bStatus;
      }

      if (this.chkCYGHelixMeasureNow.Checked)
      {
        bStatus = (bool)txtCYGHelixMeasDiam.Tag && (bool)txtCYGHelixMeasStartZCoord.Tag && (bool)txtCYGHelixMeasEndZCoord.Tag
          && (bool)txtCYGHelixMeasEditToothNo.Tag
          && (bool)txtCYGHelixEvalStartRange.Tag && (bool)txtCYGHelixEvalEndRange.Tag
          && (bool)txtCYGHelixEvalMagnDev.Tag && (bool)txtCYGHelixEvalMagnRange.Tag
          && (bool)txtCYGHelixEvalTolAngDev.Tag && (bool)txtCYGHelixEvalTolTotalDev.Tag
          && (bool)txtCYGHelixEvalTolFormDev.Tag && (bool)txtCYGHelixEvalTolLeadError.Tag;
        if (this.chkCYGHelixEvalCrown.Checked)
        {
          bStatus &= (bool)txtCYGHelixEvalMinCrown.Tag;
          bStatus &= (bool)txtCYGHelixEvalMaxCrown.Tag;
        }
        btnOK.Enabled &= bStatus;
      }

      if (this.chkCYGTipRootMeasureNow.Checked)
      {
        // Both tooth-list boxes are required here as text, but their contents are only counted and
        // parsed later, in OnApply.
        bStatus = (bool)txtCYGTipDiam.Tag && (bool)txtTipTeethNo.Tag && (bool)txtCYGTipZCoord.Tag
          && (bool)txtCYGTipUpperTol.Tag && (bool)txtCYGTipLowerTol.Tag
          && (bool)txtCYGRootDiam.Tag && (bool)txtRootTeethNo.Tag && (bool)txtCYGRootZCoord.Tag
          && (bool)txtCYGRootUpperTol.Tag && (bool)txtCYGRootLowerTol.Tag;
        btnOK.Enabled &= bStatus;
      }

      // Apply always ends up matching OK, which overrides any earlier enabling done by the
      // handlers.
      btnApply.Enabled = btnOK.Enabled;
    }

    private void txtControl_TextChanged(object sender, System.EventArgs e)
    {
      FormMain MainForm = (FormMain)MdiParent;

      TextBox txtCtrl = (TextBox)sender;
      // Assigning the trimmed text raises TextChanged again when trimming changed it. The second
      // pass finds nothing left to trim and does not reassign the text.
      txtCtrl.Text = txtCtrl.Text.Trim();
      if (txtCtrl.Text.Length != 0 && txtCtrl.Text != "")
      {
        // A non-empty box is marked valid with a white background and a true Tag. Only emptiness
        // is checked here; whether the text is a number is found out when OnApply parses it.
        txtCtrl.BackColor = System.Drawing.Color.White;
        txtCtrl.Tag = true;
        btnApply.Enabled = true;
        ValidateAll();
      }
      else
      {
        // An empty box turns yellow and gets a false Tag, which ValidateAll then uses to disable
        // OK and Apply whenever this field's section is active.
        txtCtrl.BackColor = System.Drawing.Color.Yellow;
        txtCtrl.Tag = false;
        ValidateAll();
      }
    }
  }
}
