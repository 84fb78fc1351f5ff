using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using RalraNor.Gear.CylinderGear.Lib;
using PCDLRN;

namespace RalraNor.Gear
{
    public partial class FormCYGMeasure : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox grpCYGPartProgram;
        private System.Windows.Forms.Button lblCYGProgFileBrowse;
        public System.Windows.Forms.TextBox txtCYGProgramFile;
        private System.Windows.Forms.Label lblCYGProgramFile;
        private System.Windows.Forms.GroupBox grpCYGAlnFile;
        private System.Windows.Forms.Button btnCYGAlnFileBrowse;
        public System.Windows.Forms.TextBox txtCYGAlnFile;
        private System.Windows.Forms.Label lblCYGAlnFile;
        public System.Windows.Forms.GroupBox grpCYGPrbFile;
        private System.Windows.Forms.Button btnCYGPrbFileBrowse;
        public System.Windows.Forms.TextBox txtCYGPrbFile;
        private System.Windows.Forms.Label lblCYGPrbFile;
        public System.Windows.Forms.CheckBox chkCYGUseMultipleTips;
        public System.Windows.Forms.TextBox txtCYGAAngle;
        private System.Windows.Forms.Label lblCYGAAngle;
        public System.Windows.Forms.CheckBox chkCYGAnalogProbe;
        public System.Windows.Forms.CheckBox chkCYGProbeHasWrist;
        public System.Windows.Forms.CheckBox chkUseAnotherPrbProfNLead;
        private System.Windows.Forms.Button btnBrowseAlternateProbe;
        public System.Windows.Forms.RadioButton rdoOpenPP;
        public System.Windows.Forms.RadioButton rdoCreateNewPP;
        private System.Windows.Forms.GroupBox grpCYGCMMOptions;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox txtCYGMoveSpeed;
        public System.Windows.Forms.TextBox txtCYGTouchSpeed;
        private System.Windows.Forms.Label lblCYGMoveSpeed;
        private System.Windows.Forms.Label lblCYGTouchSpeed;
        public System.Windows.Forms.TextBox txtCYGRetractDist;
        public System.Windows.Forms.TextBox txtCYGPrehitDist;
        public System.Windows.Forms.Label lblCYGRetractDist;
        private System.Windows.Forms.Label lblCYGPrehitDist;
        public System.Windows.Forms.CheckBox chkCYGFlyOn;
        public System.Windows.Forms.Label lblClearHeight;
        public System.Windows.Forms.Label lblClearDist;
        public System.Windows.Forms.TextBox txtClearHeight;
        public System.Windows.Forms.TextBox txtClearDist;
        private System.Windows.Forms.Label lblScanType;
        public System.Windows.Forms.ComboBox cboScanType;
        private System.Windows.Forms.Button btnScanSetting;
        public System.Windows.Forms.CheckBox chkPCDOffline;
        public System.Windows.Forms.CheckBox chkMeasure;
        public System.Windows.Forms.CheckBox chkAutoSave;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.TextBox txtUseDiffPrf4ProfLead;
        public System.Windows.Forms.CheckBox chkAutoEval;
        public System.Windows.Forms.GroupBox grpScanningSetting;
        public System.Windows.Forms.Label lblFlyRad;
        public System.Windows.Forms.TextBox txtFlyRad;
        public System.Windows.Forms.Label lblClearDistUnit;
        public System.Windows.Forms.Label lblClearHeightUnit;
        public System.Windows.Forms.Label lblPrehitUnit;
        public System.Windows.Forms.Label lblRetractUnit;
        public System.Windows.Forms.Label lblFlyRadUnit;
        private System.ComponentModel.Container components = null;

        // declare the additional vars    
        public double TCirD;
        public int boundaryType;
        public double boundaryRadius;
        public int execMode;
        public int nProgValue;
        public string strMsgInDlg;
        public int pointDensityProf = 2;
        public int pointDensityHelix = 2;
        public int scanSpeedProf = 20;
        public int scanSpeedHelix = 20;
        public int crossingNumber = 1;
        public bool InvalidInput;
        public PartProgramWrapper prtWrapper;
        public PCDLRN.PartProgram actPartProgram;

        public FormCYGMeasure(FormMain main)
        {
            InitializeComponent();
            MdiParent = main;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCYGMeasure));
            this.grpCYGPartProgram = new System.Windows.Forms.GroupBox();
            this.rdoOpenPP = new System.Windows.Forms.RadioButton();
            this.rdoCreateNewPP = new System.Windows.Forms.RadioButton();
            this.lblCYGProgFileBrowse = new System.Windows.Forms.Button();
            this.txtCYGProgramFile = new System.Windows.Forms.TextBox();
            this.lblCYGProgramFile = new System.Windows.Forms.Label();
            this.grpCYGAlnFile = new System.Windows.Forms.GroupBox();
            this.btnCYGAlnFileBrowse = new System.Windows.Forms.Button();
            this.txtCYGAlnFile = new System.Windows.Forms.TextBox();
            this.lblCYGAlnFile = new System.Windows.Forms.Label();
            this.grpCYGPrbFile = new System.Windows.Forms.GroupBox();
            this.btnBrowseAlternateProbe = new System.Windows.Forms.Button();
            this.txtUseDiffPrf4ProfLead = new System.Windows.Forms.TextBox();
            this.chkUseAnotherPrbProfNLead = new System.Windows.Forms.CheckBox();
            this.btnCYGPrbFileBrowse = new System.Windows.Forms.Button();
            this.txtCYGPrbFile = new System.Windows.Forms.TextBox();
            this.lblCYGPrbFile = new System.Windows.Forms.Label();
            this.chkCYGUseMultipleTips = new System.Windows.Forms.CheckBox();
            this.txtCYGAAngle = new System.Windows.Forms.TextBox();
            this.lblCYGAAngle = new System.Windows.Forms.Label();
            this.chkCYGAnalogProbe = new System.Windows.Forms.CheckBox();
            this.chkCYGProbeHasWrist = new System.Windows.Forms.CheckBox();
            this.grpCYGCMMOptions = new System.Windows.Forms.GroupBox();
            this.lblFlyRadUnit = new System.Windows.Forms.Label();
            this.txtFlyRad = new System.Windows.Forms.TextBox();
            this.lblFlyRad = new System.Windows.Forms.Label();
            this.lblClearDistUnit = new System.Windows.Forms.Label();
            this.txtClearHeight = new System.Windows.Forms.TextBox();
            this.txtClearDist = new System.Windows.Forms.TextBox();
            this.lblClearHeightUnit = new System.Windows.Forms.Label();
            this.lblClearHeight = new System.Windows.Forms.Label();
            this.lblClearDist = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblPrehitUnit = new System.Windows.Forms.Label();
            this.txtCYGMoveSpeed = new System.Windows.Forms.TextBox();
            this.txtCYGTouchSpeed = new System.Windows.Forms.TextBox();
            this.lblCYGMoveSpeed = new System.Windows.Forms.Label();
            this.lblCYGTouchSpeed = new System.Windows.Forms.Label();
            this.txtCYGRetractDist = new System.Windows.Forms.TextBox();
            this.txtCYGPrehitDist = new System.Windows.Forms.TextBox();
            this.lblCYGRetractDist = new System.Windows.Forms.Label();
            this.lblCYGPrehitDist = new System.Windows.Forms.Label();
            this.chkCYGFlyOn = new System.Windows.Forms.CheckBox();
            this.lblRetractUnit = new System.Windows.Forms.Label();
            this.btnScanSetting = new System.Windows.Forms.Button();
            this.cboScanType = new System.Windows.Forms.ComboBox();
            this.lblScanType = new System.Windows.Forms.Label();
            this.chkPCDOffline = new System.Windows.Forms.CheckBox();
            this.chkMeasure = new System.Windows.Forms.CheckBox();
            this.chkAutoSave = new System.Windows.Forms.CheckBox();
            this.chkAutoEval = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpScanningSetting = new System.Windows.Forms.GroupBox();
            this.grpCYGPartProgram.SuspendLayout();
            this.grpCYGAlnFile.SuspendLayout();
            this.grpCYGPrbFile.SuspendLayout();
            this.grpCYGCMMOptions.SuspendLayout();
            this.grpScanningSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpCYGPartProgram
            // 
            this.grpCYGPartProgram.Controls.Add(this.rdoOpenPP);
            this.grpCYGPartProgram.Controls.Add(this.rdoCreateNewPP);
            this.grpCYGPartProgram.Controls.Add(this.lblCYGProgFileBrowse);
            this.grpCYGPartProgram.Controls.Add(this.txtCYGProgramFile);
            this.grpCYGPartProgram.Controls.Add(this.lblCYGProgramFile);
            resources.ApplyResources(this.grpCYGPartProgram, "grpCYGPartProgram");
            this.grpCYGPartProgram.Name = "grpCYGPartProgram";
            this.grpCYGPartProgram.TabStop = false;
            // 
            // rdoOpenPP
            // 
            resources.ApplyResources(this.rdoOpenPP, "rdoOpenPP");
            this.rdoOpenPP.Name = "rdoOpenPP";
            this.rdoOpenPP.CheckedChanged += new System.EventHandler(this.rdoOpenPP_CheckedChanged);
            // 
            // rdoCreateNewPP
            // 
            resources.ApplyResources(this.rdoCreateNewPP, "rdoCreateNewPP");
            this.rdoCreateNewPP.Name = "rdoCreateNewPP";
            this.rdoCreateNewPP.CheckedChanged += new System.EventHandler(this.rdoCreateNewPP_CheckedChanged);
            // 
            // lblCYGProgFileBrowse
            // 
            resources.ApplyResources(this.lblCYGProgFileBrowse, "lblCYGProgFileBrowse");
            this.lblCYGProgFileBrowse.Name = "lblCYGProgFileBrowse";
            this.lblCYGProgFileBrowse.Click += new System.EventHandler(this.lblCYGProgFileBrowse_Click);
            // 
            // txtCYGProgramFile
            // 
            resources.ApplyResources(this.txtCYGProgramFile, "txtCYGProgramFile");
            this.txtCYGProgramFile.Name = "txtCYGProgramFile";
            this.txtCYGProgramFile.Tag = false;
            this.txtCYGProgramFile.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            // 
            // lblCYGProgramFile
            // 
            resources.ApplyResources(this.lblCYGProgramFile, "lblCYGProgramFile");
            this.lblCYGProgramFile.Name = "lblCYGProgramFile";
            // 
            // grpCYGAlnFile
            // 
            this.grpCYGAlnFile.Controls.Add(this.btnCYGAlnFileBrowse);
            this.grpCYGAlnFile.Controls.Add(this.txtCYGAlnFile);
            this.grpCYGAlnFile.Controls.Add(this.lblCYGAlnFile);
            resources.ApplyResources(this.grpCYGAlnFile, "grpCYGAlnFile");
            this.grpCYGAlnFile.Name = "grpCYGAlnFile";
            this.grpCYGAlnFile.TabStop = false;
            // 
            // btnCYGAlnFileBrowse
            // 
            resources.ApplyResources(this.btnCYGAlnFileBrowse, "btnCYGAlnFileBrowse");
            this.btnCYGAlnFileBrowse.Name = "btnCYGAlnFileBrowse";
            this.btnCYGAlnFileBrowse.Click += new System.EventHandler(this.btnCYGAlnFileBrowse_Click);
            // 
            // txtCYGAlnFile
            // 
            resources.ApplyResources(this.txtCYGAlnFile, "txtCYGAlnFile");
            this.txtCYGAlnFile.Name = "txtCYGAlnFile";
            this.txtCYGAlnFile.Tag = false;
            this.txtCYGAlnFile.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            // 
            // lblCYGAlnFile
            // 
            resources.ApplyResources(this.lblCYGAlnFile, "lblCYGAlnFile");
            this.lblCYGAlnFile.Name = "lblCYGAlnFile";
            // 
            // grpCYGPrbFile
            // 
            this.grpCYGPrbFile.Controls.Add(this.btnBrowseAlternateProbe);
            this.grpCYGPrbFile.Controls.Add(this.txtUseDiffPrf4ProfLead);
            this.grpCYGPrbFile.Controls.Add(this.chkUseAnotherPrbProfNLead);
            this.grpCYGPrbFile.Controls.Add(this.btnCYGPrbFileBrowse);
            this.grpCYGPrbFile.Controls.Add(this.txtCYGPrbFile);
            this.grpCYGPrbFile.Controls.Add(this.lblCYGPrbFile);
            this.grpCYGPrbFile.Controls.Add(this.chkCYGUseMultipleTips);
            this.grpCYGPrbFile.Controls.Add(this.txtCYGAAngle);
            this.grpCYGPrbFile.Controls.Add(this.lblCYGAAngle);
            this.grpCYGPrbFile.Controls.Add(this.chkCYGAnalogProbe);
            this.grpCYGPrbFile.Controls.Add(this.chkCYGProbeHasWrist);
            resources.ApplyResources(this.grpCYGPrbFile, "grpCYGPrbFile");
            this.grpCYGPrbFile.Name = "grpCYGPrbFile";
            this.grpCYGPrbFile.TabStop = false;
            // 
            // btnBrowseAlternateProbe
            // 
            resources.ApplyResources(this.btnBrowseAlternateProbe, "btnBrowseAlternateProbe");
            this.btnBrowseAlternateProbe.Name = "btnBrowseAlternateProbe";
            this.btnBrowseAlternateProbe.Click += new System.EventHandler(this.btnBrowseAlternateProbe_Click);
            // 
            // txtUseDiffPrf4ProfLead
            // 
            resources.ApplyResources(this.txtUseDiffPrf4ProfLead, "txtUseDiffPrf4ProfLead");
            this.txtUseDiffPrf4ProfLead.Name = "txtUseDiffPrf4ProfLead";
            this.txtUseDiffPrf4ProfLead.Tag = false;
            // 
            // chkUseAnotherPrbProfNLead
            // 
            resources.ApplyResources(this.chkUseAnotherPrbProfNLead, "chkUseAnotherPrbProfNLead");
            this.chkUseAnotherPrbProfNLead.Name = "chkUseAnotherPrbProfNLead";
            this.chkUseAnotherPrbProfNLead.CheckedChanged += new System.EventHandler(this.chkUseAnotherPrbProfNLead_CheckedChanged);
            // 
            // btnCYGPrbFileBrowse
            // 
            resources.ApplyResources(this.btnCYGPrbFileBrowse, "btnCYGPrbFileBrowse");
            this.btnCYGPrbFileBrowse.Name = "btnCYGPrbFileBrowse";
            this.btnCYGPrbFileBrowse.Click += new System.EventHandler(this.btnCYGPrbFileBrowse_Click);
            // 
            // txtCYGPrbFile
            // 
            resources.ApplyResources(this.txtCYGPrbFile, "txtCYGPrbFile");
            this.txtCYGPrbFile.Name = "txtCYGPrbFile";
            this.txtCYGPrbFile.Tag = false;
            this.txtCYGPrbFile.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            // 
            // lblCYGPrbFile
            // 
            resources.ApplyResources(this.lblCYGPrbFile, "lblCYGPrbFile");
            this.lblCYGPrbFile.Name = "lblCYGPrbFile";
            // 
            // chkCYGUseMultipleTips
            // 
            this.chkCYGUseMultipleTips.Checked = true;
            this.chkCYGUseMultipleTips.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkCYGUseMultipleTips, "chkCYGUseMultipleTips");
            this.chkCYGUseMultipleTips.Name = "chkCYGUseMultipleTips";
            this.chkCYGUseMultipleTips.CheckedChanged += new System.EventHandler(this.chkCYGUseMultipleTips_CheckedChanged);
            // 
            // txtCYGAAngle
            // 
            resources.ApplyResources(this.txtCYGAAngle, "txtCYGAAngle");
            this.txtCYGAAngle.Name = "txtCYGAAngle";
            this.txtCYGAAngle.Tag = true;
            this.txtCYGAAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
            this.txtCYGAAngle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
            // 
            // lblCYGAAngle
            // 
            resources.ApplyResources(this.lblCYGAAngle, "lblCYGAAngle");
            this.lblCYGAAngle.Name = "lblCYGAAngle";
            // 
            // chkCYGAnalogProbe
            // 
            resources.ApplyResources(this.chkCYGAnalogProbe, "chkCYGAnalogProbe");
            this.chkCYGAnalogProbe.Name = "chkCYGAnalogProbe";
            this.chkCYGAnalogProbe.CheckedChanged += new System.EventHandler(this.chkCYGAnalogProbe_CheckedChanged);
            // 
            // chkCYGProbeHasWrist
            // 
            resources.ApplyResources(this.chkCYGProbeHasWrist, "chkCYGProbeHasWrist");
            this.chkCYGProbeHasWrist.Name = "chkCYGProbeHasWrist";
            this.chkCYGProbeHasWrist.CheckedChanged += new System.EventHandler(this.chkCYGProbeHasWrist_CheckedChanged);
            // 
            // grpCYGCMMOptions
            // 
            this.grpCYGCMMOptions.Controls.Add(this.lblFlyRadUnit);
            this.grpCYGCMMOptions.Controls.Add(this.txtFlyRad);
            this.grpCYGCMMOptions.Controls.Add(this.lblFlyRad);
            this.grpCYGCMMOptions.Controls.Add(this.lblClearDistUnit);
            this.grpCYGCMMOptions.Controls.Add(this.txtClearHeight);
            this.grpCYGCMMOptions.Controls.Add(this.txtClearDist);
            this.grpCYGCMMOptions.Controls.Add(this.lblClearHeightUnit);
            this.grpCYGCMMOptions.Controls.Add(this.lblClearHeight);
            this.grpCYGCMMOptions.Controls.Add(this.lblClearDist);
            this.grpCYGCMMOptions.Controls.Add(this.label5);
            this.grpCYGCMMOptions.Controls.Add(this.label6);
            this.grpCYGCMMOptions.Controls.Add(this.lblPrehitUnit);
            this.grpCYGCMMOptions.Controls.Add(this.txtCYGMoveSpeed);
            this.grpCYGCMMOptions.Controls.Add(this.txtCYGTouchSpeed);
            this.grpCYGCMMOptions.Controls.Add(this.lblCYGMoveSpeed);
            this.grpCYGCMMOptions.Controls.Add(this.lblCYGTouchSpeed);
            this.grpCYGCMMOptions.Controls.Add(this.txtCYGRetractDist);
            this.grpCYGCMMOptions.Controls.Add(this.txtCYGPrehitDist);
            this.grpCYGCMMOptions.Controls.Add(this.lblCYGRetractDist);
            this.grpCYGCMMOptions.Controls.Add(this.lblCYGPrehitDist);
            this.grpCYGCMMOptions.Controls.Add(this.chkCYGFlyOn);
            this.grpCYGCMMOptions.Controls.Add(this.lblRetractUnit);
            resources.ApplyResources(this.grpCYGCMMOptions, "grpCYGCMMOptions");
            this.grpCYGCMMOptions.Name = "grpCYGCMMOptions";
            this.grpCYGCMMOptions.TabStop = false;
            // 
            // lblFlyRadUnit
            // 
            resources.ApplyResources(this.lblFlyRadUnit, "lblFlyRadUnit");
            this.lblFlyRadUnit.Name = "lblFlyRadUnit";
            // 
            // txtFlyRad
            // 
            resources.ApplyResources(this.txtFlyRad, "txtFlyRad");
            this.txtFlyRad.Name = "txtFlyRad";
            // 
            // lblFlyRad
            // 
            resources.ApplyResources(this.lblFlyRad, "lblFlyRad");
            this.lblFlyRad.Name = "lblFlyRad";
            // 
            // lblClearDistUnit
            // 
            resources.ApplyResources(this.lblClearDistUnit, "lblClearDistUnit");
            this.lblClearDistUnit.Name = "lblClearDistUnit";
            // 
            // txtClearHeight
            // 
            resources.ApplyResources(this.txtClearHeight, "txtClearHeight");
            this.txtClearHeight.Name = "txtClearHeight";
            this.txtClearHeight.Tag = true;
            this.txtClearHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
            this.txtClearHeight.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            this.txtClearHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
            // 
            // txtClearDist
            // 
            resources.ApplyResources(this.txtClearDist, "txtClearDist");
            this.txtClearDist.Name = "txtClearDist";
            this.txtClearDist.Tag = true;
            this.txtClearDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
            this.txtClearDist.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            this.txtClearDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
            // 
            // lblClearHeightUnit
            // 
            resources.ApplyResources(this.lblClearHeightUnit, "lblClearHeightUnit");
            this.lblClearHeightUnit.Name = "lblClearHeightUnit";
            // 
            // lblClearHeight
            // 
            resources.ApplyResources(this.lblClearHeight, "lblClearHeight");
            this.lblClearHeight.Name = "lblClearHeight";
            // 
            // lblClearDist
            // 
            resources.ApplyResources(this.lblClearDist, "lblClearDist");
            this.lblClearDist.Name = "lblClearDist";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblPrehitUnit
            // 
            resources.ApplyResources(this.lblPrehitUnit, "lblPrehitUnit");
            this.lblPrehitUnit.Name = "lblPrehitUnit";
            // 
            // txtCYGMoveSpeed
            // 
            resources.ApplyResources(this.txtCYGMoveSpeed, "txtCYGMoveSpeed");
            this.txtCYGMoveSpeed.Name = "txtCYGMoveSpeed";
            this.txtCYGMoveSpeed.Tag = true;
            this.txtCYGMoveSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
            this.txtCYGMoveSpeed.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            this.txtCYGMoveSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
            // 
            // txtCYGTouchSpeed
            // 
            resources.ApplyResources(this.txtCYGTouchSpeed, "txtCYGTouchSpeed");
            this.txtCYGTouchSpeed.Name = "txtCYGTouchSpeed";
            this.txtCYGTouchSpeed.Tag = true;
            this.txtCYGTouchSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
            this.txtCYGTouchSpeed.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            this.txtCYGTouchSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
            // 
            // lblCYGMoveSpeed
            // 
            resources.ApplyResources(this.lblCYGMoveSpeed, "lblCYGMoveSpeed");
            this.lblCYGMoveSpeed.Name = "lblCYGMoveSpeed";
            // 
            // lblCYGTouchSpeed
            // 
            resources.ApplyResources(this.lblCYGTouchSpeed, "lblCYGTouchSpeed");
            this.lblCYGTouchSpeed.Name = "lblCYGTouchSpeed";
            // 
            // txtCYGRetractDist
            // 
            resources.ApplyResources(this.txtCYGRetractDist, "txtCYGRetractDist");
            this.txtCYGRetractDist.Name = "txtCYGRetractDist";
            this.txtCYGRetractDist.Tag = true;
            this.txtCYGRetractDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
            this.txtCYGRetractDist.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            this.txtCYGRetractDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
            // 
            // txtCYGPrehitDist
            // 
            resources.ApplyResources(this.txtCYGPrehitDist, "txtCYGPrehitDist");
            this.txtCYGPrehitDist.Name = "txtCYGPrehitDist";
            this.txtCYGPrehitDist.Tag = true;
            this.txtCYGPrehitDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValidInput_KeyPress);
            this.txtCYGPrehitDist.TextChanged += new System.EventHandler(this.txtControl_TextChanged);
            this.txtCYGPrehitDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCYGRealNumber_KeyDown);
            // 
            // lblCYGRetractDist
            // 
            resources.ApplyResources(this.lblCYGRetractDist, "lblCYGRetractDist");
            this.lblCYGRetractDist.Name = "lblCYGRetractDist";
            // 
            // lblCYGPrehitDist
            // 
            resources.ApplyResources(this.lblCYGPrehitDist, "lblCYGPrehitDist");
            this.lblCYGPrehitDist.Name = "lblCYGPrehitDist";
            // 
            // chkCYGFlyOn
            // 
            this.chkCYGFlyOn.Checked = true;
            this.chkCYGFlyOn.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkCYGFlyOn, "chkCYGFlyOn");
            this.chkCYGFlyOn.Name = "chkCYGFlyOn";
            this.chkCYGFlyOn.CheckedChanged += new System.EventHandler(this.chkCYGFlyOn_CheckedChanged);
            // 
            // lblRetractUnit
            // 
            resources.ApplyResources(this.lblRetractUnit, "lblRetractUnit");
            this.lblRetractUnit.Name = "lblRetractUnit";
            // 
            // btnScanSetting
            // 
            resources.ApplyResources(this.btnScanSetting, "btnScanSetting");
            this.btnScanSetting.Name = "btnScanSetting";
            this.btnScanSetting.Click += new System.EventHandler(this.btnScanSetting_Click);
            // 
            // cboScanType
            // 
            this.cboScanType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboScanType, "cboScanType");
            this.cboScanType.Items.AddRange(new object[] {
            resources.GetString("cboScanType.Items"),
            resources.GetString("cboScanType.Items1")});
            this.cboScanType.Name = "cboScanType";
            // 
            // lblScanType
            // 
            resources.ApplyResources(this.lblScanType, "lblScanType");
            this.lblScanType.Name = "lblScanType";
            // 
            // chkPCDOffline
            // 
            resources.ApplyResources(this.chkPCDOffline, "chkPCDOffline");
            this.chkPCDOffline.Name = "chkPCDOffline";
            // 
            // chkMeasure
            // 
            resources.ApplyResources(this.chkMeasure, "chkMeasure");
            this.chkMeasure.Name = "chkMeasure";
            this.chkMeasure.CheckedChanged += new System.EventHandler(this.chkMeasure_CheckedChanged);
            // 
            // chkAutoSave
            // 
            resources.ApplyResources(this.chkAutoSave, "chkAutoSave");
            this.chkAutoSave.Name = "chkAutoSave";
            // 
            // chkAutoEval
            // 
            resources.ApplyResources(this.chkAutoEval, "chkAutoEval");
            this.chkAutoEval.Name = "chkAutoEval";
            this.chkAutoEval.CheckedChanged += new System.EventHandler(this.chkAutoEval_CheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grpScanningSetting
            // 
            this.grpScanningSetting.Controls.Add(this.btnScanSetting);
            this.grpScanningSetting.Controls.Add(this.cboScanType);
            this.grpScanningSetting.Controls.Add(this.lblScanType);
            resources.ApplyResources(this.grpScanningSetting, "grpScanningSetting");
            this.grpScanningSetting.Name = "grpScanningSetting";
            this.grpScanningSetting.TabStop = false;
            // 
            // FormCYGMeasure
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpScanningSetting);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkAutoEval);
            this.Controls.Add(this.chkAutoSave);
            this.Controls.Add(this.chkMeasure);
            this.Controls.Add(this.chkPCDOffline);
            this.Controls.Add(this.grpCYGCMMOptions);
            this.Controls.Add(this.grpCYGPartProgram);
            this.Controls.Add(this.grpCYGAlnFile);
            this.Controls.Add(this.grpCYGPrbFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCYGMeasure";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormCYGMeasure_Load);
            this.grpCYGPartProgram.ResumeLayout(false);
            this.grpCYGPartProgram.PerformLayout();
            this.grpCYGAlnFile.ResumeLayout(false);
            this.grpCYGAlnFile.PerformLayout();
            this.grpCYGPrbFile.ResumeLayout(false);
            this.grpCYGPrbFile.PerformLayout();
            this.grpCYGCMMOptions.ResumeLayout(false);
            this.grpCYGCMMOptions.PerformLayout();
            this.grpScanningSetting.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void FormCYGMeasure_Load(object sender, EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;
            System.Resources.ResourceManager strResource = new System.Resources.ResourceManager("Gear.strings", System.Reflection.Assembly.GetExecutingAssembly());

            // Unit labels follow the gear unit: millimetres for the metric unit, inches otherwise.
            if (main.cylinderGear.BasicParams.Unit == CylinderGear.Lib.CYGearUnit.CYGEAR_UNIT_MM)
            {
                lblPrehitUnit.Text = "(mm)";
                lblRetractUnit.Text = "(mm)";
                lblClearDistUnit.Text = "(mm)";
                lblClearHeightUnit.Text = "(mm)";
                lblFlyRadUnit.Text = "(mm)";
            }
            else
            {
                lblPrehitUnit.Text = "(inches)";
                lblRetractUnit.Text = "(inches)";
                lblClearDistUnit.Text = "(inches)";
                lblClearHeightUnit.Text = "(inches)";
                lblFlyRadUnit.Text = "(inches)";
            }
            btnClose.Text = strResource.GetString("Cancel");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            FormMain f = (FormMain)MdiParent;           
            f.lblMessage.Text = "";
            Close();
            // The main form drops its reference to this dialog and its opened flag after closing,
            // so a later request creates a new dialog.
            f.frmCYGMeasure = null;          
            f.isMeasureDlgOpened = false;
        }

        private void btnCYGPrbFileBrowse_Click(object sender, EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;

            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();

            openFileDlg.InitialDirectory = main.DefProbePath;
            openFileDlg.RestoreDirectory = true;
            openFileDlg.Filter = "Probe File(*.prb)|*.prb";

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                txtCYGPrbFile.Text = openFileDlg.FileName;
            }
        }

        private void btnBrowseAlternateProbe_Click(object sender, EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;

            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();

            openFileDlg.InitialDirectory = main.DefProbePath;
            openFileDlg.RestoreDirectory = true;
            openFileDlg.Filter = "Probe File(*.prb)|*.prb";

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                txtUseDiffPrf4ProfLead.Text = openFileDlg.FileName;
            }
        }
        
#if SCANTROL_VARIANT // the other variant's handlers (scantrol, Util.Common, ResourceStr, FormCommonReport); this program's are in .7, .8 and .Design.cs
        private void txtControl_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            if (scantrol.ModifyComponent.TextChanged(ref textBox))
                sender = textBox;
            // Any edit to a watched text box clears the measure option, so OK has to be confirmed
            // again before a measurement starts.
            chkMeasure.Checked = false;
        }

        private void txtCYGRealNumber_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            if (scantrol.ModifyComponent.RealKeyDown(ref textBox, e.KeyValue, e.Shift))
                sender = textBox;
        }

        private void txtValidInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            // The check is given the program file name; a newly created program is passed with
            // ".PP" appended.
            if (scantrol.ModifyComponent.ValidInput(ref textBox, e.KeyChar, rdoCreateNewPP.Checked ? txtCYGProgramFile.Text.Trim()+".PP" : txtCYGProgramFile.Text.Trim()))
                sender = textBox;
        }

        void lblCYGProgFileBrowse_Click(object sender, System.EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;

            if (rdoCreateNewPP.Checked)
            {
                string sStatus = strMsgInDlg;

                string name = "Enter a new Part Profile Number";
                if (sStatus != "")
                    name = sStatus;

                if (CommonUI.FormInputDlg.ShowInputDlg(main, name, ref sStatus))
                {
                    // A new part program name must have between one and eight characters; anything
                    // else is logged and rejected, and the text box keeps its old value.
                    if ((sStatus.Length > 0) && (sStatus.Length <= 8))
                    {
                        string prfFileName;

                        // Upper-case casing is set before the text is assigned, so the stored name
                        // and the ".PP" file name built from it are upper case.
                        txtCYGProgramFile.CharacterCasing = CharacterCasing.Upper;
                        txtCYGProgramFile.Text = sStatus;  //update the control

                        prfFileName = txtCYGProgramFile.Text + ".PP";

                        Util.Common.PCDProgFileName = prfFileName;

                        // An existing file with the new name is deleted first, so the program sent
                        // to the machine starts from an empty file instead of growing on top of an
                        // older one.
                        if (File.Exists(main.CurPPPath + prfFileName) == true)// after sending the file, CMM will append something RED line. 
                        {
                            File.Delete(main.CurPPPath + prfFileName);
                        }
                    }
                    else
                    {
                        main.Logger.Log(ref ResourceStr.strInvalidProfileID);
                        MessageBox.Show(ResourceStr.strInvalidProfileID, "Error");
                    }
                }
            }
            else
            {
                // user should input the program name before open browse dlg
                if (txtCYGProgramFile.Text.Trim() == "")
                {
                    MessageBox.Show(ResourceStr.strPP_First);
                }
                else
                {
                    System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();

                    openFileDlg.InitialDirectory = main.CurPPPath;
                    openFileDlg.RestoreDirectory = true;
                    openFileDlg.Filter = "PCDMIS PP File(*.pp)|*.pp";

                    if (openFileDlg.ShowDialog() == DialogResult.OK)
                    {
                        txtCYGProgramFile.CharacterCasing = CharacterCasing.Upper;
                        txtCYGProgramFile.Text = openFileDlg.FileName;
                    }
                }
            }
            chkMeasure.Checked = false;
        }

        private void btnCYGAlnFileBrowse_Click(object sender, EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;

            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();

            openFileDlg.InitialDirectory = main.CurAlignPath;
            openFileDlg.RestoreDirectory = true;
            openFileDlg.Filter = "Alignment File(*.aln)|*.aln";

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                txtCYGAlnFile.Text = openFileDlg.FileName;
                main.readAlignmentData(openFileDlg.FileName);
            }
            chkMeasure.Checked = false;
        }

        private void chkPCDOffline_CheckedChanged(object sender, System.EventArgs e)
        {
            chkMeasure.Checked = false;
            // Measuring is only possible online, so going offline both clears and disables the
            // measure option.
            chkMeasure.Enabled = !chkPCDOffline.Checked;
        }
       
        private void chkMeasure_CheckedChanged(object sender, System.EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;

            if (chkMeasure.Checked)
            {
                string msgString = ResourceStr.strStart;
                btnOK.Text = msgString;
            }
            else
            {
                string msgString = ResourceStr.strOK;
                btnOK.Text = msgString;
            }
        }

        // Behavior updates on "Use Multiple Styli" option for CYGEAR.
        private void chkCYGUseMultipleTips_CheckedChanged(object sender, System.EventArgs e)
        {
            // Check status to determine if "Use Additional Probe Profile for Lead" should be
            // enabled or disabled.
            FormMain main = (FormMain)MdiParent;
            System.Globalization.CultureInfo currentCulture = new System.Globalization.CultureInfo(FormMain.strCultureName);

            if (chkCYGUseMultipleTips.Checked)
            {
                // Another probe profile for lead can only be enabled when the main form has a
                // taught probe file.
                chkUseAnotherPrbProfNLead.Enabled = main.isTeachedProbeFile;
                chkCYGProbeHasWrist.Enabled = true;
                chkCYGAnalogProbe.Enabled = true;
                txtCYGAAngle.Enabled = chkCYGAnalogProbe.Checked;
            }
            else
            {
                // unEnabled above check box, and disable all else.
                chkUseAnotherPrbProfNLead.Enabled = false;
                chkUseAnotherPrbProfNLead.Checked = false;
                chkCYGProbeHasWrist.Enabled = false;
                chkCYGProbeHasWrist.Checked = false;
                chkCYGAnalogProbe.Enabled = false;
                chkCYGAnalogProbe.Checked = false;
                txtCYGAAngle.Enabled = false;
                // Turning off multiple styli also clears wrist and analog settings and resets the
                // angle text to the culture-formatted null value.
                txtCYGAAngle.Text = Double.Parse(ResourceStr.strValNull, System.Globalization.NumberStyles.Number, currentCulture).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);

                // Disable "Additional Probe File For Lead".
                txtUseDiffPrf4ProfLead.Enabled = false;
                btnBrowseAlternateProbe.Enabled = false;
            }
        }

        private void chkCYGAnalogProbe_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Globalization.CultureInfo currentCulture = new System.Globalization.CultureInfo(FormMain.strCultureName);

            if (chkCYGAnalogProbe.Checked)
            {
                txtCYGAAngle.Enabled = true;
                txtCYGAAngle.Text = Double.Parse(ResourceStr.strValNull, System.Globalization.NumberStyles.Number, currentCulture).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
            }
            else
            {
                txtCYGAAngle.Enabled = false;
                txtCYGAAngle.Text = Double.Parse(ResourceStr.strValNull, System.Globalization.NumberStyles.Number, currentCulture).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
            }
        }

        // When "Probe has wrist" is checked, "use multiple styli" is automatically checked, and disabled.
        // When "Probe has wrist" is unchecked and "use another probe profile for lead" is checked, 
        // multiples styli must be checked.
        private void chkCYGProbeHasWrist_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkCYGProbeHasWrist.Checked)
            {
                // Check "use multiple styli".
                chkCYGUseMultipleTips.Checked = true;
                // A probe with a wrist forces multiple styli on and locks that option while the
                // wrist stays checked.
                chkCYGUseMultipleTips.Enabled = false;

                txtUseDiffPrf4ProfLead.Enabled = true;
                btnBrowseAlternateProbe.Enabled = true;
            }
            else
            {
                chkCYGUseMultipleTips.Enabled = true;

                // The alternate probe file stays usable while either the wrist or the
                // other-profile option is checked; it is disabled only when both are cleared.
                if (!chkUseAnotherPrbProfNLead.Checked)
                {
                    txtUseDiffPrf4ProfLead.Enabled = false;
                    btnBrowseAlternateProbe.Enabled = false;
                }
            }
        }

        private void chkUseAnotherPrbProfNLead_CheckedChanged(object sender, System.EventArgs e)
        {
            if (chkUseAnotherPrbProfNLead.Checked)
            {
                txtUseDiffPrf4ProfLead.Enabled = true;
                btnBrowseAlternateProbe.Enabled = true;
                // Using another probe profile for lead requires multiple styli, so that option is
                // checked too.
                chkCYGUseMultipleTips.Checked = true;
            }
            else
            {
                if (!chkCYGProbeHasWrist.Checked)
                {
                    txtUseDiffPrf4ProfLead.Enabled = false;
                    btnBrowseAlternateProbe.Enabled = false;
                }
            }
        }

        private void btnScanSetting_Click(object sender, System.EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;

            main.showScanSettingDlg();
        }

        private string writePPHeideGearModule()
        {
            float scanSpeed;
            int pointDensity;

            FormMain main = (FormMain)MdiParent;

            if (main.cylinderGear.BasicParams.GearType == CYGearType.PINION)
            {
                scanSpeed = (float)scanSpeedProf;
                pointDensity = pointDensityProf;
                // For a pinion the line-scan angle field carries the tooth count; other gears use
                // 1.
                scantrol.QueryCommand.instance.LineScan_Angle = main.cylinderGear.BasicParams.NumberOfTeeth;
            }
            else
            {
                scanSpeed = (float)scanSpeedHelix;
                pointDensity = pointDensityHelix;
                scantrol.QueryCommand.instance.LineScan_Angle = 1;
            }

            scantrol.QueryCommand.instance.CompLagError = main.MeasParams.CompLagError;
            scantrol.QueryCommand.instance.CrossingDistance = 0.0f;
            scantrol.QueryCommand.instance.CrossingNumber = crossingNumber;
            scantrol.QueryCommand.instance.LineScan_PointDensity = pointDensity;
            // This block scans a full 360-degree revolution with a crossing distance of 0, while
            // the TSP block sets the revolution to 0 and takes its scan type from the gear.
            scantrol.QueryCommand.instance.LineScan_Revdeg = 360.0f;
            scantrol.QueryCommand.instance.LineScan_SpeedXYZ = scanSpeed;
            scantrol.QueryCommand.instance.LineScan_Radius = 0.0f;
            scantrol.QueryCommand.instance.LineScan_Type = 1;

            // Every scan setting is placed on the shared query-command instance before reading
            // ppCode, so the returned code reflects these values.
            return scantrol.QueryCommand.instance.ppCode;
        }

        private string writePPTSPGearModule()
        {
            float scanSpeed;
            int pointDensity;

            FormMain main = (FormMain)MdiParent;

            scanSpeed = (float)scanSpeedProf;
            pointDensity = pointDensityProf;
            scantrol.QueryCommand.instance.LineScan_Angle = 1;

            scantrol.QueryCommand.instance.CompLagError = main.MeasParams.CompLagError;
            scantrol.QueryCommand.instance.CrossingDistance = 0.0f;
            scantrol.QueryCommand.instance.LineScan_PointDensity = pointDensity;
            scantrol.QueryCommand.instance.LineScan_Revdeg = 0.0f;
            scantrol.QueryCommand.instance.LineScan_SpeedXYZ = scanSpeed;
            scantrol.QueryCommand.instance.LineScan_Radius = 0.0f;
            scantrol.QueryCommand.instance.LineScan_Type = main.cylinderGear.TSP.TSPTypeValue;

            return scantrol.QueryCommand.instance.ppCode;
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;
            System.Text.StringBuilder curStrData = new System.Text.StringBuilder();

            // Invalid input clears the program name, unchecks the measure option and stops before
            // any scan code is built or sent.
            if (InvalidInput == true)
            {
                MessageBox.Show(ResourceStr.strNone, "WARNING");

                txtCYGProgramFile.Text = "";
                lblCYGProgFileBrowse.Focus();

                chkMeasure.Checked = false;
                return;
            }

            // TSP gears get their own scan block; every other gear type uses the pinion-or-helix
            // block.
            if (main.cylinderGear.BasicParams.GearType == CYGearType.TSP)
                curStrData.Append(writePPTSPGearModule());
            else
                curStrData.Append(writePPHeideGearModule());

            if (rdoCreateNewPP.Checked)
            {
                //update the common params
                main.cylinderGear.CMMParams.PPEnable4Meas = false;
                main.cylinderGear.CMMParams.PPFullPath = txtCYGProgramFile.Text;

                // The gear program header is written and the scan code prepended only when no
                // program file name has been set yet.
                if (Util.Common.PCDProgFileName == "")
                {
                    main.writePPHeideGear();
                    // For a new program the scan commands go directly in front of the existing
                    // code; for an opened one a line break separates them.
                    actPartProgram.ppCode = curStrData.ToString() + actPartProgram.ppCode;
                }
            }
            else
            {
                actPartProgram.ppCode = curStrData.ToString() + System.Environment.NewLine + actPartProgram.ppCode;
            }

            if (!chkPCDOffline.Checked)
            {
                if (rdoOpenPP.Checked)
                {
                    // A different file name from the one the wrapper holds marks the program as
                    // not open and takes its directory from the typed path, so the next send does
                    // not reuse the previously opened program.
                    if (txtCYGProgramFile.Text != actPartProgram.PartprogFullName)
                    {
                        actPartProgram.isOpen = false;
                        actPartProgram.PartprogPath = Path.GetDirectoryName(txtCYGProgramFile.Text);
                    }
                }
                else
                {
                    actPartProgram.PartprogPath = main.CurPPPath;
                }

                actPartProgram.PartprogFullName = txtCYGProgramFile.Text;
                actPartProgram.AlnFileFullName = txtCYGAlnFile.Text;
                actPartProgram.PrbFileFullName = txtCYGPrbFile.Text;

                // The program is sent before the measurement parameters are stored, so the stored
                // parameters describe the program that was last sent.
                Util.Common.SendPPFile2CMM(actPartProgram, true);

                #region save all Measurement paramters
                //update the common params 
                main.cylinderGear.CMMParams.CalypsEnable = false;
                main.cylinderGear.CMMParams.Offline = chkPCDOffline.Checked;
                // Stored parameters record that an opened program, not a newly created one, is
                // used for the measurement.
                main.cylinderGear.CMMParams.PPEnable4Meas = rdoCreateNewPP.Checked ? false : true;
                main.cylinderGear.CMMParams.PPFullPath = txtCYGProgramFile.Text;
                main.cylinderGear.CMMParams.StandortFullPath = txtCYGAlnFile.Text;
                main.cylinderGear.CMMParams.ProbeFullPath = txtCYGPrbFile.Text;

                main.cylinderGear.CMMParams.StepOver = main.StepOver;
                main.cylinderGear.CMMParams.ProfScanDensity = main.ProfScanDensity; //since these 2 params are used in the measurement
                main.cylinderGear.CMMParams.HelixScanDensity = main.HelixScanDensity; //setting dialog, so update to commonly used params
                main.cylinderGear.CMMParams.NPointsPerHelix = main.NPointsPerHelix;
                main.cylinderGear.CMMParams.NPointsPerProf = main.NPointsPerProf;
                main.cylinderGear.CMMParams.ProfScanSpeed = main.ProfScanSpeed;
                main.cylinderGear.CMMParams.HelixScanSpeed = main.HelixScanSpeed;
                #endregion
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            FormMain main = (FormMain)MdiParent;

            // The Apply handler is detached before the direct call and reattached after it, so the
            // shared apply step runs exactly once inside OK without raising a second Click-driven
            // pass.
            this.btnApply.Click -= new System.EventHandler(this.btnApply_Click);
            btnApply_Click(sender, e);
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);

            if (!chkPCDOffline.Checked)
            {
                if (chkMeasure.Checked)
                {
                    FormMain f = (FormMain)MdiParent;

                    f.lblMessage.Text = ResourceStr.strMeasurePrg + txtCYGProgramFile.Text.Trim();

                    main.execMode = 1;  //normal
                    main.isCommandMode = false;
                    Util.Common.ProbePtValue = new Point3D();

                    if (main.cylinderGear.isNewDefined == true)
                    {
                        main.cylinderGear.isNewDefined = false;
                    }

                    // The dialog closes before the evaluation window is activated, and the opened
                    // flag on the main form is cleared after that.
                    Close();

                    FormMeasureEvaluate.IsReMeasure = false;
                    main.frmMeasEval.Activate();
                    main.isMeasureDlgOpened = false;
                }
            }
            else
            {
                // Offline mode never starts a measurement, so the measure option is cleared and
                // the gear loses its newly defined flag.
                chkMeasure.Checked = false;
                main.cylinderGear.isNewDefined = false;
            }


            // Automatic evaluation runs whether or not a measurement was started or the machine is
            // offline.
            if (chkAutoEval.Checked)
            {
                string strOperation;

                strOperation = ResourceStr.strEvaluate + ": \n";
                // The file name shown to the user comes from the short program name, while the
                // report is run on the save name; both use the same report directory and ".xml"
                // ending.
                strOperation += (actPartProgram.reportFilePath + actPartProgram.GetActualShortName() + ".xml");

                MessageBox.Show(strOperation);

                FormCommonReport dlgReport = new FormCommonReport(@"", main, false);
                dlgReport.ExeGearRpt(actPartProgram.reportFilePath + actPartProgram.saveName + ".xml");
                dlgReport = null;
            }
        }

        private void rdoOpenPP_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoOpenPP.Checked)
            {
                lblCYGProgFileBrowse.Text = "...";
            }
        }

        private void rdoCreateNewPP_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoCreateNewPP.Checked == true)
            {
                FormMain main = (FormMain)MdiParent;
                int index;

                lblCYGProgFileBrowse.Text = "+";

                index = main.cylinderGear.PPNumber + 1;
                // The counter wraps after 999, so the next name after "CG_999" is "CG_001". Names
                // keep three digits and at most six characters.
                if (index > 999) index = 1;

                string strPPNo = Convert.ToString(index);

                // The number is zero-padded to three digits behind the "CG_" prefix, for example 7
                // gives "CG_007" and 42 gives "CG_042".
                switch (strPPNo.Length)
                {
                    case 1:
                        strPPNo = "CG_00" + strPPNo;
                        break;

                    case 2:
                        strPPNo = "CG_0" + strPPNo;
                        break;

                    case 3:
                        strPPNo = "CG_" + strPPNo;
                        break;
                }


                if (main.cylinderGear.CMMParams.PPEnable4Meas == false)
                {
                    // A stored path shorter than nine characters is treated as having no usable
                    // earlier program name, so the freshly numbered name is used as it is.
                    if (main.cylinderGear.CMMParams.PPFullPath.Length < 9)
                        txtCYGProgramFile.Text = strPPNo;
                    else
                    {
                        string strPPNO;

                        strPPNO = Util.Common.GetActualShortName(main.cylinderGear.CMMParams.PPFullPath);
                        // The short name is expected as a three-character prefix followed by
                        // digits, for example "CG_042" gives "042", trimmed to "42", giving 42. A
                        // name of another form is skipped.
                        // PPNumber only moves upward here, so the next generated number stays
                        // above any stored program number that was already used.
                        if (strPPNO.Length > 3 && int.TryParse(strPPNO.Substring(3).TrimStart(new char[] { '0' }), out index)
                            && index > main.cylinderGear.PPNumber)
                            main.cylinderGear.PPNumber = index;
                        txtCYGProgramFile.Text = strPPNo;
                    }
                }
                else
                {
                    if (main.cylinderGear.CMMParams.PPFullPath.Length < 9)
                        txtCYGProgramFile.Text = strPPNo;
                    else
                    {
                        string strPPNO;

                        strPPNO = Util.Common.GetActualShortName(main.cylinderGear.CMMParams.PPFullPath);
                        if (strPPNO.Length > 3 && int.TryParse(strPPNO.Substring(3).TrimStart(new char[] { '0' }), out index)
                            && index > main.cylinderGear.PPNumber)
                            main.cylinderGear.PPNumber = index;
                        txtCYGProgramFile.Text = strPPNo;
                    }
                }

                //update the mainwindow label
                CylinderGear.FrmStructure.CYGear mCYGear = main.cylinderGear;

                if (mCYGear.BasicParams.GearType == CYGearType.PINION)
                    main.lblGearPrfNo.Text = "Profile No. : " + strPPNo;
                else
                    main.lblGearPrfNo.Text = "Helix No. : " + strPPNo;
            }
        }
#endif
    }
}
