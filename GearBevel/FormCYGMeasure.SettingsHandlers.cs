using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	/// <summary>
	/// FormCYGMeasure Class.
	/// PURPOSE:
	/// - User interface
	/// FUNCTION:
	/// - User can set probing and scanning parameters.
	/// </summary>
	public partial class FormCYGMeasure : Form
	{
		/// <summary>Define degree and radian.</summary>
		public static double DEG2RAD = Math.PI /180;	// Degree to radian.	
		public static double RAD2DEG = 180 / Math.PI;	// Radian to degree.
		
		/// <summary>
		/// btnApply_Click: Store the dialog settings in the measurement parameters.
		/// </summary>
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			// Every handler here casts MdiParent to FormMain, so this form must be opened as an
			// MDI child of the main window.
			FormMain main = (FormMain) this.MdiParent;
			
			// Each field is parsed with the current culture's number format. Text that does not
			// parse, such as an emptied box, is refused with a message and Apply stays enabled;
			// the fields before it have been stored by then.
			try
			{
			main.mesCylGear.measParams.PrehitDist         = Convert.ToDouble(txtCYGPrehitDist.Text);
			main.mesCylGear.measParams.RetractDist        = Convert.ToDouble(txtCYGRetractDist.Text);
			main.mesCylGear.measParams.TouchSpeed         = Convert.ToDouble(txtCYGTouchSpeed.Text);
			main.mesCylGear.measParams.MoveSpeed          = Convert.ToDouble(txtCYGMoveSpeed.Text);
			main.mesCylGear.measParams.ClearanceDistance  = Convert.ToDouble(txtClearDist.Text);
			main.mesCylGear.measParams.ClearanceHeight    = Convert.ToDouble(txtClearHeight.Text);
			main.mesCylGear.measParams.ChangeProbeHeight  = Convert.ToDouble(txtClearHeight.Text);
		
			main.mesCylGear.measParams.FlyMode            = chkCYGFlyOn.Checked;
			main.mesCylGear.measParams.FlyRad             = Convert.ToDouble(txtFlyRad.Text);
			// Analog scanning is chosen only by index 1. Any other index, including -1 when
			// nothing is selected, stores false.
			main.mesCylGear.measParams.IsAnalogScan       = (cboScanType.SelectedIndex == 1) ? true : false;
			
			main.mesCylGear.measParams.ProbeFile          = txtCYGPrbFile.Text;
			// The checkbox asks for multiple tips, so the stored single-tip flag is its inverse.
			main.mesCylGear.measParams.UserSingleOneTip   = ! chkCYGUseMultipleTips.Checked;
			main.mesCylGear.measParams.AAngle             = Convert.ToDouble(txtCYGAAngle.Text);
			}
			catch (FormatException ex)
			{
				MessageBox.Show("Invalid parameter is defined, " + ex.Message);
				return;
			}
			main.mesCylGear.measParams.UseDiffPrb4ProfNLead = chkUseAnotherPrbProfNLead.Checked;
			main.mesCylGear.measParams.ProbeFile4ProfNLead  = txtUseDiffPrf4ProfLead.Text;
			main.mesCylGear.measParams.UseAnalogProbe     = chkCYGAnalogProbe.Checked;
			main.mesCylGear.measParams.ProbeHasWrist      = chkCYGProbeHasWrist.Checked;
			
			main.mesCylGear.measParams.AlignFileName      = txtCYGAlnFile.Text;
			main.mesCylGear.measParams.AlignmentFile      = txtCYGAlnFile.Text;
			main.mesCylGear.measParams.PartProgramFile    = txtCYGProgramFile.Text;
			main.mesCylGear.measParams.CreateNewPartProgram = rdoCreateNewPP.Checked;
			main.mesCylGear.measParams.IsPCDOffline       = chkPCDOffline.Checked;
			
			main.mesCylGear.measParams.AutoEvaluate       = chkAutoEval.Checked;
			main.mesCylGear.measParams.AutoSaveMeasData   = chkAutoSave.Checked;
			main.mesCylGear.measParams.MeasureNow         = chkMeasure.Checked;
			
			// Scan density and speed come from form fields rather than from text boxes.
			main.mesCylGear.measFeatures.featProfile.ScanDensity = pointDensityProf;
			main.mesCylGear.measFeatures.featProfile.ScanSpeed	 = scanSpeedProf;
			main.mesCylGear.measFeatures.featHelix.ScanDensity = pointDensityHelix;
			main.mesCylGear.measFeatures.featHelix.ScanSpeed   = scanSpeedHelix;
			
			main.mesCylGear.measParams.ExecuteMode        = execMode;
			main.mesCylGear.measParams.BoundaryRadius     = boundaryRadius;
			main.mesCylGear.measParams.CrossingNumber     = crossingNumber;
			// Only the values 0 to 4 are mapped. Any other value leaves TypeOfBoundary as it was.
			switch (boundaryType) 
			{
				case  0: main.mesCylGear.measParams.TypeOfBoundary = CylinderGear.Lib.BoundaryType.WholeTooth;        break;
				case  1:	main.mesCylGear.measParams.TypeOfBoundary = CylinderGear.Lib.BoundaryType.RectangularArea;   break;
				case  2:	main.mesCylGear.measParams.TypeOfBoundary = CylinderGear.Lib.BoundaryType.DoubleWindow;      break;
				case  3:	main.mesCylGear.measParams.TypeOfBoundary = CylinderGear.Lib.BoundaryType.RollingBoundary;   break;
				case  4:	main.mesCylGear.measParams.TypeOfBoundary = CylinderGear.Lib.BoundaryType.RectangularBoundary;    break;
			}
			
			main.UpdateItemsTree();
			// The trailing '*' in the title marks the document as changed since it was last saved.
			main.isDirty = true;
			main.Text = main.Product + " v" + main.Version 
				+ " - [" + main.ActiveFileName + "*]";
            // Apply stays disabled until a field or option changes again.
            btnApply.Enabled = false;
            
		}	// btnApply_Click()

		private void ValidateAll()
		{	
			FormMain main = (FormMain) this.MdiParent;
			// Each listed box must hold a bool in Tag before this runs, because unboxing a null
			// Tag throws. Only these nine boxes gate OK; txtFlyRad and txtCYGAAngle do not.
			btnOK.Enabled = (bool) txtCYGPrbFile.Tag
				 && (bool) txtCYGProgramFile.Tag
				 && (bool) txtCYGAlnFile.Tag
				 && (bool) txtCYGPrehitDist.Tag
				 && (bool) txtCYGRetractDist.Tag
				 && (bool) txtClearDist.Tag 
				 && (bool) txtClearHeight.Tag
				 && (bool) txtCYGMoveSpeed.Tag
				 && (bool) txtCYGTouchSpeed.Tag;
			return;
		}	// ValidateAll()
		
		/// <summary>
		/// txtControl_TextChanged: Mark empty input,
		///  enable/disable OK button accordingly
		/// </summary>
		private void txtControl_TextChanged(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain) this.MdiParent;
			TextBox  txt  = (TextBox) sender;
			
			// Remove white space at both end
			txt.Text = txt.Text.Trim();
			
			// Assigning the trimmed text re-enters this handler once. The second pass finds
			// nothing to trim, so it stops there. Text made only of spaces counts as empty.
			if (txt.Text.Length > 0 && txt.Text!= "") 
			{
				txt.BackColor = Color.White;
				txt.Tag = true;
				this.ValidateAll();
			    btnApply.Enabled  = true;
				return;
			}
			txt.BackColor = Color.Orange;
			txt.Tag = false;
			this.ValidateAll();
			return;
		}	// txtControl_TextChanged()
		
		private void chkCYGAnalogProbe_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled  = true;
			return;
		}	// chkCYGAnalogProbe_CheckedChanged()
		
		private void chkCYGProbeHasWrist_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled  = true;
			return;
		}	// chkCYGProbeHasWrist_CheckedChanged()
		
		private void chkCYGFlyOn_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox     chk = (CheckBox) sender;
			
			// The fly radius and its labels can be edited only while fly mode is on.
			txtFlyRad.Enabled  = chk.Checked;
			lblFlyRad.Enabled  = chk.Checked;
			lblFlyRadUnit.Enabled = chk.Checked;
			
			btnApply.Enabled   = true;
			return;
		}	// chkCYGFlyOn_CheckedChanged()
		
		private void chkAutoEval_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled  = true;
			return;
		}	// chkAutoEval_CheckedChanged()
		
		private void chkMeasure_CheckedChanged(object sender, System.EventArgs e)
		{
			btnApply.Enabled  = true;
			return;
		}	// chkMeasure_CheckedChanged()
		
		/// <summary>
		/// txtCYGRealNumber_KeyDown: Only number is allowed to input.
		///  Check key code at KeyDown, for KeyPress event can not get
		///  some key code. （no OemPeriod, no Back）
		/// </summary>
		private void txtCYGRealNumber_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyDown sets this flag for the key just pressed. The KeyPress that follows for the
			// same key reads it and discards the character. Keys that raise no KeyPress, such as
			// the arrows and Delete, are never blocked.
			InvalidInput = false;
			
			// Check key code at KeyDown, for KeyPress event can not get
			//   some key code. （no OemPeriod, no Back).
			// See Windows Message Reference Class (Keys) for detail.
			// 0 -> 9
			if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)  
				// Number pad 0 -> 9.
				|| (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
				&& e.KeyCode != Keys.Space)                      // Space.
			{
				return;
			}
			// Only backspace and the two decimal-point keys are accepted besides digits. A minus
			// sign or a comma cannot be typed.
			if (e.KeyCode == Keys.Back        // Backspace
                || e.KeyCode == Keys.OemPeriod // '.' (Decimal Point)
				|| e.KeyCode == Keys.Decimal)  // '.' (Decimal)
			{
				return;
			}
			else
			{
				InvalidInput = true;
				return;
			}
		}	// txtCYGRealNumber_KeyDown()
		
		/// <summary>
		/// txtValidInput_KeyPress: For key code validation, check txtCYGRealNumber_KeyDown().
		/// </summary>
		private void txtValidInput_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (InvalidInput)
			{
				// Marking the event handled keeps the character out of the text box.
				e.Handled = true;
			}
		}	// txtValidInput_KeyPress()	
	
		private void rdoCreateNewPP_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = (RadioButton) sender;
			btnApply.Enabled = true;
			// Both radio buttons raise CheckedChanged when the selection moves. Only the one
			// becoming checked changes the groups, so the order of the two events does not matter.
			if (rdo.Checked)
			{
				grpCYGPrbFile.Enabled     = true;
				grpCYGAlnFile.Enabled     = true;
				grpCYGCMMOptions.Enabled  = true;
				grpScanningSetting.Enabled= true;
			}
			return;
		}	// rdoCreateNewPP_CheckedChanged()

		private void rdoOpenPP_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = (RadioButton) sender;
			btnApply.Enabled = true;
			if (rdo.Checked)
			{
				grpCYGPrbFile.Enabled     = false;
				grpCYGAlnFile.Enabled     = false;
				grpCYGCMMOptions.Enabled  = false;
				grpScanningSetting.Enabled= false;
			}
			return;
		}	// rdoOpenPP_CheckedChanged()
	
	}	// FormCYGMeasure Class.
}
