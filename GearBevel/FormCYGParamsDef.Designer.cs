using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.XPath;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;
using PCDLRN;


namespace RalraNor.Gear
{
	public partial class FormCYGParamsDef : Form
	{
		

        /// <summary>
        /// Designer layout; per-field Tag true, numeric key filters and TextChanged hooks are wired
        /// here, resources supply text and positions.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCYGParamsDef));
			this.txtCYGPressAngle = new System.Windows.Forms.TextBox();
			this.txtCYGAddenModifier = new System.Windows.Forms.TextBox();
			this.lblCYGFaceWidth = new System.Windows.Forms.Label();
			this.txtCYGFaceWidth = new System.Windows.Forms.TextBox();
			this.lblCYGAddenModifier = new System.Windows.Forms.Label();
			this.lblCYGPressAngle = new System.Windows.Forms.Label();
			this.txtCYGNormModule = new System.Windows.Forms.TextBox();
			this.lblCYGNormModule = new System.Windows.Forms.Label();
			this.txtCYGTeethNumber = new System.Windows.Forms.TextBox();
			this.lblCYGTeethNumber = new System.Windows.Forms.Label();
			this.grpOrientation = new System.Windows.Forms.GroupBox();
			this.rdoIntGear = new System.Windows.Forms.RadioButton();
			this.rdoExtGear = new System.Windows.Forms.RadioButton();
			this.grpQualStandard = new System.Windows.Forms.GroupBox();
			this.rdoJIS = new System.Windows.Forms.RadioButton();
			this.rdoISO = new System.Windows.Forms.RadioButton();
			this.rdoDIN = new System.Windows.Forms.RadioButton();
			this.rdoAGMA = new System.Windows.Forms.RadioButton();
			this.lblGrade = new System.Windows.Forms.Label();
			this.txtGrade = new System.Windows.Forms.TextBox();
			this.grpHelixAngle = new System.Windows.Forms.GroupBox();
			this.lblHelixAng = new System.Windows.Forms.Label();
			this.txtHelixAngle = new System.Windows.Forms.TextBox();
			this.rdoRightHelix = new System.Windows.Forms.RadioButton();
			this.rdoLeftHelix = new System.Windows.Forms.RadioButton();
			this.rdoSpur = new System.Windows.Forms.RadioButton();
			this.grpUnit = new System.Windows.Forms.GroupBox();
			this.rdoMM = new System.Windows.Forms.RadioButton();
			this.rdoInch = new System.Windows.Forms.RadioButton();
			this.chkSegmentGear = new System.Windows.Forms.CheckBox();
			this.txtIntervalNo = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabCtrlGearDef = new System.Windows.Forms.TabControl();
			this.tabPageParams = new System.Windows.Forms.TabPage();
			this.txtRootCircleDiam = new System.Windows.Forms.TextBox();
			this.lblRootCircleDiam = new System.Windows.Forms.Label();
			this.txtTipCircleDiam = new System.Windows.Forms.TextBox();
			this.lblTipCircleDiam = new System.Windows.Forms.Label();
			this.grpSegSetting = new System.Windows.Forms.GroupBox();
			this.btnEditIntervals = new System.Windows.Forms.Button();
			this.lblSegmentRange = new System.Windows.Forms.Label();
			this.tabPagePitch = new System.Windows.Forms.TabPage();
			this.btnPitchCalcTol = new System.Windows.Forms.Button();
			this.grpCYGPitchEval = new System.Windows.Forms.GroupBox();
			this.txtCYGPitchEvalThickMax = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalThickMax = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalThickMin = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalThickMin = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalThickNominal = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalThickNominal = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalMaxDimOverBall = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalMaxDimOverBall = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalMinDimOverBall = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalMinDimOverBall = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalBallSize = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalBallSize = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalTolRunout = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalTolRunout = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalTolAdjError = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalTolAdjError = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalTolIndError = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalTolIndError = new System.Windows.Forms.Label();
			this.txtCYGPitchEvalTolCumError = new System.Windows.Forms.TextBox();
			this.lblCYGPitchEvalTolCumError = new System.Windows.Forms.Label();
			this.txtCYGPlotMagnRunoutErr = new System.Windows.Forms.TextBox();
			this.lblCYGPlotMagnRunoutErr = new System.Windows.Forms.Label();
			this.txtCYGPlotMagnPitchErr = new System.Windows.Forms.TextBox();
			this.lblCYGPlotMagnPitchErr = new System.Windows.Forms.Label();
			this.chkCYGPitchMeasureNow = new System.Windows.Forms.CheckBox();
			this.grpCYGPitchMeas = new System.Windows.Forms.GroupBox();
			this.lblCYGPitchMeasDiam = new System.Windows.Forms.Label();
			this.txtCYGPitchMeasZCoord = new System.Windows.Forms.TextBox();
			this.txtCYGPitchMeasDiam = new System.Windows.Forms.TextBox();
			this.lblCYGPitchMeasZCoord = new System.Windows.Forms.Label();
			this.tabPageProfile = new System.Windows.Forms.TabPage();
			this.btnProfileCalcTol = new System.Windows.Forms.Button();
			this.grpCYGProfileEval = new System.Windows.Forms.GroupBox();
			this.txtCYGProfileEvalTolProfError = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalTolProfError = new System.Windows.Forms.Label();
			this.chkCYGProfileEvalCrown = new System.Windows.Forms.CheckBox();
			this.txtCYGProfileEvalMinCrown = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalMinCrown = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalMaxCrown = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalMaxCrown = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalTolFormDev = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalTolFormDev = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalTolTotalDev = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalTolTotalDev = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalTolAngDev = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalTolAngDev = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalMagnRange = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalMagnRange = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalMagnDev = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalMagnDev = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalEndRange = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalEndRange = new System.Windows.Forms.Label();
			this.txtCYGProfileEvalStartRange = new System.Windows.Forms.TextBox();
			this.lblCYGProfileEvalStartRange = new System.Windows.Forms.Label();
			this.grpCYGProfileMeas = new System.Windows.Forms.GroupBox();
			this.btnProfEditToothNo = new System.Windows.Forms.Button();
			this.lblProfileTeeth = new System.Windows.Forms.Label();
			this.numProfTeethNum = new System.Windows.Forms.NumericUpDown();
			this.txtCYGProfileMeasEditToothNo = new System.Windows.Forms.TextBox();
			this.txtCYGProfileMeasZCoord = new System.Windows.Forms.TextBox();
			this.lblCYGProfileMeasZCoord = new System.Windows.Forms.Label();
			this.txtCYGProfileMeasEndDiam = new System.Windows.Forms.TextBox();
			this.lblCYGProfileMeasEndDiam = new System.Windows.Forms.Label();
			this.lblCYGProfileMeasTeethNumber = new System.Windows.Forms.Label();
			this.txtCYGProfileMeasStartDiam = new System.Windows.Forms.TextBox();
			this.lblCYGProfileMeasStartDiam = new System.Windows.Forms.Label();
			this.chkCYGProfileMeasureNow = new System.Windows.Forms.CheckBox();
			this.tabPageHelix = new System.Windows.Forms.TabPage();
			this.btnHelixCalcTol = new System.Windows.Forms.Button();
			this.grpCYGHelixEval = new System.Windows.Forms.GroupBox();
			this.txtCYGHelixEvalTolLeadError = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalTolLeadError = new System.Windows.Forms.Label();
			this.chkCYGHelixEvalCrown = new System.Windows.Forms.CheckBox();
			this.txtCYGHelixEvalMaxCrown = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalMaxCrown = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalMinCrown = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalMinCrown = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalTolFormDev = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalTolFormDev = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalTolTotalDev = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalTolTotalDev = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalTolAngDev = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalTolAngDev = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalMagnRange = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalMagnRange = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalMagnDev = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalMagnDev = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalEndRange = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalEndRange = new System.Windows.Forms.Label();
			this.txtCYGHelixEvalStartRange = new System.Windows.Forms.TextBox();
			this.lblCYGHelixEvalStartRange = new System.Windows.Forms.Label();
			this.grpCYGHelixMeas = new System.Windows.Forms.GroupBox();
			this.btnHelixEditToothNo = new System.Windows.Forms.Button();
			this.lblHelixTeeth = new System.Windows.Forms.Label();
			this.numHelixTeethNum = new System.Windows.Forms.NumericUpDown();
			this.txtCYGHelixMeasEditToothNo = new System.Windows.Forms.TextBox();
			this.txtCYGHelixMeasDiam = new System.Windows.Forms.TextBox();
			this.lblCYGHelixMeasDiam = new System.Windows.Forms.Label();
			this.txtCYGHelixMeasEndZCoord = new System.Windows.Forms.TextBox();
			this.lblCYGHelixMeasEndZCoord = new System.Windows.Forms.Label();
			this.lblCYGHelixMeasTeethNumber = new System.Windows.Forms.Label();
			this.txtCYGHelixMeasStartZCoord = new System.Windows.Forms.TextBox();
			this.lblCYGHelixMeasStartZCoord = new System.Windows.Forms.Label();
			this.chkCYGHelixMeasureNow = new System.Windows.Forms.CheckBox();
			this.tabPageTipRoot = new System.Windows.Forms.TabPage();
			this.chkCYGTipRootMeasureNow = new System.Windows.Forms.CheckBox();
			this.grpCYGRootCircleMeasParams = new System.Windows.Forms.GroupBox();
			this.btnRootEditToothNo = new System.Windows.Forms.Button();
			this.numRootTeethNo = new System.Windows.Forms.NumericUpDown();
			this.txtCYGRootLowerTol = new System.Windows.Forms.TextBox();
			this.lblCYGRootLowerTol = new System.Windows.Forms.Label();
			this.txtCYGRootUpperTol = new System.Windows.Forms.TextBox();
			this.lblCYGRootUpperTol = new System.Windows.Forms.Label();
			this.txtCYGRootDiam = new System.Windows.Forms.TextBox();
			this.lblCYGRootDiam = new System.Windows.Forms.Label();
			this.lblCYGRootTeethNumber = new System.Windows.Forms.Label();
			this.txtCYGRootZCoord = new System.Windows.Forms.TextBox();
			this.lblCYGRootZCoord = new System.Windows.Forms.Label();
			this.txtRootTeethNo = new System.Windows.Forms.TextBox();
			this.lblRootTeeth = new System.Windows.Forms.Label();
			this.grpCYGTipCircleMeasParams = new System.Windows.Forms.GroupBox();
			this.btnTipEditToothNo = new System.Windows.Forms.Button();
			this.lblTipTeeth = new System.Windows.Forms.Label();
			this.numTipTeethNo = new System.Windows.Forms.NumericUpDown();
			this.txtTipTeethNo = new System.Windows.Forms.TextBox();
			this.txtCYGTipLowerTol = new System.Windows.Forms.TextBox();
			this.lblCYGTipLowerTol = new System.Windows.Forms.Label();
			this.txtCYGTipUpperTol = new System.Windows.Forms.TextBox();
			this.lblCYGTipUpperTol = new System.Windows.Forms.Label();
			this.txtCYGTipDiam = new System.Windows.Forms.TextBox();
			this.lblCYGTipDiam = new System.Windows.Forms.Label();
			this.lblCYGTipTeethNumber = new System.Windows.Forms.Label();
			this.txtCYGTipZCoord = new System.Windows.Forms.TextBox();
			this.lblCYGTipZCoord = new System.Windows.Forms.Label();
			this.tabPageAnalysisSetup = new System.Windows.Forms.TabPage();
			this.grpPlotInformation = new System.Windows.Forms.GroupBox();
			this.txtPartMachineNo = new System.Windows.Forms.TextBox();
			this.lblPartMachineNo = new System.Windows.Forms.Label();
			this.txtDrawingNo = new System.Windows.Forms.TextBox();
			this.lblDrawingNo = new System.Windows.Forms.Label();
			this.txtDateTime = new System.Windows.Forms.TextBox();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.txtMachineID = new System.Windows.Forms.TextBox();
			this.lblMachineID = new System.Windows.Forms.Label();
			this.txtInspector = new System.Windows.Forms.TextBox();
			this.lblInspector = new System.Windows.Forms.Label();
			this.txtSerialNumber = new System.Windows.Forms.TextBox();
			this.txtNotation = new System.Windows.Forms.TextBox();
			this.lblNotation = new System.Windows.Forms.Label();
			this.txtPartNumber = new System.Windows.Forms.TextBox();
			this.lblProgNo = new System.Windows.Forms.Label();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.grpOrientation.SuspendLayout();
			this.grpQualStandard.SuspendLayout();
			this.grpHelixAngle.SuspendLayout();
			this.grpUnit.SuspendLayout();
			this.tabCtrlGearDef.SuspendLayout();
			this.tabPageParams.SuspendLayout();
			this.grpSegSetting.SuspendLayout();
			this.tabPagePitch.SuspendLayout();
			this.grpCYGPitchEval.SuspendLayout();
			this.grpCYGPitchMeas.SuspendLayout();
			this.tabPageProfile.SuspendLayout();
			this.grpCYGProfileEval.SuspendLayout();
			this.grpCYGProfileMeas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numProfTeethNum)).BeginInit();
			this.tabPageHelix.SuspendLayout();
			this.grpCYGHelixEval.SuspendLayout();
			this.grpCYGHelixMeas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHelixTeethNum)).BeginInit();
			this.tabPageTipRoot.SuspendLayout();
			this.grpCYGRootCircleMeasParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRootTeethNo)).BeginInit();
			this.grpCYGTipCircleMeasParams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTipTeethNo)).BeginInit();
			this.tabPageAnalysisSetup.SuspendLayout();
			this.grpPlotInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtCYGPressAngle
			// 
			this.txtCYGPressAngle.AccessibleDescription = null;
			this.txtCYGPressAngle.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPressAngle, "txtCYGPressAngle");
			this.txtCYGPressAngle.BackgroundImage = null;
			this.txtCYGPressAngle.Font = null;
			this.txtCYGPressAngle.Name = "txtCYGPressAngle";
			this.txtCYGPressAngle.Tag = true;
			this.txtCYGPressAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPressAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPressAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// txtCYGAddenModifier
			// 
			this.txtCYGAddenModifier.AccessibleDescription = null;
			this.txtCYGAddenModifier.AccessibleName = null;
			resources.ApplyResources(this.txtCYGAddenModifier, "txtCYGAddenModifier");
			this.txtCYGAddenModifier.BackgroundImage = null;
			this.txtCYGAddenModifier.Font = null;
			this.txtCYGAddenModifier.Name = "txtCYGAddenModifier";
			this.txtCYGAddenModifier.Tag = true;
			this.txtCYGAddenModifier.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGAddenModifier.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGAddenModifier.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGFaceWidth
			// 
			this.lblCYGFaceWidth.AccessibleDescription = null;
			this.lblCYGFaceWidth.AccessibleName = null;
			resources.ApplyResources(this.lblCYGFaceWidth, "lblCYGFaceWidth");
			this.lblCYGFaceWidth.Font = null;
			this.lblCYGFaceWidth.Name = "lblCYGFaceWidth";
			// 
			// txtCYGFaceWidth
			// 
			this.txtCYGFaceWidth.AccessibleDescription = null;
			this.txtCYGFaceWidth.AccessibleName = null;
			resources.ApplyResources(this.txtCYGFaceWidth, "txtCYGFaceWidth");
			this.txtCYGFaceWidth.BackgroundImage = null;
			this.txtCYGFaceWidth.Font = null;
			this.txtCYGFaceWidth.Name = "txtCYGFaceWidth";
			this.txtCYGFaceWidth.Tag = true;
			this.txtCYGFaceWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGFaceWidth.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGFaceWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGAddenModifier
			// 
			this.lblCYGAddenModifier.AccessibleDescription = null;
			this.lblCYGAddenModifier.AccessibleName = null;
			resources.ApplyResources(this.lblCYGAddenModifier, "lblCYGAddenModifier");
			this.lblCYGAddenModifier.Font = null;
			this.lblCYGAddenModifier.Name = "lblCYGAddenModifier";
			// 
			// lblCYGPressAngle
			// 
			this.lblCYGPressAngle.AccessibleDescription = null;
			this.lblCYGPressAngle.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPressAngle, "lblCYGPressAngle");
			this.lblCYGPressAngle.Font = null;
			this.lblCYGPressAngle.Name = "lblCYGPressAngle";
			// 
			// txtCYGNormModule
			// 
			this.txtCYGNormModule.AccessibleDescription = null;
			this.txtCYGNormModule.AccessibleName = null;
			resources.ApplyResources(this.txtCYGNormModule, "txtCYGNormModule");
			this.txtCYGNormModule.BackgroundImage = null;
			this.txtCYGNormModule.Font = null;
			this.txtCYGNormModule.Name = "txtCYGNormModule";
			this.txtCYGNormModule.Tag = true;
			this.txtCYGNormModule.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGNormModule.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGNormModule.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGNormModule
			// 
			this.lblCYGNormModule.AccessibleDescription = null;
			this.lblCYGNormModule.AccessibleName = null;
			resources.ApplyResources(this.lblCYGNormModule, "lblCYGNormModule");
			this.lblCYGNormModule.Font = null;
			this.lblCYGNormModule.Name = "lblCYGNormModule";
			// 
			// txtCYGTeethNumber
			// 
			this.txtCYGTeethNumber.AccessibleDescription = null;
			this.txtCYGTeethNumber.AccessibleName = null;
			resources.ApplyResources(this.txtCYGTeethNumber, "txtCYGTeethNumber");
			this.txtCYGTeethNumber.BackgroundImage = null;
			this.txtCYGTeethNumber.Font = null;
			this.txtCYGTeethNumber.Name = "txtCYGTeethNumber";
			this.txtCYGTeethNumber.Tag = true;
			this.txtCYGTeethNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGTeethNumber.TextChanged += new System.EventHandler(this.txtCYGTeethNumber_TextChanged);
			this.txtCYGTeethNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGIntegerNumber_KeyDown);

			// 
			// lblCYGTeethNumber
			// 
			this.lblCYGTeethNumber.AccessibleDescription = null;
			this.lblCYGTeethNumber.AccessibleName = null;
			resources.ApplyResources(this.lblCYGTeethNumber, "lblCYGTeethNumber");
			this.lblCYGTeethNumber.Font = null;
			this.lblCYGTeethNumber.Name = "lblCYGTeethNumber";
			// 
			// grpOrientation
			// 
			this.grpOrientation.AccessibleDescription = null;
			this.grpOrientation.AccessibleName = null;
			resources.ApplyResources(this.grpOrientation, "grpOrientation");
			this.grpOrientation.BackgroundImage = null;
			this.grpOrientation.Controls.Add(this.rdoIntGear);
			this.grpOrientation.Controls.Add(this.rdoExtGear);
			this.grpOrientation.Font = null;
			this.grpOrientation.Name = "grpOrientation";
			this.grpOrientation.TabStop = false;
			// 
			// rdoIntGear
			// 
			this.rdoIntGear.AccessibleDescription = null;
			this.rdoIntGear.AccessibleName = null;
			resources.ApplyResources(this.rdoIntGear, "rdoIntGear");
			this.rdoIntGear.BackgroundImage = null;
			this.rdoIntGear.Font = null;
			this.rdoIntGear.Name = "rdoIntGear";
			// 
			// rdoExtGear
			// 
			this.rdoExtGear.AccessibleDescription = null;
			this.rdoExtGear.AccessibleName = null;
			resources.ApplyResources(this.rdoExtGear, "rdoExtGear");
			this.rdoExtGear.BackgroundImage = null;
			this.rdoExtGear.Checked = true;
			this.rdoExtGear.Font = null;
			this.rdoExtGear.Name = "rdoExtGear";
			this.rdoExtGear.TabStop = true;
			this.rdoExtGear.CheckedChanged += new System.EventHandler(this.rdoExtGear_CheckedChanged);
			// 
			// grpQualStandard
			// 
			this.grpQualStandard.AccessibleDescription = null;
			this.grpQualStandard.AccessibleName = null;
			resources.ApplyResources(this.grpQualStandard, "grpQualStandard");
			this.grpQualStandard.BackgroundImage = null;
			this.grpQualStandard.Controls.Add(this.rdoJIS);
			this.grpQualStandard.Controls.Add(this.rdoISO);
			this.grpQualStandard.Controls.Add(this.rdoDIN);
			this.grpQualStandard.Controls.Add(this.rdoAGMA);
			this.grpQualStandard.Controls.Add(this.lblGrade);
			this.grpQualStandard.Controls.Add(this.txtGrade);
			this.grpQualStandard.Font = null;
			this.grpQualStandard.Name = "grpQualStandard";
			this.grpQualStandard.TabStop = false;
			// 
			// rdoJIS
			// 
			this.rdoJIS.AccessibleDescription = null;
			this.rdoJIS.AccessibleName = null;
			resources.ApplyResources(this.rdoJIS, "rdoJIS");
			this.rdoJIS.BackgroundImage = null;
			this.rdoJIS.Font = null;
			this.rdoJIS.Name = "rdoJIS";
			// 
			// rdoISO
			// 
			this.rdoISO.AccessibleDescription = null;
			this.rdoISO.AccessibleName = null;
			resources.ApplyResources(this.rdoISO, "rdoISO");
			this.rdoISO.BackgroundImage = null;
			this.rdoISO.Font = null;
			this.rdoISO.Name = "rdoISO";
			// 
			// rdoDIN
			// 
			this.rdoDIN.AccessibleDescription = null;
			this.rdoDIN.AccessibleName = null;
			resources.ApplyResources(this.rdoDIN, "rdoDIN");
			this.rdoDIN.BackgroundImage = null;
			this.rdoDIN.Checked = true;
			this.rdoDIN.Font = null;
			this.rdoDIN.Name = "rdoDIN";
			this.rdoDIN.TabStop = true;
			// 
			// rdoAGMA
			// 
			this.rdoAGMA.AccessibleDescription = null;
			this.rdoAGMA.AccessibleName = null;
			resources.ApplyResources(this.rdoAGMA, "rdoAGMA");
			this.rdoAGMA.BackgroundImage = null;
			this.rdoAGMA.Font = null;
			this.rdoAGMA.Name = "rdoAGMA";
			this.rdoAGMA.CheckedChanged += new System.EventHandler(this.rdoAGMA_CheckedChanged);
			// 
			// lblGrade
			// 
			this.lblGrade.AccessibleDescription = null;
			this.lblGrade.AccessibleName = null;
			resources.ApplyResources(this.lblGrade, "lblGrade");
			this.lblGrade.Font = null;
			this.lblGrade.Name = "lblGrade";
			// 
			// txtGrade
			// 
			this.txtGrade.AccessibleDescription = null;
			this.txtGrade.AccessibleName = null;
			resources.ApplyResources(this.txtGrade, "txtGrade");
			this.txtGrade.BackgroundImage = null;
			this.txtGrade.Font = null;
			this.txtGrade.Name = "txtGrade";
			this.txtGrade.Tag = true;
			this.txtGrade.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtGrade.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtGrade.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGIntegerNumber_KeyDown);

			// 
			// grpHelixAngle
			// 
			this.grpHelixAngle.AccessibleDescription = null;
			this.grpHelixAngle.AccessibleName = null;
			resources.ApplyResources(this.grpHelixAngle, "grpHelixAngle");
			this.grpHelixAngle.BackgroundImage = null;
			this.grpHelixAngle.Controls.Add(this.lblHelixAng);
			this.grpHelixAngle.Controls.Add(this.txtHelixAngle);
			this.grpHelixAngle.Controls.Add(this.rdoRightHelix);
			this.grpHelixAngle.Controls.Add(this.rdoLeftHelix);
			this.grpHelixAngle.Controls.Add(this.rdoSpur);
			this.grpHelixAngle.Font = null;
			this.grpHelixAngle.Name = "grpHelixAngle";
			this.grpHelixAngle.TabStop = false;
			// 
			// lblHelixAng
			// 
			this.lblHelixAng.AccessibleDescription = null;
			this.lblHelixAng.AccessibleName = null;
			resources.ApplyResources(this.lblHelixAng, "lblHelixAng");
			this.lblHelixAng.Font = null;
			this.lblHelixAng.Name = "lblHelixAng";
			// 
			// txtHelixAngle
			// 
			this.txtHelixAngle.AccessibleDescription = null;
			this.txtHelixAngle.AccessibleName = null;
			resources.ApplyResources(this.txtHelixAngle, "txtHelixAngle");
			this.txtHelixAngle.BackgroundImage = null;
			this.txtHelixAngle.Font = null;
			this.txtHelixAngle.Name = "txtHelixAngle";
			this.txtHelixAngle.Tag = true;
			this.txtHelixAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtHelixAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtHelixAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// rdoRightHelix
			// 
			this.rdoRightHelix.AccessibleDescription = null;
			this.rdoRightHelix.AccessibleName = null;
			resources.ApplyResources(this.rdoRightHelix, "rdoRightHelix");
			this.rdoRightHelix.BackgroundImage = null;
			this.rdoRightHelix.Font = null;
			this.rdoRightHelix.Name = "rdoRightHelix";
			this.rdoRightHelix.CheckedChanged += new System.EventHandler(this.rdoRightHelix_CheckedChanged);
			// 
			// rdoLeftHelix
			// 
			this.rdoLeftHelix.AccessibleDescription = null;
			this.rdoLeftHelix.AccessibleName = null;
			resources.ApplyResources(this.rdoLeftHelix, "rdoLeftHelix");
			this.rdoLeftHelix.BackgroundImage = null;
			this.rdoLeftHelix.Font = null;
			this.rdoLeftHelix.Name = "rdoLeftHelix";
			this.rdoLeftHelix.CheckedChanged += new System.EventHandler(this.rdoLeftHelix_CheckedChanged);
			// 
			// rdoSpur
			// 
			this.rdoSpur.AccessibleDescription = null;
			this.rdoSpur.AccessibleName = null;
			resources.ApplyResources(this.rdoSpur, "rdoSpur");
			this.rdoSpur.BackgroundImage = null;
			this.rdoSpur.Checked = true;
			this.rdoSpur.Font = null;
			this.rdoSpur.Name = "rdoSpur";
			this.rdoSpur.TabStop = true;
			this.rdoSpur.CheckedChanged += new System.EventHandler(this.rdoSpur_CheckedChanged);
			// 
			// grpUnit
			// 
			this.grpUnit.AccessibleDescription = null;
			this.grpUnit.AccessibleName = null;
			resources.ApplyResources(this.grpUnit, "grpUnit");
			this.grpUnit.BackgroundImage = null;
			this.grpUnit.Controls.Add(this.rdoMM);
			this.grpUnit.Controls.Add(this.rdoInch);
			this.grpUnit.Font = null;
			this.grpUnit.Name = "grpUnit";
			this.grpUnit.TabStop = false;
			// 
			// rdoMM
			// 
			this.rdoMM.AccessibleDescription = null;
			this.rdoMM.AccessibleName = null;
			resources.ApplyResources(this.rdoMM, "rdoMM");
			this.rdoMM.BackgroundImage = null;
			this.rdoMM.Checked = true;
			this.rdoMM.Font = null;
			this.rdoMM.Name = "rdoMM";
			this.rdoMM.TabStop = true;
			// 
			// rdoInch
			// 
			this.rdoInch.AccessibleDescription = null;
			this.rdoInch.AccessibleName = null;
			resources.ApplyResources(this.rdoInch, "rdoInch");
			this.rdoInch.BackgroundImage = null;
			this.rdoInch.Font = null;
			this.rdoInch.Name = "rdoInch";
			this.rdoInch.CheckedChanged += new System.EventHandler(this.rdoInch_CheckedChanged);
			// 
			// chkSegmentGear
			// 
			this.chkSegmentGear.AccessibleDescription = null;
			this.chkSegmentGear.AccessibleName = null;
			resources.ApplyResources(this.chkSegmentGear, "chkSegmentGear");
			this.chkSegmentGear.BackgroundImage = null;
			this.chkSegmentGear.Font = null;
			this.chkSegmentGear.Name = "chkSegmentGear";
			this.chkSegmentGear.CheckedChanged += new System.EventHandler(this.chkSegmentGear_CheckedChanged);
			// 
			// txtIntervalNo
			// 
			this.txtIntervalNo.AccessibleDescription = null;
			this.txtIntervalNo.AccessibleName = null;
			resources.ApplyResources(this.txtIntervalNo, "txtIntervalNo");
			this.txtIntervalNo.BackgroundImage = null;
			this.txtIntervalNo.Font = null;
			this.txtIntervalNo.Name = "txtIntervalNo";
			this.txtIntervalNo.Tag = true;
			this.txtIntervalNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtIntervalNo.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtIntervalNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIntervalNo_KeyDown);
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.Font = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// tabCtrlGearDef
			// 
			this.tabCtrlGearDef.AccessibleDescription = null;
			this.tabCtrlGearDef.AccessibleName = null;
			resources.ApplyResources(this.tabCtrlGearDef, "tabCtrlGearDef");
			this.tabCtrlGearDef.BackgroundImage = null;
			this.tabCtrlGearDef.Controls.Add(this.tabPageParams);
			this.tabCtrlGearDef.Controls.Add(this.tabPagePitch);
			this.tabCtrlGearDef.Controls.Add(this.tabPageProfile);
			this.tabCtrlGearDef.Controls.Add(this.tabPageHelix);
			this.tabCtrlGearDef.Controls.Add(this.tabPageTipRoot);
			this.tabCtrlGearDef.Controls.Add(this.tabPageAnalysisSetup);
			this.tabCtrlGearDef.Font = null;
			this.tabCtrlGearDef.Name = "tabCtrlGearDef";
			this.tabCtrlGearDef.SelectedIndex = 0;
			// 
			// tabPageParams
			// 
			this.tabPageParams.AccessibleDescription = null;
			this.tabPageParams.AccessibleName = null;
			resources.ApplyResources(this.tabPageParams, "tabPageParams");
			this.tabPageParams.BackgroundImage = null;
			this.tabPageParams.Controls.Add(this.txtRootCircleDiam);
			this.tabPageParams.Controls.Add(this.lblRootCircleDiam);
			this.tabPageParams.Controls.Add(this.txtTipCircleDiam);
			this.tabPageParams.Controls.Add(this.lblTipCircleDiam);
			this.tabPageParams.Controls.Add(this.grpSegSetting);
			this.tabPageParams.Controls.Add(this.grpQualStandard);
			this.tabPageParams.Controls.Add(this.txtCYGNormModule);
			this.tabPageParams.Controls.Add(this.txtCYGFaceWidth);
			this.tabPageParams.Controls.Add(this.grpOrientation);
			this.tabPageParams.Controls.Add(this.lblCYGTeethNumber);
			this.tabPageParams.Controls.Add(this.txtCYGPressAngle);
			this.tabPageParams.Controls.Add(this.chkSegmentGear);
			this.tabPageParams.Controls.Add(this.lblCYGAddenModifier);
			this.tabPageParams.Controls.Add(this.lblCYGNormModule);
			this.tabPageParams.Controls.Add(this.grpUnit);
			this.tabPageParams.Controls.Add(this.lblCYGFaceWidth);
			this.tabPageParams.Controls.Add(this.txtCYGTeethNumber);
			this.tabPageParams.Controls.Add(this.grpHelixAngle);
			this.tabPageParams.Controls.Add(this.lblCYGPressAngle);
			this.tabPageParams.Controls.Add(this.txtCYGAddenModifier);
			this.tabPageParams.Font = null;
			this.tabPageParams.Name = "tabPageParams";
			this.tabPageParams.UseVisualStyleBackColor = true;
			// 
			// txtRootCircleDiam
			// 
			this.txtRootCircleDiam.AccessibleDescription = null;
			this.txtRootCircleDiam.AccessibleName = null;
			resources.ApplyResources(this.txtRootCircleDiam, "txtRootCircleDiam");
			this.txtRootCircleDiam.BackgroundImage = null;
			this.txtRootCircleDiam.Font = null;
			this.txtRootCircleDiam.Name = "txtRootCircleDiam";
			this.txtRootCircleDiam.Tag = true;
			this.txtRootCircleDiam.Leave += new System.EventHandler(this.txtRootCircleDiam_Leave);
			this.txtRootCircleDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtRootCircleDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtRootCircleDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblRootCircleDiam
			// 
			this.lblRootCircleDiam.AccessibleDescription = null;
			this.lblRootCircleDiam.AccessibleName = null;
			resources.ApplyResources(this.lblRootCircleDiam, "lblRootCircleDiam");
			this.lblRootCircleDiam.Font = null;
			this.lblRootCircleDiam.Name = "lblRootCircleDiam";
			// 
			// txtTipCircleDiam
			// 
			this.txtTipCircleDiam.AccessibleDescription = null;
			this.txtTipCircleDiam.AccessibleName = null;
			resources.ApplyResources(this.txtTipCircleDiam, "txtTipCircleDiam");
			this.txtTipCircleDiam.BackgroundImage = null;
			this.txtTipCircleDiam.Font = null;
			this.txtTipCircleDiam.Name = "txtTipCircleDiam";
			this.txtTipCircleDiam.Tag = true;
			this.txtTipCircleDiam.Leave += new System.EventHandler(this.txtTipCircleDiam_Leave);
			this.txtTipCircleDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtTipCircleDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtTipCircleDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblTipCircleDiam
			// 
			this.lblTipCircleDiam.AccessibleDescription = null;
			this.lblTipCircleDiam.AccessibleName = null;
			resources.ApplyResources(this.lblTipCircleDiam, "lblTipCircleDiam");
			this.lblTipCircleDiam.Font = null;
			this.lblTipCircleDiam.Name = "lblTipCircleDiam";
			// 
			// grpSegSetting
			// 
			this.grpSegSetting.AccessibleDescription = null;
			this.grpSegSetting.AccessibleName = null;
			resources.ApplyResources(this.grpSegSetting, "grpSegSetting");
			this.grpSegSetting.BackgroundImage = null;
			this.grpSegSetting.Controls.Add(this.txtIntervalNo);
			this.grpSegSetting.Controls.Add(this.btnEditIntervals);
			this.grpSegSetting.Controls.Add(this.lblSegmentRange);
			this.grpSegSetting.Font = null;
			this.grpSegSetting.Name = "grpSegSetting";
			this.grpSegSetting.TabStop = false;
			// 
			// btnEditIntervals
			// 
			this.btnEditIntervals.AccessibleDescription = null;
			this.btnEditIntervals.AccessibleName = null;
			resources.ApplyResources(this.btnEditIntervals, "btnEditIntervals");
			this.btnEditIntervals.BackgroundImage = null;
			this.btnEditIntervals.Font = null;
			this.btnEditIntervals.Name = "btnEditIntervals";
			this.btnEditIntervals.Click += new System.EventHandler(this.btnEditIntervals_Click);
			// 
			// lblSegmentRange
			// 
			this.lblSegmentRange.AccessibleDescription = null;
			this.lblSegmentRange.AccessibleName = null;
			resources.ApplyResources(this.lblSegmentRange, "lblSegmentRange");
			this.lblSegmentRange.Font = null;
			this.lblSegmentRange.Name = "lblSegmentRange";
			// 
			// tabPagePitch
			// 
			this.tabPagePitch.AccessibleDescription = null;
			this.tabPagePitch.AccessibleName = null;
			resources.ApplyResources(this.tabPagePitch, "tabPagePitch");
			this.tabPagePitch.BackgroundImage = null;
			this.tabPagePitch.Controls.Add(this.btnPitchCalcTol);
			this.tabPagePitch.Controls.Add(this.grpCYGPitchEval);
			this.tabPagePitch.Controls.Add(this.chkCYGPitchMeasureNow);
			this.tabPagePitch.Controls.Add(this.grpCYGPitchMeas);
			this.tabPagePitch.Font = null;
			this.tabPagePitch.Name = "tabPagePitch";
			this.tabPagePitch.UseVisualStyleBackColor = true;
			// 
			// btnPitchCalcTol
			// 
			this.btnPitchCalcTol.AccessibleDescription = null;
			this.btnPitchCalcTol.AccessibleName = null;
			resources.ApplyResources(this.btnPitchCalcTol, "btnPitchCalcTol");
			this.btnPitchCalcTol.BackgroundImage = null;
			this.btnPitchCalcTol.Font = null;
			this.btnPitchCalcTol.Name = "btnPitchCalcTol";
			this.btnPitchCalcTol.Click += new System.EventHandler(this.btnPitchCalcTol_Click);
			// 
			// grpCYGPitchEval
			// 
			this.grpCYGPitchEval.AccessibleDescription = null;
			this.grpCYGPitchEval.AccessibleName = null;
			resources.ApplyResources(this.grpCYGPitchEval, "grpCYGPitchEval");
			this.grpCYGPitchEval.BackgroundImage = null;
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalThickMax);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalThickMax);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalThickMin);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalThickMin);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalThickNominal);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalThickNominal);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalMaxDimOverBall);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalMaxDimOverBall);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalMinDimOverBall);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalMinDimOverBall);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalBallSize);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalBallSize);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalTolRunout);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalTolRunout);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalTolAdjError);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalTolAdjError);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalTolIndError);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalTolIndError);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPitchEvalTolCumError);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPitchEvalTolCumError);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPlotMagnRunoutErr);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPlotMagnRunoutErr);
			this.grpCYGPitchEval.Controls.Add(this.txtCYGPlotMagnPitchErr);
			this.grpCYGPitchEval.Controls.Add(this.lblCYGPlotMagnPitchErr);
			this.grpCYGPitchEval.Font = null;
			this.grpCYGPitchEval.Name = "grpCYGPitchEval";
			this.grpCYGPitchEval.TabStop = false;
			// 
			// txtCYGPitchEvalThickMax
			// 
			this.txtCYGPitchEvalThickMax.AccessibleDescription = null;
			this.txtCYGPitchEvalThickMax.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalThickMax, "txtCYGPitchEvalThickMax");
			this.txtCYGPitchEvalThickMax.BackgroundImage = null;
			this.txtCYGPitchEvalThickMax.Font = null;
			this.txtCYGPitchEvalThickMax.Name = "txtCYGPitchEvalThickMax";
			this.txtCYGPitchEvalThickMax.Tag = true;
			this.txtCYGPitchEvalThickMax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalThickMax.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalThickMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalThickMax
			// 
			this.lblCYGPitchEvalThickMax.AccessibleDescription = null;
			this.lblCYGPitchEvalThickMax.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalThickMax, "lblCYGPitchEvalThickMax");
			this.lblCYGPitchEvalThickMax.Font = null;
			this.lblCYGPitchEvalThickMax.Name = "lblCYGPitchEvalThickMax";
			// 
			// txtCYGPitchEvalThickMin
			// 
			this.txtCYGPitchEvalThickMin.AccessibleDescription = null;
			this.txtCYGPitchEvalThickMin.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalThickMin, "txtCYGPitchEvalThickMin");
			this.txtCYGPitchEvalThickMin.BackgroundImage = null;
			this.txtCYGPitchEvalThickMin.Font = null;
			this.txtCYGPitchEvalThickMin.Name = "txtCYGPitchEvalThickMin";
			this.txtCYGPitchEvalThickMin.Tag = true;
			this.txtCYGPitchEvalThickMin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalThickMin.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalThickMin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalThickMin
			// 
			this.lblCYGPitchEvalThickMin.AccessibleDescription = null;
			this.lblCYGPitchEvalThickMin.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalThickMin, "lblCYGPitchEvalThickMin");
			this.lblCYGPitchEvalThickMin.Font = null;
			this.lblCYGPitchEvalThickMin.Name = "lblCYGPitchEvalThickMin";
			// 
			// txtCYGPitchEvalThickNominal
			// 
			this.txtCYGPitchEvalThickNominal.AccessibleDescription = null;
			this.txtCYGPitchEvalThickNominal.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalThickNominal, "txtCYGPitchEvalThickNominal");
			this.txtCYGPitchEvalThickNominal.BackgroundImage = null;
			this.txtCYGPitchEvalThickNominal.Font = null;
			this.txtCYGPitchEvalThickNominal.Name = "txtCYGPitchEvalThickNominal";
			this.txtCYGPitchEvalThickNominal.Tag = true;
			this.txtCYGPitchEvalThickNominal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalThickNominal.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalThickNominal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalThickNominal
			// 
			this.lblCYGPitchEvalThickNominal.AccessibleDescription = null;
			this.lblCYGPitchEvalThickNominal.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalThickNominal, "lblCYGPitchEvalThickNominal");
			this.lblCYGPitchEvalThickNominal.Font = null;
			this.lblCYGPitchEvalThickNominal.Name = "lblCYGPitchEvalThickNominal";
			// 
			// txtCYGPitchEvalMaxDimOverBall
			// 
			this.txtCYGPitchEvalMaxDimOverBall.AccessibleDescription = null;
			this.txtCYGPitchEvalMaxDimOverBall.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalMaxDimOverBall, "txtCYGPitchEvalMaxDimOverBall");
			this.txtCYGPitchEvalMaxDimOverBall.BackgroundImage = null;
			this.txtCYGPitchEvalMaxDimOverBall.Font = null;
			this.txtCYGPitchEvalMaxDimOverBall.Name = "txtCYGPitchEvalMaxDimOverBall";
			this.txtCYGPitchEvalMaxDimOverBall.Tag = true;
			this.txtCYGPitchEvalMaxDimOverBall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalMaxDimOverBall.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalMaxDimOverBall.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalMaxDimOverBall
			// 
			this.lblCYGPitchEvalMaxDimOverBall.AccessibleDescription = null;
			this.lblCYGPitchEvalMaxDimOverBall.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalMaxDimOverBall, "lblCYGPitchEvalMaxDimOverBall");
			this.lblCYGPitchEvalMaxDimOverBall.Font = null;
			this.lblCYGPitchEvalMaxDimOverBall.Name = "lblCYGPitchEvalMaxDimOverBall";
			// 
			// txtCYGPitchEvalMinDimOverBall
			// 
			this.txtCYGPitchEvalMinDimOverBall.AccessibleDescription = null;
			this.txtCYGPitchEvalMinDimOverBall.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalMinDimOverBall, "txtCYGPitchEvalMinDimOverBall");
			this.txtCYGPitchEvalMinDimOverBall.BackgroundImage = null;
			this.txtCYGPitchEvalMinDimOverBall.Font = null;
			this.txtCYGPitchEvalMinDimOverBall.Name = "txtCYGPitchEvalMinDimOverBall";
			this.txtCYGPitchEvalMinDimOverBall.Tag = true;
			this.txtCYGPitchEvalMinDimOverBall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalMinDimOverBall.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalMinDimOverBall.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalMinDimOverBall
			// 
			this.lblCYGPitchEvalMinDimOverBall.AccessibleDescription = null;
			this.lblCYGPitchEvalMinDimOverBall.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalMinDimOverBall, "lblCYGPitchEvalMinDimOverBall");
			this.lblCYGPitchEvalMinDimOverBall.Font = null;
			this.lblCYGPitchEvalMinDimOverBall.Name = "lblCYGPitchEvalMinDimOverBall";
			// 
			// txtCYGPitchEvalBallSize
			// 
			this.txtCYGPitchEvalBallSize.AccessibleDescription = null;
			this.txtCYGPitchEvalBallSize.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalBallSize, "txtCYGPitchEvalBallSize");
			this.txtCYGPitchEvalBallSize.BackgroundImage = null;
			this.txtCYGPitchEvalBallSize.Font = null;
			this.txtCYGPitchEvalBallSize.Name = "txtCYGPitchEvalBallSize";
			this.txtCYGPitchEvalBallSize.Tag = true;
			this.txtCYGPitchEvalBallSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalBallSize.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalBallSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalBallSize
			// 
			this.lblCYGPitchEvalBallSize.AccessibleDescription = null;
			this.lblCYGPitchEvalBallSize.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalBallSize, "lblCYGPitchEvalBallSize");
			this.lblCYGPitchEvalBallSize.Font = null;
			this.lblCYGPitchEvalBallSize.Name = "lblCYGPitchEvalBallSize";
			// 
			// txtCYGPitchEvalTolRunout
			// 
			this.txtCYGPitchEvalTolRunout.AccessibleDescription = null;
			this.txtCYGPitchEvalTolRunout.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalTolRunout, "txtCYGPitchEvalTolRunout");
			this.txtCYGPitchEvalTolRunout.BackgroundImage = null;
			this.txtCYGPitchEvalTolRunout.Font = null;
			this.txtCYGPitchEvalTolRunout.Name = "txtCYGPitchEvalTolRunout";
			this.txtCYGPitchEvalTolRunout.Tag = true;
			this.txtCYGPitchEvalTolRunout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalTolRunout.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalTolRunout.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalTolRunout
			// 
			this.lblCYGPitchEvalTolRunout.AccessibleDescription = null;
			this.lblCYGPitchEvalTolRunout.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalTolRunout, "lblCYGPitchEvalTolRunout");
			this.lblCYGPitchEvalTolRunout.Font = null;
			this.lblCYGPitchEvalTolRunout.Name = "lblCYGPitchEvalTolRunout";
			// 
			// txtCYGPitchEvalTolAdjError
			// 
			this.txtCYGPitchEvalTolAdjError.AccessibleDescription = null;
			this.txtCYGPitchEvalTolAdjError.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalTolAdjError, "txtCYGPitchEvalTolAdjError");
			this.txtCYGPitchEvalTolAdjError.BackgroundImage = null;
			this.txtCYGPitchEvalTolAdjError.Font = null;
			this.txtCYGPitchEvalTolAdjError.Name = "txtCYGPitchEvalTolAdjError";
			this.txtCYGPitchEvalTolAdjError.Tag = true;
			this.txtCYGPitchEvalTolAdjError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalTolAdjError.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalTolAdjError.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalTolAdjError
			// 
			this.lblCYGPitchEvalTolAdjError.AccessibleDescription = null;
			this.lblCYGPitchEvalTolAdjError.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalTolAdjError, "lblCYGPitchEvalTolAdjError");
			this.lblCYGPitchEvalTolAdjError.Font = null;
			this.lblCYGPitchEvalTolAdjError.Name = "lblCYGPitchEvalTolAdjError";
			// 
			// txtCYGPitchEvalTolIndError
			// 
			this.txtCYGPitchEvalTolIndError.AccessibleDescription = null;
			this.txtCYGPitchEvalTolIndError.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalTolIndError, "txtCYGPitchEvalTolIndError");
			this.txtCYGPitchEvalTolIndError.BackgroundImage = null;
			this.txtCYGPitchEvalTolIndError.Font = null;
			this.txtCYGPitchEvalTolIndError.Name = "txtCYGPitchEvalTolIndError";
			this.txtCYGPitchEvalTolIndError.Tag = true;
			this.txtCYGPitchEvalTolIndError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalTolIndError.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalTolIndError.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalTolIndError
			// 
			this.lblCYGPitchEvalTolIndError.AccessibleDescription = null;
			this.lblCYGPitchEvalTolIndError.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalTolIndError, "lblCYGPitchEvalTolIndError");
			this.lblCYGPitchEvalTolIndError.Font = null;
			this.lblCYGPitchEvalTolIndError.Name = "lblCYGPitchEvalTolIndError";
			// 
			// txtCYGPitchEvalTolCumError
			// 
			this.txtCYGPitchEvalTolCumError.AccessibleDescription = null;
			this.txtCYGPitchEvalTolCumError.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchEvalTolCumError, "txtCYGPitchEvalTolCumError");
			this.txtCYGPitchEvalTolCumError.BackgroundImage = null;
			this.txtCYGPitchEvalTolCumError.Font = null;
			this.txtCYGPitchEvalTolCumError.Name = "txtCYGPitchEvalTolCumError";
			this.txtCYGPitchEvalTolCumError.Tag = true;
			this.txtCYGPitchEvalTolCumError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchEvalTolCumError.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchEvalTolCumError.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchEvalTolCumError
			// 
			this.lblCYGPitchEvalTolCumError.AccessibleDescription = null;
			this.lblCYGPitchEvalTolCumError.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchEvalTolCumError, "lblCYGPitchEvalTolCumError");
			this.lblCYGPitchEvalTolCumError.Font = null;
			this.lblCYGPitchEvalTolCumError.Name = "lblCYGPitchEvalTolCumError";
			// 
			// txtCYGPlotMagnRunoutErr
			// 
			this.txtCYGPlotMagnRunoutErr.AccessibleDescription = null;
			this.txtCYGPlotMagnRunoutErr.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPlotMagnRunoutErr, "txtCYGPlotMagnRunoutErr");
			this.txtCYGPlotMagnRunoutErr.BackgroundImage = null;
			this.txtCYGPlotMagnRunoutErr.Font = null;
			this.txtCYGPlotMagnRunoutErr.Name = "txtCYGPlotMagnRunoutErr";
			this.txtCYGPlotMagnRunoutErr.Tag = true;
			this.txtCYGPlotMagnRunoutErr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPlotMagnRunoutErr.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPlotMagnRunoutErr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPlotMagnRunoutErr
			// 
			this.lblCYGPlotMagnRunoutErr.AccessibleDescription = null;
			this.lblCYGPlotMagnRunoutErr.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPlotMagnRunoutErr, "lblCYGPlotMagnRunoutErr");
			this.lblCYGPlotMagnRunoutErr.Font = null;
			this.lblCYGPlotMagnRunoutErr.Name = "lblCYGPlotMagnRunoutErr";
			// 
			// txtCYGPlotMagnPitchErr
			// 
			this.txtCYGPlotMagnPitchErr.AccessibleDescription = null;
			this.txtCYGPlotMagnPitchErr.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPlotMagnPitchErr, "txtCYGPlotMagnPitchErr");
			this.txtCYGPlotMagnPitchErr.BackgroundImage = null;
			this.txtCYGPlotMagnPitchErr.Font = null;
			this.txtCYGPlotMagnPitchErr.Name = "txtCYGPlotMagnPitchErr";
			this.txtCYGPlotMagnPitchErr.Tag = true;
			this.txtCYGPlotMagnPitchErr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPlotMagnPitchErr.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPlotMagnPitchErr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPlotMagnPitchErr
			// 
			this.lblCYGPlotMagnPitchErr.AccessibleDescription = null;
			this.lblCYGPlotMagnPitchErr.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPlotMagnPitchErr, "lblCYGPlotMagnPitchErr");
			this.lblCYGPlotMagnPitchErr.Font = null;
			this.lblCYGPlotMagnPitchErr.Name = "lblCYGPlotMagnPitchErr";
			// 
			// chkCYGPitchMeasureNow
			// 
			this.chkCYGPitchMeasureNow.AccessibleDescription = null;
			this.chkCYGPitchMeasureNow.AccessibleName = null;
			resources.ApplyResources(this.chkCYGPitchMeasureNow, "chkCYGPitchMeasureNow");
			this.chkCYGPitchMeasureNow.BackgroundImage = null;
			this.chkCYGPitchMeasureNow.Checked = true;
			this.chkCYGPitchMeasureNow.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCYGPitchMeasureNow.Font = null;
			this.chkCYGPitchMeasureNow.Name = "chkCYGPitchMeasureNow";
			this.chkCYGPitchMeasureNow.CheckedChanged += new System.EventHandler(this.chkCYGPitchMeasureNow_CheckedChanged);
			// 
			// grpCYGPitchMeas
			// 
			this.grpCYGPitchMeas.AccessibleDescription = null;
			this.grpCYGPitchMeas.AccessibleName = null;
			resources.ApplyResources(this.grpCYGPitchMeas, "grpCYGPitchMeas");
			this.grpCYGPitchMeas.BackgroundImage = null;
			this.grpCYGPitchMeas.Controls.Add(this.lblCYGPitchMeasDiam);
			this.grpCYGPitchMeas.Controls.Add(this.txtCYGPitchMeasZCoord);
			this.grpCYGPitchMeas.Controls.Add(this.txtCYGPitchMeasDiam);
			this.grpCYGPitchMeas.Controls.Add(this.lblCYGPitchMeasZCoord);
			this.grpCYGPitchMeas.Font = null;
			this.grpCYGPitchMeas.Name = "grpCYGPitchMeas";
			this.grpCYGPitchMeas.TabStop = false;
			// 
			// lblCYGPitchMeasDiam
			// 
			this.lblCYGPitchMeasDiam.AccessibleDescription = null;
			this.lblCYGPitchMeasDiam.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchMeasDiam, "lblCYGPitchMeasDiam");
			this.lblCYGPitchMeasDiam.Font = null;
			this.lblCYGPitchMeasDiam.Name = "lblCYGPitchMeasDiam";
			// 
			// txtCYGPitchMeasZCoord
			// 
			this.txtCYGPitchMeasZCoord.AccessibleDescription = null;
			this.txtCYGPitchMeasZCoord.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchMeasZCoord, "txtCYGPitchMeasZCoord");
			this.txtCYGPitchMeasZCoord.BackgroundImage = null;
			this.txtCYGPitchMeasZCoord.Font = null;
			this.txtCYGPitchMeasZCoord.Name = "txtCYGPitchMeasZCoord";
			this.txtCYGPitchMeasZCoord.Tag = true;
			this.txtCYGPitchMeasZCoord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchMeasZCoord.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchMeasZCoord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// txtCYGPitchMeasDiam
			// 
			this.txtCYGPitchMeasDiam.AccessibleDescription = null;
			this.txtCYGPitchMeasDiam.AccessibleName = null;
			resources.ApplyResources(this.txtCYGPitchMeasDiam, "txtCYGPitchMeasDiam");
			this.txtCYGPitchMeasDiam.BackgroundImage = null;
			this.txtCYGPitchMeasDiam.Font = null;
			this.txtCYGPitchMeasDiam.Name = "txtCYGPitchMeasDiam";
			this.txtCYGPitchMeasDiam.Tag = true;
			this.txtCYGPitchMeasDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGPitchMeasDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGPitchMeasDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGPitchMeasZCoord
			// 
			this.lblCYGPitchMeasZCoord.AccessibleDescription = null;
			this.lblCYGPitchMeasZCoord.AccessibleName = null;
			resources.ApplyResources(this.lblCYGPitchMeasZCoord, "lblCYGPitchMeasZCoord");
			this.lblCYGPitchMeasZCoord.Font = null;
			this.lblCYGPitchMeasZCoord.Name = "lblCYGPitchMeasZCoord";
			// 
			// tabPageProfile
			// 
			this.tabPageProfile.AccessibleDescription = null;
			this.tabPageProfile.AccessibleName = null;
			resources.ApplyResources(this.tabPageProfile, "tabPageProfile");
			this.tabPageProfile.BackgroundImage = null;
			this.tabPageProfile.Controls.Add(this.btnProfileCalcTol);
			this.tabPageProfile.Controls.Add(this.grpCYGProfileEval);
			this.tabPageProfile.Controls.Add(this.grpCYGProfileMeas);
			this.tabPageProfile.Controls.Add(this.chkCYGProfileMeasureNow);
			this.tabPageProfile.Font = null;
			this.tabPageProfile.Name = "tabPageProfile";
			this.tabPageProfile.UseVisualStyleBackColor = true;
			// 
			// btnProfileCalcTol
			// 
			this.btnProfileCalcTol.AccessibleDescription = null;
			this.btnProfileCalcTol.AccessibleName = null;
			resources.ApplyResources(this.btnProfileCalcTol, "btnProfileCalcTol");
			this.btnProfileCalcTol.BackgroundImage = null;
			this.btnProfileCalcTol.Font = null;
			this.btnProfileCalcTol.Name = "btnProfileCalcTol";
			this.btnProfileCalcTol.Click += new System.EventHandler(this.btnProfileCalcTol_Click);
			// 
			// grpCYGProfileEval
			// 
			this.grpCYGProfileEval.AccessibleDescription = null;
			this.grpCYGProfileEval.AccessibleName = null;
			resources.ApplyResources(this.grpCYGProfileEval, "grpCYGProfileEval");
			this.grpCYGProfileEval.BackgroundImage = null;
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalTolProfError);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalTolProfError);
			this.grpCYGProfileEval.Controls.Add(this.chkCYGProfileEvalCrown);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalMinCrown);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalMinCrown);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalMaxCrown);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalMaxCrown);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalTolFormDev);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalTolFormDev);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalTolTotalDev);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalTolTotalDev);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalTolAngDev);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalTolAngDev);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalMagnRange);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalMagnRange);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalMagnDev);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalMagnDev);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalEndRange);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalEndRange);
			this.grpCYGProfileEval.Controls.Add(this.txtCYGProfileEvalStartRange);
			this.grpCYGProfileEval.Controls.Add(this.lblCYGProfileEvalStartRange);
			this.grpCYGProfileEval.Font = null;
			this.grpCYGProfileEval.Name = "grpCYGProfileEval";
			this.grpCYGProfileEval.TabStop = false;
			// 
			// txtCYGProfileEvalTolProfError
			// 
			this.txtCYGProfileEvalTolProfError.AccessibleDescription = null;
			this.txtCYGProfileEvalTolProfError.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalTolProfError, "txtCYGProfileEvalTolProfError");
			this.txtCYGProfileEvalTolProfError.BackgroundImage = null;
			this.txtCYGProfileEvalTolProfError.Font = null;
			this.txtCYGProfileEvalTolProfError.Name = "txtCYGProfileEvalTolProfError";
			this.txtCYGProfileEvalTolProfError.Tag = true;
			this.txtCYGProfileEvalTolProfError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalTolProfError.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalTolProfError.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalTolProfError
			// 
			this.lblCYGProfileEvalTolProfError.AccessibleDescription = null;
			this.lblCYGProfileEvalTolProfError.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalTolProfError, "lblCYGProfileEvalTolProfError");
			this.lblCYGProfileEvalTolProfError.Font = null;
			this.lblCYGProfileEvalTolProfError.Name = "lblCYGProfileEvalTolProfError";
			// 
			// chkCYGProfileEvalCrown
			// 
			this.chkCYGProfileEvalCrown.AccessibleDescription = null;
			this.chkCYGProfileEvalCrown.AccessibleName = null;
			resources.ApplyResources(this.chkCYGProfileEvalCrown, "chkCYGProfileEvalCrown");
			this.chkCYGProfileEvalCrown.BackgroundImage = null;
			this.chkCYGProfileEvalCrown.Font = null;
			this.chkCYGProfileEvalCrown.Name = "chkCYGProfileEvalCrown";
			this.chkCYGProfileEvalCrown.CheckedChanged += new System.EventHandler(this.chkCYGProfileEvalCrown_CheckedChanged);
			// 
			// txtCYGProfileEvalMinCrown
			// 
			this.txtCYGProfileEvalMinCrown.AccessibleDescription = null;
			this.txtCYGProfileEvalMinCrown.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalMinCrown, "txtCYGProfileEvalMinCrown");
			this.txtCYGProfileEvalMinCrown.BackgroundImage = null;
			this.txtCYGProfileEvalMinCrown.Font = null;
			this.txtCYGProfileEvalMinCrown.Name = "txtCYGProfileEvalMinCrown";
			this.txtCYGProfileEvalMinCrown.Tag = true;
			this.txtCYGProfileEvalMinCrown.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// 
			// lblCYGProfileEvalMinCrown
			// 
			this.lblCYGProfileEvalMinCrown.AccessibleDescription = null;
			this.lblCYGProfileEvalMinCrown.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalMinCrown, "lblCYGProfileEvalMinCrown");
			this.lblCYGProfileEvalMinCrown.Font = null;
			this.lblCYGProfileEvalMinCrown.Name = "lblCYGProfileEvalMinCrown";
			// 
			// txtCYGProfileEvalMaxCrown
			// 
			this.txtCYGProfileEvalMaxCrown.AccessibleDescription = null;
			this.txtCYGProfileEvalMaxCrown.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalMaxCrown, "txtCYGProfileEvalMaxCrown");
			this.txtCYGProfileEvalMaxCrown.BackgroundImage = null;
			this.txtCYGProfileEvalMaxCrown.Font = null;
			this.txtCYGProfileEvalMaxCrown.Name = "txtCYGProfileEvalMaxCrown";
			this.txtCYGProfileEvalMaxCrown.Tag = true;
			this.txtCYGProfileEvalMaxCrown.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// 
			// lblCYGProfileEvalMaxCrown
			// 
			this.lblCYGProfileEvalMaxCrown.AccessibleDescription = null;
			this.lblCYGProfileEvalMaxCrown.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalMaxCrown, "lblCYGProfileEvalMaxCrown");
			this.lblCYGProfileEvalMaxCrown.Font = null;
			this.lblCYGProfileEvalMaxCrown.Name = "lblCYGProfileEvalMaxCrown";
			// 
			// txtCYGProfileEvalTolFormDev
			// 
			this.txtCYGProfileEvalTolFormDev.AccessibleDescription = null;
			this.txtCYGProfileEvalTolFormDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalTolFormDev, "txtCYGProfileEvalTolFormDev");
			this.txtCYGProfileEvalTolFormDev.BackgroundImage = null;
			this.txtCYGProfileEvalTolFormDev.Font = null;
			this.txtCYGProfileEvalTolFormDev.Name = "txtCYGProfileEvalTolFormDev";
			this.txtCYGProfileEvalTolFormDev.Tag = true;
			this.txtCYGProfileEvalTolFormDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalTolFormDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalTolFormDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalTolFormDev
			// 
			this.lblCYGProfileEvalTolFormDev.AccessibleDescription = null;
			this.lblCYGProfileEvalTolFormDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalTolFormDev, "lblCYGProfileEvalTolFormDev");
			this.lblCYGProfileEvalTolFormDev.Font = null;
			this.lblCYGProfileEvalTolFormDev.Name = "lblCYGProfileEvalTolFormDev";
			// 
			// txtCYGProfileEvalTolTotalDev
			// 
			this.txtCYGProfileEvalTolTotalDev.AccessibleDescription = null;
			this.txtCYGProfileEvalTolTotalDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalTolTotalDev, "txtCYGProfileEvalTolTotalDev");
			this.txtCYGProfileEvalTolTotalDev.BackgroundImage = null;
			this.txtCYGProfileEvalTolTotalDev.Font = null;
			this.txtCYGProfileEvalTolTotalDev.Name = "txtCYGProfileEvalTolTotalDev";
			this.txtCYGProfileEvalTolTotalDev.Tag = true;
			this.txtCYGProfileEvalTolTotalDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalTolTotalDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalTolTotalDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalTolTotalDev
			// 
			this.lblCYGProfileEvalTolTotalDev.AccessibleDescription = null;
			this.lblCYGProfileEvalTolTotalDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalTolTotalDev, "lblCYGProfileEvalTolTotalDev");
			this.lblCYGProfileEvalTolTotalDev.Font = null;
			this.lblCYGProfileEvalTolTotalDev.Name = "lblCYGProfileEvalTolTotalDev";
			// 
			// txtCYGProfileEvalTolAngDev
			// 
			this.txtCYGProfileEvalTolAngDev.AccessibleDescription = null;
			this.txtCYGProfileEvalTolAngDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalTolAngDev, "txtCYGProfileEvalTolAngDev");
			this.txtCYGProfileEvalTolAngDev.BackgroundImage = null;
			this.txtCYGProfileEvalTolAngDev.Font = null;
			this.txtCYGProfileEvalTolAngDev.Name = "txtCYGProfileEvalTolAngDev";
			this.txtCYGProfileEvalTolAngDev.Tag = true;
			this.txtCYGProfileEvalTolAngDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalTolAngDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalTolAngDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalTolAngDev
			// 
			this.lblCYGProfileEvalTolAngDev.AccessibleDescription = null;
			this.lblCYGProfileEvalTolAngDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalTolAngDev, "lblCYGProfileEvalTolAngDev");
			this.lblCYGProfileEvalTolAngDev.Font = null;
			this.lblCYGProfileEvalTolAngDev.Name = "lblCYGProfileEvalTolAngDev";
			// 
			// txtCYGProfileEvalMagnRange
			// 
			this.txtCYGProfileEvalMagnRange.AccessibleDescription = null;
			this.txtCYGProfileEvalMagnRange.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalMagnRange, "txtCYGProfileEvalMagnRange");
			this.txtCYGProfileEvalMagnRange.BackgroundImage = null;
			this.txtCYGProfileEvalMagnRange.Font = null;
			this.txtCYGProfileEvalMagnRange.Name = "txtCYGProfileEvalMagnRange";
			this.txtCYGProfileEvalMagnRange.Tag = true;
			this.txtCYGProfileEvalMagnRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalMagnRange.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalMagnRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalMagnRange
			// 
			this.lblCYGProfileEvalMagnRange.AccessibleDescription = null;
			this.lblCYGProfileEvalMagnRange.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalMagnRange, "lblCYGProfileEvalMagnRange");
			this.lblCYGProfileEvalMagnRange.Font = null;
			this.lblCYGProfileEvalMagnRange.Name = "lblCYGProfileEvalMagnRange";
			// 
			// txtCYGProfileEvalMagnDev
			// 
			this.txtCYGProfileEvalMagnDev.AccessibleDescription = null;
			this.txtCYGProfileEvalMagnDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalMagnDev, "txtCYGProfileEvalMagnDev");
			this.txtCYGProfileEvalMagnDev.BackgroundImage = null;
			this.txtCYGProfileEvalMagnDev.Font = null;
			this.txtCYGProfileEvalMagnDev.Name = "txtCYGProfileEvalMagnDev";
			this.txtCYGProfileEvalMagnDev.Tag = true;
			this.txtCYGProfileEvalMagnDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalMagnDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalMagnDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalMagnDev
			// 
			this.lblCYGProfileEvalMagnDev.AccessibleDescription = null;
			this.lblCYGProfileEvalMagnDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalMagnDev, "lblCYGProfileEvalMagnDev");
			this.lblCYGProfileEvalMagnDev.Font = null;
			this.lblCYGProfileEvalMagnDev.Name = "lblCYGProfileEvalMagnDev";
			// 
			// txtCYGProfileEvalEndRange
			// 
			this.txtCYGProfileEvalEndRange.AccessibleDescription = null;
			this.txtCYGProfileEvalEndRange.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalEndRange, "txtCYGProfileEvalEndRange");
			this.txtCYGProfileEvalEndRange.BackgroundImage = null;
			this.txtCYGProfileEvalEndRange.Font = null;
			this.txtCYGProfileEvalEndRange.Name = "txtCYGProfileEvalEndRange";
			this.txtCYGProfileEvalEndRange.Tag = true;
			this.txtCYGProfileEvalEndRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalEndRange.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalEndRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalEndRange
			// 
			this.lblCYGProfileEvalEndRange.AccessibleDescription = null;
			this.lblCYGProfileEvalEndRange.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalEndRange, "lblCYGProfileEvalEndRange");
			this.lblCYGProfileEvalEndRange.Font = null;
			this.lblCYGProfileEvalEndRange.Name = "lblCYGProfileEvalEndRange";
			// 
			// txtCYGProfileEvalStartRange
			// 
			this.txtCYGProfileEvalStartRange.AccessibleDescription = null;
			this.txtCYGProfileEvalStartRange.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileEvalStartRange, "txtCYGProfileEvalStartRange");
			this.txtCYGProfileEvalStartRange.BackgroundImage = null;
			this.txtCYGProfileEvalStartRange.Font = null;
			this.txtCYGProfileEvalStartRange.Name = "txtCYGProfileEvalStartRange";
			this.txtCYGProfileEvalStartRange.Tag = true;
			this.txtCYGProfileEvalStartRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileEvalStartRange.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileEvalStartRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileEvalStartRange
			// 
			this.lblCYGProfileEvalStartRange.AccessibleDescription = null;
			this.lblCYGProfileEvalStartRange.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileEvalStartRange, "lblCYGProfileEvalStartRange");
			this.lblCYGProfileEvalStartRange.Font = null;
			this.lblCYGProfileEvalStartRange.Name = "lblCYGProfileEvalStartRange";
			// 
			// grpCYGProfileMeas
			// 
			this.grpCYGProfileMeas.AccessibleDescription = null;
			this.grpCYGProfileMeas.AccessibleName = null;
			resources.ApplyResources(this.grpCYGProfileMeas, "grpCYGProfileMeas");
			this.grpCYGProfileMeas.BackgroundImage = null;
			this.grpCYGProfileMeas.Controls.Add(this.btnProfEditToothNo);
			this.grpCYGProfileMeas.Controls.Add(this.lblProfileTeeth);
			this.grpCYGProfileMeas.Controls.Add(this.numProfTeethNum);
			this.grpCYGProfileMeas.Controls.Add(this.txtCYGProfileMeasEditToothNo);
			this.grpCYGProfileMeas.Controls.Add(this.txtCYGProfileMeasZCoord);
			this.grpCYGProfileMeas.Controls.Add(this.lblCYGProfileMeasZCoord);
			this.grpCYGProfileMeas.Controls.Add(this.txtCYGProfileMeasEndDiam);
			this.grpCYGProfileMeas.Controls.Add(this.lblCYGProfileMeasEndDiam);
			this.grpCYGProfileMeas.Controls.Add(this.lblCYGProfileMeasTeethNumber);
			this.grpCYGProfileMeas.Controls.Add(this.txtCYGProfileMeasStartDiam);
			this.grpCYGProfileMeas.Controls.Add(this.lblCYGProfileMeasStartDiam);
			this.grpCYGProfileMeas.Font = null;
			this.grpCYGProfileMeas.Name = "grpCYGProfileMeas";
			this.grpCYGProfileMeas.TabStop = false;
			// 
			// btnProfEditToothNo
			// 
			this.btnProfEditToothNo.AccessibleDescription = null;
			this.btnProfEditToothNo.AccessibleName = null;
			resources.ApplyResources(this.btnProfEditToothNo, "btnProfEditToothNo");
			this.btnProfEditToothNo.BackgroundImage = null;
			this.btnProfEditToothNo.Font = null;
			this.btnProfEditToothNo.Name = "btnProfEditToothNo";
			this.btnProfEditToothNo.UseVisualStyleBackColor = true;
			this.btnProfEditToothNo.Click += new System.EventHandler(this.btnProfEditToothNo_Click);
			// 
			// lblProfileTeeth
			// 
			this.lblProfileTeeth.AccessibleDescription = null;
			this.lblProfileTeeth.AccessibleName = null;
			resources.ApplyResources(this.lblProfileTeeth, "lblProfileTeeth");
			this.lblProfileTeeth.Font = null;
			this.lblProfileTeeth.Name = "lblProfileTeeth";
			// 
			// numProfTeethNum
			// 
			this.numProfTeethNum.AccessibleDescription = null;
			this.numProfTeethNum.AccessibleName = null;
			resources.ApplyResources(this.numProfTeethNum, "numProfTeethNum");
			this.numProfTeethNum.Font = null;
			this.numProfTeethNum.Name = "numProfTeethNum";
			this.numProfTeethNum.Tag = "false";
			this.numProfTeethNum.ValueChanged += new System.EventHandler(this.numProfTeethNum_ValueChanged);
			// 
			// txtCYGProfileMeasEditToothNo
			// 
			this.txtCYGProfileMeasEditToothNo.AccessibleDescription = null;
			this.txtCYGProfileMeasEditToothNo.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileMeasEditToothNo, "txtCYGProfileMeasEditToothNo");
			this.txtCYGProfileMeasEditToothNo.BackgroundImage = null;
			this.txtCYGProfileMeasEditToothNo.Font = null;
			this.txtCYGProfileMeasEditToothNo.Name = "txtCYGProfileMeasEditToothNo";
			this.txtCYGProfileMeasEditToothNo.ReadOnly = true;
			this.txtCYGProfileMeasEditToothNo.Tag = true;
			this.txtCYGProfileMeasEditToothNo.TextChanged += new System.EventHandler(this.txtCYGProfileMeasEditToothNo_TextChanged);
			// 
			// txtCYGProfileMeasZCoord
			// 
			this.txtCYGProfileMeasZCoord.AccessibleDescription = null;
			this.txtCYGProfileMeasZCoord.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileMeasZCoord, "txtCYGProfileMeasZCoord");
			this.txtCYGProfileMeasZCoord.BackgroundImage = null;
			this.txtCYGProfileMeasZCoord.Font = null;
			this.txtCYGProfileMeasZCoord.Name = "txtCYGProfileMeasZCoord";
			this.txtCYGProfileMeasZCoord.Tag = true;
			this.txtCYGProfileMeasZCoord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileMeasZCoord.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileMeasZCoord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGProfileMeasZCoord
			// 
			this.lblCYGProfileMeasZCoord.AccessibleDescription = null;
			this.lblCYGProfileMeasZCoord.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileMeasZCoord, "lblCYGProfileMeasZCoord");
			this.lblCYGProfileMeasZCoord.Font = null;
			this.lblCYGProfileMeasZCoord.Name = "lblCYGProfileMeasZCoord";
			// 
			// txtCYGProfileMeasEndDiam
			// 
			this.txtCYGProfileMeasEndDiam.AccessibleDescription = null;
			this.txtCYGProfileMeasEndDiam.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileMeasEndDiam, "txtCYGProfileMeasEndDiam");
			this.txtCYGProfileMeasEndDiam.BackgroundImage = null;
			this.txtCYGProfileMeasEndDiam.Font = null;
			this.txtCYGProfileMeasEndDiam.Name = "txtCYGProfileMeasEndDiam";
			this.txtCYGProfileMeasEndDiam.Tag = true;
			this.txtCYGProfileMeasEndDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileMeasEndDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileMeasEndDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileMeasEndDiam
			// 
			this.lblCYGProfileMeasEndDiam.AccessibleDescription = null;
			this.lblCYGProfileMeasEndDiam.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileMeasEndDiam, "lblCYGProfileMeasEndDiam");
			this.lblCYGProfileMeasEndDiam.Font = null;
			this.lblCYGProfileMeasEndDiam.Name = "lblCYGProfileMeasEndDiam";
			// 
			// lblCYGProfileMeasTeethNumber
			// 
			this.lblCYGProfileMeasTeethNumber.AccessibleDescription = null;
			this.lblCYGProfileMeasTeethNumber.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileMeasTeethNumber, "lblCYGProfileMeasTeethNumber");
			this.lblCYGProfileMeasTeethNumber.Font = null;
			this.lblCYGProfileMeasTeethNumber.Name = "lblCYGProfileMeasTeethNumber";
			// 
			// txtCYGProfileMeasStartDiam
			// 
			this.txtCYGProfileMeasStartDiam.AccessibleDescription = null;
			this.txtCYGProfileMeasStartDiam.AccessibleName = null;
			resources.ApplyResources(this.txtCYGProfileMeasStartDiam, "txtCYGProfileMeasStartDiam");
			this.txtCYGProfileMeasStartDiam.BackgroundImage = null;
			this.txtCYGProfileMeasStartDiam.Font = null;
			this.txtCYGProfileMeasStartDiam.Name = "txtCYGProfileMeasStartDiam";
			this.txtCYGProfileMeasStartDiam.Tag = true;
			this.txtCYGProfileMeasStartDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGProfileMeasStartDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGProfileMeasStartDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGProfileMeasStartDiam
			// 
			this.lblCYGProfileMeasStartDiam.AccessibleDescription = null;
			this.lblCYGProfileMeasStartDiam.AccessibleName = null;
			resources.ApplyResources(this.lblCYGProfileMeasStartDiam, "lblCYGProfileMeasStartDiam");
			this.lblCYGProfileMeasStartDiam.Font = null;
			this.lblCYGProfileMeasStartDiam.Name = "lblCYGProfileMeasStartDiam";
			// 
			// chkCYGProfileMeasureNow
			// 
			this.chkCYGProfileMeasureNow.AccessibleDescription = null;
			this.chkCYGProfileMeasureNow.AccessibleName = null;
			resources.ApplyResources(this.chkCYGProfileMeasureNow, "chkCYGProfileMeasureNow");
			this.chkCYGProfileMeasureNow.BackgroundImage = null;
			this.chkCYGProfileMeasureNow.Font = null;
			this.chkCYGProfileMeasureNow.Name = "chkCYGProfileMeasureNow";
			this.chkCYGProfileMeasureNow.CheckedChanged += new System.EventHandler(this.chkCYGProfileMeasureNow_CheckedChanged);
			// 
			// tabPageHelix
			// 
			this.tabPageHelix.AccessibleDescription = null;
			this.tabPageHelix.AccessibleName = null;
			resources.ApplyResources(this.tabPageHelix, "tabPageHelix");
			this.tabPageHelix.BackgroundImage = null;
			this.tabPageHelix.Controls.Add(this.btnHelixCalcTol);
			this.tabPageHelix.Controls.Add(this.grpCYGHelixEval);
			this.tabPageHelix.Controls.Add(this.grpCYGHelixMeas);
			this.tabPageHelix.Controls.Add(this.chkCYGHelixMeasureNow);
			this.tabPageHelix.Font = null;
			this.tabPageHelix.Name = "tabPageHelix";
			this.tabPageHelix.UseVisualStyleBackColor = true;
			// 
			// btnHelixCalcTol
			// 
			this.btnHelixCalcTol.AccessibleDescription = null;
			this.btnHelixCalcTol.AccessibleName = null;
			resources.ApplyResources(this.btnHelixCalcTol, "btnHelixCalcTol");
			this.btnHelixCalcTol.BackgroundImage = null;
			this.btnHelixCalcTol.Font = null;
			this.btnHelixCalcTol.Name = "btnHelixCalcTol";
			this.btnHelixCalcTol.Click += new System.EventHandler(this.btnHelixCalcTol_Click);
			// 
			// grpCYGHelixEval
			// 
			this.grpCYGHelixEval.AccessibleDescription = null;
			this.grpCYGHelixEval.AccessibleName = null;
			resources.ApplyResources(this.grpCYGHelixEval, "grpCYGHelixEval");
			this.grpCYGHelixEval.BackgroundImage = null;
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalTolLeadError);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalTolLeadError);
			this.grpCYGHelixEval.Controls.Add(this.chkCYGHelixEvalCrown);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalMaxCrown);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalMaxCrown);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalMinCrown);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalMinCrown);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalTolFormDev);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalTolFormDev);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalTolTotalDev);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalTolTotalDev);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalTolAngDev);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalTolAngDev);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalMagnRange);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalMagnRange);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalMagnDev);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalMagnDev);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalEndRange);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalEndRange);
			this.grpCYGHelixEval.Controls.Add(this.txtCYGHelixEvalStartRange);
			this.grpCYGHelixEval.Controls.Add(this.lblCYGHelixEvalStartRange);
			this.grpCYGHelixEval.Font = null;
			this.grpCYGHelixEval.Name = "grpCYGHelixEval";
			this.grpCYGHelixEval.TabStop = false;
			// 
			// txtCYGHelixEvalTolLeadError
			// 
			this.txtCYGHelixEvalTolLeadError.AccessibleDescription = null;
			this.txtCYGHelixEvalTolLeadError.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalTolLeadError, "txtCYGHelixEvalTolLeadError");
			this.txtCYGHelixEvalTolLeadError.BackgroundImage = null;
			this.txtCYGHelixEvalTolLeadError.Font = null;
			this.txtCYGHelixEvalTolLeadError.Name = "txtCYGHelixEvalTolLeadError";
			this.txtCYGHelixEvalTolLeadError.Tag = true;
			this.txtCYGHelixEvalTolLeadError.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalTolLeadError.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalTolLeadError.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalTolLeadError
			// 
			this.lblCYGHelixEvalTolLeadError.AccessibleDescription = null;
			this.lblCYGHelixEvalTolLeadError.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalTolLeadError, "lblCYGHelixEvalTolLeadError");
			this.lblCYGHelixEvalTolLeadError.Font = null;
			this.lblCYGHelixEvalTolLeadError.Name = "lblCYGHelixEvalTolLeadError";
			// 
			// chkCYGHelixEvalCrown
			// 
			this.chkCYGHelixEvalCrown.AccessibleDescription = null;
			this.chkCYGHelixEvalCrown.AccessibleName = null;
			resources.ApplyResources(this.chkCYGHelixEvalCrown, "chkCYGHelixEvalCrown");
			this.chkCYGHelixEvalCrown.BackgroundImage = null;
			this.chkCYGHelixEvalCrown.Font = null;
			this.chkCYGHelixEvalCrown.Name = "chkCYGHelixEvalCrown";
			this.chkCYGHelixEvalCrown.CheckedChanged += new System.EventHandler(this.chkCYGHelixEvalCrown_CheckedChanged);
			// 
			// txtCYGHelixEvalMaxCrown
			// 
			this.txtCYGHelixEvalMaxCrown.AccessibleDescription = null;
			this.txtCYGHelixEvalMaxCrown.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalMaxCrown, "txtCYGHelixEvalMaxCrown");
			this.txtCYGHelixEvalMaxCrown.BackgroundImage = null;
			this.txtCYGHelixEvalMaxCrown.Font = null;
			this.txtCYGHelixEvalMaxCrown.Name = "txtCYGHelixEvalMaxCrown";
			this.txtCYGHelixEvalMaxCrown.Tag = true;
			this.txtCYGHelixEvalMaxCrown.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// 
			// lblCYGHelixEvalMaxCrown
			// 
			this.lblCYGHelixEvalMaxCrown.AccessibleDescription = null;
			this.lblCYGHelixEvalMaxCrown.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalMaxCrown, "lblCYGHelixEvalMaxCrown");
			this.lblCYGHelixEvalMaxCrown.Font = null;
			this.lblCYGHelixEvalMaxCrown.Name = "lblCYGHelixEvalMaxCrown";
			// 
			// txtCYGHelixEvalMinCrown
			// 
			this.txtCYGHelixEvalMinCrown.AccessibleDescription = null;
			this.txtCYGHelixEvalMinCrown.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalMinCrown, "txtCYGHelixEvalMinCrown");
			this.txtCYGHelixEvalMinCrown.BackgroundImage = null;
			this.txtCYGHelixEvalMinCrown.Font = null;
			this.txtCYGHelixEvalMinCrown.Name = "txtCYGHelixEvalMinCrown";
			this.txtCYGHelixEvalMinCrown.Tag = true;
			this.txtCYGHelixEvalMinCrown.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// 
			// lblCYGHelixEvalMinCrown
			// 
			this.lblCYGHelixEvalMinCrown.AccessibleDescription = null;
			this.lblCYGHelixEvalMinCrown.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalMinCrown, "lblCYGHelixEvalMinCrown");
			this.lblCYGHelixEvalMinCrown.Font = null;
			this.lblCYGHelixEvalMinCrown.Name = "lblCYGHelixEvalMinCrown";
			// 
			// txtCYGHelixEvalTolFormDev
			// 
			this.txtCYGHelixEvalTolFormDev.AccessibleDescription = null;
			this.txtCYGHelixEvalTolFormDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalTolFormDev, "txtCYGHelixEvalTolFormDev");
			this.txtCYGHelixEvalTolFormDev.BackgroundImage = null;
			this.txtCYGHelixEvalTolFormDev.Font = null;
			this.txtCYGHelixEvalTolFormDev.Name = "txtCYGHelixEvalTolFormDev";
			this.txtCYGHelixEvalTolFormDev.Tag = true;
			this.txtCYGHelixEvalTolFormDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalTolFormDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalTolFormDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalTolFormDev
			// 
			this.lblCYGHelixEvalTolFormDev.AccessibleDescription = null;
			this.lblCYGHelixEvalTolFormDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalTolFormDev, "lblCYGHelixEvalTolFormDev");
			this.lblCYGHelixEvalTolFormDev.Font = null;
			this.lblCYGHelixEvalTolFormDev.Name = "lblCYGHelixEvalTolFormDev";
			// 
			// txtCYGHelixEvalTolTotalDev
			// 
			this.txtCYGHelixEvalTolTotalDev.AccessibleDescription = null;
			this.txtCYGHelixEvalTolTotalDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalTolTotalDev, "txtCYGHelixEvalTolTotalDev");
			this.txtCYGHelixEvalTolTotalDev.BackgroundImage = null;
			this.txtCYGHelixEvalTolTotalDev.Font = null;
			this.txtCYGHelixEvalTolTotalDev.Name = "txtCYGHelixEvalTolTotalDev";
			this.txtCYGHelixEvalTolTotalDev.Tag = true;
			this.txtCYGHelixEvalTolTotalDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalTolTotalDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalTolTotalDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalTolTotalDev
			// 
			this.lblCYGHelixEvalTolTotalDev.AccessibleDescription = null;
			this.lblCYGHelixEvalTolTotalDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalTolTotalDev, "lblCYGHelixEvalTolTotalDev");
			this.lblCYGHelixEvalTolTotalDev.Font = null;
			this.lblCYGHelixEvalTolTotalDev.Name = "lblCYGHelixEvalTolTotalDev";
			// 
			// txtCYGHelixEvalTolAngDev
			// 
			this.txtCYGHelixEvalTolAngDev.AccessibleDescription = null;
			this.txtCYGHelixEvalTolAngDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalTolAngDev, "txtCYGHelixEvalTolAngDev");
			this.txtCYGHelixEvalTolAngDev.BackgroundImage = null;
			this.txtCYGHelixEvalTolAngDev.Font = null;
			this.txtCYGHelixEvalTolAngDev.Name = "txtCYGHelixEvalTolAngDev";
			this.txtCYGHelixEvalTolAngDev.Tag = true;
			this.txtCYGHelixEvalTolAngDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalTolAngDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalTolAngDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalTolAngDev
			// 
			this.lblCYGHelixEvalTolAngDev.AccessibleDescription = null;
			this.lblCYGHelixEvalTolAngDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalTolAngDev, "lblCYGHelixEvalTolAngDev");
			this.lblCYGHelixEvalTolAngDev.Font = null;
			this.lblCYGHelixEvalTolAngDev.Name = "lblCYGHelixEvalTolAngDev";
			// 
			// txtCYGHelixEvalMagnRange
			// 
			this.txtCYGHelixEvalMagnRange.AccessibleDescription = null;
			this.txtCYGHelixEvalMagnRange.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalMagnRange, "txtCYGHelixEvalMagnRange");
			this.txtCYGHelixEvalMagnRange.BackgroundImage = null;
			this.txtCYGHelixEvalMagnRange.Font = null;
			this.txtCYGHelixEvalMagnRange.Name = "txtCYGHelixEvalMagnRange";
			this.txtCYGHelixEvalMagnRange.Tag = true;
			this.txtCYGHelixEvalMagnRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalMagnRange.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalMagnRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalMagnRange
			// 
			this.lblCYGHelixEvalMagnRange.AccessibleDescription = null;
			this.lblCYGHelixEvalMagnRange.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalMagnRange, "lblCYGHelixEvalMagnRange");
			this.lblCYGHelixEvalMagnRange.Font = null;
			this.lblCYGHelixEvalMagnRange.Name = "lblCYGHelixEvalMagnRange";
			// 
			// txtCYGHelixEvalMagnDev
			// 
			this.txtCYGHelixEvalMagnDev.AccessibleDescription = null;
			this.txtCYGHelixEvalMagnDev.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalMagnDev, "txtCYGHelixEvalMagnDev");
			this.txtCYGHelixEvalMagnDev.BackgroundImage = null;
			this.txtCYGHelixEvalMagnDev.Font = null;
			this.txtCYGHelixEvalMagnDev.Name = "txtCYGHelixEvalMagnDev";
			this.txtCYGHelixEvalMagnDev.Tag = true;
			this.txtCYGHelixEvalMagnDev.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalMagnDev.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalMagnDev.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalMagnDev
			// 
			this.lblCYGHelixEvalMagnDev.AccessibleDescription = null;
			this.lblCYGHelixEvalMagnDev.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalMagnDev, "lblCYGHelixEvalMagnDev");
			this.lblCYGHelixEvalMagnDev.Font = null;
			this.lblCYGHelixEvalMagnDev.Name = "lblCYGHelixEvalMagnDev";
			// 
			// txtCYGHelixEvalEndRange
			// 
			this.txtCYGHelixEvalEndRange.AccessibleDescription = null;
			this.txtCYGHelixEvalEndRange.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalEndRange, "txtCYGHelixEvalEndRange");
			this.txtCYGHelixEvalEndRange.BackgroundImage = null;
			this.txtCYGHelixEvalEndRange.Font = null;
			this.txtCYGHelixEvalEndRange.Name = "txtCYGHelixEvalEndRange";
			this.txtCYGHelixEvalEndRange.Tag = true;
			this.txtCYGHelixEvalEndRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalEndRange.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalEndRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalEndRange
			// 
			this.lblCYGHelixEvalEndRange.AccessibleDescription = null;
			this.lblCYGHelixEvalEndRange.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalEndRange, "lblCYGHelixEvalEndRange");
			this.lblCYGHelixEvalEndRange.Font = null;
			this.lblCYGHelixEvalEndRange.Name = "lblCYGHelixEvalEndRange";
			// 
			// txtCYGHelixEvalStartRange
			// 
			this.txtCYGHelixEvalStartRange.AccessibleDescription = null;
			this.txtCYGHelixEvalStartRange.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixEvalStartRange, "txtCYGHelixEvalStartRange");
			this.txtCYGHelixEvalStartRange.BackgroundImage = null;
			this.txtCYGHelixEvalStartRange.Font = null;
			this.txtCYGHelixEvalStartRange.Name = "txtCYGHelixEvalStartRange";
			this.txtCYGHelixEvalStartRange.Tag = true;
			this.txtCYGHelixEvalStartRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixEvalStartRange.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixEvalStartRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGHelixEvalStartRange
			// 
			this.lblCYGHelixEvalStartRange.AccessibleDescription = null;
			this.lblCYGHelixEvalStartRange.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixEvalStartRange, "lblCYGHelixEvalStartRange");
			this.lblCYGHelixEvalStartRange.Font = null;
			this.lblCYGHelixEvalStartRange.Name = "lblCYGHelixEvalStartRange";
			// 
			// grpCYGHelixMeas
			// 
			this.grpCYGHelixMeas.AccessibleDescription = null;
			this.grpCYGHelixMeas.AccessibleName = null;
			resources.ApplyResources(this.grpCYGHelixMeas, "grpCYGHelixMeas");
			this.grpCYGHelixMeas.BackgroundImage = null;
			this.grpCYGHelixMeas.Controls.Add(this.btnHelixEditToothNo);
			this.grpCYGHelixMeas.Controls.Add(this.lblHelixTeeth);
			this.grpCYGHelixMeas.Controls.Add(this.numHelixTeethNum);
			this.grpCYGHelixMeas.Controls.Add(this.txtCYGHelixMeasEditToothNo);
			this.grpCYGHelixMeas.Controls.Add(this.txtCYGHelixMeasDiam);
			this.grpCYGHelixMeas.Controls.Add(this.lblCYGHelixMeasDiam);
			this.grpCYGHelixMeas.Controls.Add(this.txtCYGHelixMeasEndZCoord);
			this.grpCYGHelixMeas.Controls.Add(this.lblCYGHelixMeasEndZCoord);
			this.grpCYGHelixMeas.Controls.Add(this.lblCYGHelixMeasTeethNumber);
			this.grpCYGHelixMeas.Controls.Add(this.txtCYGHelixMeasStartZCoord);
			this.grpCYGHelixMeas.Controls.Add(this.lblCYGHelixMeasStartZCoord);
			this.grpCYGHelixMeas.Font = null;
			this.grpCYGHelixMeas.Name = "grpCYGHelixMeas";
			this.grpCYGHelixMeas.TabStop = false;
			// 
			// btnHelixEditToothNo
			// 
			this.btnHelixEditToothNo.AccessibleDescription = null;
			this.btnHelixEditToothNo.AccessibleName = null;
			resources.ApplyResources(this.btnHelixEditToothNo, "btnHelixEditToothNo");
			this.btnHelixEditToothNo.BackgroundImage = null;
			this.btnHelixEditToothNo.Font = null;
			this.btnHelixEditToothNo.Name = "btnHelixEditToothNo";
			this.btnHelixEditToothNo.UseVisualStyleBackColor = true;
			this.btnHelixEditToothNo.Click += new System.EventHandler(this.btnHelixEditToothNo_Click);
			// 
			// lblHelixTeeth
			// 
			this.lblHelixTeeth.AccessibleDescription = null;
			this.lblHelixTeeth.AccessibleName = null;
			resources.ApplyResources(this.lblHelixTeeth, "lblHelixTeeth");
			this.lblHelixTeeth.Font = null;
			this.lblHelixTeeth.Name = "lblHelixTeeth";
			// 
			// numHelixTeethNum
			// 
			this.numHelixTeethNum.AccessibleDescription = null;
			this.numHelixTeethNum.AccessibleName = null;
			resources.ApplyResources(this.numHelixTeethNum, "numHelixTeethNum");
			this.numHelixTeethNum.Font = null;
			this.numHelixTeethNum.Name = "numHelixTeethNum";
			this.numHelixTeethNum.ValueChanged += new System.EventHandler(this.numHelixTeethNum_ValueChanged);
			// 
			// txtCYGHelixMeasEditToothNo
			// 
			this.txtCYGHelixMeasEditToothNo.AccessibleDescription = null;
			this.txtCYGHelixMeasEditToothNo.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixMeasEditToothNo, "txtCYGHelixMeasEditToothNo");
			this.txtCYGHelixMeasEditToothNo.BackgroundImage = null;
			this.txtCYGHelixMeasEditToothNo.Font = null;
			this.txtCYGHelixMeasEditToothNo.Name = "txtCYGHelixMeasEditToothNo";
			this.txtCYGHelixMeasEditToothNo.ReadOnly = true;
			this.txtCYGHelixMeasEditToothNo.Tag = true;
			this.txtCYGHelixMeasEditToothNo.TextChanged += new System.EventHandler(this.txtCYGHelixMeasEditToothNo_TextChanged);
			// 
			// txtCYGHelixMeasDiam
			// 
			this.txtCYGHelixMeasDiam.AccessibleDescription = null;
			this.txtCYGHelixMeasDiam.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixMeasDiam, "txtCYGHelixMeasDiam");
			this.txtCYGHelixMeasDiam.BackgroundImage = null;
			this.txtCYGHelixMeasDiam.Font = null;
			this.txtCYGHelixMeasDiam.Name = "txtCYGHelixMeasDiam";
			this.txtCYGHelixMeasDiam.Tag = true;
			this.txtCYGHelixMeasDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixMeasDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixMeasDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGHelixMeasDiam
			// 
			this.lblCYGHelixMeasDiam.AccessibleDescription = null;
			this.lblCYGHelixMeasDiam.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixMeasDiam, "lblCYGHelixMeasDiam");
			this.lblCYGHelixMeasDiam.Font = null;
			this.lblCYGHelixMeasDiam.Name = "lblCYGHelixMeasDiam";
			// 
			// txtCYGHelixMeasEndZCoord
			// 
			this.txtCYGHelixMeasEndZCoord.AccessibleDescription = null;
			this.txtCYGHelixMeasEndZCoord.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixMeasEndZCoord, "txtCYGHelixMeasEndZCoord");
			this.txtCYGHelixMeasEndZCoord.BackgroundImage = null;
			this.txtCYGHelixMeasEndZCoord.Font = null;
			this.txtCYGHelixMeasEndZCoord.Name = "txtCYGHelixMeasEndZCoord";
			this.txtCYGHelixMeasEndZCoord.Tag = true;
			this.txtCYGHelixMeasEndZCoord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixMeasEndZCoord.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixMeasEndZCoord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGHelixMeasEndZCoord
			// 
			this.lblCYGHelixMeasEndZCoord.AccessibleDescription = null;
			this.lblCYGHelixMeasEndZCoord.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixMeasEndZCoord, "lblCYGHelixMeasEndZCoord");
			this.lblCYGHelixMeasEndZCoord.Font = null;
			this.lblCYGHelixMeasEndZCoord.Name = "lblCYGHelixMeasEndZCoord";
			// 
			// lblCYGHelixMeasTeethNumber
			// 
			this.lblCYGHelixMeasTeethNumber.AccessibleDescription = null;
			this.lblCYGHelixMeasTeethNumber.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixMeasTeethNumber, "lblCYGHelixMeasTeethNumber");
			this.lblCYGHelixMeasTeethNumber.Font = null;
			this.lblCYGHelixMeasTeethNumber.Name = "lblCYGHelixMeasTeethNumber";
			// 
			// txtCYGHelixMeasStartZCoord
			// 
			this.txtCYGHelixMeasStartZCoord.AccessibleDescription = null;
			this.txtCYGHelixMeasStartZCoord.AccessibleName = null;
			resources.ApplyResources(this.txtCYGHelixMeasStartZCoord, "txtCYGHelixMeasStartZCoord");
			this.txtCYGHelixMeasStartZCoord.BackgroundImage = null;
			this.txtCYGHelixMeasStartZCoord.Font = null;
			this.txtCYGHelixMeasStartZCoord.Name = "txtCYGHelixMeasStartZCoord";
			this.txtCYGHelixMeasStartZCoord.Tag = true;
			this.txtCYGHelixMeasStartZCoord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGHelixMeasStartZCoord.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGHelixMeasStartZCoord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGHelixMeasStartZCoord
			// 
			this.lblCYGHelixMeasStartZCoord.AccessibleDescription = null;
			this.lblCYGHelixMeasStartZCoord.AccessibleName = null;
			resources.ApplyResources(this.lblCYGHelixMeasStartZCoord, "lblCYGHelixMeasStartZCoord");
			this.lblCYGHelixMeasStartZCoord.Font = null;
			this.lblCYGHelixMeasStartZCoord.Name = "lblCYGHelixMeasStartZCoord";
			// 
			// chkCYGHelixMeasureNow
			// 
			this.chkCYGHelixMeasureNow.AccessibleDescription = null;
			this.chkCYGHelixMeasureNow.AccessibleName = null;
			resources.ApplyResources(this.chkCYGHelixMeasureNow, "chkCYGHelixMeasureNow");
			this.chkCYGHelixMeasureNow.BackgroundImage = null;
			this.chkCYGHelixMeasureNow.Font = null;
			this.chkCYGHelixMeasureNow.Name = "chkCYGHelixMeasureNow";
			this.chkCYGHelixMeasureNow.CheckedChanged += new System.EventHandler(this.chkCYGHelixMeasureNow_CheckedChanged);
			// 
			// tabPageTipRoot
			// 
			this.tabPageTipRoot.AccessibleDescription = null;
			this.tabPageTipRoot.AccessibleName = null;
			resources.ApplyResources(this.tabPageTipRoot, "tabPageTipRoot");
			this.tabPageTipRoot.BackgroundImage = null;
			this.tabPageTipRoot.Controls.Add(this.chkCYGTipRootMeasureNow);
			this.tabPageTipRoot.Controls.Add(this.grpCYGRootCircleMeasParams);
			this.tabPageTipRoot.Controls.Add(this.grpCYGTipCircleMeasParams);
			this.tabPageTipRoot.Font = null;
			this.tabPageTipRoot.Name = "tabPageTipRoot";
			this.tabPageTipRoot.UseVisualStyleBackColor = true;
			// 
			// chkCYGTipRootMeasureNow
			// 
			this.chkCYGTipRootMeasureNow.AccessibleDescription = null;
			this.chkCYGTipRootMeasureNow.AccessibleName = null;
			resources.ApplyResources(this.chkCYGTipRootMeasureNow, "chkCYGTipRootMeasureNow");
			this.chkCYGTipRootMeasureNow.BackgroundImage = null;
			this.chkCYGTipRootMeasureNow.Font = null;
			this.chkCYGTipRootMeasureNow.Name = "chkCYGTipRootMeasureNow";
			this.chkCYGTipRootMeasureNow.CheckedChanged += new System.EventHandler(this.chkCYGTipRootMeasureNow_CheckedChanged);
			// 
			// grpCYGRootCircleMeasParams
			// 
			this.grpCYGRootCircleMeasParams.AccessibleDescription = null;
			this.grpCYGRootCircleMeasParams.AccessibleName = null;
			resources.ApplyResources(this.grpCYGRootCircleMeasParams, "grpCYGRootCircleMeasParams");
			this.grpCYGRootCircleMeasParams.BackgroundImage = null;
			this.grpCYGRootCircleMeasParams.Controls.Add(this.btnRootEditToothNo);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.numRootTeethNo);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.txtCYGRootLowerTol);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.lblCYGRootLowerTol);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.txtCYGRootUpperTol);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.lblCYGRootUpperTol);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.txtCYGRootDiam);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.lblCYGRootDiam);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.lblCYGRootTeethNumber);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.txtCYGRootZCoord);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.lblCYGRootZCoord);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.txtRootTeethNo);
			this.grpCYGRootCircleMeasParams.Controls.Add(this.lblRootTeeth);
			this.grpCYGRootCircleMeasParams.Font = null;
			this.grpCYGRootCircleMeasParams.Name = "grpCYGRootCircleMeasParams";
			this.grpCYGRootCircleMeasParams.TabStop = false;
			// 
			// btnRootEditToothNo
			// 
			this.btnRootEditToothNo.AccessibleDescription = null;
			this.btnRootEditToothNo.AccessibleName = null;
			resources.ApplyResources(this.btnRootEditToothNo, "btnRootEditToothNo");
			this.btnRootEditToothNo.BackgroundImage = null;
			this.btnRootEditToothNo.Font = null;
			this.btnRootEditToothNo.Name = "btnRootEditToothNo";
			this.btnRootEditToothNo.UseVisualStyleBackColor = true;
			this.btnRootEditToothNo.Click += new System.EventHandler(this.btnRootEditToothNo_Click);
			// 
			// numRootTeethNo
			// 
			this.numRootTeethNo.AccessibleDescription = null;
			this.numRootTeethNo.AccessibleName = null;
			resources.ApplyResources(this.numRootTeethNo, "numRootTeethNo");
			this.numRootTeethNo.Font = null;
			this.numRootTeethNo.Name = "numRootTeethNo";
			this.numRootTeethNo.ValueChanged += new System.EventHandler(this.numRootTeethNo_ValueChanged);
			// 
			// txtCYGRootLowerTol
			// 
			this.txtCYGRootLowerTol.AccessibleDescription = null;
			this.txtCYGRootLowerTol.AccessibleName = null;
			resources.ApplyResources(this.txtCYGRootLowerTol, "txtCYGRootLowerTol");
			this.txtCYGRootLowerTol.BackgroundImage = null;
			this.txtCYGRootLowerTol.Font = null;
			this.txtCYGRootLowerTol.Name = "txtCYGRootLowerTol";
			this.txtCYGRootLowerTol.Tag = true;
			this.txtCYGRootLowerTol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGRootLowerTol.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGRootLowerTol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGRootLowerTol
			// 
			this.lblCYGRootLowerTol.AccessibleDescription = null;
			this.lblCYGRootLowerTol.AccessibleName = null;
			resources.ApplyResources(this.lblCYGRootLowerTol, "lblCYGRootLowerTol");
			this.lblCYGRootLowerTol.Font = null;
			this.lblCYGRootLowerTol.Name = "lblCYGRootLowerTol";
			// 
			// txtCYGRootUpperTol
			// 
			this.txtCYGRootUpperTol.AccessibleDescription = null;
			this.txtCYGRootUpperTol.AccessibleName = null;
			resources.ApplyResources(this.txtCYGRootUpperTol, "txtCYGRootUpperTol");
			this.txtCYGRootUpperTol.BackgroundImage = null;
			this.txtCYGRootUpperTol.Font = null;
			this.txtCYGRootUpperTol.Name = "txtCYGRootUpperTol";
			this.txtCYGRootUpperTol.Tag = true;
			this.txtCYGRootUpperTol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGRootUpperTol.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGRootUpperTol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGRootUpperTol
			// 
			this.lblCYGRootUpperTol.AccessibleDescription = null;
			this.lblCYGRootUpperTol.AccessibleName = null;
			resources.ApplyResources(this.lblCYGRootUpperTol, "lblCYGRootUpperTol");
			this.lblCYGRootUpperTol.Font = null;
			this.lblCYGRootUpperTol.Name = "lblCYGRootUpperTol";
			// 
			// txtCYGRootDiam
			// 
			this.txtCYGRootDiam.AccessibleDescription = null;
			this.txtCYGRootDiam.AccessibleName = null;
			resources.ApplyResources(this.txtCYGRootDiam, "txtCYGRootDiam");
			this.txtCYGRootDiam.BackgroundImage = null;
			this.txtCYGRootDiam.Font = null;
			this.txtCYGRootDiam.Name = "txtCYGRootDiam";
			this.txtCYGRootDiam.Tag = true;
			this.txtCYGRootDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGRootDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGRootDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGRootDiam
			// 
			this.lblCYGRootDiam.AccessibleDescription = null;
			this.lblCYGRootDiam.AccessibleName = null;
			resources.ApplyResources(this.lblCYGRootDiam, "lblCYGRootDiam");
			this.lblCYGRootDiam.Font = null;
			this.lblCYGRootDiam.Name = "lblCYGRootDiam";
			// 
			// lblCYGRootTeethNumber
			// 
			this.lblCYGRootTeethNumber.AccessibleDescription = null;
			this.lblCYGRootTeethNumber.AccessibleName = null;
			resources.ApplyResources(this.lblCYGRootTeethNumber, "lblCYGRootTeethNumber");
			this.lblCYGRootTeethNumber.Font = null;
			this.lblCYGRootTeethNumber.Name = "lblCYGRootTeethNumber";
			// 
			// txtCYGRootZCoord
			// 
			this.txtCYGRootZCoord.AccessibleDescription = null;
			this.txtCYGRootZCoord.AccessibleName = null;
			resources.ApplyResources(this.txtCYGRootZCoord, "txtCYGRootZCoord");
			this.txtCYGRootZCoord.BackgroundImage = null;
			this.txtCYGRootZCoord.Font = null;
			this.txtCYGRootZCoord.Name = "txtCYGRootZCoord";
			this.txtCYGRootZCoord.Tag = true;
			this.txtCYGRootZCoord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGRootZCoord.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGRootZCoord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGRootZCoord
			// 
			this.lblCYGRootZCoord.AccessibleDescription = null;
			this.lblCYGRootZCoord.AccessibleName = null;
			resources.ApplyResources(this.lblCYGRootZCoord, "lblCYGRootZCoord");
			this.lblCYGRootZCoord.Font = null;
			this.lblCYGRootZCoord.Name = "lblCYGRootZCoord";
			// 
			// txtRootTeethNo
			// 
			this.txtRootTeethNo.AccessibleDescription = null;
			this.txtRootTeethNo.AccessibleName = null;
			resources.ApplyResources(this.txtRootTeethNo, "txtRootTeethNo");
			this.txtRootTeethNo.BackgroundImage = null;
			this.txtRootTeethNo.Font = null;
			this.txtRootTeethNo.Name = "txtRootTeethNo";
			this.txtRootTeethNo.ReadOnly = true;
			this.txtRootTeethNo.Tag = true;
			// 
			// lblRootTeeth
			// 
			this.lblRootTeeth.AccessibleDescription = null;
			this.lblRootTeeth.AccessibleName = null;
			resources.ApplyResources(this.lblRootTeeth, "lblRootTeeth");
			this.lblRootTeeth.Font = null;
			this.lblRootTeeth.Name = "lblRootTeeth";
			// 
			// grpCYGTipCircleMeasParams
			// 
			this.grpCYGTipCircleMeasParams.AccessibleDescription = null;
			this.grpCYGTipCircleMeasParams.AccessibleName = null;
			resources.ApplyResources(this.grpCYGTipCircleMeasParams, "grpCYGTipCircleMeasParams");
			this.grpCYGTipCircleMeasParams.BackgroundImage = null;
			this.grpCYGTipCircleMeasParams.Controls.Add(this.btnTipEditToothNo);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.lblTipTeeth);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.numTipTeethNo);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.txtTipTeethNo);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.txtCYGTipLowerTol);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.lblCYGTipLowerTol);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.txtCYGTipUpperTol);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.lblCYGTipUpperTol);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.txtCYGTipDiam);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.lblCYGTipDiam);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.lblCYGTipTeethNumber);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.txtCYGTipZCoord);
			this.grpCYGTipCircleMeasParams.Controls.Add(this.lblCYGTipZCoord);
			this.grpCYGTipCircleMeasParams.Font = null;
			this.grpCYGTipCircleMeasParams.Name = "grpCYGTipCircleMeasParams";
			this.grpCYGTipCircleMeasParams.TabStop = false;
			// 
			// btnTipEditToothNo
			// 
			this.btnTipEditToothNo.AccessibleDescription = null;
			this.btnTipEditToothNo.AccessibleName = null;
			resources.ApplyResources(this.btnTipEditToothNo, "btnTipEditToothNo");
			this.btnTipEditToothNo.BackgroundImage = null;
			this.btnTipEditToothNo.Font = null;
			this.btnTipEditToothNo.Name = "btnTipEditToothNo";
			this.btnTipEditToothNo.UseVisualStyleBackColor = true;
			this.btnTipEditToothNo.Click += new System.EventHandler(this.btnTipEditToothNo_Click);
			// 
			// lblTipTeeth
			// 
			this.lblTipTeeth.AccessibleDescription = null;
			this.lblTipTeeth.AccessibleName = null;
			resources.ApplyResources(this.lblTipTeeth, "lblTipTeeth");
			this.lblTipTeeth.Font = null;
			this.lblTipTeeth.Name = "lblTipTeeth";
			// 
			// numTipTeethNo
			// 
			this.numTipTeethNo.AccessibleDescription = null;
			this.numTipTeethNo.AccessibleName = null;
			resources.ApplyResources(this.numTipTeethNo, "numTipTeethNo");
			this.numTipTeethNo.Font = null;
			this.numTipTeethNo.Name = "numTipTeethNo";
			this.numTipTeethNo.ValueChanged += new System.EventHandler(this.numTipTeethNo_ValueChanged);
			// 
			// txtTipTeethNo
			// 
			this.txtTipTeethNo.AccessibleDescription = null;
			this.txtTipTeethNo.AccessibleName = null;
			resources.ApplyResources(this.txtTipTeethNo, "txtTipTeethNo");
			this.txtTipTeethNo.BackgroundImage = null;
			this.txtTipTeethNo.Font = null;
			this.txtTipTeethNo.Name = "txtTipTeethNo";
			this.txtTipTeethNo.ReadOnly = true;
			this.txtTipTeethNo.Tag = true;
			// 
			// txtCYGTipLowerTol
			// 
			this.txtCYGTipLowerTol.AccessibleDescription = null;
			this.txtCYGTipLowerTol.AccessibleName = null;
			resources.ApplyResources(this.txtCYGTipLowerTol, "txtCYGTipLowerTol");
			this.txtCYGTipLowerTol.BackgroundImage = null;
			this.txtCYGTipLowerTol.Font = null;
			this.txtCYGTipLowerTol.Name = "txtCYGTipLowerTol";
			this.txtCYGTipLowerTol.Tag = true;
			this.txtCYGTipLowerTol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGTipLowerTol.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGTipLowerTol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGTipLowerTol
			// 
			this.lblCYGTipLowerTol.AccessibleDescription = null;
			this.lblCYGTipLowerTol.AccessibleName = null;
			resources.ApplyResources(this.lblCYGTipLowerTol, "lblCYGTipLowerTol");
			this.lblCYGTipLowerTol.Font = null;
			this.lblCYGTipLowerTol.Name = "lblCYGTipLowerTol";
			// 
			// txtCYGTipUpperTol
			// 
			this.txtCYGTipUpperTol.AccessibleDescription = null;
			this.txtCYGTipUpperTol.AccessibleName = null;
			resources.ApplyResources(this.txtCYGTipUpperTol, "txtCYGTipUpperTol");
			this.txtCYGTipUpperTol.BackgroundImage = null;
			this.txtCYGTipUpperTol.Font = null;
			this.txtCYGTipUpperTol.Name = "txtCYGTipUpperTol";
			this.txtCYGTipUpperTol.Tag = true;
			this.txtCYGTipUpperTol.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGTipUpperTol.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGTipUpperTol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGTipUpperTol
			// 
			this.lblCYGTipUpperTol.AccessibleDescription = null;
			this.lblCYGTipUpperTol.AccessibleName = null;
			resources.ApplyResources(this.lblCYGTipUpperTol, "lblCYGTipUpperTol");
			this.lblCYGTipUpperTol.Font = null;
			this.lblCYGTipUpperTol.Name = "lblCYGTipUpperTol";
			// 
			// txtCYGTipDiam
			// 
			this.txtCYGTipDiam.AccessibleDescription = null;
			this.txtCYGTipDiam.AccessibleName = null;
			resources.ApplyResources(this.txtCYGTipDiam, "txtCYGTipDiam");
			this.txtCYGTipDiam.BackgroundImage = null;
			this.txtCYGTipDiam.Font = null;
			this.txtCYGTipDiam.Name = "txtCYGTipDiam";
			this.txtCYGTipDiam.Tag = true;
			this.txtCYGTipDiam.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGTipDiam.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGTipDiam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// 
			// lblCYGTipDiam
			// 
			this.lblCYGTipDiam.AccessibleDescription = null;
			this.lblCYGTipDiam.AccessibleName = null;
			resources.ApplyResources(this.lblCYGTipDiam, "lblCYGTipDiam");
			this.lblCYGTipDiam.Font = null;
			this.lblCYGTipDiam.Name = "lblCYGTipDiam";
			// 
			// lblCYGTipTeethNumber
			// 
			this.lblCYGTipTeethNumber.AccessibleDescription = null;
			this.lblCYGTipTeethNumber.AccessibleName = null;
			resources.ApplyResources(this.lblCYGTipTeethNumber, "lblCYGTipTeethNumber");
			this.lblCYGTipTeethNumber.Font = null;
			this.lblCYGTipTeethNumber.Name = "lblCYGTipTeethNumber";
			// 
			// txtCYGTipZCoord
			// 
			this.txtCYGTipZCoord.AccessibleDescription = null;
			this.txtCYGTipZCoord.AccessibleName = null;
			resources.ApplyResources(this.txtCYGTipZCoord, "txtCYGTipZCoord");
			this.txtCYGTipZCoord.BackgroundImage = null;
			this.txtCYGTipZCoord.Font = null;
			this.txtCYGTipZCoord.Name = "txtCYGTipZCoord";
			this.txtCYGTipZCoord.Tag = true;
			this.txtCYGTipZCoord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCYGTipZCoord.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCYGTipZCoord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGSignedRealNumber_KeyDown);
			// 
			// lblCYGTipZCoord
			// 
			this.lblCYGTipZCoord.AccessibleDescription = null;
			this.lblCYGTipZCoord.AccessibleName = null;
			resources.ApplyResources(this.lblCYGTipZCoord, "lblCYGTipZCoord");
			this.lblCYGTipZCoord.Font = null;
			this.lblCYGTipZCoord.Name = "lblCYGTipZCoord";
			// 
			// tabPageAnalysisSetup
			// 
			this.tabPageAnalysisSetup.AccessibleDescription = null;
			this.tabPageAnalysisSetup.AccessibleName = null;
			resources.ApplyResources(this.tabPageAnalysisSetup, "tabPageAnalysisSetup");
			this.tabPageAnalysisSetup.BackgroundImage = null;
			this.tabPageAnalysisSetup.Controls.Add(this.grpPlotInformation);
			this.tabPageAnalysisSetup.Font = null;
			this.tabPageAnalysisSetup.Name = "tabPageAnalysisSetup";
			this.tabPageAnalysisSetup.UseVisualStyleBackColor = true;
			// 
			// grpPlotInformation
			// 
			this.grpPlotInformation.AccessibleDescription = null;
			this.grpPlotInformation.AccessibleName = null;
			resources.ApplyResources(this.grpPlotInformation, "grpPlotInformation");
			this.grpPlotInformation.BackgroundImage = null;
			this.grpPlotInformation.Controls.Add(this.txtPartMachineNo);
			this.grpPlotInformation.Controls.Add(this.lblPartMachineNo);
			this.grpPlotInformation.Controls.Add(this.txtDrawingNo);
			this.grpPlotInformation.Controls.Add(this.lblDrawingNo);
			this.grpPlotInformation.Controls.Add(this.txtDateTime);
			this.grpPlotInformation.Controls.Add(this.lblDateTime);
			this.grpPlotInformation.Controls.Add(this.txtMachineID);
			this.grpPlotInformation.Controls.Add(this.lblMachineID);
			this.grpPlotInformation.Controls.Add(this.txtInspector);
			this.grpPlotInformation.Controls.Add(this.lblInspector);
			this.grpPlotInformation.Controls.Add(this.txtSerialNumber);
			this.grpPlotInformation.Controls.Add(this.txtNotation);
			this.grpPlotInformation.Controls.Add(this.lblNotation);
			this.grpPlotInformation.Controls.Add(this.txtPartNumber);
			this.grpPlotInformation.Controls.Add(this.lblProgNo);
			this.grpPlotInformation.Controls.Add(this.lblSerialNumber);
			this.grpPlotInformation.Font = null;
			this.grpPlotInformation.Name = "grpPlotInformation";
			this.grpPlotInformation.TabStop = false;
			// 
			// txtPartMachineNo
			// 
			this.txtPartMachineNo.AccessibleDescription = null;
			this.txtPartMachineNo.AccessibleName = null;
			resources.ApplyResources(this.txtPartMachineNo, "txtPartMachineNo");
			this.txtPartMachineNo.BackgroundImage = null;
			this.txtPartMachineNo.Font = null;
			this.txtPartMachineNo.Name = "txtPartMachineNo";
			// 
			// lblPartMachineNo
			// 
			this.lblPartMachineNo.AccessibleDescription = null;
			this.lblPartMachineNo.AccessibleName = null;
			resources.ApplyResources(this.lblPartMachineNo, "lblPartMachineNo");
			this.lblPartMachineNo.Font = null;
			this.lblPartMachineNo.Name = "lblPartMachineNo";
			// 
			// txtDrawingNo
			// 
			this.txtDrawingNo.AccessibleDescription = null;
			this.txtDrawingNo.AccessibleName = null;
			resources.ApplyResources(this.txtDrawingNo, "txtDrawingNo");
			this.txtDrawingNo.BackgroundImage = null;
			this.txtDrawingNo.Font = null;
			this.txtDrawingNo.Name = "txtDrawingNo";
			// 
			// lblDrawingNo
			// 
			this.lblDrawingNo.AccessibleDescription = null;
			this.lblDrawingNo.AccessibleName = null;
			resources.ApplyResources(this.lblDrawingNo, "lblDrawingNo");
			this.lblDrawingNo.Font = null;
			this.lblDrawingNo.Name = "lblDrawingNo";
			// 
			// txtDateTime
			// 
			this.txtDateTime.AccessibleDescription = null;
			this.txtDateTime.AccessibleName = null;
			resources.ApplyResources(this.txtDateTime, "txtDateTime");
			this.txtDateTime.BackgroundImage = null;
			this.txtDateTime.Font = null;
			this.txtDateTime.Name = "txtDateTime";
			this.txtDateTime.ReadOnly = true;
			// 
			// lblDateTime
			// 
			this.lblDateTime.AccessibleDescription = null;
			this.lblDateTime.AccessibleName = null;
			resources.ApplyResources(this.lblDateTime, "lblDateTime");
			this.lblDateTime.Font = null;
			this.lblDateTime.Name = "lblDateTime";
			// 
			// txtMachineID
			// 
			this.txtMachineID.AccessibleDescription = null;
			this.txtMachineID.AccessibleName = null;
			resources.ApplyResources(this.txtMachineID, "txtMachineID");
			this.txtMachineID.BackgroundImage = null;
			this.txtMachineID.Font = null;
			this.txtMachineID.Name = "txtMachineID";
			// 
			// lblMachineID
			// 
			this.lblMachineID.AccessibleDescription = null;
			this.lblMachineID.AccessibleName = null;
			resources.ApplyResources(this.lblMachineID, "lblMachineID");
			this.lblMachineID.Font = null;
			this.lblMachineID.Name = "lblMachineID";
			// 
			// txtInspector
			// 
			this.txtInspector.AccessibleDescription = null;
			this.txtInspector.AccessibleName = null;
			resources.ApplyResources(this.txtInspector, "txtInspector");
			this.txtInspector.BackgroundImage = null;
			this.txtInspector.Font = null;
			this.txtInspector.Name = "txtInspector";
			// 
			// lblInspector
			// 
			this.lblInspector.AccessibleDescription = null;
			this.lblInspector.AccessibleName = null;
			resources.ApplyResources(this.lblInspector, "lblInspector");
			this.lblInspector.Font = null;
			this.lblInspector.Name = "lblInspector";
			// 
			// txtSerialNumber
			// 
			this.txtSerialNumber.AccessibleDescription = null;
			this.txtSerialNumber.AccessibleName = null;
			resources.ApplyResources(this.txtSerialNumber, "txtSerialNumber");
			this.txtSerialNumber.BackgroundImage = null;
			this.txtSerialNumber.Font = null;
			this.txtSerialNumber.Name = "txtSerialNumber";
			// 
			// txtNotation
			// 
			this.txtNotation.AccessibleDescription = null;
			this.txtNotation.AccessibleName = null;
			resources.ApplyResources(this.txtNotation, "txtNotation");
			this.txtNotation.BackgroundImage = null;
			this.txtNotation.Font = null;
			this.txtNotation.Name = "txtNotation";
			// 
			// lblNotation
			// 
			this.lblNotation.AccessibleDescription = null;
			this.lblNotation.AccessibleName = null;
			resources.ApplyResources(this.lblNotation, "lblNotation");
			this.lblNotation.Font = null;
			this.lblNotation.Name = "lblNotation";
			// 
			// txtPartNumber
			// 
			this.txtPartNumber.AccessibleDescription = null;
			this.txtPartNumber.AccessibleName = null;
			resources.ApplyResources(this.txtPartNumber, "txtPartNumber");
			this.txtPartNumber.BackgroundImage = null;
			this.txtPartNumber.Font = null;
			this.txtPartNumber.Name = "txtPartNumber";
			// 
			// lblProgNo
			// 
			this.lblProgNo.AccessibleDescription = null;
			this.lblProgNo.AccessibleName = null;
			resources.ApplyResources(this.lblProgNo, "lblProgNo");
			this.lblProgNo.Font = null;
			this.lblProgNo.Name = "lblProgNo";
			// 
			// lblSerialNumber
			// 
			this.lblSerialNumber.AccessibleDescription = null;
			this.lblSerialNumber.AccessibleName = null;
			resources.ApplyResources(this.lblSerialNumber, "lblSerialNumber");
			this.lblSerialNumber.Font = null;
			this.lblSerialNumber.Name = "lblSerialNumber";
			// 
			// btnApply
			// 
			this.btnApply.AccessibleDescription = null;
			this.btnApply.AccessibleName = null;
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.BackgroundImage = null;
			this.btnApply.Font = null;
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// FormCYGParamsDef
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.ControlBox = false;
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.tabCtrlGearDef);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCYGParamsDef";
			this.ShowInTaskbar = false;
			this.grpOrientation.ResumeLayout(false);
			this.grpQualStandard.ResumeLayout(false);
			this.grpQualStandard.PerformLayout();
			this.grpHelixAngle.ResumeLayout(false);
			this.grpHelixAngle.PerformLayout();
			this.grpUnit.ResumeLayout(false);
			this.tabCtrlGearDef.ResumeLayout(false);
			this.tabPageParams.ResumeLayout(false);
			this.tabPageParams.PerformLayout();
			this.grpSegSetting.ResumeLayout(false);
			this.grpSegSetting.PerformLayout();
			this.tabPagePitch.ResumeLayout(false);
			this.grpCYGPitchEval.ResumeLayout(false);
			this.grpCYGPitchEval.PerformLayout();
			this.grpCYGPitchMeas.ResumeLayout(false);
			this.grpCYGPitchMeas.PerformLayout();
			this.tabPageProfile.ResumeLayout(false);
			this.grpCYGProfileEval.ResumeLayout(false);
			this.grpCYGProfileEval.PerformLayout();
			this.grpCYGProfileMeas.ResumeLayout(false);
			this.grpCYGProfileMeas.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numProfTeethNum)).EndInit();
			this.tabPageHelix.ResumeLayout(false);
			this.grpCYGHelixEval.ResumeLayout(false);
			this.grpCYGHelixEval.PerformLayout();
			this.grpCYGHelixMeas.ResumeLayout(false);
			this.grpCYGHelixMeas.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHelixTeethNum)).EndInit();
			this.tabPageTipRoot.ResumeLayout(false);
			this.grpCYGRootCircleMeasParams.ResumeLayout(false);
			this.grpCYGRootCircleMeasParams.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRootTeethNo)).EndInit();
			this.grpCYGTipCircleMeasParams.ResumeLayout(false);
			this.grpCYGTipCircleMeasParams.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTipTeethNo)).EndInit();
			this.tabPageAnalysisSetup.ResumeLayout(false);
			this.grpPlotInformation.ResumeLayout(false);
			this.grpPlotInformation.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
