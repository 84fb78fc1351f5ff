/*
 * A Windows Forms dialog for defining a cylindrical gear. It spreads its input controls over tab
 * pages: basic parameters, pitch, profile, helix, tip and root circle, and an analysis setup page
 * carrying plot information. Most controls are public fields, so the form that opens the dialog
 * can fill and read them directly. Three constructors each build the controls, record the opening
 * form and set nCallingDlg to 0, 1 or 2 by the opener's type. The dialog also owns a fresh
 * CYGBasicParam, CYGMeasFeature and PlotInformation per instance, and Dispose releases the
 * components container before the base form is disposed.
 */
using System.ComponentModel;
using System.Windows.Forms;

using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.CylinderGear.Lib;

namespace  RalraNor.Gear
{
	/// <summary>
	/// Form for the definition of the cylindrical gear parameters
	/// </summary>
	public partial class FormCYGParamsDef : System.Windows.Forms.Form
    {
		/// <summary>
		/// Container for non-visual components; it can stay null, which is why Dispose checks it
		/// before calling Dispose on it.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Typed as the base Form so that FormNew, FormCYGEval and FormMain openers can all be
		/// stored in the same field.
		/// </summary>
		private Form         parentForm;

        /// <summary>
        /// These controls are public rather than private, so other forms can read and write their
        /// Text or Checked values directly without going through accessor methods.
        /// </summary>
        public System.Windows.Forms.TextBox txtCYGPressAngle;
        public System.Windows.Forms.TextBox txtCYGAddenModifier;
        public System.Windows.Forms.Label lblCYGFaceWidth;
        public System.Windows.Forms.TextBox txtCYGFaceWidth;
        public System.Windows.Forms.Label lblCYGAddenModifier;
        public System.Windows.Forms.Label lblCYGPressAngle;
        public System.Windows.Forms.TextBox txtCYGNormModule;
        public System.Windows.Forms.Label lblCYGNormModule;
        public System.Windows.Forms.TextBox txtCYGTeethNumber;
        public System.Windows.Forms.Label lblCYGTeethNumber;
        /// <summary>
        /// Internal versus external gear is chosen with two radio buttons in one group box;
        /// WinForms keeps only one radio button checked per container.
        /// </summary>
        public System.Windows.Forms.GroupBox grpOrientation;
        public System.Windows.Forms.RadioButton rdoExtGear;
        public System.Windows.Forms.RadioButton rdoIntGear;
        /// <summary>
        /// Quality standard choice (AGMA, DIN, ISO, JIS) is one radio group, and txtGrade holds the
        /// grade entered for the chosen standard.
        /// </summary>
        public System.Windows.Forms.GroupBox grpQualStandard;
        /// <summary>
        /// Helix direction is a three-way radio choice of right, left or spur, with the angle typed
        /// separately in txtHelixAngle.
        /// </summary>
        public System.Windows.Forms.GroupBox grpHelixAngle;
        public System.Windows.Forms.RadioButton rdoAGMA;
        public System.Windows.Forms.RadioButton rdoDIN;
        public System.Windows.Forms.RadioButton rdoISO;
        public System.Windows.Forms.RadioButton rdoJIS;
        public System.Windows.Forms.Label lblGrade;
        public System.Windows.Forms.TextBox txtGrade;
        public System.Windows.Forms.RadioButton rdoRightHelix;
        public System.Windows.Forms.RadioButton rdoLeftHelix;
        public System.Windows.Forms.RadioButton rdoSpur;
        public System.Windows.Forms.Label lblHelixAng;
        public System.Windows.Forms.TextBox txtHelixAngle;
        /// <summary>
        /// Unit selection between millimetres and inches, again as a single radio group.
        /// </summary>
        public System.Windows.Forms.GroupBox grpUnit;
        public System.Windows.Forms.RadioButton rdoMM;
        public System.Windows.Forms.RadioButton rdoInch;
        public System.Windows.Forms.CheckBox chkSegmentGear;

        /// <summary>
        /// OK, Cancel and Apply stay private, so only code inside this class can reach or handle
        /// these buttons.
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// The tab control hosts the pages for parameters, pitch, profile, helix, tip/root and
        /// analysis setup; every page control is public like the input fields.
        /// </summary>
        public System.Windows.Forms.TabControl tabCtrlGearDef;
        public System.Windows.Forms.TabPage tabPageParams;
        public System.Windows.Forms.TabPage tabPagePitch;
        /// <summary>
        /// The pitch evaluation group holds thickness limits, dimension over ball with ball size,
        /// four error tolerances and two plot magnifications; each value is entered as plain text
        /// in a TextBox.
        /// </summary>
        public System.Windows.Forms.GroupBox grpCYGPitchEval;
        public System.Windows.Forms.TextBox txtCYGPitchEvalThickMax;
        public System.Windows.Forms.Label lblCYGPitchEvalThickMax;
        public System.Windows.Forms.TextBox txtCYGPitchEvalThickMin;
        public System.Windows.Forms.Label lblCYGPitchEvalThickMin;
        public System.Windows.Forms.TextBox txtCYGPitchEvalThickNominal;
        public System.Windows.Forms.Label lblCYGPitchEvalThickNominal;
        public System.Windows.Forms.TextBox txtCYGPitchEvalMaxDimOverBall;
        public System.Windows.Forms.Label lblCYGPitchEvalMaxDimOverBall;
        public System.Windows.Forms.TextBox txtCYGPitchEvalMinDimOverBall;
        public System.Windows.Forms.Label lblCYGPitchEvalMinDimOverBall;
        public System.Windows.Forms.TextBox txtCYGPitchEvalBallSize;
        public System.Windows.Forms.Label lblCYGPitchEvalBallSize;
        public System.Windows.Forms.TextBox txtCYGPitchEvalTolRunout;
        public System.Windows.Forms.Label lblCYGPitchEvalTolRunout;
        public System.Windows.Forms.TextBox txtCYGPitchEvalTolAdjError;
        public System.Windows.Forms.Label lblCYGPitchEvalTolAdjError;
        public System.Windows.Forms.TextBox txtCYGPitchEvalTolIndError;
        public System.Windows.Forms.Label lblCYGPitchEvalTolIndError;
        public System.Windows.Forms.TextBox txtCYGPitchEvalTolCumError;
        public System.Windows.Forms.Label lblCYGPitchEvalTolCumError;
        public System.Windows.Forms.TextBox txtCYGPlotMagnRunoutErr;
        public System.Windows.Forms.Label lblCYGPlotMagnRunoutErr;
        public System.Windows.Forms.TextBox txtCYGPlotMagnPitchErr;
        public System.Windows.Forms.Label lblCYGPlotMagnPitchErr;
        /// <summary>
        /// Pitch is measured at one diameter and one Z coordinate, unlike the profile and helix
        /// groups, which take a start and end range.
        /// </summary>
        public System.Windows.Forms.GroupBox grpCYGPitchMeas;
        public System.Windows.Forms.Label lblCYGPitchMeasDiam;
        public System.Windows.Forms.TextBox txtCYGPitchMeasZCoord;
        public System.Windows.Forms.TextBox txtCYGPitchMeasDiam;
        public System.Windows.Forms.Label lblCYGPitchMeasZCoord;
        public System.Windows.Forms.TabPage tabPageProfile;
        public System.Windows.Forms.GroupBox grpCYGProfileEval;
        public System.Windows.Forms.TextBox txtCYGProfileEvalTolProfError;
        public System.Windows.Forms.Label lblCYGProfileEvalTolProfError;
        /// <summary>
        /// The crown check box on the profile page sits beside min and max crown text boxes; the
        /// helix page has a matching set.
        /// </summary>
        public System.Windows.Forms.CheckBox chkCYGProfileEvalCrown;
        public System.Windows.Forms.TextBox txtCYGProfileEvalMinCrown;
        public System.Windows.Forms.Label lblCYGProfileEvalMinCrown;
        public System.Windows.Forms.TextBox txtCYGProfileEvalMaxCrown;
        public System.Windows.Forms.Label lblCYGProfileEvalMaxCrown;
        public System.Windows.Forms.TextBox txtCYGProfileEvalTolFormDev;
        public System.Windows.Forms.Label lblCYGProfileEvalTolFormDev;
        public System.Windows.Forms.TextBox txtCYGProfileEvalTolTotalDev;
        public System.Windows.Forms.Label lblCYGProfileEvalTolTotalDev;
        public System.Windows.Forms.TextBox txtCYGProfileEvalTolAngDev;
        public System.Windows.Forms.Label lblCYGProfileEvalTolAngDev;
        public System.Windows.Forms.TextBox txtCYGProfileEvalMagnRange;
        public System.Windows.Forms.Label lblCYGProfileEvalMagnRange;
        public System.Windows.Forms.TextBox txtCYGProfileEvalMagnDev;
        public System.Windows.Forms.Label lblCYGProfileEvalMagnDev;
        public System.Windows.Forms.TextBox txtCYGProfileEvalEndRange;
        public System.Windows.Forms.Label lblCYGProfileEvalEndRange;
        public System.Windows.Forms.TextBox txtCYGProfileEvalStartRange;
        public System.Windows.Forms.Label lblCYGProfileEvalStartRange;
        /// <summary>
        /// Profile measurement runs between a start and an end diameter at a single Z coordinate.
        /// </summary>
        public System.Windows.Forms.GroupBox grpCYGProfileMeas;
        public System.Windows.Forms.TextBox txtCYGProfileMeasZCoord;
        public System.Windows.Forms.Label lblCYGProfileMeasZCoord;
        public System.Windows.Forms.TextBox txtCYGProfileMeasEndDiam;
        public System.Windows.Forms.Label lblCYGProfileMeasEndDiam;
        public System.Windows.Forms.Label lblCYGProfileMeasTeethNumber;
        public System.Windows.Forms.TextBox txtCYGProfileMeasStartDiam;
        public System.Windows.Forms.Label lblCYGProfileMeasStartDiam;
        public System.Windows.Forms.TabPage tabPageHelix;
        public System.Windows.Forms.TabPage tabPageTipRoot;
        public System.Windows.Forms.TabPage tabPageAnalysisSetup;
        public System.Windows.Forms.TextBox txtCYGProfileMeasEditToothNo;
        public System.Windows.Forms.GroupBox grpCYGHelixEval;
        public System.Windows.Forms.TextBox txtCYGHelixEvalTolLeadError;
        public System.Windows.Forms.Label lblCYGHelixEvalTolLeadError;
        public System.Windows.Forms.CheckBox chkCYGHelixEvalCrown;
        public System.Windows.Forms.TextBox txtCYGHelixEvalMaxCrown;
        public System.Windows.Forms.Label lblCYGHelixEvalMaxCrown;
        public System.Windows.Forms.TextBox txtCYGHelixEvalMinCrown;
        public System.Windows.Forms.Label lblCYGHelixEvalMinCrown;
        public System.Windows.Forms.TextBox txtCYGHelixEvalTolFormDev;
        public System.Windows.Forms.Label lblCYGHelixEvalTolFormDev;
        public System.Windows.Forms.TextBox txtCYGHelixEvalTolTotalDev;
        public System.Windows.Forms.Label lblCYGHelixEvalTolTotalDev;
        public System.Windows.Forms.TextBox txtCYGHelixEvalTolAngDev;
        public System.Windows.Forms.Label lblCYGHelixEvalTolAngDev;
        public System.Windows.Forms.TextBox txtCYGHelixEvalMagnRange;
        public System.Windows.Forms.Label lblCYGHelixEvalMagnRange;
        public System.Windows.Forms.TextBox txtCYGHelixEvalMagnDev;
        public System.Windows.Forms.Label lblCYGHelixEvalMagnDev;
        public System.Windows.Forms.TextBox txtCYGHelixEvalEndRange;
        public System.Windows.Forms.Label lblCYGHelixEvalEndRange;
        public System.Windows.Forms.TextBox txtCYGHelixEvalStartRange;
        public System.Windows.Forms.Label lblCYGHelixEvalStartRange;
        /// <summary>
        /// Helix measurement is the counterpart of profile measurement: it runs between a start and
        /// an end Z coordinate at a single diameter.
        /// </summary>
        public System.Windows.Forms.GroupBox grpCYGHelixMeas;
        public System.Windows.Forms.TextBox txtCYGHelixMeasDiam;
        public System.Windows.Forms.Label lblCYGHelixMeasDiam;
        public System.Windows.Forms.TextBox txtCYGHelixMeasEndZCoord;
        public System.Windows.Forms.Label lblCYGHelixMeasEndZCoord;
        public System.Windows.Forms.Label lblCYGHelixMeasTeethNumber;
        public System.Windows.Forms.TextBox txtCYGHelixMeasStartZCoord;
        public System.Windows.Forms.Label lblCYGHelixMeasStartZCoord;
        public System.Windows.Forms.TextBox txtCYGHelixMeasEditToothNo;
        /// <summary>
        /// Root and tip circle groups share the same layout: a diameter, upper and lower
        /// tolerances, and a Z coordinate.
        /// </summary>
        public System.Windows.Forms.GroupBox grpCYGRootCircleMeasParams;
        public System.Windows.Forms.TextBox txtCYGRootLowerTol;
        public System.Windows.Forms.Label lblCYGRootLowerTol;
        public System.Windows.Forms.TextBox txtCYGRootUpperTol;
        public System.Windows.Forms.Label lblCYGRootUpperTol;
        public System.Windows.Forms.TextBox txtCYGRootDiam;
        public System.Windows.Forms.Label lblCYGRootDiam;
        public System.Windows.Forms.Label lblCYGRootTeethNumber;
        public System.Windows.Forms.TextBox txtCYGRootZCoord;
        public System.Windows.Forms.Label lblCYGRootZCoord;
		public System.Windows.Forms.GroupBox grpCYGTipCircleMeasParams;
		public System.Windows.Forms.TextBox txtCYGTipLowerTol;
		public System.Windows.Forms.Label lblCYGTipLowerTol;
		public System.Windows.Forms.TextBox txtCYGTipUpperTol;
		public System.Windows.Forms.Label lblCYGTipUpperTol;
		public System.Windows.Forms.TextBox txtCYGTipDiam;
		public System.Windows.Forms.Label lblCYGTipDiam;
		public System.Windows.Forms.Label lblCYGTipTeethNumber;
		public System.Windows.Forms.TextBox txtCYGTipZCoord;
		public System.Windows.Forms.Label lblCYGTipZCoord;
		private System.Windows.Forms.GroupBox grpPlotInformation;
		/// <summary>
		/// In the plot information group the text boxes are public so their values can be read,
		/// while their labels are private.
		/// </summary>
		public System.Windows.Forms.TextBox	txtDateTime;
		private System.Windows.Forms.Label		lblDateTime;
		public System.Windows.Forms.TextBox	txtMachineID;
		private System.Windows.Forms.Label		lblMachineID;
		public System.Windows.Forms.TextBox	txtInspector;
		private System.Windows.Forms.Label		lblInspector;
		public System.Windows.Forms.TextBox	txtSerialNumber;
		public System.Windows.Forms.TextBox	txtNotation;
		private System.Windows.Forms.Label		lblNotation;
		public System.Windows.Forms.TextBox	txtPartNumber;
		private System.Windows.Forms.Label		lblProgNo;
		private System.Windows.Forms.Label		lblSerialNumber;
		public System.Windows.Forms.TextBox	txtDrawingNo;
		private System.Windows.Forms.Label		lblDrawingNo;
		public System.Windows.Forms.TextBox	txtPartMachineNo;
		private System.Windows.Forms.Label		lblPartMachineNo;
		/// <summary>
		/// One "measure now" check box per measurement page (pitch, helix, tip/root, profile) lets
		/// each kind of measurement be switched on separately.
		/// </summary>
		public System.Windows.Forms.CheckBox chkCYGPitchMeasureNow;
		public System.Windows.Forms.CheckBox chkCYGHelixMeasureNow;
		public System.Windows.Forms.CheckBox chkCYGTipRootMeasureNow;
		public System.Windows.Forms.CheckBox chkCYGProfileMeasureNow;
		private System.Windows.Forms.Button btnApply;
		/// <summary>
		/// Records which constructor built the form: 0 for FormMain, 1 for FormNew, 2 for
		/// FormCYGEval. It is public so other code can branch on how the dialog was opened.
		/// </summary>
		public int nCallingDlg;

		public TextBox txtIntervalNo;
		public System.Windows.Forms.Button btnEditIntervals;
		public System.Windows.Forms.Label lblSegmentRange;
		public System.Windows.Forms.GroupBox grpSegSetting;
		/// <summary>
		/// Tooth numbers for profile, helix, root and tip use NumericUpDown controls, which limit
		/// input to their Minimum to Maximum range and so avoid text parsing.
		/// </summary>
		public NumericUpDown numProfTeethNum;
		public NumericUpDown numHelixTeethNum;
		public TextBox txtTipTeethNo;
		public TextBox txtRootTeethNo;
		public NumericUpDown numRootTeethNo;
		public NumericUpDown numTipTeethNo;
		private Label lblTipTeeth;
		private Label lblRootTeeth;
		private Label lblHelixTeeth;
		private Label lblProfileTeeth;
		public TextBox txtTipCircleDiam;
		public Label lblTipCircleDiam;
		public TextBox txtRootCircleDiam;
		public Label lblRootCircleDiam;
		/// <summary>
		/// Each of the pitch, profile and helix pages has its own private button that calculates
		/// tolerances.
		/// </summary>
		private Button btnPitchCalcTol;
        private Button btnProfileCalcTol;
        private Button btnHelixCalcTol;
		/// <summary>
		/// Private per-page buttons that edit tooth numbers for profile, helix, root and tip.
		/// </summary>
		private Button btnProfEditToothNo;
		private Button btnHelixEditToothNo;
		private Button btnRootEditToothNo;
		private Button btnTipEditToothNo;
		/// <summary>
		/// Public flag that defaults to false when the form is created.
		/// </summary>
		public bool InvalidInput;

    /// <summary>
		/// Holds the cylindrical gear basic parameters.
		/// </summary>
		public CYGBasicParam basicCylParams = new CYGBasicParam();
		/// <summary>
		/// Holds the features of the cylindrical gear measurement.
		/// </summary>
		public CYGMeasFeature measFeature = new CYGMeasFeature();
		/// <summary>
		/// Holds the plot information.
		/// </summary>
		public PlotInformation plotInfo = new PlotInformation();

		//----------------------------------------------------------------------------
		// constructors
		public FormCYGParamsDef(FormNew parent)
		{
			// Controls must be created before anything, including an opener holding this instance,
			// touches the public control fields.
			InitializeComponent();
           
			parentForm = parent;
			// Takes the opener's own MdiParent, so the dialog becomes a sibling child in the same
			// MDI container. If the opener has no MDI parent, the value is null and the dialog
			// opens as a top-level form.
			MdiParent=parent.MdiParent;
			// 1 marks the FormNew path.
			nCallingDlg =1;
		}

		public FormCYGParamsDef(FormCYGEval parent)
		{
			// Same steps as the FormNew constructor; only the recorded caller code differs.
			InitializeComponent();

			parentForm = parent;
			MdiParent=parent.MdiParent;
			// 2 marks the FormCYGEval path.
			nCallingDlg =2;
		}

        public FormCYGParamsDef(FormMain parent)
		{
			InitializeComponent();
            // FormMain is used directly as the MDI container. WinForms throws ArgumentException
            // here if the parent's IsMdiContainer is false.
            MdiParent = parent;
			parentForm	= parent;
            // 0 marks a dialog opened straight from the main window.
            nCallingDlg = 0;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The parameter is true when called through Dispose(), so managed objects may still be
			// released. It is false on the finalizer path, where only the base call runs.
			if( disposing )
			{
				if(components != null)
				{
					// Disposes every component registered in the container, which releases their
					// resources together.
					components.Dispose();
				}
			}
			// The base call comes last, so the form's own handle and child controls are torn down
			// after the container's components are released.
			base.Dispose( disposing );
		}
    }
}
