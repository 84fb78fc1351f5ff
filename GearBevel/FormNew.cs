/*
 * Runs the dialog that starts a new gear file. The user enters a part name and picks a spiral
 * bevel or cylinder gear from the modules the main window enables, then either opens the
 * parameters dialog or confirms with OK. The public parameter objects on this form feed two paths:
 * the parameters button copies them into the controls of a dialog kept on the main window, and OK
 * hands them to new gear, measurement and analysis objects on the main window before the file is
 * saved. Every handler reaches that shared state by casting MdiParent to FormMain. The Tag of the
 * part-name box holds a true/false validity flag that enables or disables the OK and parameters
 * buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.CylinderGear.Lib;


namespace RalraNor.Gear
{
	/// <summary>
	/// An MDI child dialog with no control box, so it closes only through its own Close and OK
	/// buttons. Both paths reset the main window's flag that marks this dialog as open.
	/// </summary>
	public class FormNew : System.Windows.Forms.Form
	{
		#region Managed controls
		/// <summary>
		/// Shows the picture for the chosen gear type, taken from imgListGearModules when the gear
		/// type combo changes.
		/// </summary>
		private System.Windows.Forms.PictureBox picNewGear;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblPartName;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Public so other code can read or set the part name; its Tag carries the validity flag
		/// that ValidateAll turns into button states.
		/// </summary>
		public System.Windows.Forms.TextBox txtPartName;
		/// <summary>
		/// A drop-down list with two items loaded from resources. Index 0 maps to spiral bevel and
		/// index 1 to cylinder in both the OK handler and the selection handler.
		/// </summary>
		public System.Windows.Forms.ComboBox cboGearType;
		private System.Windows.Forms.Button btnParameters;
		private System.Windows.Forms.Label lblGearType;
		#endregion


		#region Defined data type
		/// <summary>
		/// Spiral bevel data: basic geometry, measured features, master flank and plot details. The
		/// parameters button reads these objects, and OK attaches them to the new bevel gear and
		/// its measure and analysis objects.
		/// </summary>
		public BasicParam basicParam = new BasicParam();
		public MeasFeature measBVGFeature = new MeasFeature();
		public MasterFlank masterFlank = new MasterFlank();
		/// <summary>
		/// Plot and print details shared by both gear types. The cylinder branch writes them into
		/// the print fields, and OK assigns them to whichever analysis object it creates.
		/// </summary>
		public PlotInformation plotInfo = new PlotInformation();
		public EvaluationStandards standard = EvaluationStandards.ISO_1328_2;

		/// <summary>
		/// Cylinder gear data, used only when the main window's gearType is cylinder.
		/// </summary>
		public CYGBasicParam basicCYGParam = new CYGBasicParam();
		public CYGMeasFeature measCYGFeature = new CYGMeasFeature();

		/// <summary>
		/// Passed to the new bevel gear's IsMasterGridCreated when OK is pressed.
		/// </summary>
		public bool isMasterGridCreated = false;
		public int QualGrade;
		/// <summary>
		/// Image 0 is shown for spiral bevel and image 1 for cylinder; the designer gives them the
		/// key names set in InitializeComponent.
		/// </summary>
		public System.Windows.Forms.ImageList imgListGearModules;
		public bool isGearParamsDefined = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion


		#region Initialization
		/// <summary>
		/// The main form passed in becomes MdiParent. GetMainWindow, the Close and OK handlers and
		/// the combo handler all cast MdiParent back to FormMain, so they depend on this
		/// assignment.
		/// </summary>
		public FormNew(FormMain main)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.MdiParent = main;
		}
		/// <summary>
		/// Starts both flags as false. ValidateAll is not called here, so the buttons keep their
		/// designer-set enabled state until the part name is first changed or validated.
		/// </summary>
		private void FormNew_Load(object sender, System.EventArgs e)
		{
			btnParameters.Tag = false;
			txtPartName.Tag = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the image list created with it in InitializeComponent, so disposing
			// the container releases the images too.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNew));
			this.picNewGear = new System.Windows.Forms.PictureBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblPartName = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.txtPartName = new System.Windows.Forms.TextBox();
			this.cboGearType = new System.Windows.Forms.ComboBox();
			this.btnParameters = new System.Windows.Forms.Button();
			this.lblGearType = new System.Windows.Forms.Label();
			this.imgListGearModules = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.picNewGear)).BeginInit();
			this.SuspendLayout();
			// 
			// picNewGear
			// 
			this.picNewGear.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.picNewGear, "picNewGear");
			this.picNewGear.Name = "picNewGear";
			this.picNewGear.TabStop = false;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblPartName
			// 
			resources.ApplyResources(this.lblPartName, "lblPartName");
			this.lblPartName.Name = "lblPartName";
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// txtPartName
			// 
			resources.ApplyResources(this.txtPartName, "txtPartName");
			this.txtPartName.Name = "txtPartName";
			this.txtPartName.Validating += new System.ComponentModel.CancelEventHandler(this.txtNewFile_Validating);
			this.txtPartName.TextChanged += new System.EventHandler(this.txtNewFile_TextChanged);
			// 
			// cboGearType
			// 
			this.cboGearType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboGearType, "cboGearType");
			this.cboGearType.Items.AddRange(new object[] {
															 resources.GetString("cboGearType.Items"),
															 resources.GetString("cboGearType.Items1")});
			this.cboGearType.Name = "cboGearType";
			this.cboGearType.SelectedIndexChanged += new System.EventHandler(this.cboGearType_SelectedIndexChanged);
			// 
			// btnParameters
			// 
			resources.ApplyResources(this.btnParameters, "btnParameters");
			this.btnParameters.Name = "btnParameters";
			this.btnParameters.Tag = "";
			this.btnParameters.Click += new System.EventHandler(this.btnParameters_Click);
			// 
			// lblGearType
			// 
			resources.ApplyResources(this.lblGearType, "lblGearType");
			this.lblGearType.Name = "lblGearType";
			// 
			// imgListGearModules
			// 
			this.imgListGearModules.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListGearModules.ImageStream")));
			this.imgListGearModules.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListGearModules.Images.SetKeyName(0, "SelectBvGearMod.bmp");
			this.imgListGearModules.Images.SetKeyName(1, "SelectGearMod.bmp");
			// 
			// FormNew
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.lblGearType);
			this.Controls.Add(this.picNewGear);
			this.Controls.Add(this.btnParameters);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cboGearType);
			this.Controls.Add(this.lblPartName);
			this.Controls.Add(this.txtPartName);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNew";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormNew_Load);
			((System.ComponentModel.ISupportInitialize)(this.picNewGear)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Returns MdiParent as FormMain. The result is null if the form has no parent, and the
		/// cast throws InvalidCastException if the parent is another form type.
		/// </summary>
		public FormMain GetMainWindow()
		{
			FormMain main = null;
			main = (FormMain)this.MdiParent;
			return main;
		}

		
		#endregion


		#region Controls events
		/// <summary>
		/// Hides this dialog without closing it and shows the parameters dialog for the main
		/// window's current gear type. The dialog instance lives on the main window and is reused
		/// while isModifyDlgOpened is set and the instance exists; otherwise a new one is built
		/// with this form as its argument. Every value from this form's parameter objects is then
		/// written into the dialog's controls, so opening it again shows the current values.
		/// </summary>
		private void btnParameters_Click(object sender, System.EventArgs e)
		{
			FormMain main = this.GetMainWindow();

			this.Hide();
			if (main.gearType == GearType.cylinder)
			{
#region For cylinder gear
				// Reuses the existing cylinder dialog only when both the flag and the reference
				// are set. In this branch the flag is set true whichever path ran.
				if (main.isModifyDlgOpened && main.frmCYGParams != null)
					main.frmCYGParams.Show();
				else 
					main.frmCYGParams = new FormCYGParamsDef(this);
				main.isModifyDlgOpened = true;

				// Basic Parameters
				main.frmCYGParams.txtCYGTeethNumber.Text = this.basicCYGParam.ToothNum.ToString();
				// "F4" gives four decimal places in the current culture, e.g. 20 becomes "20.0000"
				// and 1.23456 becomes "1.2346". Fields set with plain ToString later use the
				// default number format instead.
				main.frmCYGParams.txtCYGNormModule.Text = string.Format("{0:F4}", this.basicCYGParam.NormModule);
				main.frmCYGParams.txtHelixAngle.Text = string.Format("{0:F4}", this.basicCYGParam.HelixAngle);
				main.frmCYGParams.txtCYGPressAngle.Text = string.Format("{0:F4}", this.basicCYGParam.PressAngle);
				main.frmCYGParams.txtCYGFaceWidth.Text = string.Format("{0:F4}", this.basicCYGParam.FaceWidth);
				main.frmCYGParams.txtCYGAddenModifier.Text = string.Format("{0:F4}", this.basicCYGParam.AddendumModifier);
				main.frmCYGParams.txtTipCircleDiam.Text = string.Format("{0:F4}", this.basicCYGParam.TipCircleDiam);
				main.frmCYGParams.txtRootCircleDiam.Text = string.Format("{0:F4}", this.basicCYGParam.RootCircleDiam);
				// The segment flag and the interval text are copied as stored, with no parsing or
				// check against the tooth count.
				main.frmCYGParams.chkSegmentGear.Checked = this.basicCYGParam.IsSegmentGear;
				main.frmCYGParams.txtIntervalNo.Text = this.basicCYGParam.SegmentIntervalsToothNo;
				
				// Quality Grade Standard
				switch (this.basicCYGParam.QualityStandard)
				{
					// There is no default case, so a standard outside these four leaves the radio
					// buttons as they were.
					case CYGQualityStandard.AGMA:
						main.frmCYGParams.rdoAGMA.Checked = true;
						break;
					case CYGQualityStandard.DIN:
						main.frmCYGParams.rdoDIN.Checked = true;
						break;
					case CYGQualityStandard.ISO:
						main.frmCYGParams.rdoISO.Checked = true;
						break;
					case CYGQualityStandard.JIS:
						main.frmCYGParams.rdoJIS.Checked = true;
						break;
				}
				// The grade is written as plain integer text. In the gear type check that follows,
				// Spur is tested first, so a spur gear ignores HelixDirection; a non-spur gear
				// whose direction matches neither value checks no radio button.
				main.frmCYGParams.txtGrade.Text = this.basicCYGParam.QualityGrade.ToString();

				// Gear Type
				if (this.basicCYGParam.GearType == CYGearType.Spur)
					main.frmCYGParams.rdoSpur.Checked = true;
				else if (this.basicCYGParam.HelixDirection == CYGearHelixDirection.LeftHelix)
					main.frmCYGParams.rdoLeftHelix.Checked = true;
				else if (this.basicCYGParam.HelixDirection == CYGearHelixDirection.RightHelix)
					main.frmCYGParams.rdoRightHelix.Checked = true;

				// Orientation
				switch (this.basicCYGParam.Orientation)
				{
					// Only the button for the matching orientation is checked; any other value
					// leaves both as they were.
					case CYGearOrientation.External:
						main.frmCYGParams.rdoExtGear.Checked = true;
						break;
					case CYGearOrientation.Internal:
						main.frmCYGParams.rdoIntGear.Checked = true;
						break;
				}

				// Unit
				switch (this.basicCYGParam.Unit)
				{
					case CYGearUnit.MM:
						main.frmCYGParams.rdoMM.Checked = true;
						break;
					case CYGearUnit.Inch:
						main.frmCYGParams.rdoInch.Checked = true;
						break;
				}
				

				// Pitch measurement parameters
				main.frmCYGParams.chkCYGPitchMeasureNow.Checked = this.measCYGFeature.featPitch.MeasureNow;
				// These pitch values use default ToString formatting rather than the four-decimal
				// format used for the basic parameters.
				main.frmCYGParams.txtCYGPitchMeasDiam.Text = this.measCYGFeature.featPitch.MeasDiameter.ToString();
				main.frmCYGParams.txtCYGPitchMeasZCoord.Text = this.measCYGFeature.featPitch.MeasZCoord.ToString();

				// Pitch evaluation parameters
				main.frmCYGParams.txtCYGPlotMagnPitchErr.Text = this.measCYGFeature.featPitch.EvaParams.PlotMagnPitch.ToString();
				main.frmCYGParams.txtCYGPlotMagnRunoutErr.Text = this.measCYGFeature.featPitch.EvaParams.PlotMagnRunout.ToString();
				main.frmCYGParams.txtCYGPitchEvalTolCumError.Text = this.measCYGFeature.featPitch.EvaParams.TolCumPitchError.ToString();
				main.frmCYGParams.txtCYGPitchEvalTolIndError.Text = this.measCYGFeature.featPitch.EvaParams.TolIndPitchError.ToString();
				main.frmCYGParams.txtCYGPitchEvalTolAdjError.Text = this.measCYGFeature.featPitch.EvaParams.TolAdjPitchError.ToString();
				main.frmCYGParams.txtCYGPitchEvalTolRunout.Text = this.measCYGFeature.featPitch.EvaParams.TolRunout.ToString();
				main.frmCYGParams.txtCYGPitchEvalThickNominal.Text = this.measCYGFeature.featPitch.EvaParams.ThickNom.ToString();
				main.frmCYGParams.txtCYGPitchEvalThickMax.Text = this.measCYGFeature.featPitch.EvaParams.ThickMax.ToString();
				main.frmCYGParams.txtCYGPitchEvalThickMin.Text = this.measCYGFeature.featPitch.EvaParams.ThickMin.ToString();
				main.frmCYGParams.txtCYGPitchEvalBallSize.Text = this.measCYGFeature.featPitch.EvaParams.BallSize.ToString();
				main.frmCYGParams.txtCYGPitchEvalMaxDimOverBall.Text = this.measCYGFeature.featPitch.EvaParams.MaxOverBall.ToString();
				main.frmCYGParams.txtCYGPitchEvalMinDimOverBall.Text = this.measCYGFeature.featPitch.EvaParams.MinOverBall.ToString();

				// Profile measurement parameters
				main.frmCYGParams.chkCYGProfileMeasureNow.Checked = this.measCYGFeature.featProfile.MeasureNow;
				// Setting a NumericUpDown Value outside the control's Minimum to Maximum range
				// throws ArgumentOutOfRangeException, so the stored tooth count must fit the range
				// the dialog defines. The same applies to the helix and tip/root counts below.
				main.frmCYGParams.numProfTeethNum.Value = (decimal)(this.measCYGFeature.featProfile.TeethNumber);
				// The list of teeth to measure is kept as text and copied as is. It is not checked
				// against the count in the control above.
				main.frmCYGParams.txtCYGProfileMeasEditToothNo.Text = this.measCYGFeature.featProfile.TeethList;
				main.frmCYGParams.txtCYGProfileMeasStartDiam.Text = this.measCYGFeature.featProfile.StartDiameter.ToString();
				main.frmCYGParams.txtCYGProfileMeasEndDiam.Text = this.measCYGFeature.featProfile.EndDiameter.ToString();
				main.frmCYGParams.txtCYGProfileMeasZCoord.Text = this.measCYGFeature.featProfile.ZCoordMeas.ToString();

				// Profile evaluation parameters
				main.frmCYGParams.txtCYGProfileEvalStartRange.Text = this.measCYGFeature.featProfile.EvaParams.StartEvalRange.ToString();
				main.frmCYGParams.txtCYGProfileEvalEndRange.Text = this.measCYGFeature.featProfile.EvaParams.EndEvalRange.ToString();
				main.frmCYGParams.txtCYGProfileEvalTolTotalDev.Text = this.measCYGFeature.featProfile.EvaParams.TolTotalDev.ToString();
				main.frmCYGParams.txtCYGProfileEvalTolAngDev.Text = this.measCYGFeature.featProfile.EvaParams.TolAngleDev.ToString();
				main.frmCYGParams.txtCYGProfileEvalTolFormDev.Text = this.measCYGFeature.featProfile.EvaParams.TolFormDev.ToString();
				main.frmCYGParams.txtCYGProfileEvalTolProfError.Text = this.measCYGFeature.featProfile.EvaParams.TolProfError.ToString();
				main.frmCYGParams.txtCYGProfileEvalMagnRange.Text = this.measCYGFeature.featProfile.EvaParams.MagnRange.ToString();
				main.frmCYGParams.txtCYGProfileEvalMagnDev.Text = this.measCYGFeature.featProfile.EvaParams.MagnDev.ToString();
				main.frmCYGParams.txtCYGProfileEvalMaxCrown.Text = this.measCYGFeature.featProfile.EvaParams.MaxCrown.ToString();
				main.frmCYGParams.txtCYGProfileEvalMinCrown.Text = this.measCYGFeature.featProfile.EvaParams.MinCrown.ToString();
				main.frmCYGParams.chkCYGProfileEvalCrown.Checked = this.measCYGFeature.featProfile.EvaParams.EvalCrown;

				// Helix measurement parameters
				main.frmCYGParams.chkCYGHelixMeasureNow.Checked = this.measCYGFeature.featHelix.MeasureNow;
				main.frmCYGParams.numHelixTeethNum.Value = (decimal)(this.measCYGFeature.featHelix.TeethNumber);
				main.frmCYGParams.txtCYGHelixMeasEditToothNo.Text = this.measCYGFeature.featHelix.TeethList;
				main.frmCYGParams.txtCYGHelixMeasStartZCoord.Text = this.measCYGFeature.featHelix.StartZCoord.ToString();
				main.frmCYGParams.txtCYGHelixMeasEndZCoord.Text = this.measCYGFeature.featHelix.EndZCoord.ToString();
				main.frmCYGParams.txtCYGHelixMeasDiam.Text = this.measCYGFeature.featHelix.MeasDiameter.ToString();
				
				// Helix evaluation parameters
				main.frmCYGParams.txtCYGHelixEvalStartRange.Text = this.measCYGFeature.featHelix.EvaParams.StartEvalRange.ToString();
				main.frmCYGParams.txtCYGHelixEvalEndRange.Text = this.measCYGFeature.featHelix.EvaParams.EndEvalRange.ToString();
				main.frmCYGParams.txtCYGHelixEvalTolTotalDev.Text = this.measCYGFeature.featHelix.EvaParams.TolTotalDev.ToString();
				main.frmCYGParams.txtCYGHelixEvalTolAngDev.Text = this.measCYGFeature.featHelix.EvaParams.TolAngleDev.ToString();
				main.frmCYGParams.txtCYGHelixEvalTolFormDev.Text = this.measCYGFeature.featHelix.EvaParams.TolFormDev.ToString();
				main.frmCYGParams.txtCYGHelixEvalTolLeadError.Text = this.measCYGFeature.featHelix.EvaParams.TolHelixError.ToString();
				main.frmCYGParams.txtCYGHelixEvalMagnRange.Text = this.measCYGFeature.featHelix.EvaParams.MagnRange.ToString();
				main.frmCYGParams.txtCYGHelixEvalMagnDev.Text = this.measCYGFeature.featHelix.EvaParams.MagnDev.ToString();
				main.frmCYGParams.txtCYGHelixEvalMaxCrown.Text = this.measCYGFeature.featHelix.EvaParams.MaxCrown.ToString();
				main.frmCYGParams.txtCYGHelixEvalMinCrown.Text = this.measCYGFeature.featHelix.EvaParams.MinCrown.ToString();
				main.frmCYGParams.chkCYGHelixEvalCrown.Checked = this.measCYGFeature.featHelix.EvaParams.EvalCrown;

				// Tip/Root measurement parameters
				main.frmCYGParams.chkCYGTipRootMeasureNow.Checked = this.measCYGFeature.featTipRoot.MeasureNow;
				// Tip and root each carry their own tooth count, tooth list, circle diameter, Z
				// coordinate and upper and lower tolerances.
				main.frmCYGParams.numTipTeethNo.Value = (decimal)(this.measCYGFeature.featTipRoot.TipTeethNumber);
				main.frmCYGParams.txtTipTeethNo.Text = this.measCYGFeature.featTipRoot.TipTeethList;
				main.frmCYGParams.txtCYGTipDiam.Text = this.measCYGFeature.featTipRoot.TipDiamCircle.ToString();
				main.frmCYGParams.txtCYGTipZCoord.Text = this.measCYGFeature.featTipRoot.TipMeasZCoord.ToString();
				main.frmCYGParams.txtCYGTipUpperTol.Text = this.measCYGFeature.featTipRoot.TipUpperTol.ToString();
				main.frmCYGParams.txtCYGTipLowerTol.Text = this.measCYGFeature.featTipRoot.TipLowerTol.ToString();
				main.frmCYGParams.numRootTeethNo.Value = (decimal)(this.measCYGFeature.featTipRoot.RootTeethNumber);
				main.frmCYGParams.txtRootTeethNo.Text = this.measCYGFeature.featTipRoot.RootTeethList;
				main.frmCYGParams.txtCYGRootDiam.Text = this.measCYGFeature.featTipRoot.RootDiamCircle.ToString();
				main.frmCYGParams.txtCYGRootZCoord.Text = this.measCYGFeature.featTipRoot.RootMeasZCoord.ToString();
				main.frmCYGParams.txtCYGRootUpperTol.Text = this.measCYGFeature.featTipRoot.RootUpperTol.ToString();
				main.frmCYGParams.txtCYGRootLowerTol.Text = this.measCYGFeature.featTipRoot.RootLowerTol.ToString();

				// Print data
				main.frmCYGParams.txtPartNumber.Text = this.plotInfo.PartNumber;
				main.frmCYGParams.txtPartMachineNo.Text = this.plotInfo.ProgramNo;
				main.frmCYGParams.txtNotation.Text = this.plotInfo.Notation;
				main.frmCYGParams.txtInspector.Text = this.plotInfo.Inspector;
				main.frmCYGParams.txtMachineID.Text = this.plotInfo.MachineID;
				main.frmCYGParams.txtSerialNumber.Text = this.plotInfo.SerialNumber;
				main.frmCYGParams.txtDrawingNo.Text = this.plotInfo.DrawingNo;
				main.frmCYGParams.txtDateTime.Text = this.plotInfo.DateTime;

				// Shows the dialog after its fields are filled. For a reused dialog, Show was
				// already called before filling, so the user may see the values change.
				main.frmCYGParams.Show();
#endregion
			}
			// A separate if rather than else; gearType holds one value, so at most one of the two
			// branches runs.
			if (main.gearType == GearType.spiralBevel)
			{
#region For spiral bevel gear
				// Unlike the cylinder branch, isModifyDlgOpened is set only when a new bevel
				// dialog is built.
				if (main.isModifyDlgOpened && main.frmBVGParams != null)
					main.frmBVGParams.Show();
				else
				{
					main.frmBVGParams = new FormGearParams(this);
					main.isModifyDlgOpened = true;
				}
				main.frmBVGParams.nCallingDlg = 1;

				// Clears the tabs first and then adds the basic, pitch and topography pages in
				// that order. Without the Clear, reusing the dialog would add the pages a second
				// time.
				main.frmBVGParams.tabCtrlParams.TabPages.Clear();
				
				main.frmBVGParams.tabCtrlParams.TabPages.Add(main.frmBVGParams.tabPageBasicParameters);
				main.frmBVGParams.tabCtrlParams.TabPages.Add(main.frmBVGParams.tabPagePitch);
				main.frmBVGParams.tabCtrlParams.TabPages.Add(main.frmBVGParams.tabPageTopography);
				
				main.frmBVGParams.txtNumberOfTeeth.Text = this.basicParam.ToothNum.ToString();
				main.frmBVGParams.txtNormModule.Text = string.Format("{0:F4}", this.basicParam.NormModule);			
				main.frmBVGParams.txtMeanSpiralAngle.Text = string.Format("{0:F4}", this.basicParam.MeanSpiralAngle);
				main.frmBVGParams.txtToothWidth.Text = string.Format("{0:F4}", this.basicParam.ToothWidth);				
				main.frmBVGParams.txtPitchConeDist.Text = string.Format("{0:F4}", this.basicParam.OuterPitchConeDist);			
				main.frmBVGParams.txtHalfPitchConeAng.Text = string.Format("{0:F4}", this.basicParam.ConePitch.halfAngle);			
				main.frmBVGParams.txtZCoordOfPitchCome.Text = string.Format("{0:F4}", this.basicParam.ConePitch.zCoordOfApex);
				main.frmBVGParams.txtHalfRootConeAng.Text = string.Format("{0:F4}", this.basicParam.ConeRoot.halfAngle);
				main.frmBVGParams.txtZCoordOfRootCone.Text = string.Format("{0:F4}", this.basicParam.ConeRoot.zCoordOfApex);
				main.frmBVGParams.txtHalfFaceConeAng.Text = string.Format("{0:F4}", this.basicParam.ConeFace.halfAngle);
				main.frmBVGParams.txtZCoordOfFaceCone.Text = string.Format("{0:F4}", this.basicParam.ConeFace.zCoordOfApex);
				main.frmBVGParams.txtMountingDist.Text = string.Format("{0:F4}", this.basicParam.MountingDist);				
				main.frmBVGParams.txtDiffAngle.Text = string.Format("{0:F4}", this.basicParam.DifferenceAngle);
				main.frmBVGParams.chkConvexOnRightSide.Checked = this.basicParam.IsConvexOnRightSide;
				// The standard and quality number are handed to the dialog's own properties as
				// well as shown through the radio buttons and grade box below.
				main.frmBVGParams.EvalStandard = this.basicParam.EvalStandard;
				main.frmBVGParams.QualityNumberCV = this.basicParam.QualityNumber;
				// Three standards map to three radio buttons; any other value leaves them as they
				// were.
				switch (this.basicParam.EvalStandard)
				{
					case EvaluationStandards.ANSI_AGMA_2009:
						main.frmBVGParams.rdoAGMA2009.Checked = true;
						break;
					case EvaluationStandards.AGMA_290:
						main.frmBVGParams.rdoAGMA290.Checked = true;
						break;
					case EvaluationStandards.ISO_1328_2:
						main.frmBVGParams.rdoDIN3965.Checked = true;
						break;
				}
				main.frmBVGParams.txtGrade.Text = this.basicParam.QualityNumber.ToString();

				// The master flank file is loaded only when the object exists and a file name is
				// set. The path shown in the text box is the same one passed to ReadMasterFlank.
				if (this.masterFlank != null && this.masterFlank.GleasonFile != "")
				{
					main.frmBVGParams.txtMasterFlankFile.Text = this.masterFlank.GleasonFile;
					// Read convex/concave master flank points
					main.frmBVGParams.ReadMasterFlank(this.masterFlank.GleasonFile);
				}

				// Relies on the dialog's combo items being in the order pinion, ring gear; the
				// units and orientation combos below rely on their own item order in the same way.
				switch (this.basicParam.GearType)
				{
					case SpiralBevelType.pinion:
						main.frmBVGParams.cboGearType.SelectedIndex = 0;
						break;
					case SpiralBevelType.ringGear:
						main.frmBVGParams.cboGearType.SelectedIndex = 1;
						break;
				}

				switch (this.basicParam.Orientation)
				{
					case GearOrientation.external:
						main.frmBVGParams.cboGearOrientation.SelectedIndex = 0;
						break;
					case GearOrientation.Internal:
						main.frmBVGParams.cboGearOrientation.SelectedIndex = 1;
						break;
				}

				if (this.basicParam.Unit == BevelUnit.MM)
				{
					main.frmBVGParams.cboUnits.SelectedIndex = 0;
				}
				else if (this.basicParam.Unit == BevelUnit.Inch)
				{
					main.frmBVGParams.cboUnits.SelectedIndex = 1;
				}

				#region Pitch measurement parameters
				// Pitch is measured at a row and column of the master grid, given separately for
				// the convex and concave flanks.
				main.frmBVGParams.chkCYGPitchMeasureNow.Checked	= this.measBVGFeature.featPitch.MeasureNow;
				main.frmBVGParams.txtPitchMeasConvexRow.Text	= this.measBVGFeature.featPitch.RowInMasterGridConvex.ToString();
				main.frmBVGParams.txtPitchMeasConvexCol.Text	= this.measBVGFeature.featPitch.ColInMasterGridConvex.ToString();
				main.frmBVGParams.txtPitchMeasConcaveRow.Text	= this.measBVGFeature.featPitch.RowInMasterGridConcave.ToString();
				main.frmBVGParams.txtPitchMeasConcaveCol.Text	= this.measBVGFeature.featPitch.ColInMasterGridConcave.ToString();
				main.frmBVGParams.txtPitchEvalPlotMagn.Text		= this.measBVGFeature.featPitch.EvaParams.PlotMagnication.ToString();
				#endregion

				#region Pitch evaluation parameters
				// Each pitch tolerance comes as a CV and CC pair written to matching text boxes,
				// while runout has a single total value.
				main.frmBVGParams.txtPitchEvalTolTotalIndexVariationCV.Text	= this.measBVGFeature.featPitch.EvaParams.tolPitch.totalIndexVariationCV.ToString();
				main.frmBVGParams.txtPitchEvalTolTotalIndexVariationCC.Text	= this.measBVGFeature.featPitch.EvaParams.tolPitch.totalIndexVariationCC.ToString();
				main.frmBVGParams.txtPitchEvalTolAdjacentPitchVariationCV.Text	= this.measBVGFeature.featPitch.EvaParams.tolPitch.adjacentPitchVariationCV.ToString();
				main.frmBVGParams.txtPitchEvalTolAdjacentPitchVariationCC.Text	= this.measBVGFeature.featPitch.EvaParams.tolPitch.adjacentPitchVariationCC.ToString();
				main.frmBVGParams.txtPitchEvalTolPitchVariationCV.Text			= this.measBVGFeature.featPitch.EvaParams.tolPitch.pitchVariationCV.ToString();
				main.frmBVGParams.txtPitchEvalTolPitchVariationCC.Text			= this.measBVGFeature.featPitch.EvaParams.tolPitch.pitchVariationCC.ToString();
				main.frmBVGParams.txtPitchEvalTolSpacingVariationCV.Text		= this.measBVGFeature.featPitch.EvaParams.tolPitch.spacingVariationCV.ToString();
				main.frmBVGParams.txtPitchEvalTolSpacingVariationCC.Text		= this.measBVGFeature.featPitch.EvaParams.tolPitch.spacingVariationCC.ToString();
				main.frmBVGParams.txtPitchEvalTolRunout.Text					= this.measBVGFeature.featPitch.EvaParams.tolRunout.totalRunoutErr.ToString();
				#endregion

				#region Topography measurement parameters
				// Measure flank selected
				switch (this.measBVGFeature.featTopograph.Flank)
				{
					// Maps the three flank modes to combo indexes 0, 1 and 2; other values leave
					// the selection as it was.
					case FlankMode.Convex:
						main.frmBVGParams.cboTopoMeasFlankSel.SelectedIndex = 0;
						break;
					case FlankMode.Concave:
						main.frmBVGParams.cboTopoMeasFlankSel.SelectedIndex = 1;
						break;
					case FlankMode.ConvexAndConcave:
						main.frmBVGParams.cboTopoMeasFlankSel.SelectedIndex = 2;
						break;
				}
			
				// Teeth to be measured
				string strTeethNumbers = "";
				// Joins the tooth numbers with "/", with no separator before the first: {1, 5, 9}
				// gives "1/5/9", {4} gives "4", and an empty array leaves the string empty. A null
				// array would throw at Length.
				for (int i = 0; i < this.measBVGFeature.featTopograph.TeethNumbers.Length; i++)
				{
					if (i == 0)
						strTeethNumbers += this.measBVGFeature.featTopograph.TeethNumbers[i].ToString();
					else
						strTeethNumbers = strTeethNumbers + "/" + this.measBVGFeature.featTopograph.TeethNumbers[i].ToString();
				}

				main.frmBVGParams.chkTopoMeasureNow.Checked = this.measBVGFeature.featTopograph.MeasureNow;
				main.frmBVGParams.txtTopoMeasTeethNum.Text = strTeethNumbers;
				// The count comes from NumOfTeeth, not from the length of the joined list, so the
				// two can differ.
				main.frmBVGParams.numTopoTeethNum.Value = (decimal)(this.measBVGFeature.featTopograph.NumOfTeeth);
				

				// Evaluation parameters
				main.frmBVGParams.txtTopoPlotMagn.Text = this.measBVGFeature.featTopograph.EvalParams.PlotMagnication.ToString();
				// The topography tolerances follow the same CV/CC pairing as the pitch tolerances,
				// each written with default formatting.
				main.frmBVGParams.txtTopoTotalDevCV.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.totalDeviationCV.ToString();
				main.frmBVGParams.txtTopoTotalDevCC.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.totalDeviationCC.ToString();
				main.frmBVGParams.txtTopoLineAtFaceCV.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.lineAtFaceCV.ToString();
				main.frmBVGParams.txtTopoLineAtFaceCC.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.lineAtFaceCC.ToString();
				main.frmBVGParams.txtTopoLineAtRootCV.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.lineAtRootCV.ToString();
				main.frmBVGParams.txtTopoLineAtRootCC.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.lineAtRootCC.ToString();
				main.frmBVGParams.txtTopoProfileAtToeCV.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.profileAtToeCV.ToString();
				main.frmBVGParams.txtTopoProfileAtToeCC.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.profileAtToeCC.ToString();
				main.frmBVGParams.txtTopoProfileAtHeelCV.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.profileAtHeelCV.ToString();
				main.frmBVGParams.txtTopoProfileAtHeelCC.Text = this.measBVGFeature.featTopograph.EvalParams.Tolerance.profileAtHeelCC.ToString();
				#endregion

				main.frmBVGParams.Show();
#endregion
			}
		}

		/// <summary>
		/// Marks the box orange with Tag false when it is empty, and window-coloured with Tag true
		/// otherwise. e.Cancel is never set, so focus can still leave an empty box; only the
		/// buttons are disabled.
		/// </summary>
		private void txtNewFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			if(txtBox.Text.Length == 0) 
			{
				txtBox.BackColor = Color.Orange;
				txtBox.Tag = false;
			}
			else
			{
				txtBox.BackColor = SystemColors.Window;
				txtBox.Tag = true;
			}

			ValidateAll();
		}
		/// <summary>
		/// Both buttons follow the part-name flag. Convert.ToBoolean maps a null Tag to false, so a
		/// box that was never flagged keeps them disabled.
		/// </summary>
		private void ValidateAll()
		{
			btnParameters.Enabled	= Convert.ToBoolean(txtPartName.Tag);
			btnOK.Enabled			= Convert.ToBoolean(txtPartName.Tag);
		}
		/// <summary>
		/// Trims the text on every change. Assigning a different Text raises TextChanged again; the
		/// nested call sees text that is already trimmed, so the recursion stops after one level.
		/// For example, " A1" becomes "A1" with Tag true, and "   " becomes empty with an orange
		/// box and Tag false.
		/// </summary>
		private void txtNewFile_TextChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.TextBox txtBox = (TextBox)sender;
			txtBox.Text = txtBox.Text.Trim();
			if(txtBox.Text.Length != 0 && txtBox.Text != "") 
			{
				// Uses Color.White here, while the Validating handler uses SystemColors.Window for
				// the same valid state.
				txtBox.BackColor = Color.White;
				txtBox.Tag = true;
			}
			else
			{
				txtBox.BackColor = Color.Orange;
				txtBox.Tag = false;
			}

			ValidateAll();
		}

		/// <summary>
		/// Closes the dialog and clears the main window's reference and open flag so a new dialog
		/// can be created later. The parameters dialogs on the main window are left untouched.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			this.Close();
			main.isNewFileDlgOpened = false;
			main.frmNewFile = null;

			main.lblMessage.Text = ""; // clear message
		}

		/// <summary>
		/// Picks four tooth positions spaced about a quarter of the tooth count apart, starting at
		/// tooth 1. For 10 teeth, 10/4 = 2 gives {1, 3, 5, 7}; for 3 teeth the step is 0, giving
		/// {1, 1, 1, 1}; 0 teeth returns {1, 0, 0, 0}. For any positive count, 1 + 3 × (n/4) never
		/// exceeds n, so the last slot always takes the computed value.
		/// </summary>
		private int[] calc_teethnum(int teethNum)
		{
			int[] nToothPos = new int[4];

			if(teethNum == 0) 
			{
				nToothPos[0] = 1;
				return nToothPos;
			}

			int tooth100th = teethNum/4;
			nToothPos[0] = 1;
			nToothPos[1] = 1+tooth100th;
			nToothPos[2] = 1+2*tooth100th;
			if( (1+3*tooth100th) <= teethNum )
				nToothPos[3] = 1+3*tooth100th;
			else
				nToothPos[3] = teethNum;
			
			return nToothPos;
		}

		/// <summary>
		/// Commits the new file. It sets the file name, picks the gear type, builds the gear with
		/// its measure and analysis objects from this form's fields and the registry settings,
		/// updates the main window's state and title, rebuilds the tree, saves the file and closes
		/// the dialog.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			FormMain main = this.GetMainWindow();
			main.lblMessage.Text = "";
			// The new file name is built from the default folder and the part name, e.g. part "A1"
			// gives the file A1.pdg in DefaultGearPath. The part name is not checked for characters that
			// are invalid in file names.
			main.ActiveFileName = System.IO.Path.Combine(main.DefaultGearPath, txtPartName.Text + ".pdg");

			// Loads the localized "MM" and "INCH" strings used for the units label in the status
			// strip.
			System.Resources.ResourceManager strCollection = new System.Resources.ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());

			main.DataSchema = main.SCHEMA;

			// With both modules enabled, combo index 0 means spiral bevel and any other index,
			// including -1 for no selection, means cylinder. With one module, that type is used
			// whatever the combo shows. With none, the method returns with the file name already
			// changed and the dialog still open.
			if (main.isModGearOK && main.isModBevelGearOK)
			{
				if (cboGearType.SelectedIndex == 0)
					main.gearType = GearType.spiralBevel;
				else
					main.gearType = GearType.cylinder;
			}
			else if (main.isModGearOK)
				main.gearType = GearType.cylinder;
			else if (main.isModBevelGearOK)
				main.gearType = GearType.spiralBevel;
			else
				return;

			if (main.gearType == GearType.cylinder)
			{
				// The cylinder gear is named after the part name and takes this form's basic
				// cylinder parameters.
				RalraNor.Gear.CylinderGear.Lib.CylGear cylinderGear = new RalraNor.Gear.CylinderGear.Lib.CylGear(this.txtPartName.Text);
				cylinderGear.BasicParams	= this.basicCYGParam;

				main.cylinderGear			= cylinderGear;
				main.mesCylGear				= new CYGMeasure(main.cylinderGear);
				main.mesCylGear.measParams.PrehitDist			= System.Convert.ToDouble(main.regKeys["PrehitDistance"]);
				main.mesCylGear.measParams.RetractDist			= System.Convert.ToDouble(main.regKeys["RetractDistance"]);
				main.mesCylGear.measParams.TouchSpeed			= System.Convert.ToDouble(main.regKeys["TouchSpeed"]);
				main.mesCylGear.measParams.MoveSpeed			= System.Convert.ToDouble(main.regKeys["MoveSpeed"]);
				main.mesCylGear.measParams.ClearanceDistance	= System.Convert.ToDouble(main.regKeys["ClearDistance"]);
				main.mesCylGear.measParams.ClearanceHeight		= System.Convert.ToDouble(main.regKeys["ClearHeight"]);
				// The alignment settings reuse the same registry keys as the main settings.
				main.mesCylGear.measParams.AlignPrehitDist		= System.Convert.ToDouble(main.regKeys["PrehitDistance"]);
				main.mesCylGear.measParams.AlignRetractDist		= System.Convert.ToDouble(main.regKeys["RetractDistance"]);
				// The speeds are converted to double and then rounded to Int32, which rounds
				// halves to the nearest even number: "12.5" gives 12 and "13.5" gives 14.
				main.mesCylGear.measParams.AlignTouchSpeed		= System.Convert.ToInt32(System.Convert.ToDouble(main.regKeys["TouchSpeed"]));
				main.mesCylGear.measParams.AlignMoveSpeed		= System.Convert.ToInt32(System.Convert.ToDouble(main.regKeys["MoveSpeed"]));
				main.mesCylGear.measParams.AlignClearanceDist	= System.Convert.ToDouble(main.regKeys["ClearDistance"]);
				main.mesCylGear.measParams.AlignClearanceHeight	= System.Convert.ToDouble(main.regKeys["ClearHeight"]);

                // The feature set is assigned before the scan density and speed are written
                // through it; assigning it afterwards would replace those settings.
                main.mesCylGear.measFeatures = this.measCYGFeature;

				main.mesCylGear.measFeatures.featProfile.ScanDensity			= System.Convert.ToDouble(main.regKeys["PointDensity"]);
				main.mesCylGear.measFeatures.featProfile.ScanSpeed				= System.Convert.ToDouble(main.regKeys["ScanSpeed"]);
				main.mesCylGear.measFeatures.featHelix.ScanDensity				= System.Convert.ToDouble(main.regKeys["PointDensity"]);
				main.mesCylGear.measFeatures.featHelix.ScanSpeed				= System.Convert.ToDouble(main.regKeys["ScanSpeed"]);
				// The analysis object is built from the measure object after its parameters and
				// features are set.
				main.evaCylGear				= new CYGAnalysis(main.mesCylGear);

				main.evaCylGear.plotInfo	= this.plotInfo;

				// Any unit other than MM is shown as inches.
				if (main.cylinderGear.BasicParams.Unit == CYGearUnit.MM)
					main.tssUnits.Text = strCollection.GetString("MM");
				else
					main.tssUnits.Text = strCollection.GetString("INCH");
			}

			if (main.gearType == GearType.spiralBevel)
			{
				RalraNor.Gear.SpiralBevelGear.Lib.BevelGear bevelGear = new RalraNor.Gear.SpiralBevelGear.Lib.BevelGear(this.txtPartName.Text);
				bevelGear.BasicParams	= this.basicParam;
				bevelGear.MasterFlk		= this.masterFlank;
				bevelGear.IsMasterGridCreated = this.isMasterGridCreated;

				// The list holds exactly one bevel gear after these two calls, which is why
				// element 0 is used below.
				main.bevelGears.Clear();
				main.bevelGears.Add(bevelGear);

				main.mesBevel				= new Measure((RalraNor.Gear.SpiralBevelGear.Lib.BevelGear)main.bevelGears[0]);
				main.mesBevel.measParams.PrehitDist			= System.Convert.ToDouble(main.regKeys["PrehitDistance"]);
				main.mesBevel.measParams.RetractDist		= System.Convert.ToDouble(main.regKeys["RetractDistance"]);
				main.mesBevel.measParams.TouchSpeed			= System.Convert.ToDouble(main.regKeys["TouchSpeed"]);
				main.mesBevel.measParams.MoveSpeed			= System.Convert.ToDouble(main.regKeys["MoveSpeed"]);
				main.mesBevel.measParams.ClearanceDistance	= System.Convert.ToDouble(main.regKeys["ClearDistance"]);
				// The probe-change height is taken from the ClearHeight key.
				main.mesBevel.measParams.ChangeProbeHeight	= System.Convert.ToDouble(main.regKeys["ClearHeight"]);

                // As in the cylinder branch, the features are attached before the analysis object
                // is created from the measure.
                main.mesBevel.measFeatures = this.measBVGFeature;

				main.evaBevel				= new Analysis(main.mesBevel);

				main.evaBevel.plotInfo	= this.plotInfo;

				// The element read back is the bevel gear just added; the unit check uses its
				// BasicParams.
				RalraNor.Gear.SpiralBevelGear.Lib.BevelGear retvalue = (RalraNor.Gear.SpiralBevelGear.Lib.BevelGear)main.bevelGears[0] ;
				if (retvalue.BasicParams.Unit == BevelUnit.MM)
					main.tssUnits.Text = strCollection.GetString("MM"); // MM
				else
					main.tssUnits.Text = strCollection.GetString("INCH"); // Inch

				// Write the gear data to the log file if the option is set
				if (main.bCreateLogFile)
				{
					// Each log block starts with a header holding the path and current time, then
					// the gear name, the basic parameters with four-decimal values, and the master
					// flank grid sizes and reference points, followed by a blank line.
					main.logWriter.WriteLine("Open file [{0}]...  [{1}]", main.DefaultGearPath + bevelGear.Name + ".spb", DateTime.Now.ToString());
					main.logWriter.WriteLine("--------------------");
					main.logWriter.WriteLine("\tBevelGear.Name = {0}", bevelGear.Name);
					main.logWriter.WriteLine("\tBevelGear.BasicParams:");
					main.logWriter.WriteLine("\t\tNormModule = {0:F4},    ToothNum = {1},    ToothWidth = {2:F4},    Orientation = {3}",
						bevelGear.BasicParams.NormModule, 
						bevelGear.BasicParams.ToothNum, 
						bevelGear.BasicParams.ToothWidth, 
						bevelGear.BasicParams.Orientation.ToString());
					main.logWriter.WriteLine("\t\tOuterPitchConeDist = {0:F4},    MountingDist = {1:F4},    MeanSpiralAngle = {2:F4},    DifferenceAngle = {3:F4}",
						bevelGear.BasicParams.OuterPitchConeDist,
						bevelGear.BasicParams.MountingDist,
						bevelGear.BasicParams.MeanSpiralAngle,
						bevelGear.BasicParams.DifferenceAngle);
					main.logWriter.WriteLine("\t\tCorrectionValue = {0:F4}", 
						bevelGear.BasicParams.CorrectionValue);
					main.logWriter.WriteLine("\t\tConePitch.halfAngle = {0:F4},\tConePitch.zCoordOfApex = {1:F4}",
						bevelGear.BasicParams.ConePitch.halfAngle,
						bevelGear.BasicParams.ConePitch.zCoordOfApex);
					main.logWriter.WriteLine("\t\tConeFace.halfAngle = {0:F4},\tConeFace.zCoordOfApex = {1:F4}",
						bevelGear.BasicParams.ConeFace.halfAngle,
						bevelGear.BasicParams.ConeFace.zCoordOfApex);
					main.logWriter.WriteLine("\t\tConeRoot.halfAngle = {0:F4},\tConeRoot.zCoordOfApex = {1:F4}",
						bevelGear.BasicParams.ConeRoot.halfAngle,
						bevelGear.BasicParams.ConeRoot.zCoordOfApex);
					main.logWriter.WriteLine("\tBevelGear.MasterFlk:");
					main.logWriter.WriteLine("\t\tMasterFlk.ConvexLinesNum = {0},    MasterFlk.ConvexColumnsNum = {1}", 
						bevelGear.MasterFlk.ConvexLinesNum,
						bevelGear.MasterFlk.ConvexColumnsNum);
					main.logWriter.WriteLine("\t\tMasterFlk.ConcaveLinesNum = {0},    MasterFlk.ConcaveColumnsNum = {1}", 
						bevelGear.MasterFlk.ConcaveLinesNum,
						bevelGear.MasterFlk.ConcaveColumnsNum);
					main.logWriter.WriteLine("\t\tMasterFlk.ConvexRefPointLine = {0},    MasterFlk.ConvexRefPointColumn = {1}", 
						bevelGear.MasterFlk.ConvexRefPointLine,
						bevelGear.MasterFlk.ConvexRefPointColumn);
					main.logWriter.WriteLine("\t\tMasterFlk.ConcaveRefPointLine = {0},    MasterFlk.ConcaveRefPointColumn = {1}", 
						bevelGear.MasterFlk.ConcaveRefPointLine,
						bevelGear.MasterFlk.ConcaveRefPointColumn);
					main.logWriter.WriteLine("");
				}
			}

			// Marks the file as open and dirty and enables Close in the menu before the tree is
			// rebuilt and the file saved.
			main.isFileOpened						= true;
			main.isDirty							= true;
			main.closeToolStripMenuItem.Enabled		= true;
			main.Product							= "PC-DMIS GEAR";
			// The title shows the product, the version and the full path of the new file in
			// brackets.
			main.Text								= main.Product + " v" + main.Version + "[" + main.ActiveFileName + "]";

			// Construct the Xml tree
			main.UpdateItemsTree();

			// Save the active file as temporary parameter for evaluation defined in basic parameters
			main.SaveFile(main.ActiveFileName);
			// Dirty is cleared only after SaveFile returns. If it throws, the flag stays true and
			// this dialog stays open.
			main.isDirty = false;

			// Closes the dialog and clears the flag that marks it open; frmNewFile is left as it
			// is here.
			this.Close();
			main.isNewFileDlgOpened = false;
		}
		#endregion

		/// <summary>
		/// Updates the main window's gearType and the preview picture as soon as the selection
		/// changes, using the same module rules as OK. With both modules, index 0 means bevel with
		/// image 0 and index 1 means cylinder with image 1, and any other index changes nothing.
		/// With a single module, the selection is ignored and that module's type and image are
		/// used.
		/// </summary>
		private void cboGearType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;

			ComboBox cboType = (ComboBox)sender;

			if (main.isModGearOK && main.isModBevelGearOK)
			{
				if (cboType.SelectedIndex == 0)
				{
					main.gearType = GearType.spiralBevel;
					picNewGear.Image = imgListGearModules.Images[0];
				}
				if (cboType.SelectedIndex == 1) 
				{
					main.gearType = GearType.cylinder;
					picNewGear.Image = imgListGearModules.Images[1];
				}
			}
			else if (main.isModGearOK == true)
			{
				main.gearType = GearType.cylinder;
				picNewGear.Image = imgListGearModules.Images[1];
			}
			else if( main.isModBevelGearOK )
			{
				main.gearType = GearType.spiralBevel;
				picNewGear.Image = imgListGearModules.Images[0];
			}
		}
	}
}
