/*
 * Handles input on the cylinder-gear parameter form: key filters, tooth-list builders, dialog
 * round trips and tolerance calculators. Each KeyDown filter checks the key code and records its
 * verdict in the shared InvalidInput field. txtValidInput_KeyPress, which runs after KeyDown for
 * the same keystroke, then drops the character when that flag is set. The spinner handlers turn a
 * count of measured teeth into an evenly spaced, comma-separated tooth list, using the total from
 * txtCYGTeethNumber; that box's TextChanged handler also caps those spinners. The three tolerance
 * buttons take gear data from this form or from the main form's stored gear, depending on
 * nCallingDlg, derive a pitch diameter, and call GearMath.GearTols once for each tolerance the
 * chosen standard uses.
 */
using System;
using RalraNor.Gear.SpiralBevelGear.Lib;
using System.Windows.Forms;



using RalraNor.Gear.CylinderGear.Lib;




namespace RalraNor.Gear
{
    public partial class FormCYGParamsDef : System.Windows.Forms.Form
    {
        /// <summary>
        /// Accepts unsigned decimal input: top-row digits (key codes 48–57), keypad digits
        /// (96–105), Backspace (8), keypad decimal point (110) and the main period key (190). Any
        /// other key sets InvalidInput, and txtValidInput_KeyPress reads that flag to drop the
        /// character. Keys that raise no KeyPress, such as arrows or Delete, are flagged here but
        /// still act, because only KeyPress suppresses anything.
        /// </summary>
        private void txtCYGRealNumber_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The flag is reset on every key so that one rejected key does not block the next.
            InvalidInput = false;
            // A key is rejected only when it is outside both digit ranges and is also none of the
            // listed editing or separator keys.
            if (!(e.KeyValue >= 48 & e.KeyValue <= 57))
            {
                if (!(e.KeyValue >= 96 & e.KeyValue <= 105))
                {
                    if (e.KeyValue != 8 & e.KeyValue != 110 & e.KeyValue != 190)
                    {
                        InvalidInput = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same filter as txtCYGRealNumber_KeyDown plus the main minus key (189), so a sign can be
        /// typed. The keypad minus (109) is not listed and is rejected.
        /// </summary>
        private void txtCYGSignedRealNumber_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            InvalidInput = false;
            //Check whether the key is 0-9, '.' or '-':
            if (!(e.KeyValue >= 48 & e.KeyValue <= 57))
            {
                if (!(e.KeyValue >= 96 & e.KeyValue <= 105))
                {
                    if (e.KeyValue != 8 & e.KeyValue != 110 & e.KeyValue != 190 & e.KeyValue != 189)
                    {
                        InvalidInput = true;
                    }
                }
            }
        }

        /// <summary>
        /// Whole-number filter: only digits from either row and Backspace pass, so neither a sign
        /// nor a decimal point can be typed.
        /// </summary>
        private void txtCYGIntegerNumber_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            InvalidInput = false;
            //Check whether the key is 0-9:
            if (!(e.KeyValue >= 48 & e.KeyValue <= 57))
            {
                if (!(e.KeyValue >= 96 & e.KeyValue <= 105))
                {
                    if (e.KeyValue != 8)
                    {
                        InvalidInput = true;
                    }
                }
            }
        }

        /// <summary>
        /// Second half of every filter. KeyDown runs before KeyPress for the same keystroke, so
        /// InvalidInput here is the verdict for the current key. Setting Handled keeps the
        /// character out of the text box. Because the flag is shared, a box is filtered only when
        /// both its KeyDown and this KeyPress handler are wired.
        /// </summary>
        private void txtValidInput_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (InvalidInput)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Any change in this radio group marks the form as having unapplied edits and reruns
        /// ValidateAll, so validation sees the new choice.
        /// </summary>
        private void rdoExtGear_CheckedChanged(object sender, System.EventArgs e)
        {
            this.btnApply.Enabled = true;
            ValidateAll();
        }

        /// <summary>
        /// Switching the quality standard does the same: it enables Apply and revalidates.
        /// </summary>
        private void rdoAGMA_CheckedChanged(object sender, System.EventArgs e)
        {
            this.btnApply.Enabled = true;
            ValidateAll();
        }

        /// <summary>
        /// CheckedChanged also fires when the button is cleared, so the Checked test chooses the
        /// label. Checked means inch input, where the field holds a normal diametral pitch; cleared
        /// means metric and a normal module.
        /// </summary>
        private void rdoInch_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdo;

            rdo = (System.Windows.Forms.RadioButton)sender;
            if (rdo.Checked)
                this.lblCYGNormModule.Text = "Normal Diametral Pitch";
            else
                this.lblCYGNormModule.Text = "Norm. Module";

            btnApply.Enabled = true;
            ValidateAll();
        }
        

        /// <summary>
        /// Opens the segment-interval dialog seeded with the current comma-separated intervals and
        /// writes the edited list back on OK. The tooth count bounds the dialog's spinners, so it
        /// must be known first. An empty box counts as zero and stops here, while non-numeric text
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private void btnEditIntervals_Click(object sender, System.EventArgs e)
        {
            FormSegInterval dlg = new FormSegInterval();
            int nTeethNum = 0;

            if (txtCYGTeethNumber.Text != "")
                nTeethNum = Convert.ToInt32(txtCYGTeethNumber.Text);

            if (nTeethNum == 0)
            {
                MessageBox.Show("The number of teeth cannot be zero.", "PC-DMIS GEAR");
                return;
            }

            // The start, end and segment-count spinners all take 1 up to the tooth count; for
            // example, 24 teeth limits each to 1–24.
            dlg.numStartToothNo.Minimum = 1;
            dlg.numStartToothNo.Maximum = nTeethNum;
            dlg.numEndToothNo.Minimum = 1;
            dlg.numEndToothNo.Maximum = nTeethNum;
            dlg.numSegmentNum.Minimum = 1;
            dlg.numSegmentNum.Maximum = nTeethNum;

            // The raw text is passed to the dialog as a string and is also split into list rows
            // below.
            dlg.SegmentToothRange = txtIntervalNo.Text;

            {
                // Add the tooth intervals to the list view.
                string sIntervalNos = txtIntervalNo.Text;
                char[] delimiters = new char[] { ',' };

                sIntervalNos = sIntervalNos.Trim();


                // Only non-blank text is split. Each comma-separated piece is trimmed and added as
                // one row, so "1-5, 8" gives the rows "1-5" and "8". An empty piece between two
                // commas becomes an empty row.
                if (sIntervalNos != "")
                {
                    string[] sTemp = sIntervalNos.Split(delimiters);
                    string sInterval = "";
                    for (int i = 0; i < sTemp.Length; i++)
                    {
                        sInterval = sTemp[i];
                        sInterval = sInterval.Trim();
                        dlg.lstToothRange.Items.Add(sInterval);
                    }
                }
            }

            // Cancel leaves txtIntervalNo untouched. On OK the rows are joined in order with
            // commas and no spaces, so rows "1-5" and "8" give "1-5,8"; an empty list gives an
            // empty box.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //update the interval text box from the dialog's list
                string sToothRange = "";
                int nLength = dlg.lstToothRange.Items.Count;
                for (int i = 0; i < nLength; i++)
                {
                    sToothRange += dlg.lstToothRange.Items[i];
                    if (i != (nLength - 1))
                        sToothRange += ",";
                }
                txtIntervalNo.Text = sToothRange;
            }


        }

        /// <summary>
        /// Builds the evenly spaced profile tooth list from the spinner value and the total tooth
        /// count. Tooth 1 always comes first. Each further entry is position × (teeth / measured) +
        /// 1, rounded by Convert.ToInt32, which rounds halves to the even integer. Example: 20
        /// teeth with 4 measured gives interval 5 and "1,6,11,16". 10 teeth with 4 measured gives
        /// interval 2.5, then 3.5 → 4, 6, and 8.5 → 8, so "1,4,6,8".
        /// </summary>
        private void numProfTeethNum_ValueChanged(object sender, System.EventArgs e)
        {
            int position;
            int nProfTeethNum = 0;
            int nTeethNum;
            double dInterval;
            string sToothNo;
            string arrInterval;
            
            // The handler reads the value from sender, so it assumes it is wired to a
            // NumericUpDown.
            NumericUpDown numTeethNo = (NumericUpDown)sender;

            nProfTeethNum = (int)numTeethNo.Value;

            // The total is read fresh from the tooth-count box each time, and a blank box means
            // zero. Non-numeric text throws FormatException here.
            if (txtCYGTeethNumber.Text.Trim() != "")
                nTeethNum = Convert.ToInt32(txtCYGTeethNumber.Text);
            else
                nTeethNum = 0;

            // With either count at zero there is nothing to spread, and the list is set to the
            // literal "0" rather than left empty.
            if (nProfTeethNum == 0 || nTeethNum == 0)
            {
                txtCYGProfileMeasEditToothNo.Text = "0";
                return;
            }
            // Floating-point division keeps fractional spacing, so 7 teeth over 3 measured gives
            // 2.333… rather than 2, and the rounding happens per entry.
            dInterval = ((double)nTeethNum) / ((double)nProfTeethNum);

            // The leading "1" gets its own trailing comma only when more entries follow; a single
            // measured tooth yields just "1".
            if (nProfTeethNum > 1)
                arrInterval = "1,";
            else if (nProfTeethNum == 1)
                arrInterval = "1";
            else
                arrInterval = "";

            // Positions 1 to count−1 add the remaining entries. The last one has no comma, so the
            // list never ends in a separator.
            for (position = 1; position < nProfTeethNum; position++)
            {
                if (position != nProfTeethNum-1)
                    sToothNo = string.Format("{0},",Convert.ToInt32(position * dInterval + 1));
                else
                    sToothNo = string.Format("{0}",Convert.ToInt32(position * dInterval + 1));

                arrInterval += sToothNo;
            }
            txtCYGProfileMeasEditToothNo.Text = arrInterval;
        }

        /// <summary>
        /// Same construction as numProfTeethNum_ValueChanged, writing the helix tooth list. For
        /// example, 12 teeth with 3 measured gives interval 4 and "1,5,9".
        /// </summary>
        private void numHelixTeethNum_ValueChanged(object sender, System.EventArgs e)
        {
            int position;
            int nHelixTeethNum = 0;
            int nTeethNum;
            double dInterval;
            string sToothNo;
            string arrInterval;

            NumericUpDown numTeethNo = (NumericUpDown)sender;

            nHelixTeethNum = (int)numTeethNo.Value;

            if (txtCYGTeethNumber.Text.Trim() != "")
                nTeethNum = Convert.ToInt32(txtCYGTeethNumber.Text);
            else
                nTeethNum = 0;

            if (nHelixTeethNum == 0 || nTeethNum == 0)
            {
                txtCYGHelixMeasEditToothNo.Text = "0";
                return;
            }

            // Example with a fractional interval: 10 teeth with 3 measured gives 3.333…, so the
            // entries are 4.33 → 4 and 7.67 → 8, giving "1,4,8".
            dInterval = ((double)nTeethNum) / ((double)nHelixTeethNum);

            if (nHelixTeethNum > 1)
                arrInterval = "1,";
            else if (nHelixTeethNum == 1)
                arrInterval = "1";
            else
                arrInterval = "";

            for (position = 1; position < nHelixTeethNum; position++)
            {
                if (position != nHelixTeethNum - 1)
                    sToothNo = string.Format("{0},", Convert.ToInt32(position * dInterval + 1));
                else
                    sToothNo = string.Format("{0}", Convert.ToInt32(position * dInterval + 1));
                arrInterval += sToothNo;
            }
            txtCYGHelixMeasEditToothNo.Text = arrInterval;
        }

        /// <summary>
        /// Same construction for the root tooth list. For example, 30 teeth with 5 measured gives
        /// interval 6 and "1,7,13,19,25".
        /// </summary>
        private void numRootTeethNo_ValueChanged(object sender, System.EventArgs e)
        {
            int position;
            int nRootTeethNo = 0;
            int nTeethNum;
            double dInterval;
            string sToothNo;
            string arrInterval;

            NumericUpDown numTeethNo = (NumericUpDown)sender;

            nRootTeethNo = (int)numTeethNo.Value;

            if (txtCYGTeethNumber.Text.Trim() != "")
                nTeethNum = Convert.ToInt32(txtCYGTeethNumber.Text);
            else
                nTeethNum = 0;

            if (nRootTeethNo == 0 || nTeethNum == 0)
            {
                txtRootTeethNo.Text = "0";
                return;
            }
            dInterval = ((double)nTeethNum) / ((double)nRootTeethNo);

            if (nRootTeethNo > 1)
                arrInterval = "1,";
            else if (nRootTeethNo == 1)
                arrInterval = "1";
            else
                arrInterval = "";
            for (position = 1; position < nRootTeethNo; position++)
            {
                if (position != nRootTeethNo - 1)
                    sToothNo = string.Format("{0},", Convert.ToInt32(position * dInterval + 1));
                else
                    sToothNo = string.Format("{0}", Convert.ToInt32(position * dInterval + 1));
                arrInterval += sToothNo;
            }
            txtRootTeethNo.Text = arrInterval;
        }

        /// <summary>
        /// Same construction for the tip tooth list. For example, 9 teeth with 2 measured gives
        /// interval 4.5 and "1,6", since 5.5 rounds to the even 6.
        /// </summary>
        private void numTipTeethNo_ValueChanged(object sender, System.EventArgs e)
        {
            int position;
            int nTipTeethNo = 0;
            int nTeethNum;
            double dInterval;
            string sToothNo;
            string arrInterval;

            NumericUpDown numTeethNo = (NumericUpDown)sender;

            nTipTeethNo = (int)numTeethNo.Value;

            if (txtCYGTeethNumber.Text.Trim() != "")
                nTeethNum = Convert.ToInt32(txtCYGTeethNumber.Text);
            else
                nTeethNum = 0;

            if (nTipTeethNo == 0 || nTeethNum == 0)
            {
                txtTipTeethNo.Text = "0";
                return;
            }

            dInterval = ((double)nTeethNum) / ((double)nTipTeethNo);

            if (nTipTeethNo > 1)
                arrInterval = "1,";
            else if (nTipTeethNo == 1)
                arrInterval = "1";
            else
                arrInterval = "";
            for (position = 1; position < nTipTeethNo; position++)
            {
                if (position != nTipTeethNo - 1)
                    sToothNo = string.Format("{0},", Convert.ToInt32(position * dInterval + 1));
                else
                    sToothNo = string.Format("{0}", Convert.ToInt32(position * dInterval + 1));
                arrInterval += sToothNo;
            }
            txtTipTeethNo.Text = arrInterval;
        }

        private void txtTipCircleDiam_Leave(object sender, System.EventArgs e)
        {
            TextBox txtTempTextBox = (TextBox)sender;

            double dTipDiam = 0.0;
            string sTemp;

            sTemp = txtCYGTipDiam.Text;
            sTemp = sTemp.Trim();

            if (sTemp != "")
            {
                dTipDiam = Convert.ToDouble(sTemp);
            }
            if (dTipDiam < 0.01)
            {
                txtCYGTipDiam.Text = txtTempTextBox.Text;
            }

        }

        /// <summary>
        /// Same rule for the root diameter: if txtCYGRootDiam holds a blank or a value below 0.01
        /// after trimming, it takes the sender's text.
        /// </summary>
        private void txtRootCircleDiam_Leave(object sender, System.EventArgs e)
        {
            TextBox txtTempTextBox = (TextBox)sender;

            double dRootDiam = 0.0;
            string sTemp;

            sTemp = txtCYGRootDiam.Text;
            sTemp = sTemp.Trim();

            if (sTemp != "")
            {
                dRootDiam = Convert.ToDouble(sTemp);
            }
            if (dRootDiam < 0.01)
            {
                txtCYGRootDiam.Text = txtTempTextBox.Text;
            }
        }

        /// <summary>
        /// Fills the pitch tolerance boxes. When nCallingDlg is 0 or 1, the inputs come from this
        /// form's text boxes and radio buttons; otherwise they come from the MDI parent's
        /// cylinderGear.BasicParams. Either way it derives a pitch diameter and maps the standard
        /// to 0 AGMA, 1 DIN, 2 ISO or 3 JIS. It then calls GearMath.GearTols once for each pitch
        /// tolerance that standard uses and writes each result as it arrives.
        /// </summary>
        private void btnPitchCalcTol_Click(object sender, System.EventArgs e)
        {
            // The cast throws InvalidCastException if the parent is another form type. A null
            // parent passes the cast and is only dereferenced on the stored-gear path.
            FormMain pMainForm = (FormMain)MdiParent;

            // nStandard starts at 0, so AGMA is used when no standard radio is checked or when the
            // stored standard is none of the four handled.
            int nStandard = 0;
            int dQualityGrade = 0;
            double dEvalTol = 0;
            // dConvert multiplies the face width passed to GearTols, and dScale divides every
            // returned tolerance. Inch mode switches them to 25.4 and 10000; metric keeps 1 and
            // 1000. Example: a result of 12.3 shows as 0.0123 in metric, and a result of 123 shows
            // as 0.0123 in inch.
            double dConvert = 1.0;
            double dScale = 1000;
            CYGBasicParam cyBase;
            int nNumTeeth;
            double dNorModule;
            double dHeliAngle;
            int nGrade;
            double dFaceWidth;
            int nUnit;
            double dPitchDia;

            // All five fields are parsed with Convert, so any blank or non-numeric entry among
            // them throws FormatException before any box is written.
            if (nCallingDlg == 0 || nCallingDlg == 1)
            {
                nNumTeeth = Convert.ToInt32(txtCYGTeethNumber.Text);
                dNorModule = Convert.ToDouble(txtCYGNormModule.Text);
                dHeliAngle = Convert.ToDouble(txtHelixAngle.Text);
                nGrade = Convert.ToInt32(txtGrade.Text);
                dFaceWidth = Convert.ToDouble(txtCYGFaceWidth.Text);
                // nUnit is 0 for inch and 1 otherwise, and is passed straight to GearTols.
                nUnit = rdoInch.Checked == true ? 0 : 1;
                if (rdoInch.Checked)
                {
                    dConvert = 25.4;
                    dScale = 10000;
                }
                // Pitch diameter is the tooth count times the normal module (or divided by the
                // normal diametral pitch in inch mode) divided by the cosine
                // of the helix angle. For example, 20 teeth, module 2 and 0° give 40; at 30° they
                // give 40 / 0.866 ≈ 46.19. A 90° helix angle makes the cosine near zero and the
                // diameter huge.
                dPitchDia = PitchDiameter(nNumTeeth, dNorModule, dHeliAngle, rdoInch.Checked);

                // The else-if chain takes the first checked standard button only.
                dQualityGrade = nGrade;
                if (rdoAGMA.Checked)
                {
                    nStandard = 0;      // AGMA
                }
                else if (rdoDIN.Checked)
                {
                    nStandard = 1;      // DIN
                }
                else if (rdoISO.Checked)
                {
                    nStandard = 2;      // ISO
                }
                else if (rdoJIS.Checked)
                {
                    nStandard = 3;      // JIS
                }
            }
            else
            {
                // Stored-gear path: the same five values come from the saved basic parameters, and
                // the unit flag and pitch diameter use the stored unit.
                cyBase = pMainForm.cylinderGear.BasicParams;
                nNumTeeth = cyBase.ToothNum;
                dNorModule = cyBase.NormModule;
                dHeliAngle = cyBase.HelixAngle;
                nGrade = cyBase.QualityGrade;
                dFaceWidth = cyBase.FaceWidth;
                nUnit = cyBase.Unit == CYGearUnit.Inch ? 0 : 1;
                if (rdoInch.Checked)
                {
                    dConvert = 25.4;
                    dScale = 10000;
                }
                dPitchDia = PitchDiameter(nNumTeeth, dNorModule, dHeliAngle, cyBase.Unit == CYGearUnit.Inch);

                dQualityGrade = nGrade;
                // A stored standard outside these four cases leaves nStandard at its starting 0.
                switch (cyBase.QualityStandard)
                {
                    case CYGQualityStandard.AGMA:
                        nStandard = 0;
                        break;
                    case CYGQualityStandard.DIN:
                        nStandard = 1;
                        break;
                    case CYGQualityStandard.ISO:
                        nStandard = 2;
                        break;
                    case CYGQualityStandard.JIS:
                        nStandard = 3;
                        break;
                }
            }

            // The same dEvalTol and dQualityGrade variables go by reference into every call, and
            // each result is written to its box before the next call reuses dEvalTol. The first
            // argument repeats nStandard and the third selects the tolerance code. Boxes a
            // standard does not compute keep their previous text, and F4 shows four decimals in
            // the current culture's format.
            switch (nStandard)
            {
                // AGMA fills only txtCYGPitchEvalTolIndError and txtCYGPitchEvalTolRunout.
                case 0:     // AGMA
                    GearMath.GearTols(0, "S", "fp", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolIndError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(0, "S", "Fr", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolRunout.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                // DIN is the only standard that also fills txtCYGPitchEvalTolAdjError, giving four
                // results.
                case 1:     // DIN
                    GearMath.GearTols(1, "S", "fp", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolIndError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(1, "S", "Fp", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolCumError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(1, "S", "fu", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolAdjError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(1, "S", "Fr", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolRunout.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                // ISO and JIS fill the individual, cumulative and runout boxes from three calls.
                case 2:     // ISO
                    GearMath.GearTols(2, "S", "fp", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolIndError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(2, "S", "Fp", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolCumError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(2, "S", "Fr", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolRunout.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                case 3:     // JIS
                    GearMath.GearTols(3, "S", "fp", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolIndError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(3, "S", "Fp", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolCumError.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(3, "S", "Fr", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGPitchEvalTolRunout.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
            }
        }

        /// <summary>
        /// Profile version of btnPitchCalcTol_Click: same input gathering, pitch diameter and unit
        /// scaling, with profile tolerance codes and target boxes.
        /// </summary>
        private void btnProfileCalcTol_Click(object sender, System.EventArgs e)
        {
            FormMain pMainForm = (FormMain)MdiParent;

            int nStandard = 0;
            int dQualityGrade;
            double dEvalTol = 0;
            double dConvert = 1.0;
            double dScale = 1000;
            CYGBasicParam cyBase;
            int nNumTeeth;
            double dNorModule;
            double dHeliAngle;
            int nGrade;
            double dFaceWidth;
            int nUnit;
            double dPitchDia;

            // The same two input sources as the pitch routine apply, chosen by nCallingDlg.
            if (nCallingDlg == 0 || nCallingDlg == 1)
            {
                nNumTeeth = Convert.ToInt32(txtCYGTeethNumber.Text);
                dNorModule = Convert.ToDouble(txtCYGNormModule.Text);
                dHeliAngle = Convert.ToDouble(txtHelixAngle.Text);
                nGrade = Convert.ToInt32(txtGrade.Text);
                dFaceWidth = Convert.ToDouble(txtCYGFaceWidth.Text);
                nUnit = rdoInch.Checked == true ? 0 : 1;
                if (rdoInch.Checked)
                {
                    dConvert = 25.4;
                    dScale = 10000;
                }
                // Same pitch-diameter formula: tooth count × normal module (÷ normal diametral
                // pitch in inch mode) / cos(helix angle).
                dPitchDia = PitchDiameter(nNumTeeth, dNorModule, dHeliAngle, rdoInch.Checked);

                dQualityGrade = nGrade;
                if (rdoAGMA.Checked)
                {
                    nStandard = 0;      // AGMA
                }
                else if (rdoDIN.Checked)
                {
                    nStandard = 1;      // DIN
                }
                else if (rdoISO.Checked)
                {
                    nStandard = 2;      // ISO
                }
                else if (rdoJIS.Checked)
                {
                    nStandard = 3;      // JIS
                }
            }
            else
            {
                cyBase = pMainForm.cylinderGear.BasicParams;
                nNumTeeth = cyBase.ToothNum;
                dNorModule = cyBase.NormModule;
                dHeliAngle = cyBase.HelixAngle;
                nGrade = cyBase.QualityGrade;
                dFaceWidth = cyBase.FaceWidth;
                nUnit = cyBase.Unit == CYGearUnit.Inch ? 0 : 1;
                if (rdoInch.Checked)
                {
                    dConvert = 25.4;
                    dScale = 10000;
                }
                dPitchDia = PitchDiameter(nNumTeeth, dNorModule, dHeliAngle, cyBase.Unit == CYGearUnit.Inch);

                dQualityGrade = nGrade;
                switch (cyBase.QualityStandard)
                {
                    case CYGQualityStandard.AGMA:
                        nStandard = 0;
                        break;
                    case CYGQualityStandard.DIN:
                        nStandard = 1;
                        break;
                    case CYGQualityStandard.ISO:
                        nStandard = 2;
                        break;
                    case CYGQualityStandard.JIS:
                        nStandard = 3;
                        break;
                }
            }

            // AGMA fills only the total deviation box. DIN, ISO and JIS each fill the angle, total
            // and form deviation boxes from three calls, in that order.
            switch (nStandard)
            {
                case 0:     // AGMA
                    GearMath.GearTols(0, "S", "Vphi", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                case 1:     // DIN
                    GearMath.GearTols(1, "S", "fHA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolAngDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(1, "S", "FA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(1, "S", "ffA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolFormDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                case 2:     // ISO
                    GearMath.GearTols(2, "S", "fHA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolAngDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(2, "S", "FA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(2, "S", "ffA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolFormDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                case 3:     // JIS
                    GearMath.GearTols(3, "S", "fHA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolAngDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(3, "S", "FA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(3, "S", "ffA", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGProfileEvalTolFormDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
            }
        }

        /// <summary>
        /// Helix version of the same routine: identical input gathering and scaling, with helix
        /// tolerance codes and the helix result boxes.
        /// </summary>
        private void btnHelixCalcTol_Click(object sender, System.EventArgs e)
        {
            FormMain pMainForm = (FormMain)MdiParent;

            int nStandard = 0;
            int dQualityGrade;
            double dEvalTol = 0;
            double dConvert = 1.0;
            double dScale = 1000;
            CYGBasicParam cyBase;
            int nNumTeeth;
            double dNorModule;
            double dHeliAngle;
            int nGrade;
            double dFaceWidth;
            int nUnit;
            double dPitchDia;

            // Form values are used when nCallingDlg is 0 or 1; any other value reads the main
            // form's stored gear.
            if (nCallingDlg == 0 || nCallingDlg == 1)
            {
                nNumTeeth = Convert.ToInt32(txtCYGTeethNumber.Text);
                dNorModule = Convert.ToDouble(txtCYGNormModule.Text);
                dHeliAngle = Convert.ToDouble(txtHelixAngle.Text);
                nGrade = Convert.ToInt32(txtGrade.Text);
                dFaceWidth = Convert.ToDouble(txtCYGFaceWidth.Text);
                nUnit = rdoInch.Checked == true ? 0 : 1;
                if (rdoInch.Checked)
                {
                    dConvert = 25.4;
                    dScale = 10000;
                }
                // Same pitch-diameter formula: tooth count × normal module (÷ normal diametral
                // pitch in inch mode) / cos(helix angle).
                dPitchDia = PitchDiameter(nNumTeeth, dNorModule, dHeliAngle, rdoInch.Checked);

                dQualityGrade = nGrade;
                if (rdoAGMA.Checked)
                {
                    nStandard = 0;      // AGMA
                }
                else if (rdoDIN.Checked)
                {
                    nStandard = 1;      // DIN
                }
                else if (rdoISO.Checked)
                {
                    nStandard = 2;      // ISO
                }
                else if (rdoJIS.Checked)
                {
                    nStandard = 3;      // JIS
                }
            }
            else
            {
                cyBase = pMainForm.cylinderGear.BasicParams;
                nNumTeeth = cyBase.ToothNum;
                dNorModule = cyBase.NormModule;
                dHeliAngle = cyBase.HelixAngle;
                nGrade = cyBase.QualityGrade;
                dFaceWidth = cyBase.FaceWidth;
                nUnit = cyBase.Unit == CYGearUnit.Inch ? 0 : 1;
                if (rdoInch.Checked)
                {
                    dConvert = 25.4;
                    dScale = 10000;
                }
                dPitchDia = PitchDiameter(nNumTeeth, dNorModule, dHeliAngle, cyBase.Unit == CYGearUnit.Inch);

                dQualityGrade = nGrade;
                switch (cyBase.QualityStandard)
                {
                    case CYGQualityStandard.AGMA:
                        nStandard = 0;
                        break;
                    case CYGQualityStandard.DIN:
                        nStandard = 1;
                        break;
                    case CYGQualityStandard.ISO:
                        nStandard = 2;
                        break;
                    case CYGQualityStandard.JIS:
                        nStandard = 3;
                        break;
                }
            }

            // AGMA writes only the helix total deviation. DIN, ISO and JIS each fill the angle,
            // total and form deviation boxes.
            switch (nStandard)
            {
                case 0:     // AGMA
                    GearMath.GearTols(0, "S", "Vpsi", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                case 1:     // DIN
                    GearMath.GearTols(1, "S", "fHB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolAngDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(1, "S", "FB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(1, "S", "ffB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolFormDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                case 2:     // ISO
                    GearMath.GearTols(2, "S", "fHB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolAngDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(2, "S", "FB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(2, "S", "ffB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolFormDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
                case 3:     // JIS
                    GearMath.GearTols(3, "S", "fHB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolAngDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(3, "S", "FB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolTotalDev.Text = String.Format("{0:F4}", dEvalTol / dScale);

                    GearMath.GearTols(3, "S", "ffB", ref dQualityGrade, ref dEvalTol, 1.0, dNorModule, dHeliAngle,
                        dPitchDia, dFaceWidth * dConvert, nNumTeeth, nUnit, 0, 0.0, 0.0);
                    txtCYGHelixEvalTolFormDev.Text = String.Format("{0:F4}", dEvalTol / dScale);
                    break;
            }
        }

        /// <summary>
        /// Pitch diameter for the tolerance calls: tooth count times the normal module, or
        /// divided by the normal diametral pitch in inch mode, over the cosine of the helix angle.
        /// </summary>
        private static double PitchDiameter(int numTeeth, double normModule, double helixAngle, bool inch)
        {
            // The helix angle is in degrees and is converted with GearMath.DEG2RAD before the
            // cosine. Inch example: 20 teeth at normal diametral pitch 10 and 0° give 20 / 10 / 1
            // = 2. In double arithmetic, a zero pitch gives infinity and a zero module gives 0,
            // with no exception.
            if (inch)
                return numTeeth / normModule / Math.Cos(helixAngle * GearMath.DEG2RAD);
            return numTeeth * normModule / Math.Cos(helixAngle * GearMath.DEG2RAD);
        }

        /// <summary>
        /// Keeps the tooth-count box trimmed, flags it and caps the four tooth-list spinners at the
        /// count. Writing the trimmed text back raises TextChanged again whenever trimming changed
        /// anything. That second pass finds nothing to trim and runs the same steps. Tag records
        /// validity: false for blank, true otherwise.
        /// </summary>
        private void txtCYGTeethNumber_TextChanged(object sender, EventArgs e)
        {
            FormMain pMainForm = (FormMain)MdiParent;

            TextBox tempTB = (TextBox)sender;

            tempTB.Text = tempTB.Text.Trim();
            // Blank box: it gets a yellow highlight and Tag false, validation reruns, and the
            // spinner maxima keep their old values.
            if (tempTB.Text.Length == 0 || tempTB.Text == "")
            {
                tempTB.BackColor = System.Drawing.Color.Yellow;
                tempTB.Tag = false;
                this.ValidateAll();
                return;
            }
            // A non-blank entry enables Apply even before its digits are parsed.
            tempTB.BackColor = System.Drawing.Color.White;
            tempTB.Tag = true;
            btnApply.Enabled = true;
            this.ValidateAll();

            //update NumericUpDown object maximum value (number of teeth)
            numProfTeethNum.Maximum = Convert.ToInt32(tempTB.Text);
            // Together with the profile spinner above, each spinner's maximum becomes the tooth
            // count, so no more teeth than exist can be chosen. If a spinner's value is above the
            // new maximum, NumericUpDown lowers it, which fires that spinner's ValueChanged
            // handler and rebuilds its list. Non-numeric text throws FormatException here, after
            // ValidateAll has already run.
            numHelixTeethNum.Maximum = Convert.ToInt32(tempTB.Text);
            numTipTeethNo.Maximum = Convert.ToInt32(tempTB.Text);
            numRootTeethNo.Maximum = Convert.ToInt32(tempTB.Text);
        }

        /// <summary>
        /// Lets the user hand-edit the profile tooth list in FormEditToothno. The text is copied
        /// into the dialog and copied back only on OK, so Cancel keeps the generated list.
        /// </summary>
        private void btnProfEditToothNo_Click(object sender, System.EventArgs e)
        {
            FormEditToothno dlg = new FormEditToothno();

            dlg.txtToothNo.Text = txtCYGProfileMeasEditToothNo.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtCYGProfileMeasEditToothNo.Text = dlg.txtToothNo.Text;
            }
        }

        /// <summary>
        /// Same round trip for the helix tooth list.
        /// </summary>
        private void btnHelixEditToothNo_Click(object sender, System.EventArgs e)
        {
            FormEditToothno dlg = new FormEditToothno();

            dlg.txtToothNo.Text = txtCYGHelixMeasEditToothNo.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtCYGHelixMeasEditToothNo.Text = dlg.txtToothNo.Text;
            }
        }

        /// <summary>
        /// Same round trip for the tip tooth list.
        /// </summary>
        private void btnTipEditToothNo_Click(object sender, System.EventArgs e)
        {
            FormEditToothno dlg = new FormEditToothno();
            dlg.txtToothNo.Text = txtTipTeethNo.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtTipTeethNo.Text = dlg.txtToothNo.Text;
            }
        }

        /// <summary>
        /// Same round trip for the root tooth list.
        /// </summary>
        private void btnRootEditToothNo_Click(object sender, System.EventArgs e)
        {
            FormEditToothno dlg = new FormEditToothno();
            dlg.txtToothNo.Text = txtRootTeethNo.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtRootTeethNo.Text = dlg.txtToothNo.Text;
            }
        }

        /// <summary>
        /// Filter for the interval box: digits, Backspace, both minus keys (109 keypad, 189 main)
        /// and comma (188) pass, which allows ranges such as "1-5,8". The verdict feeds
        /// txtValidInput_KeyPress like the other filters.
        /// </summary>
        private void txtIntervalNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //Check whether the key is 0-9, '-' or ',':
            InvalidInput = false;
            if (!(e.KeyValue >= 48 & e.KeyValue <= 57))
            {
                if (!(e.KeyValue >= 96 & e.KeyValue <= 105))
                {
                    if (e.KeyValue != 8 && e.KeyValue != 109 && e.KeyValue != 189 && e.KeyValue != 188)
                    {
                        InvalidInput = true;
                    }
                }
            }

            //handle the Ctrl char case
            if (e.Control && e.KeyValue == 88)
                InvalidInput = false;
            // Ctrl+X (88), Ctrl+C (67) and Ctrl+V (86) are cleared after the filter so that cut,
            // copy and paste still work. Their keystrokes produce control characters in KeyPress
            // that would otherwise be swallowed. Other Ctrl combinations, such as Ctrl+Z, stay
            // flagged.
            if (e.Control && e.KeyValue == 67)
                InvalidInput = false;
            if (e.Control && e.KeyValue == 86)
                InvalidInput = false;
        }


    }
}
