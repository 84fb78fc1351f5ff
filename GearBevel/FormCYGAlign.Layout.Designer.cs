namespace RalraNor.Gear
{
	public partial class FormCYGAlign : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code        
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCYGAlign));
			this.cboGearType = new System.Windows.Forms.ComboBox();
			this.lblGearType = new System.Windows.Forms.Label();
			this.grpFeatDefDCC = new System.Windows.Forms.GroupBox();
			this.numCylinderPointsNum = new System.Windows.Forms.NumericUpDown();
			this.numCirclePointsNum = new System.Windows.Forms.NumericUpDown();
			this.numPlanePointsNum = new System.Windows.Forms.NumericUpDown();
			this.cboCylinderType = new System.Windows.Forms.ComboBox();
			this.cboCircleType = new System.Windows.Forms.ComboBox();
			this.lblStartAngle = new System.Windows.Forms.Label();
			this.lblEndAngle = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPlaneEndAngle = new System.Windows.Forms.TextBox();
			this.txtCircleEndAngle = new System.Windows.Forms.TextBox();
			this.txtCylinderEndAngle = new System.Windows.Forms.TextBox();
			this.txtPlaneStartAngle = new System.Windows.Forms.TextBox();
			this.txtCircleStartAngle = new System.Windows.Forms.TextBox();
			this.txtCylinderStartAngle = new System.Windows.Forms.TextBox();
			this.lblPointsNum = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.chkUseMultipleTips = new System.Windows.Forms.CheckBox();
			this.chkProbeHasWrist = new System.Windows.Forms.CheckBox();
			this.txtAAngle = new System.Windows.Forms.TextBox();
			this.lblAAngle = new System.Windows.Forms.Label();
			this.grpExecutionControl = new System.Windows.Forms.GroupBox();
			this.lblClearDistUnit = new System.Windows.Forms.Label();
			this.txtClearDist = new System.Windows.Forms.TextBox();
			this.lblClearDist = new System.Windows.Forms.Label();
			this.lblFlyRadUnit = new System.Windows.Forms.Label();
			this.lblClearHeightUnit = new System.Windows.Forms.Label();
			this.lblPrehitUnit = new System.Windows.Forms.Label();
			this.lblRetractUnit = new System.Windows.Forms.Label();
			this.lblMoveSpeedUnit = new System.Windows.Forms.Label();
			this.lblTouchSpeedUnit = new System.Windows.Forms.Label();
			this.txtFlyRad = new System.Windows.Forms.TextBox();
			this.chkFlyMode = new System.Windows.Forms.CheckBox();
			this.lblClearHeight = new System.Windows.Forms.Label();
			this.txtClearHeight = new System.Windows.Forms.TextBox();
			this.txtPrehitDist = new System.Windows.Forms.TextBox();
			this.lblRetractDistance = new System.Windows.Forms.Label();
			this.lblPrehitDistance = new System.Windows.Forms.Label();
			this.txtRetractDist = new System.Windows.Forms.TextBox();
			this.txtTouchSpeed = new System.Windows.Forms.TextBox();
			this.lblTouchSpeed = new System.Windows.Forms.Label();
			this.txtMoveSpeed = new System.Windows.Forms.TextBox();
			this.lblMoveSpeed = new System.Windows.Forms.Label();
			this.lblFlyRad = new System.Windows.Forms.Label();
			this.grpProbe = new System.Windows.Forms.GroupBox();
			this.lblAAngleCyl = new System.Windows.Forms.Label();
			this.txtAAngleCyl = new System.Windows.Forms.TextBox();
			this.lblAAngleZPoint = new System.Windows.Forms.Label();
			this.txtAAngleZPoint = new System.Windows.Forms.TextBox();
			this.chkUseMultipleTipsOuterCyl = new System.Windows.Forms.CheckBox();
			this.chkUseMultipleTipsZPoint = new System.Windows.Forms.CheckBox();
			this.btnProbeBrowse = new System.Windows.Forms.Button();
			this.txtProbeFile = new System.Windows.Forms.TextBox();
			this.lblProbeFile = new System.Windows.Forms.Label();
			this.grpPartProgram = new System.Windows.Forms.GroupBox();
			this.rdoOpenPP = new System.Windows.Forms.RadioButton();
			this.rdoCreateNewPP = new System.Windows.Forms.RadioButton();
			this.btnPartProgBrowse = new System.Windows.Forms.Button();
			this.txtPartProgramName = new System.Windows.Forms.TextBox();
			this.lblPartProgram = new System.Windows.Forms.Label();
			this.grpAlignFile = new System.Windows.Forms.GroupBox();
			this.btnAlignBrowse = new System.Windows.Forms.Button();
			this.txtAlignmentFile = new System.Windows.Forms.TextBox();
			this.lblAlignFile = new System.Windows.Forms.Label();
			this.chkMeasureNow = new System.Windows.Forms.CheckBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.grpFeatDefDCC.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCylinderPointsNum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCirclePointsNum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPlanePointsNum)).BeginInit();
			this.grpExecutionControl.SuspendLayout();
			this.grpProbe.SuspendLayout();
			this.grpPartProgram.SuspendLayout();
			this.grpAlignFile.SuspendLayout();
			this.SuspendLayout();
			// cboGearType
			this.cboGearType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboGearType, "cboGearType");
			this.cboGearType.Items.AddRange(new object[] {
				resources.GetString("cboGearType.Items"),
				resources.GetString("cboGearType.Items1"),
				resources.GetString("cboGearType.Items2"),
				resources.GetString("cboGearType.Items3")});
			this.cboGearType.Name = "cboGearType";
			this.cboGearType.SelectedIndexChanged += new System.EventHandler(this.cboGearType_SelectedIndexChanged);
			// lblGearType
			resources.ApplyResources(this.lblGearType, "lblGearType");
			this.lblGearType.Name = "lblGearType";
			// grpFeatDefDCC
			this.grpFeatDefDCC.Controls.Add(this.numCylinderPointsNum);
			this.grpFeatDefDCC.Controls.Add(this.numCirclePointsNum);
			this.grpFeatDefDCC.Controls.Add(this.numPlanePointsNum);
			this.grpFeatDefDCC.Controls.Add(this.cboCylinderType);
			this.grpFeatDefDCC.Controls.Add(this.cboCircleType);
			this.grpFeatDefDCC.Controls.Add(this.lblStartAngle);
			this.grpFeatDefDCC.Controls.Add(this.lblEndAngle);
			this.grpFeatDefDCC.Controls.Add(this.label2);
			this.grpFeatDefDCC.Controls.Add(this.txtPlaneEndAngle);
			this.grpFeatDefDCC.Controls.Add(this.txtCircleEndAngle);
			this.grpFeatDefDCC.Controls.Add(this.txtCylinderEndAngle);
			this.grpFeatDefDCC.Controls.Add(this.txtPlaneStartAngle);
			this.grpFeatDefDCC.Controls.Add(this.txtCircleStartAngle);
			this.grpFeatDefDCC.Controls.Add(this.txtCylinderStartAngle);
			this.grpFeatDefDCC.Controls.Add(this.lblPointsNum);
			this.grpFeatDefDCC.Controls.Add(this.label3);
			this.grpFeatDefDCC.Controls.Add(this.label4);
			resources.ApplyResources(this.grpFeatDefDCC, "grpFeatDefDCC");
			this.grpFeatDefDCC.Name = "grpFeatDefDCC";
			this.grpFeatDefDCC.TabStop = false;
			// numCylinderPointsNum
			resources.ApplyResources(this.numCylinderPointsNum, "numCylinderPointsNum");
			this.numCylinderPointsNum.Name = "numCylinderPointsNum";
			// numCirclePointsNum
			resources.ApplyResources(this.numCirclePointsNum, "numCirclePointsNum");
			this.numCirclePointsNum.Name = "numCirclePointsNum";
			// numPlanePointsNum
			resources.ApplyResources(this.numPlanePointsNum, "numPlanePointsNum");
			this.numPlanePointsNum.Name = "numPlanePointsNum";
			// cboCylinderType
			this.cboCylinderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboCylinderType, "cboCylinderType");
			this.cboCylinderType.Items.AddRange(new object[] {
				resources.GetString("cboCylinderType.Items"),
				resources.GetString("cboCylinderType.Items1")});
			this.cboCylinderType.Name = "cboCylinderType";
			// cboCircleType
			this.cboCircleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboCircleType, "cboCircleType");
			this.cboCircleType.Items.AddRange(new object[] {
				resources.GetString("cboCircleType.Items"),
				resources.GetString("cboCircleType.Items1")});
			this.cboCircleType.Name = "cboCircleType";
			// lblStartAngle
			resources.ApplyResources(this.lblStartAngle, "lblStartAngle");
			this.lblStartAngle.Name = "lblStartAngle";
			// lblEndAngle
			resources.ApplyResources(this.lblEndAngle, "lblEndAngle");
			this.lblEndAngle.Name = "lblEndAngle";
			// label2
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// txtPlaneEndAngle
			resources.ApplyResources(this.txtPlaneEndAngle, "txtPlaneEndAngle");
			this.txtPlaneEndAngle.Name = "txtPlaneEndAngle";
			this.txtPlaneEndAngle.Tag = true;
			this.txtPlaneEndAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtPlaneEndAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtPlaneEndAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// txtCircleEndAngle
			resources.ApplyResources(this.txtCircleEndAngle, "txtCircleEndAngle");
			this.txtCircleEndAngle.Name = "txtCircleEndAngle";
			this.txtCircleEndAngle.Tag = true;
			this.txtCircleEndAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCircleEndAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCircleEndAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// txtCylinderEndAngle
			resources.ApplyResources(this.txtCylinderEndAngle, "txtCylinderEndAngle");
			this.txtCylinderEndAngle.Name = "txtCylinderEndAngle";
			this.txtCylinderEndAngle.Tag = true;
			this.txtCylinderEndAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCylinderEndAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCylinderEndAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// txtPlaneStartAngle
			resources.ApplyResources(this.txtPlaneStartAngle, "txtPlaneStartAngle");
			this.txtPlaneStartAngle.Name = "txtPlaneStartAngle";
			this.txtPlaneStartAngle.Tag = true;
			this.txtPlaneStartAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtPlaneStartAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtPlaneStartAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// txtCircleStartAngle
			resources.ApplyResources(this.txtCircleStartAngle, "txtCircleStartAngle");
			this.txtCircleStartAngle.Name = "txtCircleStartAngle";
			this.txtCircleStartAngle.Tag = true;
			this.txtCircleStartAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCircleStartAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCircleStartAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// txtCylinderStartAngle
			resources.ApplyResources(this.txtCylinderStartAngle, "txtCylinderStartAngle");
			this.txtCylinderStartAngle.Name = "txtCylinderStartAngle";
			this.txtCylinderStartAngle.Tag = true;
			this.txtCylinderStartAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtCylinderStartAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtCylinderStartAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// lblPointsNum
			resources.ApplyResources(this.lblPointsNum, "lblPointsNum");
			this.lblPointsNum.Name = "lblPointsNum";
			// label3
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// label4
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// chkUseMultipleTips
			resources.ApplyResources(this.chkUseMultipleTips, "chkUseMultipleTips");
			this.chkUseMultipleTips.Name = "chkUseMultipleTips";
			this.chkUseMultipleTips.CheckedChanged += new System.EventHandler(this.chkUseMultipleTips_CheckedChanged);
			// chkProbeHasWrist
			this.chkProbeHasWrist.Checked = true;
			this.chkProbeHasWrist.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkProbeHasWrist, "chkProbeHasWrist");
			this.chkProbeHasWrist.Name = "chkProbeHasWrist";
			this.chkProbeHasWrist.CheckedChanged += new System.EventHandler(this.chkProbeHasWrist_CheckedChanged);
			// txtAAngle
			resources.ApplyResources(this.txtAAngle, "txtAAngle");
			this.txtAAngle.Name = "txtAAngle";
			this.txtAAngle.Tag = true;
			this.txtAAngle.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// lblAAngle
			resources.ApplyResources(this.lblAAngle, "lblAAngle");
			this.lblAAngle.Name = "lblAAngle";
			// grpExecutionControl
			this.grpExecutionControl.Controls.Add(this.lblClearDistUnit);
			this.grpExecutionControl.Controls.Add(this.txtClearDist);
			this.grpExecutionControl.Controls.Add(this.lblClearDist);
			this.grpExecutionControl.Controls.Add(this.lblFlyRadUnit);
			this.grpExecutionControl.Controls.Add(this.lblClearHeightUnit);
			this.grpExecutionControl.Controls.Add(this.lblPrehitUnit);
			this.grpExecutionControl.Controls.Add(this.lblRetractUnit);
			this.grpExecutionControl.Controls.Add(this.lblMoveSpeedUnit);
			this.grpExecutionControl.Controls.Add(this.lblTouchSpeedUnit);
			this.grpExecutionControl.Controls.Add(this.txtFlyRad);
			this.grpExecutionControl.Controls.Add(this.chkFlyMode);
			this.grpExecutionControl.Controls.Add(this.lblClearHeight);
			this.grpExecutionControl.Controls.Add(this.txtClearHeight);
			this.grpExecutionControl.Controls.Add(this.txtPrehitDist);
			this.grpExecutionControl.Controls.Add(this.lblRetractDistance);
			this.grpExecutionControl.Controls.Add(this.lblPrehitDistance);
			this.grpExecutionControl.Controls.Add(this.txtRetractDist);
			this.grpExecutionControl.Controls.Add(this.txtTouchSpeed);
			this.grpExecutionControl.Controls.Add(this.lblTouchSpeed);
			this.grpExecutionControl.Controls.Add(this.txtMoveSpeed);
			this.grpExecutionControl.Controls.Add(this.lblMoveSpeed);
			this.grpExecutionControl.Controls.Add(this.lblFlyRad);
			resources.ApplyResources(this.grpExecutionControl, "grpExecutionControl");
			this.grpExecutionControl.Name = "grpExecutionControl";
			this.grpExecutionControl.TabStop = false;
			// lblClearDistUnit
			resources.ApplyResources(this.lblClearDistUnit, "lblClearDistUnit");
			this.lblClearDistUnit.Name = "lblClearDistUnit";
			// txtClearDist
			resources.ApplyResources(this.txtClearDist, "txtClearDist");
			this.txtClearDist.Name = "txtClearDist";
			this.txtClearDist.Tag = true;
			this.txtClearDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtClearDist.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtClearDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// lblClearDist
			resources.ApplyResources(this.lblClearDist, "lblClearDist");
			this.lblClearDist.Name = "lblClearDist";
			// lblFlyRadUnit
			resources.ApplyResources(this.lblFlyRadUnit, "lblFlyRadUnit");
			this.lblFlyRadUnit.Name = "lblFlyRadUnit";
			// lblClearHeightUnit
			resources.ApplyResources(this.lblClearHeightUnit, "lblClearHeightUnit");
			this.lblClearHeightUnit.Name = "lblClearHeightUnit";
			// lblPrehitUnit
			resources.ApplyResources(this.lblPrehitUnit, "lblPrehitUnit");
			this.lblPrehitUnit.Name = "lblPrehitUnit";
			// lblRetractUnit
			resources.ApplyResources(this.lblRetractUnit, "lblRetractUnit");
			this.lblRetractUnit.Name = "lblRetractUnit";
			// lblMoveSpeedUnit
			resources.ApplyResources(this.lblMoveSpeedUnit, "lblMoveSpeedUnit");
			this.lblMoveSpeedUnit.Name = "lblMoveSpeedUnit";
			// lblTouchSpeedUnit
			resources.ApplyResources(this.lblTouchSpeedUnit, "lblTouchSpeedUnit");
			this.lblTouchSpeedUnit.Name = "lblTouchSpeedUnit";
			// txtFlyRad
			resources.ApplyResources(this.txtFlyRad, "txtFlyRad");
			this.txtFlyRad.Name = "txtFlyRad";
			this.txtFlyRad.Tag = true;
			this.txtFlyRad.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// chkFlyMode
			resources.ApplyResources(this.chkFlyMode, "chkFlyMode");
			this.chkFlyMode.Name = "chkFlyMode";
			this.chkFlyMode.CheckedChanged += new System.EventHandler(this.chkFlyMode_CheckedChanged);
			// lblClearHeight
			resources.ApplyResources(this.lblClearHeight, "lblClearHeight");
			this.lblClearHeight.Name = "lblClearHeight";
			// txtClearHeight
			resources.ApplyResources(this.txtClearHeight, "txtClearHeight");
			this.txtClearHeight.Name = "txtClearHeight";
			this.txtClearHeight.Tag = true;
			this.txtClearHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtClearHeight.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtClearHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// txtPrehitDist
			resources.ApplyResources(this.txtPrehitDist, "txtPrehitDist");
			this.txtPrehitDist.Name = "txtPrehitDist";
			this.txtPrehitDist.Tag = true;
			this.txtPrehitDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtPrehitDist.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtPrehitDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// lblRetractDistance
			resources.ApplyResources(this.lblRetractDistance, "lblRetractDistance");
			this.lblRetractDistance.Name = "lblRetractDistance";
			// lblPrehitDistance
			resources.ApplyResources(this.lblPrehitDistance, "lblPrehitDistance");
			this.lblPrehitDistance.Name = "lblPrehitDistance";
			// txtRetractDist
			resources.ApplyResources(this.txtRetractDist, "txtRetractDist");
			this.txtRetractDist.Name = "txtRetractDist";
			this.txtRetractDist.Tag = true;
			this.txtRetractDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtRetractDist.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtRetractDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// txtTouchSpeed
			resources.ApplyResources(this.txtTouchSpeed, "txtTouchSpeed");
			this.txtTouchSpeed.Name = "txtTouchSpeed";
			this.txtTouchSpeed.Tag = true;
			this.txtTouchSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtTouchSpeed.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtTouchSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// lblTouchSpeed
			resources.ApplyResources(this.lblTouchSpeed, "lblTouchSpeed");
			this.lblTouchSpeed.Name = "lblTouchSpeed";
			// txtMoveSpeed
			resources.ApplyResources(this.txtMoveSpeed, "txtMoveSpeed");
			this.txtMoveSpeed.Name = "txtMoveSpeed";
			this.txtMoveSpeed.Tag = true;
			this.txtMoveSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
			this.txtMoveSpeed.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			this.txtMoveSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
			// lblMoveSpeed
			resources.ApplyResources(this.lblMoveSpeed, "lblMoveSpeed");
			this.lblMoveSpeed.Name = "lblMoveSpeed";
			// lblFlyRad
			resources.ApplyResources(this.lblFlyRad, "lblFlyRad");
			this.lblFlyRad.Name = "lblFlyRad";
			// grpProbe
			this.grpProbe.Controls.Add(this.lblAAngleCyl);
			this.grpProbe.Controls.Add(this.txtAAngleCyl);
			this.grpProbe.Controls.Add(this.lblAAngleZPoint);
			this.grpProbe.Controls.Add(this.txtAAngleZPoint);
			this.grpProbe.Controls.Add(this.chkUseMultipleTipsOuterCyl);
			this.grpProbe.Controls.Add(this.chkUseMultipleTipsZPoint);
			this.grpProbe.Controls.Add(this.btnProbeBrowse);
			this.grpProbe.Controls.Add(this.txtProbeFile);
			this.grpProbe.Controls.Add(this.lblProbeFile);
			this.grpProbe.Controls.Add(this.chkUseMultipleTips);
			this.grpProbe.Controls.Add(this.lblAAngle);
			this.grpProbe.Controls.Add(this.txtAAngle);
			this.grpProbe.Controls.Add(this.chkProbeHasWrist);
			resources.ApplyResources(this.grpProbe, "grpProbe");
			this.grpProbe.Name = "grpProbe";
			this.grpProbe.TabStop = false;
			this.grpProbe.Enter += new System.EventHandler(this.grpProbe_Enter);
			// lblAAngleCyl
			resources.ApplyResources(this.lblAAngleCyl, "lblAAngleCyl");
			this.lblAAngleCyl.Name = "lblAAngleCyl";
			// txtAAngleCyl
			resources.ApplyResources(this.txtAAngleCyl, "txtAAngleCyl");
			this.txtAAngleCyl.Name = "txtAAngleCyl";
			this.txtAAngleCyl.Tag = true;
			this.txtAAngleCyl.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// lblAAngleZPoint
			resources.ApplyResources(this.lblAAngleZPoint, "lblAAngleZPoint");
			this.lblAAngleZPoint.Name = "lblAAngleZPoint";
			// txtAAngleZPoint
			resources.ApplyResources(this.txtAAngleZPoint, "txtAAngleZPoint");
			this.txtAAngleZPoint.Name = "txtAAngleZPoint";
			this.txtAAngleZPoint.Tag = true;
			this.txtAAngleZPoint.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// chkUseMultipleTipsOuterCyl
			resources.ApplyResources(this.chkUseMultipleTipsOuterCyl, "chkUseMultipleTipsOuterCyl");
			this.chkUseMultipleTipsOuterCyl.Name = "chkUseMultipleTipsOuterCyl";
			this.chkUseMultipleTipsOuterCyl.CheckedChanged += new System.EventHandler(this.chkUseMultipleTipsOuterCyl_CheckedChanged);
			// chkUseMultipleTipsZPoint
			resources.ApplyResources(this.chkUseMultipleTipsZPoint, "chkUseMultipleTipsZPoint");
			this.chkUseMultipleTipsZPoint.Name = "chkUseMultipleTipsZPoint";
			this.chkUseMultipleTipsZPoint.CheckedChanged += new System.EventHandler(this.chkUseMultipleTipsZPoint_CheckedChanged);
			// btnProbeBrowse
			resources.ApplyResources(this.btnProbeBrowse, "btnProbeBrowse");
			this.btnProbeBrowse.Name = "btnProbeBrowse";
			this.btnProbeBrowse.Click += new System.EventHandler(this.btnProbeBrowse_Click);
			// txtProbeFile
			resources.ApplyResources(this.txtProbeFile, "txtProbeFile");
			this.txtProbeFile.Name = "txtProbeFile";
			this.txtProbeFile.Tag = false;
			this.txtProbeFile.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// lblProbeFile
			resources.ApplyResources(this.lblProbeFile, "lblProbeFile");
			this.lblProbeFile.Name = "lblProbeFile";
			// grpPartProgram
			this.grpPartProgram.Controls.Add(this.rdoOpenPP);
			this.grpPartProgram.Controls.Add(this.rdoCreateNewPP);
			this.grpPartProgram.Controls.Add(this.btnPartProgBrowse);
			this.grpPartProgram.Controls.Add(this.txtPartProgramName);
			this.grpPartProgram.Controls.Add(this.lblPartProgram);
			resources.ApplyResources(this.grpPartProgram, "grpPartProgram");
			this.grpPartProgram.Name = "grpPartProgram";
			this.grpPartProgram.TabStop = false;
			// rdoOpenPP
			resources.ApplyResources(this.rdoOpenPP, "rdoOpenPP");
			this.rdoOpenPP.Name = "rdoOpenPP";
			this.rdoOpenPP.CheckedChanged += new System.EventHandler(this.rdoOpenPP_CheckedChanged);
			// rdoCreateNewPP
			resources.ApplyResources(this.rdoCreateNewPP, "rdoCreateNewPP");
			this.rdoCreateNewPP.Name = "rdoCreateNewPP";
			this.rdoCreateNewPP.CheckedChanged += new System.EventHandler(this.rdoCreateNewPP_CheckedChanged);
			// btnPartProgBrowse
			resources.ApplyResources(this.btnPartProgBrowse, "btnPartProgBrowse");
			this.btnPartProgBrowse.Name = "btnPartProgBrowse";
			this.btnPartProgBrowse.Click += new System.EventHandler(this.btnPartProgBrowse_Click);
			// txtPartProgramName
			resources.ApplyResources(this.txtPartProgramName, "txtPartProgramName");
			this.txtPartProgramName.Name = "txtPartProgramName";
			this.txtPartProgramName.Tag = false;
			this.txtPartProgramName.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// lblPartProgram
			resources.ApplyResources(this.lblPartProgram, "lblPartProgram");
			this.lblPartProgram.Name = "lblPartProgram";
			// grpAlignFile
			this.grpAlignFile.Controls.Add(this.btnAlignBrowse);
			this.grpAlignFile.Controls.Add(this.txtAlignmentFile);
			this.grpAlignFile.Controls.Add(this.lblAlignFile);
			resources.ApplyResources(this.grpAlignFile, "grpAlignFile");
			this.grpAlignFile.Name = "grpAlignFile";
			this.grpAlignFile.TabStop = false;
			// btnAlignBrowse
			resources.ApplyResources(this.btnAlignBrowse, "btnAlignBrowse");
			this.btnAlignBrowse.Name = "btnAlignBrowse";
			this.btnAlignBrowse.Click += new System.EventHandler(this.btnAlignBrowse_Click);
			// txtAlignmentFile
			resources.ApplyResources(this.txtAlignmentFile, "txtAlignmentFile");
			this.txtAlignmentFile.Name = "txtAlignmentFile";
			this.txtAlignmentFile.Tag = false;
			this.txtAlignmentFile.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
			// lblAlignFile
			resources.ApplyResources(this.lblAlignFile, "lblAlignFile");
			this.lblAlignFile.Name = "lblAlignFile";
			// chkMeasureNow
			resources.ApplyResources(this.chkMeasureNow, "chkMeasureNow");
			this.chkMeasureNow.Name = "chkMeasureNow";
			this.chkMeasureNow.CheckedChanged += new System.EventHandler(this.chkMeasureNow_CheckedChanged);
			// btnClose
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// btnOK
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// btnApply
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// FormCYGAlign
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.chkMeasureNow);
			this.Controls.Add(this.grpAlignFile);
			this.Controls.Add(this.grpPartProgram);
			this.Controls.Add(this.cboGearType);
			this.Controls.Add(this.lblGearType);
			this.Controls.Add(this.grpFeatDefDCC);
			this.Controls.Add(this.grpExecutionControl);
			this.Controls.Add(this.grpProbe);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCYGAlign";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormCYGAlign_Load);
			this.grpFeatDefDCC.ResumeLayout(false);
			this.grpFeatDefDCC.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCylinderPointsNum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCirclePointsNum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPlanePointsNum)).EndInit();
			this.grpExecutionControl.ResumeLayout(false);
			this.grpExecutionControl.PerformLayout();
			this.grpProbe.ResumeLayout(false);
			this.grpProbe.PerformLayout();
			this.grpPartProgram.ResumeLayout(false);
			this.grpPartProgram.PerformLayout();
			this.grpAlignFile.ResumeLayout(false);
			this.grpAlignFile.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
