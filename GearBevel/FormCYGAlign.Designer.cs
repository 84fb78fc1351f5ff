using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	public partial class FormCYGAlign : System.Windows.Forms.Form
	{
		public ComboBox cboGearType;
		public Label lblGearType;
		public GroupBox grpFeatDefDCC;
		private Label lblStartAngle;
		private Label lblEndAngle;

		private Label label2;
		public TextBox txtPlaneEndAngle;
		public TextBox txtCircleEndAngle;
		public TextBox txtCylinderEndAngle;

		public TextBox txtPlaneStartAngle;
		public TextBox txtCircleStartAngle;
		public TextBox txtCylinderStartAngle;

		private Label lblPointsNum;
		private Label label3;
		private Label label4;

		public CheckBox chkUseMultipleTips;
		public CheckBox chkProbeHasWrist;
		public TextBox txtAAngle;
		private Label lblAAngle;

		public GroupBox grpExecutionControl;
		public TextBox txtPrehitDist;
		private Label lblRetractDistance;
		private Label lblPrehitDistance;
		public TextBox txtRetractDist;

		public TextBox txtTouchSpeed;
		private Label lblTouchSpeed;
		public TextBox txtMoveSpeed;
		private Label lblMoveSpeed;
		public GroupBox grpProbe;

		private Button btnProbeBrowse;
		public TextBox txtProbeFile;

		private Label lblProbeFile;
		private GroupBox grpPartProgram;

		private Label lblPartProgram;
		public RadioButton rdoOpenPP;
		public RadioButton rdoCreateNewPP;
		public GroupBox grpAlignFile;
		private Label lblAlignFile;
		private Label lblClearHeight;

		public TextBox txtClearHeight;
		public CheckBox chkFlyMode;
		public ComboBox cboCircleType;
		public ComboBox cboCylinderType;
		public CheckBox chkMeasureNow;

		private Button btnClose;
		private Button btnOK;
		private Button btnApply;

		private System.ComponentModel.Container components;

		private PCDLRN.PartPrograms actPrtsProgram;
		private PCDLRN.PartProgram actPrtProgram;
		private PartProgramWrapper prtWrapper;

		[NonSerialized]
		public bool InvalidInput;

		private bool Keyway = false;
		private double majorDiam;
		private double boreDiam;
		private double keywayLength;
		private double keywayWidth;

		public TextBox txtPartProgramName;
		public TextBox txtAlignmentFile;

		private Button btnPartProgBrowse;
		private Button btnAlignBrowse;

		public NumericUpDown numPlanePointsNum;
		public NumericUpDown numCirclePointsNum;
		public NumericUpDown numCylinderPointsNum;

		public TextBox txtFlyRad;

		private Label lblMoveSpeedUnit;
		private Label lblTouchSpeedUnit;
		public Label lblClearHeightUnit;
		public Label lblPrehitUnit;
		public Label lblRetractUnit;
		public Label lblFlyRadUnit;
		public Label lblClearDistUnit;
		public TextBox txtClearDist;
		public Label lblClearDist;

		public Label lblFlyRad;
		public CheckBox chkUseMultipleTipsOuterCyl;
		public CheckBox chkUseMultipleTipsZPoint;
		private Label lblAAngleCyl;
		public TextBox txtAAngleCyl;
		private Label lblAAngleZPoint;
		public TextBox txtAAngleZPoint;

		private bool isManMode = true;

		public FormCYGAlign(FormMain main)
		{
			this.InitializeComponent();
			this.MdiParent = main;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
