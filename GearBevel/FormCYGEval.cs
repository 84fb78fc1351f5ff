/*
 * Collects the header text for a cylindrical-gear evaluation plot (part/machine, drawing, date,
 * machine, inspector, serial, program and notation fields) and which analyses to run: pitch,
 * profile/helix and tip/root circle, plus an output target. Each analysis check box enables or
 * disables its matching parameter button. The parameter buttons share one FormCYGParamsDef
 * instance held by the MDI parent (FormMain). They trim its tabs to the relevant pages, lock its
 * measurement controls, copy evaluation values from measCYGFeature into its fields and then show
 * it. Handlers cast MdiParent to FormMain, so the form only works as an MDI child of that window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using RalraNor.Gear.CylinderGear.Lib;

namespace RalraNor.Gear
{
	/// <summary>
	/// Evaluation options dialog for cylindrical gears.
	/// </summary>
	public partial class FormCYGEval : System.Windows.Forms.Form
	{
        #region Instance Variables

        public CYGBasicParam basicCYGParam = new CYGBasicParam();
        /// <summary>
        /// Source of every value the parameter buttons copy into the shared dialog. The same object
        /// is then assigned to the dialog's measFeature field.
        /// </summary>
        public CYGMeasFeature measCYGFeature = new CYGMeasFeature();

        private System.Windows.Forms.GroupBox grpPlotInformation;
		public System.Windows.Forms.TextBox txtPartMachineNo;
		private System.Windows.Forms.Label lblPartMachineNo;
		public System.Windows.Forms.TextBox txtDrawingNo;
		private System.Windows.Forms.Label lblDrawingNo;
		public System.Windows.Forms.TextBox txtDateTime;
		private System.Windows.Forms.Label lblDateTime;
		public System.Windows.Forms.TextBox txtMachineID;
		private System.Windows.Forms.Label lblMachineID;
		public System.Windows.Forms.TextBox txtInspector;
		private System.Windows.Forms.Label lblInspector;
		public System.Windows.Forms.TextBox txtSerialNumber;
		public System.Windows.Forms.TextBox txtNotation;
		private System.Windows.Forms.Label lblNotation;
		private System.Windows.Forms.Label lblProgNo;
		private System.Windows.Forms.Label lblSerialNumber;
		private System.Windows.Forms.GroupBox grpAnalysisOptions;
		public System.Windows.Forms.Button btnPitchParams;
		public System.Windows.Forms.CheckBox chkPitch;
		private System.Windows.Forms.Label lblOutputTo;
		public System.Windows.Forms.ComboBox cboOutputTo;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.TextBox txtProgramNo;
        /// <summary>
        /// Paging defaults: one page each for profile and helix plots, four plots per page,
        /// starting at page 1.
        /// </summary>
        public int m_numProfilePages = 1;
        public int m_numHelixPages = 1;
        public int m_numProfilesInPage = 4;
        public int m_numHelixsInPage = 4;
        public int m_PageNo = 1;

        /// <summary>
        /// Never assigned by InitializeComponent, so it stays null unless other code sets it.
        /// Dispose checks for that.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public System.Windows.Forms.CheckBox chkProfileHelix;
        public System.Windows.Forms.Button btnTiprootParams;
        public System.Windows.Forms.CheckBox chkTipRootCir;
        public System.Windows.Forms.Button btnProfileHelixParams;
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// MdiParent must be set here, after InitializeComponent. Every handler that reaches the
        /// main window casts MdiParent to FormMain and would fail if the form were opened any other
        /// way.
        /// </summary>
        public FormCYGEval(FormMain main)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            MdiParent = main;
        }

        /**
        * Clean up any resources being used.
        */
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        #region Windows Form Designer generated code
        /**
        * Required method for Designer support - do not modify
        * the contents of this method with the code editor.
        */
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCYGEval));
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
            this.txtProgramNo = new System.Windows.Forms.TextBox();
            this.lblProgNo = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.grpAnalysisOptions = new System.Windows.Forms.GroupBox();
            this.btnTiprootParams = new System.Windows.Forms.Button();
            this.chkTipRootCir = new System.Windows.Forms.CheckBox();
            this.btnProfileHelixParams = new System.Windows.Forms.Button();
            this.chkProfileHelix = new System.Windows.Forms.CheckBox();
            this.btnPitchParams = new System.Windows.Forms.Button();
            this.chkPitch = new System.Windows.Forms.CheckBox();
            this.lblOutputTo = new System.Windows.Forms.Label();
            this.cboOutputTo = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.grpPlotInformation.SuspendLayout();
            this.grpAnalysisOptions.SuspendLayout();
            this.SuspendLayout();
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
            this.grpPlotInformation.Controls.Add(this.txtProgramNo);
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
            // txtProgramNo
            // 
            this.txtProgramNo.AccessibleDescription = null;
            this.txtProgramNo.AccessibleName = null;
            resources.ApplyResources(this.txtProgramNo, "txtProgramNo");
            this.txtProgramNo.BackgroundImage = null;
            this.txtProgramNo.Font = null;
            this.txtProgramNo.Name = "txtProgramNo";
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
            // grpAnalysisOptions
            // 
            this.grpAnalysisOptions.AccessibleDescription = null;
            this.grpAnalysisOptions.AccessibleName = null;
            resources.ApplyResources(this.grpAnalysisOptions, "grpAnalysisOptions");
            this.grpAnalysisOptions.BackgroundImage = null;
            this.grpAnalysisOptions.Controls.Add(this.btnTiprootParams);
            this.grpAnalysisOptions.Controls.Add(this.chkTipRootCir);
            this.grpAnalysisOptions.Controls.Add(this.btnProfileHelixParams);
            this.grpAnalysisOptions.Controls.Add(this.chkProfileHelix);
            this.grpAnalysisOptions.Controls.Add(this.btnPitchParams);
            this.grpAnalysisOptions.Controls.Add(this.chkPitch);
            this.grpAnalysisOptions.Font = null;
            this.grpAnalysisOptions.Name = "grpAnalysisOptions";
            this.grpAnalysisOptions.TabStop = false;
            // 
            // btnTiprootParams
            // 
            this.btnTiprootParams.AccessibleDescription = null;
            this.btnTiprootParams.AccessibleName = null;
            resources.ApplyResources(this.btnTiprootParams, "btnTiprootParams");
            this.btnTiprootParams.BackgroundImage = null;
            this.btnTiprootParams.Font = null;
            this.btnTiprootParams.Name = "btnTiprootParams";
            this.btnTiprootParams.Click += new System.EventHandler(this.btnTiprootParams_Click);
            // 
            // chkTipRootCir
            // 
            this.chkTipRootCir.AccessibleDescription = null;
            this.chkTipRootCir.AccessibleName = null;
            resources.ApplyResources(this.chkTipRootCir, "chkTipRootCir");
            this.chkTipRootCir.BackgroundImage = null;
            this.chkTipRootCir.Checked = true;
            this.chkTipRootCir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTipRootCir.Font = null;
            this.chkTipRootCir.Name = "chkTipRootCir";
            this.chkTipRootCir.CheckedChanged += new System.EventHandler(this.chkTipRoot_CheckedChanged);
            // 
            // btnProfileHelixParams
            // 
            this.btnProfileHelixParams.AccessibleDescription = null;
            this.btnProfileHelixParams.AccessibleName = null;
            resources.ApplyResources(this.btnProfileHelixParams, "btnProfileHelixParams");
            this.btnProfileHelixParams.BackgroundImage = null;
            this.btnProfileHelixParams.Font = null;
            this.btnProfileHelixParams.Name = "btnProfileHelixParams";
            this.btnProfileHelixParams.Click += new System.EventHandler(this.btnProfileParams_Click);
            // 
            // chkProfileHelix
            // 
            this.chkProfileHelix.AccessibleDescription = null;
            this.chkProfileHelix.AccessibleName = null;
            resources.ApplyResources(this.chkProfileHelix, "chkProfileHelix");
            this.chkProfileHelix.BackgroundImage = null;
            this.chkProfileHelix.Checked = true;
            this.chkProfileHelix.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProfileHelix.Font = null;
            this.chkProfileHelix.Name = "chkProfileHelix";
            this.chkProfileHelix.CheckedChanged += new System.EventHandler(this.chkProfile_CheckedChanged);
            // 
            // btnPitchParams
            // 
            this.btnPitchParams.AccessibleDescription = null;
            this.btnPitchParams.AccessibleName = null;
            resources.ApplyResources(this.btnPitchParams, "btnPitchParams");
            this.btnPitchParams.BackgroundImage = null;
            this.btnPitchParams.Font = null;
            this.btnPitchParams.Name = "btnPitchParams";
            this.btnPitchParams.Click += new System.EventHandler(this.btnPitchParams_Click);
            // 
            // chkPitch
            // 
            this.chkPitch.AccessibleDescription = null;
            this.chkPitch.AccessibleName = null;
            resources.ApplyResources(this.chkPitch, "chkPitch");
            this.chkPitch.BackgroundImage = null;
            this.chkPitch.Checked = true;
            this.chkPitch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPitch.Font = null;
            this.chkPitch.Name = "chkPitch";
            this.chkPitch.CheckedChanged += new System.EventHandler(this.chkPitch_CheckedChanged);
            // 
            // lblOutputTo
            // 
            this.lblOutputTo.AccessibleDescription = null;
            this.lblOutputTo.AccessibleName = null;
            resources.ApplyResources(this.lblOutputTo, "lblOutputTo");
            this.lblOutputTo.Font = null;
            this.lblOutputTo.Name = "lblOutputTo";
            // 
            // cboOutputTo
            // 
            this.cboOutputTo.AccessibleDescription = null;
            this.cboOutputTo.AccessibleName = null;
            resources.ApplyResources(this.cboOutputTo, "cboOutputTo");
            this.cboOutputTo.BackgroundImage = null;
            this.cboOutputTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOutputTo.Font = null;
            this.cboOutputTo.Items.AddRange(new object[] {
            resources.GetString("cboOutputTo.Items"),
            resources.GetString("cboOutputTo.Items1")});
            this.cboOutputTo.Name = "cboOutputTo";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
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
            // FormCYGEval
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cboOutputTo);
            this.Controls.Add(this.lblOutputTo);
            this.Controls.Add(this.grpAnalysisOptions);
            this.Controls.Add(this.grpPlotInformation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCYGEval";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormCYGEval_Load);
            this.grpPlotInformation.ResumeLayout(false);
            this.grpPlotInformation.PerformLayout();
            this.grpAnalysisOptions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// The parent reference is read before Close and reused after it. Nulling frmCYGAnalysis
		/// and clearing isAnalysisDlgOpened tells the main window that no analysis dialog is open,
		/// so a fresh one can be created next time.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            FormMain mdiForm = (FormMain)this.MdiParent;
            mdiForm.lblMessage.Text = "";

			this.Close();
            mdiForm.lblMessage.Text = "";
			mdiForm.frmCYGAnalysis = null;
			mdiForm.isAnalysisDlgOpened = false;
		}

		/// <summary>
		/// The button is enabled only when the box is both checked and enabled. Because this runs
		/// only on CheckedChanged, disabling the check box without toggling it leaves the button's
		/// state unchanged. All three boxes start checked in InitializeComponent.
		/// </summary>
		private void chkPitch_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chkBox = (CheckBox) sender;

			btnPitchParams.Enabled = (chkBox.Checked && chkBox.Enabled);
		}

		/// <summary>
		/// Same rule as for pitch, applied to the combined profile/helix parameter button.
		/// </summary>
		private void chkProfile_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chkBox = (CheckBox) sender;

			btnProfileHelixParams.Enabled = (chkBox.Checked && chkBox.Enabled);
		}

		/// <summary>
		/// Same rule as for pitch, applied to the tip/root circle parameter button.
		/// </summary>
		private void chkTipRoot_CheckedChanged(object sender, System.EventArgs e)
		{
            CheckBox chkBox = (CheckBox)sender;

            btnTiprootParams.Enabled = (chkBox.Checked && chkBox.Enabled);
		}

		/// <summary>
		/// Opens the shared parameter dialog showing only the pitch tab, pre-filled from
		/// measCYGFeature.featPitch.
		/// </summary>
		private void btnPitchParams_Click(object sender, System.EventArgs e)
		{
            FormMain mdiForm = (FormMain)this.MdiParent;

            // Reuses the existing dialog only when the flag is set and an instance exists;
            // otherwise a new one is built with this form as its argument. The flag is set true on
            // both paths, so later clicks reuse that instance.
            if (mdiForm.isModifyDlgOpened && mdiForm.frmCYGParams != null)
                mdiForm.frmCYGParams.Show();
            else
                mdiForm.frmCYGParams = new FormCYGParamsDef(this);
            mdiForm.isModifyDlgOpened = true;

            FormCYGParamsDef frmCYGParam = mdiForm.frmCYGParams;

            //re-organize tab pages
            frmCYGParam.nCallingDlg = 2;
            // Clearing first matters because a reused dialog may still carry the profile and helix
            // tabs from an earlier click. Afterwards the pitch page is the only tab.
            frmCYGParam.tabCtrlGearDef.TabPages.Clear();
            frmCYGParam.tabCtrlGearDef.TabPages.Add(frmCYGParam.tabPagePitch);

			// Disable a few controls
			frmCYGParam.chkCYGPitchMeasureNow.Checked = true;
			// Measure-now is forced on and then locked, and the whole measurement group is
			// disabled. Only the evaluation fields below stay editable from this entry point.
			frmCYGParam.chkCYGPitchMeasureNow.Enabled = false;
			frmCYGParam.grpCYGPitchMeas.Enabled = false; 

			// Set the parameters to the dialog
			frmCYGParam.txtCYGPitchMeasDiam.Text =  measCYGFeature.featPitch.MeasDiameter.ToString();
			frmCYGParam.txtCYGPitchMeasZCoord.Text =  measCYGFeature.featPitch.MeasZCoord.ToString();

			frmCYGParam.txtCYGPlotMagnPitchErr.Text = measCYGFeature.featPitch.EvaParams.PlotMagnPitch.ToString();
			frmCYGParam.txtCYGPlotMagnRunoutErr.Text = measCYGFeature.featPitch.EvaParams.PlotMagnRunout.ToString();
			frmCYGParam.txtCYGPitchEvalTolCumError.Text = measCYGFeature.featPitch.EvaParams.TolCumPitchError.ToString();
			frmCYGParam.txtCYGPitchEvalTolIndError.Text = measCYGFeature.featPitch.EvaParams.TolIndPitchError.ToString();
			frmCYGParam.txtCYGPitchEvalTolAdjError.Text = measCYGFeature.featPitch.EvaParams.TolAdjPitchError.ToString();
			frmCYGParam.txtCYGPitchEvalTolRunout.Text = measCYGFeature.featPitch.EvaParams.TolRunout.ToString();
			frmCYGParam.txtCYGPitchEvalThickNominal.Text = measCYGFeature.featPitch.EvaParams.ThickNom.ToString();
			frmCYGParam.txtCYGPitchEvalThickMax.Text = measCYGFeature.featPitch.EvaParams.ThickMax.ToString();
			frmCYGParam.txtCYGPitchEvalThickMin.Text = measCYGFeature.featPitch.EvaParams.ThickMin.ToString();
			frmCYGParam.txtCYGPitchEvalBallSize.Text = measCYGFeature.featPitch.EvaParams.BallSize.ToString();
			frmCYGParam.txtCYGPitchEvalMaxDimOverBall.Text = measCYGFeature.featPitch.EvaParams.MaxOverBall.ToString();
			frmCYGParam.txtCYGPitchEvalMinDimOverBall.Text = measCYGFeature.featPitch.EvaParams.MinOverBall.ToString();
			// The feature object is handed over before Show, so the dialog has it as soon as it
			// appears.
			frmCYGParam.measFeature = measCYGFeature;
            frmCYGParam.Show();
		}
		/// <summary>
		/// Opens the shared parameter dialog with the profile tab followed by the helix tab. It
		/// fills both from measCYGFeature, using the same reuse, locking and filling steps as the
		/// pitch button.
		/// </summary>
		private void btnProfileParams_Click(object sender, System.EventArgs e)
		{
            FormMain mdiForm = (FormMain)this.MdiParent;

            if (mdiForm.isModifyDlgOpened && mdiForm.frmCYGParams != null)
                mdiForm.frmCYGParams.Show();
            else
                mdiForm.frmCYGParams = new FormCYGParamsDef(this);
            mdiForm.isModifyDlgOpened = true;

            FormCYGParamsDef frmCYGParam = mdiForm.frmCYGParams;

            //re-organize tab pages
            frmCYGParam.nCallingDlg = 2;
            // Only the profile page remains after this; the helix page is added later, so tab
            // order is profile then helix.
            frmCYGParam.tabCtrlGearDef.TabPages.Clear();
            frmCYGParam.tabCtrlGearDef.TabPages.Add(frmCYGParam.tabPageProfile);

			// Disable a few controls
			frmCYGParam.chkCYGProfileMeasureNow.Checked = true;
			frmCYGParam.chkCYGProfileMeasureNow.Enabled = false;
			frmCYGParam.grpCYGProfileMeas.Enabled = false; 

			// Set the parameters to the dialog
            frmCYGParam.numProfTeethNum.Value = (Decimal)measCYGFeature.featProfile.TeethNumber;
            frmCYGParam.txtCYGProfileMeasEditToothNo.Text = measCYGFeature.featProfile.TeethList;

			frmCYGParam.txtCYGProfileMeasStartDiam.Text =  measCYGFeature.featProfile.StartDiameter.ToString();
			frmCYGParam.txtCYGProfileMeasEndDiam.Text =  measCYGFeature.featProfile.EndDiameter.ToString();
			frmCYGParam.txtCYGProfileMeasZCoord.Text =  measCYGFeature.featProfile.ZCoordMeas.ToString();

			// Evaluation range, tolerances and plot magnifications are written as text; the crown
			// limits and crown flag follow.
			frmCYGParam.txtCYGProfileEvalStartRange.Text = measCYGFeature.featProfile.EvaParams.StartEvalRange.ToString();
			frmCYGParam.txtCYGProfileEvalEndRange.Text = measCYGFeature.featProfile.EvaParams.EndEvalRange.ToString();
			frmCYGParam.txtCYGProfileEvalTolTotalDev.Text =  measCYGFeature.featProfile.EvaParams.TolTotalDev.ToString();
			frmCYGParam.txtCYGProfileEvalTolAngDev.Text =  measCYGFeature.featProfile.EvaParams.TolAngleDev.ToString();
			frmCYGParam.txtCYGProfileEvalTolFormDev.Text =  measCYGFeature.featProfile.EvaParams.TolFormDev.ToString();
			frmCYGParam.txtCYGProfileEvalTolProfError.Text =  measCYGFeature.featProfile.EvaParams.TolProfError.ToString();
			frmCYGParam.txtCYGProfileEvalMagnRange.Text =  measCYGFeature.featProfile.EvaParams.MagnRange.ToString();
			frmCYGParam.txtCYGProfileEvalMagnDev.Text =  measCYGFeature.featProfile.EvaParams.MagnDev.ToString();

			frmCYGParam.txtCYGProfileEvalMaxCrown.Text = measCYGFeature.featProfile.EvaParams.MaxCrown.ToString();
			frmCYGParam.txtCYGProfileEvalMinCrown.Text = measCYGFeature.featProfile.EvaParams.MinCrown.ToString();
			frmCYGParam.chkCYGProfileEvalCrown.Checked = measCYGFeature.featProfile.EvaParams.EvalCrown;

            //re-organize tab pages
            frmCYGParam.tabCtrlGearDef.TabPages.Add(frmCYGParam.tabPageHelix);

			// Disable a few controls
			frmCYGParam.chkCYGHelixMeasureNow.Checked = true;
			frmCYGParam.chkCYGHelixMeasureNow.Enabled = false;
			frmCYGParam.grpCYGHelixMeas.Enabled = false; 

			// Set the parameters to the dialog
            frmCYGParam.numHelixTeethNum.Value = (Decimal)measCYGFeature.featHelix.TeethNumber;
            frmCYGParam.txtCYGHelixMeasEditToothNo.Text = measCYGFeature.featHelix.TeethList;

			frmCYGParam.txtCYGHelixMeasStartZCoord.Text =  measCYGFeature.featHelix.StartZCoord.ToString();
			frmCYGParam.txtCYGHelixMeasEndZCoord.Text =  measCYGFeature.featHelix.EndZCoord.ToString();
			frmCYGParam.txtCYGHelixMeasDiam.Text =  measCYGFeature.featHelix.MeasDiameter.ToString();

		    frmCYGParam.txtCYGHelixEvalStartRange.Text =  measCYGFeature.featHelix.EvaParams.StartEvalRange.ToString();
			frmCYGParam.txtCYGHelixEvalEndRange.Text =  measCYGFeature.featHelix.EvaParams.EndEvalRange.ToString();
			frmCYGParam.txtCYGHelixEvalTolTotalDev.Text =  measCYGFeature.featHelix.EvaParams.TolTotalDev.ToString();
			frmCYGParam.txtCYGHelixEvalTolAngDev.Text =  measCYGFeature.featHelix.EvaParams.TolAngleDev.ToString();
			frmCYGParam.txtCYGHelixEvalTolFormDev.Text =  measCYGFeature.featHelix.EvaParams.TolFormDev.ToString();
			frmCYGParam.txtCYGHelixEvalTolLeadError.Text =  measCYGFeature.featHelix.EvaParams.TolHelixError.ToString();
			frmCYGParam.txtCYGHelixEvalMagnRange.Text =  measCYGFeature.featHelix.EvaParams.MagnRange.ToString();
			frmCYGParam.txtCYGHelixEvalMagnDev.Text =  measCYGFeature.featHelix.EvaParams.MagnDev.ToString();

			frmCYGParam.txtCYGHelixEvalMaxCrown.Text = measCYGFeature.featHelix.EvaParams.MaxCrown.ToString();
			frmCYGParam.txtCYGHelixEvalMinCrown.Text = measCYGFeature.featHelix.EvaParams.MinCrown.ToString();
			frmCYGParam.chkCYGHelixEvalCrown.Checked = measCYGFeature.featHelix.EvaParams.EvalCrown;

            // Assigned once, after both pages are filled, and before Show.
            frmCYGParam.measFeature = measCYGFeature;
            frmCYGParam.Show();
		}

		/// <summary>
		/// Helix-only variant of the profile button: it clears the tabs, adds only the helix page,
		/// locks helix measurement and fills it from measCYGFeature.featHelix.
		/// </summary>
		private void btnHelixParams_Click(object sender, System.EventArgs e)
		{
            FormMain mdiForm = (FormMain)this.MdiParent;

            if (mdiForm.isModifyDlgOpened && mdiForm.frmCYGParams != null)
                mdiForm.frmCYGParams.Show();
            else
                mdiForm.frmCYGParams = new FormCYGParamsDef(this);
            mdiForm.isModifyDlgOpened = true;

            FormCYGParamsDef frmCYGParam = mdiForm.frmCYGParams;

            //re-organize tab pages
            frmCYGParam.nCallingDlg = 2;
            // Clearing removes any pitch or profile pages left on a reused dialog.
            frmCYGParam.tabCtrlGearDef.TabPages.Clear();
            frmCYGParam.tabCtrlGearDef.TabPages.Add(frmCYGParam.tabPageHelix);

			// Disable a few controls
			frmCYGParam.chkCYGHelixMeasureNow.Checked = true;
			frmCYGParam.chkCYGHelixMeasureNow.Enabled = false;
			frmCYGParam.grpCYGHelixMeas.Enabled = false; 

			// Set the parameters to the dialog
            frmCYGParam.numHelixTeethNum.Value = (Decimal) measCYGFeature.featHelix.TeethNumber;

			frmCYGParam.txtCYGHelixMeasStartZCoord.Text =  measCYGFeature.featHelix.StartZCoord.ToString();
			frmCYGParam.txtCYGHelixMeasEndZCoord.Text =  measCYGFeature.featHelix.EndZCoord.ToString();
			frmCYGParam.txtCYGHelixMeasDiam.Text =  measCYGFeature.featHelix.MeasDiameter.ToString();

            // Same helix evaluation fields and ToString formatting as the combined profile/helix
            // path.
            frmCYGParam.txtCYGHelixEvalStartRange.Text = measCYGFeature.featHelix.EvaParams.StartEvalRange.ToString();
            frmCYGParam.txtCYGHelixEvalEndRange.Text = measCYGFeature.featHelix.EvaParams.EndEvalRange.ToString();
            frmCYGParam.txtCYGHelixEvalTolTotalDev.Text = measCYGFeature.featHelix.EvaParams.TolTotalDev.ToString();
            frmCYGParam.txtCYGHelixEvalTolAngDev.Text = measCYGFeature.featHelix.EvaParams.TolAngleDev.ToString();
            frmCYGParam.txtCYGHelixEvalTolFormDev.Text = measCYGFeature.featHelix.EvaParams.TolFormDev.ToString();
            frmCYGParam.txtCYGHelixEvalTolLeadError.Text = measCYGFeature.featHelix.EvaParams.TolHelixError.ToString();
            frmCYGParam.txtCYGHelixEvalMagnRange.Text = measCYGFeature.featHelix.EvaParams.MagnRange.ToString();
            frmCYGParam.txtCYGHelixEvalMagnDev.Text = measCYGFeature.featHelix.EvaParams.MagnDev.ToString();

            frmCYGParam.txtCYGHelixEvalMaxCrown.Text = measCYGFeature.featHelix.EvaParams.MaxCrown.ToString();
            frmCYGParam.txtCYGHelixEvalMinCrown.Text = measCYGFeature.featHelix.EvaParams.MinCrown.ToString();
            frmCYGParam.chkCYGHelixEvalCrown.Checked = measCYGFeature.featHelix.EvaParams.EvalCrown;

            // Same hand-over as the other buttons: the dialog gets measCYGFeature and is then
            // shown.
            frmCYGParam.measFeature = measCYGFeature;
            frmCYGParam.Show();
		}
        #endregion
    }
}
