using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using PCDLRN;
using System.Collections;
using System.Drawing;
using System.IO;

namespace RalraNor.Gear
{
	public partial class FormAlignment : Form
	{
		private PartProgramWrapper prtWrapper;
		public RalraNor.Gear.SpiralBevelGear.Lib.FaceRootCone faceRootCone;

		private PCDLRN.Application appPcdmis;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern long SetWindowPos(long hWnd, long hWndInsertAfter, long x, long y, long cx, long cy, long wFlagslong);

		public bool forGearMeasurement = true;


		private FeatAlign featZAxis = new FeatAlign();
		private FeatAlign featXOrig = new FeatAlign();
		private FeatAlign featYOrig = new FeatAlign();
		private FeatAlign featZOrig = new FeatAlign();
		private ArrayList Array = new ArrayList();



		private AlignParameter parAlignMachine = new AlignParameter();


		private PCDLRN.PartPrograms actPrtsProgram;
		private PCDLRN.PartProgram actPrtProgram;
		private bool isDcc = true;

        public bool isFaceRootMeasure;
        public bool isFace = true;

		private bool nonNumberEntered;

		public bool isCalledByMeasDlg;
      
		private TextBox txtMoveSpeed;
		private OpenFileDialog openFileDialog1;
		private SaveFileDialog saveFileDialog1;
		public ComboBox comboZOrigin;
		public ComboBox comboYOrigin;
		public ComboBox comboXOrigin;
		public ComboBox comboZAxis;
		private SaveFileDialog saveFileDialog2;
		public TextBox textMoveSpeed;
		public TextBox textTouchSpeed;
		public TextBox textRetractDist;
		public TextBox textPrehitDist;

		private OpenFileDialog openFileDialog2;
		private GroupBox xpGroupBox2;
		private Label lblZOriginType;
		private Label lblYOriginType;
		private Label lblXOriginType;
		private Label lblZAxisType;
		private GroupBox lblExecutionControl;
		private Label lblRetractDistance;
		private Label lblPrehitDistance;
		private Label lblMoveSpeed;
		private Label lblTouchSpeed;
		private Button btnMeasure;
		private GroupBox grpZAxis;
		private Label lblZAxisID;
		private Label lblXOriginID;
		private GroupBox grpYOrigin;
		private Label lblYOriginID;
		private GroupBox grpZOrigin;
		private Label lblZOriginID;
		private Button btnProbeBrowse;
		private Label lblAlignmentID;
		private Button btnAlignFileSave;
		private Label lblAlignmentFile;
		private Label lblProbeFile;
		public TextBox txtAlignId;
		public TextBox txtAlignFile;
		public TextBox txtProbeFile;
		public TextBox txtZAxisID;
		public TextBox txtXOriginID;
		public TextBox txtYOriginID;
		public TextBox txtZOriginID;
		private Button btnCancel;
		private CheckBox checkBoxFaceRoot;
		private Button btnFaceRootPar;
		private Label label1;
		public TextBox txtZOriginOffSet;
		private CheckBox IfDcc;
		private CheckBox chkUseClearanceHeight;
		public TextBox txtClearanceHeight;
		private Label lblClearanceHeight;
		private Button btnApply;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Every handler casts MdiParent to FormMain, so this form must be created with the main
		/// window as its parent.
		/// </summary>
		public FormAlignment(FormMain main)
		{
			InitializeComponent();
			this.MdiParent = main;
			this.appPcdmis = main.pcdApplication;
		}
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAlignment));
			this.txtMoveSpeed = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.comboZOrigin = new System.Windows.Forms.ComboBox();
			this.comboYOrigin = new System.Windows.Forms.ComboBox();
			this.comboXOrigin = new System.Windows.Forms.ComboBox();
			this.comboZAxis = new System.Windows.Forms.ComboBox();
			this.lblZOriginType = new System.Windows.Forms.Label();
			this.lblYOriginType = new System.Windows.Forms.Label();
			this.lblXOriginType = new System.Windows.Forms.Label();
			this.lblZAxisType = new System.Windows.Forms.Label();
			this.txtAlignId = new System.Windows.Forms.TextBox();
			this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
			this.btnProbeBrowse = new System.Windows.Forms.Button();
			this.lblExecutionControl = new System.Windows.Forms.GroupBox();
			this.txtClearanceHeight = new System.Windows.Forms.TextBox();
			this.lblClearanceHeight = new System.Windows.Forms.Label();
			this.textPrehitDist = new System.Windows.Forms.TextBox();
			this.lblRetractDistance = new System.Windows.Forms.Label();
			this.lblPrehitDistance = new System.Windows.Forms.Label();
			this.textRetractDist = new System.Windows.Forms.TextBox();
			this.textTouchSpeed = new System.Windows.Forms.TextBox();
			this.lblTouchSpeed = new System.Windows.Forms.Label();
			this.textMoveSpeed = new System.Windows.Forms.TextBox();
			this.lblMoveSpeed = new System.Windows.Forms.Label();
			this.chkUseClearanceHeight = new System.Windows.Forms.CheckBox();
			this.lblAlignmentID = new System.Windows.Forms.Label();
			this.btnAlignFileSave = new System.Windows.Forms.Button();
			this.txtAlignFile = new System.Windows.Forms.TextBox();
			this.lblAlignmentFile = new System.Windows.Forms.Label();
			this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
			this.lblProbeFile = new System.Windows.Forms.Label();
			this.txtProbeFile = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnMeasure = new System.Windows.Forms.Button();
			this.grpZAxis = new System.Windows.Forms.GroupBox();
			this.txtZAxisID = new System.Windows.Forms.TextBox();
			this.lblZAxisID = new System.Windows.Forms.Label();
			this.xpGroupBox2 = new System.Windows.Forms.GroupBox();
			this.txtXOriginID = new System.Windows.Forms.TextBox();
			this.lblXOriginID = new System.Windows.Forms.Label();
			this.grpYOrigin = new System.Windows.Forms.GroupBox();
			this.txtYOriginID = new System.Windows.Forms.TextBox();
			this.lblYOriginID = new System.Windows.Forms.Label();
			this.grpZOrigin = new System.Windows.Forms.GroupBox();
			this.txtZOriginOffSet = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtZOriginID = new System.Windows.Forms.TextBox();
			this.lblZOriginID = new System.Windows.Forms.Label();
			this.checkBoxFaceRoot = new System.Windows.Forms.CheckBox();
			this.btnFaceRootPar = new System.Windows.Forms.Button();
			this.IfDcc = new System.Windows.Forms.CheckBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.lblExecutionControl.SuspendLayout();
			this.grpZAxis.SuspendLayout();
			this.xpGroupBox2.SuspendLayout();
			this.grpYOrigin.SuspendLayout();
			this.grpZOrigin.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtMoveSpeed
			// 
			resources.ApplyResources(this.txtMoveSpeed, "txtMoveSpeed");
			this.txtMoveSpeed.Name = "txtMoveSpeed";
			// 
			// comboZOrigin
			// 
			this.comboZOrigin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboZOrigin, "comboZOrigin");
			this.comboZOrigin.Items.AddRange(new object[] {
															  resources.GetString("comboZOrigin.Items"),
															  resources.GetString("comboZOrigin.Items1"),
															  resources.GetString("comboZOrigin.Items2"),
															  resources.GetString("comboZOrigin.Items3")});
			this.comboZOrigin.Name = "comboZOrigin";
			this.comboZOrigin.SelectedIndexChanged += new System.EventHandler(this.comboZOrigin_TextChanged);
			this.comboZOrigin.TextChanged += new System.EventHandler(this.comboZOrigin_TextChanged);
			// 
			// comboYOrigin
			// 
			this.comboYOrigin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboYOrigin, "comboYOrigin");
			this.comboYOrigin.Items.AddRange(new object[] {
															  resources.GetString("comboYOrigin.Items"),
															  resources.GetString("comboYOrigin.Items1"),
															  resources.GetString("comboYOrigin.Items2")});
			this.comboYOrigin.Name = "comboYOrigin";
			this.comboYOrigin.SelectedIndexChanged += new System.EventHandler(this.comboYOrigin_TextChanged);
			this.comboYOrigin.TextChanged += new System.EventHandler(this.comboYOrigin_TextChanged);
			// 
			// comboXOrigin
			// 
			this.comboXOrigin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboXOrigin, "comboXOrigin");
			this.comboXOrigin.Items.AddRange(new object[] {
															  resources.GetString("comboXOrigin.Items"),
															  resources.GetString("comboXOrigin.Items1"),
															  resources.GetString("comboXOrigin.Items2")});
			this.comboXOrigin.Name = "comboXOrigin";
			this.comboXOrigin.SelectedIndexChanged += new System.EventHandler(this.comboXOrigin_TextChanged);
			this.comboXOrigin.TextChanged += new System.EventHandler(this.comboXOrigin_TextChanged);
			// 
			// comboZAxis
			// 
			this.comboZAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboZAxis, "comboZAxis");
			this.comboZAxis.Items.AddRange(new object[] {
															resources.GetString("comboZAxis.Items"),
															resources.GetString("comboZAxis.Items1"),
															resources.GetString("comboZAxis.Items2")});
			this.comboZAxis.Name = "comboZAxis";
			this.comboZAxis.SelectedIndexChanged += new System.EventHandler(this.comboZAxis_TextChanged);
			this.comboZAxis.TextChanged += new System.EventHandler(this.comboZAxis_TextChanged);
			// 
			// lblZOriginType
			// 
			resources.ApplyResources(this.lblZOriginType, "lblZOriginType");
			this.lblZOriginType.Name = "lblZOriginType";
			// 
			// lblYOriginType
			// 
			resources.ApplyResources(this.lblYOriginType, "lblYOriginType");
			this.lblYOriginType.Name = "lblYOriginType";
			// 
			// lblXOriginType
			// 
			resources.ApplyResources(this.lblXOriginType, "lblXOriginType");
			this.lblXOriginType.Name = "lblXOriginType";
			// 
			// lblZAxisType
			// 
			resources.ApplyResources(this.lblZAxisType, "lblZAxisType");
			this.lblZAxisType.Name = "lblZAxisType";
			// 
			// txtAlignId
			// 
			resources.ApplyResources(this.txtAlignId, "txtAlignId");
			this.txtAlignId.Name = "txtAlignId";
			this.txtAlignId.ReadOnly = true;
			this.txtAlignId.Tag = false;
			this.txtAlignId.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.txtAlignId.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// btnProbeBrowse
			// 
			resources.ApplyResources(this.btnProbeBrowse, "btnProbeBrowse");
			this.btnProbeBrowse.Name = "btnProbeBrowse";
			this.btnProbeBrowse.Click += new System.EventHandler(this.buttonProbeBrowse_Click);
			// 
			// lblExecutionControl
			// 
			this.lblExecutionControl.Controls.Add(this.txtClearanceHeight);
			this.lblExecutionControl.Controls.Add(this.lblClearanceHeight);
			this.lblExecutionControl.Controls.Add(this.textPrehitDist);
			this.lblExecutionControl.Controls.Add(this.lblRetractDistance);
			this.lblExecutionControl.Controls.Add(this.lblPrehitDistance);
			this.lblExecutionControl.Controls.Add(this.textRetractDist);
			this.lblExecutionControl.Controls.Add(this.textTouchSpeed);
			this.lblExecutionControl.Controls.Add(this.lblTouchSpeed);
			this.lblExecutionControl.Controls.Add(this.textMoveSpeed);
			this.lblExecutionControl.Controls.Add(this.lblMoveSpeed);
			this.lblExecutionControl.Controls.Add(this.chkUseClearanceHeight);
			resources.ApplyResources(this.lblExecutionControl, "lblExecutionControl");
			this.lblExecutionControl.Name = "lblExecutionControl";
			this.lblExecutionControl.TabStop = false;
			// 
			// txtClearanceHeight
			// 
			resources.ApplyResources(this.txtClearanceHeight, "txtClearanceHeight");
			this.txtClearanceHeight.Name = "txtClearanceHeight";
			this.txtClearanceHeight.Tag = true;
			this.txtClearanceHeight.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.txtClearanceHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAlignWithSig_KeyDown);
			this.txtClearanceHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textAlignText_KeyPress);
			this.txtClearanceHeight.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// lblClearanceHeight
			// 
			resources.ApplyResources(this.lblClearanceHeight, "lblClearanceHeight");
			this.lblClearanceHeight.Name = "lblClearanceHeight";
			// 
			// textPrehitDist
			// 
			resources.ApplyResources(this.textPrehitDist, "textPrehitDist");
			this.textPrehitDist.Name = "textPrehitDist";
			this.textPrehitDist.Tag = true;
			this.textPrehitDist.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.textPrehitDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textAlignText_KeyDown);
			this.textPrehitDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textAlignText_KeyPress);
			this.textPrehitDist.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// lblRetractDistance
			// 
			resources.ApplyResources(this.lblRetractDistance, "lblRetractDistance");
			this.lblRetractDistance.Name = "lblRetractDistance";
			// 
			// lblPrehitDistance
			// 
			resources.ApplyResources(this.lblPrehitDistance, "lblPrehitDistance");
			this.lblPrehitDistance.Name = "lblPrehitDistance";
			// 
			// textRetractDist
			// 
			resources.ApplyResources(this.textRetractDist, "textRetractDist");
			this.textRetractDist.Name = "textRetractDist";
			this.textRetractDist.Tag = true;
			this.textRetractDist.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.textRetractDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textAlignText_KeyDown);
			this.textRetractDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textAlignText_KeyPress);
			this.textRetractDist.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// textTouchSpeed
			// 
			resources.ApplyResources(this.textTouchSpeed, "textTouchSpeed");
			this.textTouchSpeed.Name = "textTouchSpeed";
			this.textTouchSpeed.Tag = true;
			this.textTouchSpeed.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.textTouchSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textAlignText_KeyDown);
			this.textTouchSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textAlignText_KeyPress);
			this.textTouchSpeed.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// lblTouchSpeed
			// 
			resources.ApplyResources(this.lblTouchSpeed, "lblTouchSpeed");
			this.lblTouchSpeed.Name = "lblTouchSpeed";
			// 
			// textMoveSpeed
			// 
			resources.ApplyResources(this.textMoveSpeed, "textMoveSpeed");
			this.textMoveSpeed.Name = "textMoveSpeed";
			this.textMoveSpeed.Tag = true;
			this.textMoveSpeed.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.textMoveSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textAlignText_KeyDown);
			this.textMoveSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textAlignText_KeyPress);
			this.textMoveSpeed.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// lblMoveSpeed
			// 
			resources.ApplyResources(this.lblMoveSpeed, "lblMoveSpeed");
			this.lblMoveSpeed.Name = "lblMoveSpeed";
			// 
			// chkUseClearanceHeight
			// 
			this.chkUseClearanceHeight.Checked = true;
			this.chkUseClearanceHeight.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkUseClearanceHeight, "chkUseClearanceHeight");
			this.chkUseClearanceHeight.Name = "chkUseClearanceHeight";
			this.chkUseClearanceHeight.CheckedChanged += new System.EventHandler(this.chkUseClearanceHeight_CheckedChanged);
			// 
			// lblAlignmentID
			// 
			resources.ApplyResources(this.lblAlignmentID, "lblAlignmentID");
			this.lblAlignmentID.Name = "lblAlignmentID";
			// 
			// btnAlignFileSave
			// 
			resources.ApplyResources(this.btnAlignFileSave, "btnAlignFileSave");
			this.btnAlignFileSave.Name = "btnAlignFileSave";
			this.btnAlignFileSave.Click += new System.EventHandler(this.buttonAlignFileSave_Click);
			// 
			// txtAlignFile
			// 
			resources.ApplyResources(this.txtAlignFile, "txtAlignFile");
			this.txtAlignFile.Name = "txtAlignFile";
			this.txtAlignFile.Tag = false;
			this.txtAlignFile.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.txtAlignFile.Leave += new System.EventHandler(this.textAlignFile_Leave);
			this.txtAlignFile.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// lblAlignmentFile
			// 
			resources.ApplyResources(this.lblAlignmentFile, "lblAlignmentFile");
			this.lblAlignmentFile.Name = "lblAlignmentFile";
			// 
			// lblProbeFile
			// 
			resources.ApplyResources(this.lblProbeFile, "lblProbeFile");
			this.lblProbeFile.Name = "lblProbeFile";
			// 
			// txtProbeFile
			// 
			resources.ApplyResources(this.txtProbeFile, "txtProbeFile");
			this.txtProbeFile.Name = "txtProbeFile";
			this.txtProbeFile.Tag = false;
			this.txtProbeFile.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			this.txtProbeFile.Validating += new System.ComponentModel.CancelEventHandler(this.textAlignText_Validating);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.buttonCancle_Click);
			// 
			// btnMeasure
			// 
			resources.ApplyResources(this.btnMeasure, "btnMeasure");
			this.btnMeasure.Name = "btnMeasure";
			this.btnMeasure.Click += new System.EventHandler(this.buttonMeasure_Click);
			// 
			// grpZAxis
			// 
			this.grpZAxis.Controls.Add(this.txtZAxisID);
			this.grpZAxis.Controls.Add(this.lblZAxisID);
			this.grpZAxis.Controls.Add(this.comboZAxis);
			this.grpZAxis.Controls.Add(this.lblZAxisType);
			resources.ApplyResources(this.grpZAxis, "grpZAxis");
			this.grpZAxis.Name = "grpZAxis";
			this.grpZAxis.TabStop = false;
			// 
			// txtZAxisID
			// 
			resources.ApplyResources(this.txtZAxisID, "txtZAxisID");
			this.txtZAxisID.Name = "txtZAxisID";
			this.txtZAxisID.Tag = true;
			this.txtZAxisID.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			// 
			// lblZAxisID
			// 
			resources.ApplyResources(this.lblZAxisID, "lblZAxisID");
			this.lblZAxisID.Name = "lblZAxisID";
			// 
			// xpGroupBox2
			// 
			this.xpGroupBox2.Controls.Add(this.txtXOriginID);
			this.xpGroupBox2.Controls.Add(this.lblXOriginID);
			this.xpGroupBox2.Controls.Add(this.comboXOrigin);
			this.xpGroupBox2.Controls.Add(this.lblXOriginType);
			resources.ApplyResources(this.xpGroupBox2, "xpGroupBox2");
			this.xpGroupBox2.Name = "xpGroupBox2";
			this.xpGroupBox2.TabStop = false;
			// 
			// txtXOriginID
			// 
			resources.ApplyResources(this.txtXOriginID, "txtXOriginID");
			this.txtXOriginID.Name = "txtXOriginID";
			this.txtXOriginID.Tag = true;
			this.txtXOriginID.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			// 
			// lblXOriginID
			// 
			resources.ApplyResources(this.lblXOriginID, "lblXOriginID");
			this.lblXOriginID.Name = "lblXOriginID";
			// 
			// grpYOrigin
			// 
			this.grpYOrigin.Controls.Add(this.txtYOriginID);
			this.grpYOrigin.Controls.Add(this.lblYOriginID);
			this.grpYOrigin.Controls.Add(this.comboYOrigin);
			this.grpYOrigin.Controls.Add(this.lblYOriginType);
			resources.ApplyResources(this.grpYOrigin, "grpYOrigin");
			this.grpYOrigin.Name = "grpYOrigin";
			this.grpYOrigin.TabStop = false;
			// 
			// txtYOriginID
			// 
			resources.ApplyResources(this.txtYOriginID, "txtYOriginID");
			this.txtYOriginID.Name = "txtYOriginID";
			this.txtYOriginID.Tag = true;
			this.txtYOriginID.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			// 
			// lblYOriginID
			// 
			resources.ApplyResources(this.lblYOriginID, "lblYOriginID");
			this.lblYOriginID.Name = "lblYOriginID";
			// 
			// grpZOrigin
			// 
			this.grpZOrigin.Controls.Add(this.txtZOriginOffSet);
			this.grpZOrigin.Controls.Add(this.label1);
			this.grpZOrigin.Controls.Add(this.txtZOriginID);
			this.grpZOrigin.Controls.Add(this.lblZOriginID);
			this.grpZOrigin.Controls.Add(this.comboZOrigin);
			this.grpZOrigin.Controls.Add(this.lblZOriginType);
			resources.ApplyResources(this.grpZOrigin, "grpZOrigin");
			this.grpZOrigin.Name = "grpZOrigin";
			this.grpZOrigin.TabStop = false;
			this.grpZOrigin.Enter += new System.EventHandler(this.grpZOrigin_Enter);
			// 
			// txtZOriginOffSet
			// 
			resources.ApplyResources(this.txtZOriginOffSet, "txtZOriginOffSet");
			this.txtZOriginOffSet.Name = "txtZOriginOffSet";
			this.txtZOriginOffSet.Tag = true;
			this.txtZOriginOffSet.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// txtZOriginID
			// 
			resources.ApplyResources(this.txtZOriginID, "txtZOriginID");
			this.txtZOriginID.Name = "txtZOriginID";
			this.txtZOriginID.Tag = true;
			this.txtZOriginID.TextChanged += new System.EventHandler(this.textAlignText_TextChanged);
			// 
			// lblZOriginID
			// 
			resources.ApplyResources(this.lblZOriginID, "lblZOriginID");
			this.lblZOriginID.Name = "lblZOriginID";
			// 
			// checkBoxFaceRoot
			// 
			resources.ApplyResources(this.checkBoxFaceRoot, "checkBoxFaceRoot");
			this.checkBoxFaceRoot.Name = "checkBoxFaceRoot";
			this.checkBoxFaceRoot.CheckStateChanged += new System.EventHandler(this.checkBoxFaceRoot_CheckedStateChanged);
			this.checkBoxFaceRoot.CheckedChanged += new System.EventHandler(this.checkBoxFaceRoot_CheckedChanged);
			// 
			// btnFaceRootPar
			// 
			resources.ApplyResources(this.btnFaceRootPar, "btnFaceRootPar");
			this.btnFaceRootPar.Name = "btnFaceRootPar";
			this.btnFaceRootPar.Click += new System.EventHandler(this.btnFaceRootPar_Click);
			// 
			// IfDcc
			// 
			this.IfDcc.Checked = true;
			this.IfDcc.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.IfDcc, "IfDcc");
			this.IfDcc.Name = "IfDcc";
			this.IfDcc.CheckedChanged += new System.EventHandler(this.IfDcc_CheckedChanged);
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// FormAlignment
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.IfDcc);
			this.Controls.Add(this.txtAlignFile);
			this.Controls.Add(this.txtProbeFile);
			this.Controls.Add(this.txtAlignId);
			this.Controls.Add(this.btnFaceRootPar);
			this.Controls.Add(this.checkBoxFaceRoot);
			this.Controls.Add(this.grpZAxis);
			this.Controls.Add(this.btnMeasure);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnProbeBrowse);
			this.Controls.Add(this.lblExecutionControl);
			this.Controls.Add(this.lblAlignmentID);
			this.Controls.Add(this.btnAlignFileSave);
			this.Controls.Add(this.lblAlignmentFile);
			this.Controls.Add(this.lblProbeFile);
			this.Controls.Add(this.xpGroupBox2);
			this.Controls.Add(this.grpYOrigin);
			this.Controls.Add(this.grpZOrigin);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAlignment";
			this.Load += new System.EventHandler(this.FormAlignment_Load);
			this.lblExecutionControl.ResumeLayout(false);
			this.lblExecutionControl.PerformLayout();
			this.grpZAxis.ResumeLayout(false);
			this.grpZAxis.PerformLayout();
			this.xpGroupBox2.ResumeLayout(false);
			this.xpGroupBox2.PerformLayout();
			this.grpYOrigin.ResumeLayout(false);
			this.grpYOrigin.PerformLayout();
			this.grpZOrigin.ResumeLayout(false);
			this.grpZOrigin.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Apply starts disabled, so only later edits enable it.
		/// </summary>
		private void FormAlignment_Load(object sender, System.EventArgs e)
		{
			FormMain wndMain = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			wndMain.lblMessage.Text = rm.GetString("MakeStrategy");
			wndMain.Refresh();
			this.btnApply.Enabled = false;
		}

        private void buttonProbeBrowse_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.Filter = "probe files (*.prb)|*.prb";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtProbeFile.Text = openFileDialog1.FileName;
            }
        }

        private void buttonAlignFileSave_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "Align Files(*.aln)|*.aln";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtAlignFile.Text = (saveFileDialog1.FileName);
                FileInfo alnFile = new FileInfo(txtAlignFile.Text);
                string fileName = alnFile.Name;
                string fileExt = alnFile.Extension;
                // This path keeps the file name's case, while the Leave handler and GetAlignID
                // upper-case the ID.
                string alignID = fileName.Substring(0, fileName.Length - fileExt.Length);
                txtAlignId.Text = (alignID);
            }
        }

        /// <summary>
        /// wnd is read before Close, so the main window's fields can still be reset after this form
        /// closes. The measure dialog is shown again only when that dialog opened this one.
        /// </summary>
        private void buttonCancle_Click(object sender, EventArgs e)
        {
            FormMain wnd = (FormMain)this.MdiParent;
            wnd.lblMessage.Text = "";
            this.Close();
            wnd.isAlignDlgOpened = false;
            wnd.frmAlignment = null;
            if (this.isCalledByMeasDlg)
            {
                if (wnd.frmMeasure != null)
                { 
                    wnd.frmMeasure.Show();
                }
            }
        }

        /// <summary>
        /// Tag holds the box's validity flag: false and orange when empty, true and white
        /// otherwise.
        /// </summary>
        private void textAlignText_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (textBox.Text.Length == 0)
            {
                textBox.BackColor = Color.Orange;
                textBox.Tag = false;
            }
            else
            {
                textBox.BackColor = Color.White;
                textBox.Tag = true;
            }
            this.ValidateAll();
        }

        private void textAlignText_TextChanged(object sender, System.EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (textBox.Text.Length == 0)
            {
                textBox.BackColor = Color.Orange;
                textBox.Tag = false;
            }
            else
            {
                textBox.BackColor = Color.White;
                textBox.Tag = true;
            }
            this.btnApply.Enabled = true;
            this.ValidateAll();
        }

        /// <summary>
        /// Measure needs all seven boxes non-empty. The feature ID boxes do not take part. Each Tag
        /// here must already hold a bool, as the designer sets, because the cast fails on null.
        /// Apply (which Measure calls) converts the six number boxes, so both stay off while one of
        /// them does not read as a number, such as an empty box or "1..5".
        /// </summary>
        private void ValidateAll()
        {
            double value;
            bool numbersRead = double.TryParse(this.txtClearanceHeight.Text, out value) &&
                double.TryParse(this.txtZOriginOffSet.Text, out value) &&
                double.TryParse(this.textPrehitDist.Text, out value) &&
                double.TryParse(this.textRetractDist.Text, out value) &&
                double.TryParse(this.textTouchSpeed.Text, out value) &&
                double.TryParse(this.textMoveSpeed.Text, out value);
            this.btnMeasure.Enabled = (bool)this.txtProbeFile.Tag &&
                (bool)this.txtAlignFile.Tag &&
                (bool)this.txtAlignId.Tag &&
                (bool)this.textPrehitDist.Tag &&
                (bool)this.textRetractDist.Tag &&
                (bool)this.textTouchSpeed.Tag &&
                (bool)this.textMoveSpeed.Tag &&
                numbersRead;
            this.btnApply.Enabled &= numbersRead;
        }

        /// <summary>
        /// The check in KeyDown and the cancel in KeyPress go together. KeyDown records whether the
        /// key is allowed and the KeyPress that follows drops the character. One shared flag serves
        /// every box because each KeyPress follows its own KeyDown.
        /// </summary>
        private void textAlignText_KeyDown(object sender, KeyEventArgs e)
        {
            nonNumberEntered = false;
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                if (e.KeyCode != Keys.Back && e.KeyCode != Keys.OemPeriod && e.KeyCode != Keys.Decimal)
                {
                    nonNumberEntered = true;
                }
            }
        }

        /// <summary>
        /// Allows whole numbers only. Decimal points are rejected.
        /// </summary>
        private void textAlignTextInteger_KeyDown(object sender, KeyEventArgs e)
        {
            nonNumberEntered = false;
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                if (e.KeyCode != Keys.Back)
                {
                    nonNumberEntered = true;
                }
            }
        }

        /// <summary>
        /// Also lets a minus sign through, so the clearance height may be entered as a negative
        /// number.
        /// </summary>
        private void txtAlignWithSig_KeyDown(object sender, KeyEventArgs e)
        {
            nonNumberEntered = false;
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                if (e.KeyCode != Keys.Back && e.KeyCode != Keys.OemPeriod && e.KeyCode != Keys.Decimal && e.KeyCode != Keys.Subtract && e.KeyCode != Keys.OemMinus)
                {
                    nonNumberEntered = true;
                }
            }
        }

        private void txtAlignReal_KeyDown(object sender, KeyEventArgs e)
        {
            nonNumberEntered = false;
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                if (e.KeyCode != Keys.Back && e.KeyCode != Keys.OemPeriod && e.KeyCode != Keys.Decimal)
                {
                    nonNumberEntered = true;
                }
            }
        }

        private void textAlignText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (nonNumberEntered)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// These handlers run on both SelectedIndexChanged and TextChanged, so they usually run
        /// twice per pick. Setting the same ID again does nothing new. Matching is done on the
        /// displayed text, so the resource item strings must read exactly these words. Any other
        /// text leaves the ID box as it was.
        /// </summary>
        private void comboXOrigin_TextChanged(object sender, System.EventArgs e)
        {
            switch (comboXOrigin.Text)
            {
                case "Cylinder":
                    txtXOriginID.Text = "BV_CYL";
                    break;
                case "Circle":
                    txtXOriginID.Text = "BV_CIR";
                    break;
                case "Cone":
                    txtXOriginID.Text = "BV_CONE";
                    break;
            }
            this.btnApply.Enabled = true;
            this.ValidateAll();
        }

        private void comboZAxis_TextChanged(object sender, System.EventArgs e)
        {
            switch (comboZAxis.Text)
            {
                case "Cylinder":
                    txtZAxisID.Text = "BV_CYL";
                    break;
                case "Circle":
                    txtZAxisID.Text = "BV_CIR";
                    break;
                case "Plane":
                    txtZAxisID.Text = "BV_PLN";
                    break;
                case "Point":
                    txtZAxisID.Text = "BV_PNT";
                    break;
                case "Cone":
                    txtZAxisID.Text = "BV_CONE";
                    break;
            }
            this.btnApply.Enabled = true;
            this.ValidateAll();
        }

        private void comboYOrigin_TextChanged(object sender, System.EventArgs e)
        {
            switch (comboYOrigin.Text)
            {
                case "Cylinder":
                    txtYOriginID.Text = "BV_CYL";
                    break;
                case "Circle":
                    txtYOriginID.Text = "BV_CIR";
                    break;
                case "Cone":
                    txtYOriginID.Text = "BV_CONE";
                    break;
            }
            this.btnApply.Enabled = true;
            this.ValidateAll();
        }

        private void comboZOrigin_TextChanged(object sender, System.EventArgs e)
        {
            switch (comboZOrigin.Text)
            {
                case "Cylinder":
                    txtZOriginID.Text = "BV_CYL";
                    break;
                case "Circle":
                    txtZOriginID.Text = "BV_CIR";
                    break;
                case "Plane":
                    txtZOriginID.Text = "BV_PLN";
                    break;
                case "Point":
                    txtZOriginID.Text = "BV_PNT";
                    break;
                case "Cone":
                    txtZOriginID.Text = "BV_CONE";
                    break;
            }
            this.btnApply.Enabled = true;
            this.ValidateAll();
        }

        /// <summary>
        /// Returns the upper-cased file name without its extension, for example "D:\a\Ring.aln"
        /// gives "RING". An empty string returns "".
        /// </summary>
        public string GetAlignID(string alnFileName)
        {
            string name = null;
            string ext = null;
            if (alnFileName.Length == 0)
                return "";

            FileInfo info = new FileInfo(alnFileName);
            ext = info.Extension;
            ext = ext.ToUpper();
            name = info.Name.Remove(info.Name.Length - ext.Length, ext.Length);
            name = name.ToUpper();
            return name;
        }

        /// <summary>
        /// Trims the path, appends ".aln" when it has no extension, and sets the alignment ID to
        /// the upper-cased file name without its extension. For example "C:\parts\gear1" becomes
        /// "C:\parts\gear1.aln" with ID "GEAR1", and "Ring.txt" keeps its extension with ID "RING".
        /// </summary>
        private void textAlignFile_Leave(object sender, System.EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            string name = null;
            string ext = null; ;
            tb.Text = tb.Text.Trim();
            if (tb.Text.Length != 0)
            {
                FileInfo info = new FileInfo(tb.Text);
                ext = info.Extension;
                ext = ext.ToUpper();
                string dotAln = "";
                if (ext.Length != 0)
                {
                    name = info.Name.Remove(info.Name.Length - ext.Length, ext.Length);
                }
                else
                {
                    name = info.Name;
                    dotAln = ".aln";
                }
                // Appending ".ALN" and then removing the last four characters only upper-cases
                // name.
                name += ".ALN";
                name = name.ToUpper();
                // FullName resolves a relative path against the current directory.
                tb.Text = info.FullName + dotAln;
                name = name.Remove(name.Length - 4, 4);
                this.txtAlignId.Text = name;
            }
        }

        /// <summary>
        /// Returns the features with duplicate featureID values removed, keeping the first of each
        /// in input order. For IDs A, B, A, C the result is A, B, C. An empty array gives an empty
        /// list. The local list hides the Array field, which this method leaves unchanged.
        /// </summary>
        public ArrayList getDefFeat(FeatAlign[] FeatDef)
		{
			ArrayList Array = new ArrayList();
			bool Same = false;
			int n = FeatDef.Length;
			for (int i = 0; i < n; i++)
			{
				if (i == 0)
				{
					Array.Add(FeatDef[i]); 
				}
				// Same is set afresh by this loop for every i above zero, so the value left from
				// an earlier i never decides the next one.
				for(int j = 0; j < i; j++)
				{
					if (FeatDef[i].featureID == FeatDef[j].featureID)
					{
						Same = true;
						break;
					}
					else
						Same = false;
				}
				if (!Same && i != 0)
				{
					Array.Add(FeatDef[i]);
				}
			}
			return Array;
		}


		/// <summary>
		/// Creates the application through its ProgID and records it on the main window as loaded.
		/// </summary>
		private void StartPcdmis()
		{
			FormMain wnd = (FormMain)this.MdiParent;
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			System.Type ObjectType = null;
			object pcdObject =  null;
			try
			{
				pcdObject = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.Application");
			}
			catch(System.Exception err)
			{
				MessageBox.Show(err.Message);
				wnd.isPcdmisLoading = false;
				return;
			}
			wnd.pcdApplication = pcdObject as PCDLRN.Application;
			wnd.isPcdmisLoaded = true;
			wnd.isPcdmisLoading = false;
			((PCDLRN.IApplication)wnd.pcdApplication).Visible = wnd.isPcdmisVisible;
		}



		/// <summary>
		/// Keeps the parameter button and isFaceRootMeasure in step with the check box.
		/// </summary>
		private void checkBoxFaceRoot_CheckedStateChanged(object sender, EventArgs e)
		{
			FormMain wnd = (FormMain)this.MdiParent;
			if (checkBoxFaceRoot.Checked)
			{
				btnFaceRootPar.Enabled = true;
				isFaceRootMeasure = true;
			}
			else if (!checkBoxFaceRoot.Checked)
			{
				btnFaceRootPar.Enabled = false;
				isFaceRootMeasure = false;
			}
		}

		private void grpZOrigin_Enter(object sender, EventArgs e)
		{
		
		}
		private void btnFaceRootPar_Click(object sender, EventArgs e)
		{
			FormMain wnd = (FormMain)this.MdiParent;
			wnd.frmFaceRoot = new FormFaceRootPar(wnd);
			wnd.frmFaceRoot.Show();
		}

		private void IfDcc_CheckedChanged(object sender, EventArgs e)
		{
			if (IfDcc.Checked)
			{
				isDcc = true;
			}
			else if(!IfDcc.Checked)
			{
				isDcc = false;
			}
			this.btnApply.Enabled = true;
			this.ValidateAll();
		}
		
		public void ApplicationEvents_OnOpenRemotePanelDialog2(PCDLRN.PartProgram PartProg, int DialogId, int hWnd, string Message, int BtnId1, int BtnId2, int BtnId3, int BtnId4, int BtnId5, int DefaultBtn)
		{
		}


		/// <summary>
		/// Refresh repaints the label at once instead of waiting for the message loop.
		/// </summary>
		public void ApplicationEvents_OnUpdateStatusMessage(string Msg)
		{
			FormMain wndMain = (FormMain)this.MdiParent;
			wndMain.lblMessage.Text = Msg;
			wndMain.lblMessage.Refresh();
			wndMain.tssMessage.Text = Msg;
		}

		/// <summary>
		/// Returns only the machine named "CMM1", or null when the application is null, has no
		/// machines, or none has that name. The COM collection is indexed from 1.
		/// </summary>
		private PCDLRN.Machine GetActiveMachine(PCDLRN.Application app)
		{
			if(app == null || ((PCDLRN.IApplication)app).Machines == null || ((PCDLRN.IMachines)((PCDLRN.IApplication)app).Machines).Count <= 0)
			{
				return null;
			}

			PCDLRN.Machine pcdMachine = null;
			int intCount = ((PCDLRN.IMachines)((PCDLRN.IApplication)app).Machines).Count;
			for(int i = 1; i <= ((PCDLRN.IMachines)((PCDLRN.IApplication)app).Machines).Count ; i ++)
			{
				pcdMachine = ((PCDLRN.IMachines)((PCDLRN.IApplication)app).Machines).Item(i);
				if(((PCDLRN.IMachine)pcdMachine).Name == "CMM1")
				{
					return pcdMachine;
				}
			}
			return null;
		}

		private void checkBoxFaceRoot_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btnApply.Enabled = true;
			this.ValidateAll();
		}

		private void chkUseClearanceHeight_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox checkBox = (CheckBox)sender;
			if (checkBox.Checked)
			{
				this.lblClearanceHeight.Enabled = true;
				this.txtClearanceHeight.Enabled = true;
			}
			else
			{
				this.lblClearanceHeight.Enabled = false;
				this.txtClearanceHeight.Enabled = false;
			}
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			FormMain wnd = (FormMain)this.MdiParent;
			wnd.SetCurrentRegistrySettings(wnd.pcdApplication, false);
			Button btn = (Button)sender;
			RalraNor.Gear.SpiralBevelGear.Lib.MeasParams mp = wnd.mesBevel.measParams;
            mp.alnAlignFile = this.txtAlignFile.Text;
            mp.alnProbeFile = this.txtProbeFile.Text;
            mp.alnMoveSpeed = Convert.ToDouble(this.textMoveSpeed.Text);
            mp.alnTouchSpeed = Convert.ToDouble(this.textTouchSpeed.Text);
            mp.alnPrehitDist = Convert.ToDouble(this.textPrehitDist.Text);
            mp.alnRetractDist = Convert.ToDouble(this.textRetractDist.Text);
            mp.alnClearHeight = Convert.ToDouble(this.txtClearanceHeight.Text);
            mp.alnZAxisFeat = this.txtZAxisID.Text;
            mp.alnXOrigFeat = this.txtXOriginID.Text;
            mp.alnYOrigFeat = this.txtYOriginID.Text;
            mp.alnZOrigFeat = this.txtZOriginID.Text;
            mp.alnZOffsetDist = Convert.ToDouble(this.txtZOriginOffSet.Text);
            // SelectedIndex is -1 when a combo has no selection, so -1 can reach the parameters.
            mp.alnZAxis = this.comboZAxis.SelectedIndex;
            mp.alnXOrig = this.comboXOrigin.SelectedIndex;
            mp.alnYOrig = this.comboYOrigin.SelectedIndex;
            mp.alnZOrig = this.comboZOrigin.SelectedIndex;
            wnd.UpdateItemsTree();
            // Apply turns itself off here and is turned back on by the next edit in any box, combo
            // or check box, while every number box reads as a number (ValidateAll).
            wnd.isDirty = true;
            btn.Enabled = false;
        }
	}
}
