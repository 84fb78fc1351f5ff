/*
 * Runs the bevel gear measuring dialog inside the main MDI window. Its text boxes and check boxes
 * collect probe, alignment, motion and scan settings. btnApply_Click copies them into
 * main.mesBevel.measParams, and MeasureBvGear later reads them when it checks clearance height and
 * starts a run. Nearly all shared state lives on the FormMain parent, reached by casting
 * MdiParent, so the form only works when built with that parent. MeasureBvGear calls the reference
 * point step, waits for a worker thread to ready the report server, then runs the topography and
 * pitch steps. The PCDLRN command callbacks turn executed hits into per-tooth PointsMatrix
 * entries, using fields that carry counters from one callback to the next, and evaluate and report
 * finished data when AutoEval is on.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Resources;
using System.Runtime.InteropServices;
using RalraNor.Gear.SpiralBevelGear.Lib;
using RalraNor.Gear.SpiralBevelGear.Plot;
using PCDLRN;
using Microsoft.Win32;

using System.Reflection;
namespace RalraNor.Gear
{
	public partial class FormMeasure : System.Windows.Forms.Form
	{
		/// <summary>
		/// Topography feature settings; btnApply_Click and MeasureBvGear hand this same object to
		/// main.mesBevel.measFeatures, so edits to it are seen there too.
		/// </summary>
		public Topograph featTopograph;
		/// <summary>
		/// Pitch feature settings; MeasureBvGear assigns it to main.mesBevel.measFeatures before
		/// measuring.
		/// </summary>
		public Pitch featPitch;
		/// <summary>
		/// Master flank layout edited through btnMasterFlankSetting_Click; that method reads and
		/// writes its fields in place.
		/// </summary>
		public MasterFlank featMasterFlank;
		/// <summary>
		/// Wrapper whose Execute runs in ExecutingPartProgram; actPartProgram_OnObjectExecuted
		/// stores the two measured reference points on it, so it must be set before that program
		/// runs.
		/// </summary>
		public PartProgramWrapper prtWrapper;
		/// <summary>
		/// Part program used by SetPointOnlyMode on newer versions; it must be assigned before that
		/// call.
		/// </summary>
		public PCDLRN.PartProgram actPartProgram;
		/// <summary>
		/// Flank being collected in the manual nine-point step: 0 for the first flank, 1 after nine
		/// points switch to the second.
		/// </summary>
		public int MasterFlankType;
		/// <summary>
		/// Running count of features taken in the manual steps; the 3-by-3 step resets it to 0
		/// after the ninth point of the first flank, and the two-reference step stops counting at
		/// 2.
		/// </summary>
		public int PointCount;
		/// <summary>
		/// Not read or written by the methods shown here.
		/// </summary>
		public int Step1FlankCount;
		/// <summary>
		/// Tip name captured at the first point of the manual step; MeasureBvGear copies it to
		/// firstTipName and the gear's RefTipName.
		/// </summary>
		public string currentTipName;
		private FormMasterFlankManual3By3 frmManual3By3;
		/// <summary>
		/// Set by the KeyDown handlers and read by txtMeasParams_KeyPress for the same keystroke,
		/// so the two events must stay paired on each numeric text box.
		/// </summary>
		public bool nonNumberEntered;
		private FormTwoRefPoints frmTwoRefPoints;
		public string firstTipName;
		/// <summary>
		/// Not read or written by the methods shown here.
		/// </summary>
		public double angleRotate;
		public double convexAngle;
		public double concaveAngle;
		/// <summary>
		/// Name of the last topography feature or scan handled by topoPartProgram_OnObjectExecuted.
		/// </summary>
		private string currentFeatName;
		/// <summary>
		/// Tooth number of the last topography feature; a different number in the next feature
		/// starts a new PointsMatrix. It starts at the field default 0.
		/// </summary>
		private int currentToothNo;
		/// <summary>
		/// Row count parsed from the current feature name; used to size a new tooth's matrix.
		/// </summary>
		private int currentRows;
		/// <summary>
		/// Column count parsed from the current feature name; in point mode it is the divisor that
		/// turns a hit number into a row and column.
		/// </summary>
		private int currentColumns;
		/// <summary>
		/// One-based row of the current scan line, parsed from the scan name; the scan writes into
		/// row currentRowIndex - 1.
		/// </summary>
		private int currentRowIndex;
		/// <summary>
		/// One-based count of teeth seen in scan mode; it selects NominalData[currentToothIndex -
		/// 1] and is reset to 0 after the final summary report.
		/// </summary>
		private int currentToothIndex;
		/// <summary>
		/// Flank parsed from the current feature name; it decides whether hits go into the convex
		/// or concave array.
		/// </summary>
		private FlankMode currentFlank;
		/// <summary>
		/// Matrix receiving hits for the tooth in progress; the pitch and topography callbacks both
		/// create and fill it.
		/// </summary>
		private PointsMatrix currentToothData;
		/// <summary>
		/// Hit counter shared across callbacks: pitch pairs odd and even values into one tooth, and
		/// topography turns it into a row and column before resetting it to 0 after each feature.
		/// </summary>
		private int hitNo;
		/// <summary>
		/// Flanks completed for the current tooth in point mode; the tooth is evaluated at 2 when
		/// both flanks are measured, otherwise at 1.
		/// </summary>
		private int measuredFlankNum;
		/// <summary>
		/// In point mode, counts teeth finished so far; in scan mode, counts scan lines of the
		/// current tooth and resets to 0 on a new tooth.
		/// </summary>
		private int indexTopo;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpAlignment;
		private System.Windows.Forms.Label lblAlignmentFile;
		public System.Windows.Forms.TextBox txtAlignmentFile;
		private System.Windows.Forms.Button btnBrowseAln;
		private System.Windows.Forms.GroupBox grpProbe;
		private System.Windows.Forms.Button btnBrowsePrb;
		public System.Windows.Forms.TextBox txtProbeFile;
		private System.Windows.Forms.Label lblProbeFile;
		private System.Windows.Forms.GroupBox grpMotion;
		public System.Windows.Forms.TextBox txtRetractDist;
		public System.Windows.Forms.TextBox txtPrehitDist;
		private System.Windows.Forms.Label lblRetractDist;
		private System.Windows.Forms.Label lblPrehitDist;
		private System.Windows.Forms.OpenFileDialog openFileDlgProbe;
		private System.Windows.Forms.OpenFileDialog openFileDlgAlignment;
		public System.Windows.Forms.Button btnMeasure;
		public System.Windows.Forms.CheckBox chkFlyMode;
		private System.Windows.Forms.Label lblMovementSpeed;
		private System.Windows.Forms.Label lblMeasurementSpeed;
		public System.Windows.Forms.Label lblPrehitUnit;
		public System.Windows.Forms.Label lblRetractUnit;
		private System.Windows.Forms.Label lblPercentTouchSpeed;
		private System.Windows.Forms.Label lblPercentMoveSpeed;
		public System.Windows.Forms.TextBox txtMoveSpeed;
		public System.Windows.Forms.TextBox txtTouchSpeed;
		public System.Windows.Forms.TextBox txtChangeProbeHeight;
		public System.Windows.Forms.Label lblSafeHeight;
		public System.Windows.Forms.Label lblChangeProbeHeight;
		public System.Windows.Forms.TextBox txtClearanceDist;
		private System.Windows.Forms.Label lblClearanceDist;
		public System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Label lblChangePrbHeight;
		public System.Windows.Forms.CheckBox chkMoveOut;
		public System.Windows.Forms.GroupBox grpProgFile;
		private System.Windows.Forms.Button btnBrowseTopoFile;
		public System.Windows.Forms.TextBox txtTopoFile;
		private System.Windows.Forms.Label lblTopoFile;
		private System.Windows.Forms.Button btnBrowsePitchFile;
		public System.Windows.Forms.TextBox txtPitchFile;
		private System.Windows.Forms.Label lblPitchFile;
		private System.Windows.Forms.OpenFileDialog openProgFileDialog;
		public System.Windows.Forms.CheckBox chkAutoEval;
		public System.Windows.Forms.TextBox txtAngleA;
		private System.Windows.Forms.Label lblAngleA;
		public System.Windows.Forms.CheckBox chkUseMultipleTips;
		public System.Windows.Forms.CheckBox chkAnalogProbe;
		public System.Windows.Forms.ComboBox cboScanMode;
		public System.Windows.Forms.Label lblScanMode;
		private System.Windows.Forms.Label lblScanSpeed;
		public System.Windows.Forms.TextBox txtScanSpeed;
		public System.Windows.Forms.ComboBox cboExecMode;

		// Use to decide if master flanks should be measured.
		public bool isMasterFlanksBeingMeasured = true;
		/// <summary>
		/// Default file name field; the methods shown here do not read it.
		/// </summary>
		public string FileName = "MasterGear.dat";
		public System.Windows.Forms.TextBox txtFlyRad;
		public System.Windows.Forms.Label lblFlyRadUnit;
		public System.Windows.Forms.Label lblFlyRad;
		public System.Windows.Forms.Button btnMasterFlankSetting;
		public System.Windows.Forms.CheckBox chkMeasure;
		public System.Windows.Forms.RadioButton rdoOpenPP;
		public System.Windows.Forms.RadioButton rdoCreateNewPP;

		/// <summary>
		/// The caller's FormMain becomes the MDI parent; every handler relies on that cast.
		/// </summary>
		public FormMeasure(FormMain main) : base()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Set after InitializeComponent so the designer layout is in place before the form
			// joins the MDI parent; FormMeasure_Load and every handler cast MdiParent back to
			// FormMain.
			this.MdiParent = main;
		}

		/// <summary>
		/// Win32 lookup by window class; it returns 0 when no matching window exists.
		/// SetPointOnlyMode uses it to find the window that receives keystrokes.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="FindWindow")]
		private static extern int FindWindow(
			string _ClassName,	// address of class name 
			string _WindowName	// address of window name
			);

		/// <summary>
		/// Brings the given window to the front so that SendKeys input reaches it.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern Int32 SetForegroundWindow(Int32 hWnd);
		[DllImport("user32.dll",EntryPoint="SetWindowPos")]
		private static extern long SetWindowPos(
			long hWnd, 
			long hWndInsertAfter, 
			long x, 
			long y, 
			long cx,  
			long cy,  
			long wFlagslong);

		/// <summary>
		/// Designer container; Dispose releases it only on an explicit dispose, not during
		/// finalization.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMeasure));
			this.chkAutoEval = new System.Windows.Forms.CheckBox();
			this.grpProgFile = new System.Windows.Forms.GroupBox();
			this.rdoOpenPP = new System.Windows.Forms.RadioButton();
			this.rdoCreateNewPP = new System.Windows.Forms.RadioButton();
			this.btnBrowsePitchFile = new System.Windows.Forms.Button();
			this.txtPitchFile = new System.Windows.Forms.TextBox();
			this.lblPitchFile = new System.Windows.Forms.Label();
			this.btnBrowseTopoFile = new System.Windows.Forms.Button();
			this.txtTopoFile = new System.Windows.Forms.TextBox();
			this.lblTopoFile = new System.Windows.Forms.Label();
			this.chkMoveOut = new System.Windows.Forms.CheckBox();
			this.grpAlignment = new System.Windows.Forms.GroupBox();
			this.btnBrowseAln = new System.Windows.Forms.Button();
			this.txtAlignmentFile = new System.Windows.Forms.TextBox();
			this.lblAlignmentFile = new System.Windows.Forms.Label();
			this.grpProbe = new System.Windows.Forms.GroupBox();
			this.cboExecMode = new System.Windows.Forms.ComboBox();
			this.txtScanSpeed = new System.Windows.Forms.TextBox();
			this.lblScanSpeed = new System.Windows.Forms.Label();
			this.lblScanMode = new System.Windows.Forms.Label();
			this.cboScanMode = new System.Windows.Forms.ComboBox();
			this.chkAnalogProbe = new System.Windows.Forms.CheckBox();
			this.chkUseMultipleTips = new System.Windows.Forms.CheckBox();
			this.txtAngleA = new System.Windows.Forms.TextBox();
			this.lblAngleA = new System.Windows.Forms.Label();
			this.btnBrowsePrb = new System.Windows.Forms.Button();
			this.txtProbeFile = new System.Windows.Forms.TextBox();
			this.lblProbeFile = new System.Windows.Forms.Label();
			this.grpMotion = new System.Windows.Forms.GroupBox();
			this.txtClearanceDist = new System.Windows.Forms.TextBox();
			this.lblFlyRad = new System.Windows.Forms.Label();
			this.lblFlyRadUnit = new System.Windows.Forms.Label();
			this.txtFlyRad = new System.Windows.Forms.TextBox();
			this.lblPercentMoveSpeed = new System.Windows.Forms.Label();
			this.lblPercentTouchSpeed = new System.Windows.Forms.Label();
			this.lblPrehitUnit = new System.Windows.Forms.Label();
			this.txtMoveSpeed = new System.Windows.Forms.TextBox();
			this.txtTouchSpeed = new System.Windows.Forms.TextBox();
			this.lblMovementSpeed = new System.Windows.Forms.Label();
			this.lblMeasurementSpeed = new System.Windows.Forms.Label();
			this.txtRetractDist = new System.Windows.Forms.TextBox();
			this.txtPrehitDist = new System.Windows.Forms.TextBox();
			this.lblRetractDist = new System.Windows.Forms.Label();
			this.lblPrehitDist = new System.Windows.Forms.Label();
			this.chkFlyMode = new System.Windows.Forms.CheckBox();
			this.lblChangeProbeHeight = new System.Windows.Forms.Label();
			this.lblRetractUnit = new System.Windows.Forms.Label();
			this.txtChangeProbeHeight = new System.Windows.Forms.TextBox();
			this.lblChangePrbHeight = new System.Windows.Forms.Label();
			this.lblClearanceDist = new System.Windows.Forms.Label();
			this.lblSafeHeight = new System.Windows.Forms.Label();
			this.btnMeasure = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openFileDlgProbe = new System.Windows.Forms.OpenFileDialog();
			this.openFileDlgAlignment = new System.Windows.Forms.OpenFileDialog();
			this.btnApply = new System.Windows.Forms.Button();
			this.openProgFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.btnMasterFlankSetting = new System.Windows.Forms.Button();
			this.chkMeasure = new System.Windows.Forms.CheckBox();
			this.grpProgFile.SuspendLayout();
			this.grpAlignment.SuspendLayout();
			this.grpProbe.SuspendLayout();
			this.grpMotion.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkAutoEval
			// 
			this.chkAutoEval.Checked = true;
			this.chkAutoEval.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkAutoEval, "chkAutoEval");
			this.chkAutoEval.Name = "chkAutoEval";
			// 
			// grpProgFile
			// 
			this.grpProgFile.Controls.Add(this.rdoOpenPP);

			this.grpProgFile.Controls.Add(this.rdoCreateNewPP);
			this.grpProgFile.Controls.Add(this.btnBrowsePitchFile);
			this.grpProgFile.Controls.Add(this.txtPitchFile);
			this.grpProgFile.Controls.Add(this.lblPitchFile);
			this.grpProgFile.Controls.Add(this.btnBrowseTopoFile);
			this.grpProgFile.Controls.Add(this.txtTopoFile);
			this.grpProgFile.Controls.Add(this.lblTopoFile);
			resources.ApplyResources(this.grpProgFile, "grpProgFile");
			this.grpProgFile.Name = "grpProgFile";
			this.grpProgFile.TabStop = false;
			// 
			// rdoOpenPP
			// 
			resources.ApplyResources(this.rdoOpenPP, "rdoOpenPP");
			this.rdoOpenPP.Name = "rdoOpenPP";
			this.rdoOpenPP.CheckedChanged += new System.EventHandler(rdoOpenPP_CheckedChanged);
			// 
			// rdoCreateNewPP
			// 
			this.rdoCreateNewPP.Checked = true;
			resources.ApplyResources(this.rdoCreateNewPP, "rdoCreateNewPP");
			this.rdoCreateNewPP.Name = "rdoCreateNewPP";
			this.rdoCreateNewPP.TabStop = true;
			// 
			// btnBrowsePitchFile
			// 
			resources.ApplyResources(this.btnBrowsePitchFile, "btnBrowsePitchFile");
			this.btnBrowsePitchFile.Name = "btnBrowsePitchFile";
			this.btnBrowsePitchFile.Click += new System.EventHandler(this.btnBrowsePitchFile_Click);
			// 
			// txtPitchFile
			// 
			resources.ApplyResources(this.txtPitchFile, "txtPitchFile");
			this.txtPitchFile.Name = "txtPitchFile";
			this.txtPitchFile.Tag = false;
			this.txtPitchFile.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			// 
			// lblPitchFile
			// 
			resources.ApplyResources(this.lblPitchFile, "lblPitchFile");
			this.lblPitchFile.Name = "lblPitchFile";
			// 
			// btnBrowseTopoFile
			// 
			resources.ApplyResources(this.btnBrowseTopoFile, "btnBrowseTopoFile");
			this.btnBrowseTopoFile.Name = "btnBrowseTopoFile";
			this.btnBrowseTopoFile.Click += new System.EventHandler(this.btnBrowseTopoFile_Click);
			// 
			// txtTopoFile
			// 
			resources.ApplyResources(this.txtTopoFile, "txtTopoFile");
			this.txtTopoFile.Name = "txtTopoFile";
			this.txtTopoFile.Tag = false;
			this.txtTopoFile.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			// 
			// lblTopoFile
			// 
			resources.ApplyResources(this.lblTopoFile, "lblTopoFile");
			this.lblTopoFile.Name = "lblTopoFile";
			// 
			// chkMoveOut
			// 
			this.chkMoveOut.Checked = true;
			this.chkMoveOut.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkMoveOut, "chkMoveOut");
			this.chkMoveOut.Name = "chkMoveOut";
			this.chkMoveOut.CheckedChanged += new System.EventHandler(this.chkMoveOut_CheckedChanged);
			// 
			// grpAlignment
			// 
			this.grpAlignment.Controls.Add(this.btnBrowseAln);
			this.grpAlignment.Controls.Add(this.txtAlignmentFile);
			this.grpAlignment.Controls.Add(this.lblAlignmentFile);
			resources.ApplyResources(this.grpAlignment, "grpAlignment");
			this.grpAlignment.Name = "grpAlignment";
			this.grpAlignment.TabStop = false;
			// 
			// btnBrowseAln
			// 
			resources.ApplyResources(this.btnBrowseAln, "btnBrowseAln");
			this.btnBrowseAln.Name = "btnBrowseAln";
			this.btnBrowseAln.Click += new System.EventHandler(this.btnBrowseAln_Click);
			// 
			// txtAlignmentFile
			// 
			resources.ApplyResources(this.txtAlignmentFile, "txtAlignmentFile");
			this.txtAlignmentFile.Name = "txtAlignmentFile";
			this.txtAlignmentFile.Tag = false;
			this.txtAlignmentFile.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			this.txtAlignmentFile.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// lblAlignmentFile
			// 
			resources.ApplyResources(this.lblAlignmentFile, "lblAlignmentFile");
			this.lblAlignmentFile.Name = "lblAlignmentFile";
			// 
			// grpProbe
			// 
			this.grpProbe.Controls.Add(this.cboExecMode);
			this.grpProbe.Controls.Add(this.txtScanSpeed);
			this.grpProbe.Controls.Add(this.lblScanSpeed);
			this.grpProbe.Controls.Add(this.lblScanMode);
			this.grpProbe.Controls.Add(this.cboScanMode);
			this.grpProbe.Controls.Add(this.chkAnalogProbe);
			this.grpProbe.Controls.Add(this.chkUseMultipleTips);
			this.grpProbe.Controls.Add(this.txtAngleA);
			this.grpProbe.Controls.Add(this.lblAngleA);
			this.grpProbe.Controls.Add(this.btnBrowsePrb);
			this.grpProbe.Controls.Add(this.txtProbeFile);
			this.grpProbe.Controls.Add(this.lblProbeFile);
			resources.ApplyResources(this.grpProbe, "grpProbe");
			this.grpProbe.Name = "grpProbe";
			this.grpProbe.TabStop = false;
			// 
			// cboExecMode
			// 
			this.cboExecMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboExecMode, "cboExecMode");
			this.cboExecMode.Items.AddRange(new object[] {
															 resources.GetString("cboExecMode.Items"),
															 resources.GetString("cboExecMode.Items1")});
			this.cboExecMode.Name = "cboExecMode";
			// 
			// txtScanSpeed
			// 
			resources.ApplyResources(this.txtScanSpeed, "txtScanSpeed");
			this.txtScanSpeed.Name = "txtScanSpeed";
			this.txtScanSpeed.Tag = true;
			this.txtScanSpeed.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			this.txtScanSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtScanSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			// 
			// lblScanSpeed
			// 
			resources.ApplyResources(this.lblScanSpeed, "lblScanSpeed");
			this.lblScanSpeed.Name = "lblScanSpeed";
			// 
			// lblScanMode
			// 
			resources.ApplyResources(this.lblScanMode, "lblScanMode");
			this.lblScanMode.Name = "lblScanMode";
			// 
			// cboScanMode
			// 
			this.cboScanMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboScanMode, "cboScanMode");
			this.cboScanMode.Items.AddRange(new object[] {
															 resources.GetString("cboScanMode.Items")});
			this.cboScanMode.Name = "cboScanMode";
			this.cboScanMode.SelectedIndexChanged += new System.EventHandler(this.cboScanMode_SelectedIndexChanged);
			// 
			// chkAnalogProbe
			// 
			resources.ApplyResources(this.chkAnalogProbe, "chkAnalogProbe");
			this.chkAnalogProbe.Name = "chkAnalogProbe";
			this.chkAnalogProbe.CheckedChanged += new System.EventHandler(this.chkAnalogProbe_CheckedChanged);
			// 
			// chkUseMultipleTips
			// 
			resources.ApplyResources(this.chkUseMultipleTips, "chkUseMultipleTips");
			this.chkUseMultipleTips.Name = "chkUseMultipleTips";
			this.chkUseMultipleTips.CheckedChanged += new System.EventHandler(this.chkUseMultipleTips_CheckedChanged);
			// 
			// txtAngleA
			// 
			resources.ApplyResources(this.txtAngleA, "txtAngleA");
			this.txtAngleA.Name = "txtAngleA";
			this.txtAngleA.Tag = true;
			this.txtAngleA.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			this.txtAngleA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtAngleA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			// 
			// lblAngleA
			// 
			resources.ApplyResources(this.lblAngleA, "lblAngleA");
			this.lblAngleA.Name = "lblAngleA";
			// 
			// btnBrowsePrb
			// 
			resources.ApplyResources(this.btnBrowsePrb, "btnBrowsePrb");
			this.btnBrowsePrb.Name = "btnBrowsePrb";
			this.btnBrowsePrb.Click += new System.EventHandler(this.btnBrowsePrb_Click);
			// 
			// txtProbeFile
			// 
			resources.ApplyResources(this.txtProbeFile, "txtProbeFile");
			this.txtProbeFile.Name = "txtProbeFile";
			this.txtProbeFile.Tag = false;
			this.txtProbeFile.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			this.txtProbeFile.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// lblProbeFile
			// 
			resources.ApplyResources(this.lblProbeFile, "lblProbeFile");
			this.lblProbeFile.Name = "lblProbeFile";
			// 
			// grpMotion
			// 
			this.grpMotion.Controls.Add(this.txtClearanceDist);
			this.grpMotion.Controls.Add(this.lblFlyRad);
			this.grpMotion.Controls.Add(this.lblFlyRadUnit);
			this.grpMotion.Controls.Add(this.txtFlyRad);
			this.grpMotion.Controls.Add(this.lblPercentMoveSpeed);
			this.grpMotion.Controls.Add(this.lblPercentTouchSpeed);
			this.grpMotion.Controls.Add(this.lblPrehitUnit);
			this.grpMotion.Controls.Add(this.txtMoveSpeed);
			this.grpMotion.Controls.Add(this.txtTouchSpeed);
			this.grpMotion.Controls.Add(this.chkMoveOut);
			this.grpMotion.Controls.Add(this.lblMovementSpeed);
			this.grpMotion.Controls.Add(this.lblMeasurementSpeed);
			this.grpMotion.Controls.Add(this.txtRetractDist);
			this.grpMotion.Controls.Add(this.txtPrehitDist);
			this.grpMotion.Controls.Add(this.lblRetractDist);
			this.grpMotion.Controls.Add(this.lblPrehitDist);
			this.grpMotion.Controls.Add(this.chkFlyMode);
			this.grpMotion.Controls.Add(this.lblChangeProbeHeight);
			this.grpMotion.Controls.Add(this.lblRetractUnit);
			this.grpMotion.Controls.Add(this.txtChangeProbeHeight);
			this.grpMotion.Controls.Add(this.lblChangePrbHeight);
			this.grpMotion.Controls.Add(this.lblClearanceDist);
			this.grpMotion.Controls.Add(this.lblSafeHeight);
			resources.ApplyResources(this.grpMotion, "grpMotion");
			this.grpMotion.Name = "grpMotion";
			this.grpMotion.TabStop = false;
			// 
			// txtClearanceDist
			// 
			resources.ApplyResources(this.txtClearanceDist, "txtClearanceDist");
			this.txtClearanceDist.Name = "txtClearanceDist";
			this.txtClearanceDist.Tag = true;
			this.txtClearanceDist.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			this.txtClearanceDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtClearanceDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			this.txtClearanceDist.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// lblFlyRad
			// 
			resources.ApplyResources(this.lblFlyRad, "lblFlyRad");
			this.lblFlyRad.Name = "lblFlyRad";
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
			this.txtFlyRad.Tag = true;
			this.txtFlyRad.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			this.txtFlyRad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtFlyRad.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			this.txtFlyRad.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// lblPercentMoveSpeed
			// 
			resources.ApplyResources(this.lblPercentMoveSpeed, "lblPercentMoveSpeed");
			this.lblPercentMoveSpeed.Name = "lblPercentMoveSpeed";
			// 
			// lblPercentTouchSpeed
			// 
			resources.ApplyResources(this.lblPercentTouchSpeed, "lblPercentTouchSpeed");
			this.lblPercentTouchSpeed.Name = "lblPercentTouchSpeed";
			// 
			// lblPrehitUnit
			// 
			resources.ApplyResources(this.lblPrehitUnit, "lblPrehitUnit");
			this.lblPrehitUnit.Name = "lblPrehitUnit";
			// 
			// txtMoveSpeed
			// 
			resources.ApplyResources(this.txtMoveSpeed, "txtMoveSpeed");
			this.txtMoveSpeed.Name = "txtMoveSpeed";
			this.txtMoveSpeed.Tag = true;
			this.txtMoveSpeed.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);			
			this.txtMoveSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtMoveSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			this.txtMoveSpeed.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// txtTouchSpeed
			// 
			resources.ApplyResources(this.txtTouchSpeed, "txtTouchSpeed");
			this.txtTouchSpeed.Name = "txtTouchSpeed";
			this.txtTouchSpeed.Tag = true;
			this.txtTouchSpeed.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);			
			this.txtTouchSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtTouchSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			this.txtTouchSpeed.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// lblMovementSpeed
			// 
			resources.ApplyResources(this.lblMovementSpeed, "lblMovementSpeed");
			this.lblMovementSpeed.Name = "lblMovementSpeed";
			// 
			// lblMeasurementSpeed
			// 
			resources.ApplyResources(this.lblMeasurementSpeed, "lblMeasurementSpeed");
			this.lblMeasurementSpeed.Name = "lblMeasurementSpeed";
			// 
			// txtRetractDist
			// 
			resources.ApplyResources(this.txtRetractDist, "txtRetractDist");
			this.txtRetractDist.Name = "txtRetractDist";
			this.txtRetractDist.Tag = true;
			this.txtRetractDist.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);
			this.txtRetractDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtRetractDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			this.txtRetractDist.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// txtPrehitDist
			// 
			resources.ApplyResources(this.txtPrehitDist, "txtPrehitDist");
			this.txtPrehitDist.Name = "txtPrehitDist";
			this.txtPrehitDist.Tag = true;
			this.txtPrehitDist.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);			
			this.txtPrehitDist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsReal_KeyDown);
			this.txtPrehitDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			this.txtPrehitDist.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// lblRetractDist
			// 
			resources.ApplyResources(this.lblRetractDist, "lblRetractDist");
			this.lblRetractDist.Name = "lblRetractDist";
			// 
			// lblPrehitDist
			// 
			resources.ApplyResources(this.lblPrehitDist, "lblPrehitDist");
			this.lblPrehitDist.Name = "lblPrehitDist";
			// 
			// chkFlyMode
			// 
			this.chkFlyMode.Checked = true;
			this.chkFlyMode.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkFlyMode, "chkFlyMode");
			this.chkFlyMode.Name = "chkFlyMode";
			this.chkFlyMode.CheckedChanged += new System.EventHandler(this.chkFlyMode_CheckedChanged);
			// 
			// lblChangeProbeHeight
			// 
			resources.ApplyResources(this.lblChangeProbeHeight, "lblChangeProbeHeight");
			this.lblChangeProbeHeight.Name = "lblChangeProbeHeight";
			// 
			// lblRetractUnit
			// 
			resources.ApplyResources(this.lblRetractUnit, "lblRetractUnit");
			this.lblRetractUnit.Name = "lblRetractUnit";
			// 
			// txtChangeProbeHeight
			// 
			resources.ApplyResources(this.txtChangeProbeHeight, "txtChangeProbeHeight");
			this.txtChangeProbeHeight.Name = "txtChangeProbeHeight";
			this.txtChangeProbeHeight.Tag = true;
			this.txtChangeProbeHeight.TextChanged += new System.EventHandler(this.txtMeasParams_TextChanged);			
			this.txtChangeProbeHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMeasParamsRealWithSig_KeyDown);
			this.txtChangeProbeHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeasParams_KeyPress);
			this.txtChangeProbeHeight.Validating += new System.ComponentModel.CancelEventHandler(this.txtMeasParams_Validating);
			// 
			// lblChangePrbHeight
			// 
			resources.ApplyResources(this.lblChangePrbHeight, "lblChangePrbHeight");
			this.lblChangePrbHeight.Name = "lblChangePrbHeight";
			// 
			// lblClearanceDist
			// 
			resources.ApplyResources(this.lblClearanceDist, "lblClearanceDist");
			this.lblClearanceDist.Name = "lblClearanceDist";
			// 
			// lblSafeHeight
			// 
			resources.ApplyResources(this.lblSafeHeight, "lblSafeHeight");
			this.lblSafeHeight.Name = "lblSafeHeight";
			// 
			// btnMeasure
			// 
			resources.ApplyResources(this.btnMeasure, "btnMeasure");
			this.btnMeasure.Name = "btnMeasure";
			this.btnMeasure.Click += new System.EventHandler(this.btnMeasure_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// openFileDlgProbe
			// 
			resources.ApplyResources(this.openFileDlgProbe, "openFileDlgProbe");
			// 
			// openFileDlgAlignment
			// 
			resources.ApplyResources(this.openFileDlgAlignment, "openFileDlgAlignment");
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// openProgFileDialog
			// 
			resources.ApplyResources(this.openProgFileDialog, "openProgFileDialog");
			// 
			// btnMasterFlankSetting
			// 
			resources.ApplyResources(this.btnMasterFlankSetting, "btnMasterFlankSetting");
			this.btnMasterFlankSetting.Name = "btnMasterFlankSetting";
			this.btnMasterFlankSetting.UseVisualStyleBackColor = true;
			this.btnMasterFlankSetting.Click += new System.EventHandler(this.btnMasterFlankSetting_Click);
			// 
			// chkMeasure
			// 
			resources.ApplyResources(this.chkMeasure, "chkMeasure");
			this.chkMeasure.Name = "chkMeasure";
			this.chkMeasure.TabStop = false;
			this.chkMeasure.UseVisualStyleBackColor = true;
			// 
			// FormMeasure
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.chkMeasure);
			this.Controls.Add(this.btnMasterFlankSetting);
			this.Controls.Add(this.chkAutoEval);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.grpProgFile);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpAlignment);
			this.Controls.Add(this.grpProbe);
			this.Controls.Add(this.btnMeasure);
			this.Controls.Add(this.grpMotion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMeasure";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormMeasure_Load);
			this.grpProgFile.ResumeLayout(false);
			this.grpProgFile.PerformLayout();
			this.grpAlignment.ResumeLayout(false);
			this.grpAlignment.PerformLayout();
			this.grpProbe.ResumeLayout(false);
			this.grpProbe.PerformLayout();
			this.grpMotion.ResumeLayout(false);
			this.grpMotion.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Pi divided by 180; multiply degrees by it to get radians.
		/// </summary>
		public static double DEG2RAD = 0.017453292519943295;
		/// <summary>
		/// 180 divided by pi; multiply radians by it to get degrees.
		/// </summary>
		public static double RAD2DEG = 57.29577951308232;	

	
		/// <summary>
		/// Runs ValidateAll once with the Tag values the designer set, so btnMeasure starts
		/// disabled while any required file box still carries false.
		/// </summary>
		private void FormMeasure_Load(object sender, System.EventArgs e)
		{
			this.ValidateAll();
		}

		/// <summary>
		/// Runs on the worker thread started by MeasureBvGear. It creates the report server only if
		/// none is loaded and initializes it only once, so later runs reuse the cached instance.
		/// </summary>
		private void StartPlotSvr()
		{
			FormMain main = (FormMain)this.MdiParent;
			if (!main.isPlotSvrLoaded)
			{
				// svrBevelReport is instance of BevelReportSvr class,and is cached in FormMain
				// because of time overhead
				main.svrBevelReport = new BevelReportServer();
			}
			
			if (!main.isPlotSvrInited)
			{
				main.svrBevelReport.Initialize(System.Windows.Forms.Application.StartupPath);
			}

			// Clearing this flag is what releases the DoEvents wait loop in MeasureBvGear.
			main.isPlotSvrLoading = false;
			main.isPlotSvrLoaded  = true;
			main.isPlotSvrInited  = true;
			btnCancel.Text = "Cancel";
		}


		/// <summary>
		/// Starts the PCDLRN application through late-bound COM creation by ProgID. On failure it
		/// shows the error, sets main.failLoadingPcdmis and leaves the application fields
		/// untouched.
		/// </summary>
		private void StartPcdmis()
		{
			FormMain main = (FormMain)this.MdiParent;

			Type t=null;
			object loader=null;

			//Instantiate the application object and open the file.
			try
			{
				loader = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.Application");
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message);
				main.failLoadingPcdmis = true;
				return;
			}
			// The as cast yields null instead of throwing if the created object does not expose
			// the expected interface.
			main.pcdApplication = loader as PCDLRN.Application;
			main.isPcdmisLoaded=true;
			main.isPcdmisLoading=false;
			// Visibility follows main.isPcdmisVisible rather than a fixed value.
			main.pcdApplication.Visible = main.isPcdmisVisible;
		}

		/// <summary>
		/// Picks four tooth numbers spread a quarter of the gear apart. For 17 teeth, som is 4,
		/// giving 1, 5, 9 and 13. For 3 teeth, som is 0 and all four entries are 1. For 0 teeth
		/// only the first entry is 1 and the rest stay 0.
		/// </summary>
		public int[] CalcTeethNum(int teethNum)
		{
			int[] teethNumbers = new int[4];
			if(teethNum == 0)
			{
				teethNumbers[0] = 1;
				return teethNumbers;
			}
			int som = teethNum / 4;
			teethNumbers[0] = 1;
			teethNumbers[1] = 1 + som;
			teethNumbers[2] = 1 + 2 * som;
			if((1 + 3 * som) <= teethNum)
				teethNumbers[3] = 1 + 3 * som;
			else
				teethNumbers[3] = teethNum;

			return teethNumbers;
		}

		/// <summary>
		/// When the probe box already holds a path, the dialog opens in main.DefProbePath rather
		/// than the file's own folder. RestoreDirectory puts the process working directory back
		/// after the dialog closes.
		/// </summary>
		private void btnBrowsePrb_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			string fileName = this.txtProbeFile.Text;
			if(fileName != "")
			{
				string initDir = main.DefProbePath;
				this.openFileDlgProbe.InitialDirectory = initDir;
				this.openFileDlgProbe.RestoreDirectory = true;
			}
			// The box changes only on OK; its TextChanged handler then trims the text and
			// revalidates.
			if (this.openFileDlgProbe.ShowDialog() == DialogResult.OK)
			{
				this.txtProbeFile.Text = openFileDlgProbe.FileName;
			}
		}

		/// <summary>
		/// Same pattern as the probe browse, using main.DefAlignPath as the starting folder.
		/// </summary>
		private void btnBrowseAln_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			string fileName = this.txtAlignmentFile.Text;
			if(fileName != "")
			{
				string initDir = main.DefAlignPath;
				this.openFileDlgAlignment.InitialDirectory = initDir;
				this.openFileDlgAlignment.RestoreDirectory = true;
			}
			if (this.openFileDlgAlignment.ShowDialog() == DialogResult.OK)
			{
				this.txtAlignmentFile.Text = openFileDlgAlignment.FileName;
			}
		}

		/// <summary>
		/// Restores the registry settings through main.SetCurrentRegistrySettings and clears the
		/// status label. It then closes this form and any open reference point dialogs, and clears
		/// main's reference so the measure dialog can be opened again.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			main.SetCurrentRegistrySettings(main.pcdApplication, false);
			main.lblMessage.Text = "";
			
			this.Close();
			// The 3-by-3 dialog is closed only while master flanks are flagged for measurement;
			// the two-reference dialog is closed whenever it exists.
			if(isMasterFlanksBeingMeasured)
			{
				if(frmManual3By3 != null)
				{
					frmManual3By3.Close();
				}
			}
			if (frmTwoRefPoints != null)
			{
				frmTwoRefPoints.Close();
			}
			
			// Both main fields are cleared after Close, so main no longer treats this dialog as
			// open.
			main.isMeasureDlgOpened = false;
			main.frmMeasure = null;
		}

		/// <summary>
		/// Turns on point-only mode. For versions from 4.3 it sets the part program setting
		/// directly. Below 4.3 it drives the application's window with keystrokes, so the window
		/// must be found and in front.
		/// </summary>
		public void SetPointOnlyMode()
		{
			FormMain main = (FormMain)this.MdiParent;
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("Call SetPointOnlyMode()");
			double pcdVersion = main.GetPCDVersion();
			
			if(pcdVersion < 4.3)
			{
				int hWnd=0;
				// If the window class is not found hWnd stays 0 and the keystrokes go to whatever
				// window has focus.
				hWnd=FindWindow("RalraNoriatesIncPC-DMISWndclass",null);
				SetForegroundWindow(hWnd);
				if (pcdVersion <= 3.7) //3.7 does not contain the 'Scan Mode' combo
				{
					// Each loop pumps the message queue 100000 times between keystrokes, giving
					// the target window time to handle the previous key before the next one
					// arrives.
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					// Sends F5, seven Tabs, four Down arrows, Space and Enter blind. The sequence
					// depends on the dialog's exact control order and has no check that each key
					// landed.
					SendKeys.SendWait("{F5}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait("{TAB 7}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait("{DOWN 4}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait(" ");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait("{ENTER}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
				}
				else
				{
					// Same key sequence as above except four Tabs instead of seven.
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait("{F5}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait("{TAB 4}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait("{DOWN 4}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait(" ");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SendKeys.SendWait("{ENTER}");
					for(int i = 0; i < 100000; i++)
					{
						System.Windows.Forms.Application.DoEvents();
					}
				}

			}
			else
				this.actPartProgram.PartProgramSettings.PointOnlyMode = 1;
		}

		/// <summary>
		/// Marks the feature type as needed on the analysis object and then runs CalcDev. This
		/// method only ever sets these flags and never clears them, so a flag set by an earlier
		/// call is still set for later ones.
		/// </summary>
		private void Analyze(Analysis evaBevel, FeatType type)
		{
			switch(type)
			{
				case FeatType.Topography:
				{
					evaBevel.IsTopographyNeeded = true;
					break;
				}
				case FeatType.Pitch:
				{
					evaBevel.IsPitchNeeded = true;
					break;
				}
				default:
					break;
			}

			evaBevel.CalcDev();
		}

		/// <summary>
		/// Builds topography reports for one tooth position; callers pass the tooth's index, and
		/// pass -1 after the last tooth to get the summary report. The pitch case ignores index.
		/// </summary>
		private void CreateReport(Analysis evaBevel, FeatType type, int index)
		{
			FormMain main = (FormMain) this.MdiParent;
			switch(type)
			{
				case FeatType.Topography:
				{
					main.svrBevelReport.CreateReports(evaBevel.bvMeasure.bvGear, 
						evaBevel.plotInfo,
						evaBevel.bvMeasure.measFeatures.featTopograph,
						index);
					break;
				}
				case FeatType.Pitch:
				{
					main.svrBevelReport.CreateReports(evaBevel.bvMeasure.bvGear, 
						evaBevel.plotInfo,
						evaBevel.bvMeasure.measFeatures.featPitch);
					break;
				}
				default:
					break;
			}//end switch
			
		}

		/// <summary>
		/// Same reports as the overload above, but the topography call passes no tooth index.
		/// </summary>
		private void CreateReport(Analysis evaBevel, FeatType type)
		{
			FormMain main = (FormMain) this.MdiParent;
			switch(type)
			{
				case FeatType.Topography:
				{
					
					main.svrBevelReport.CreateReports(evaBevel.bvMeasure.bvGear, 
						evaBevel.plotInfo,
						evaBevel.bvMeasure.measFeatures.featTopograph);
					break;
				}
				case FeatType.Pitch:
				{
					main.svrBevelReport.CreateReports(evaBevel.bvMeasure.bvGear, 
						evaBevel.plotInfo,
						evaBevel.bvMeasure.measFeatures.featPitch);
					break;
				}
				default:
					break;
			}//end switch
			
		}

		/// <summary>
		/// Runs a full measurement with the parameters stored by btnApply_Click. It asks before
		/// going on when the clearance height is below the master flank's reference height. It then
		/// measures reference points, readies the report server, and runs topography and pitch only
		/// when each feature's MeasureNow is set.
		/// </summary>
		private void MeasureBvGear()
		{
			FormMain main = (FormMain) this.MdiParent;
			BevelGear bvGear = (BevelGear)main.bevelGears[0];
			// The Z of the last-row, last-column nominal point is taken as each flank's reference
			// height; with a 3-by-3 flank that is element [2, 2].
			double maxConvexZ = bvGear.MasterFlk.NominalPointsMatrix.ConvexPoints[bvGear.MasterFlk.NominalPointsMatrix.CV_Rows - 1, bvGear.MasterFlk.NominalPointsMatrix.CV_Columns - 1].Z;
			double maxConcaveZ = bvGear.MasterFlk.NominalPointsMatrix.ConcavePoints[bvGear.MasterFlk.NominalPointsMatrix.CC_Rows - 1, bvGear.MasterFlk.NominalPointsMatrix.CC_Columns - 1].Z;
			double maxZ = Math.Max(maxConvexZ, maxConcaveZ);
			string zmsg;
			// Example: a change probe height of 40 against a highest Z of 45 triggers the
			// question; answering No stops the run before anything is measured.
			if(main.mesBevel.measParams.ChangeProbeHeight < maxZ)
			{
				zmsg = string.Format("Clearance height that you specified is too small, it could cause crash. Continue to measure?", maxZ);
				if(MessageBox.Show(zmsg, "Question", MessageBoxButtons.YesNo) == DialogResult.No)
					return;
			}
			bool isConvex = bvGear.BasicParams.IsConvexOnRightSide;
			// Message and caption text come from the Gear.strings resources embedded in this
			// assembly.
			ResourceManager resManager = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			// Both features are handed over again here because Apply may not have been pressed
			// after they changed.
			main.mesBevel.measFeatures.featPitch = this.featPitch;
			main.mesBevel.measFeatures.featTopograph = this.featTopograph;

			DialogResult QuerySelect;

			QuerySelect = MessageBox.Show(resManager.GetString("ReadyToMeasureDCC"), resManager.GetString("Execution"), 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

			// Cancel leaves everything as it was; no program has been closed yet at this point.
			if(QuerySelect == DialogResult.Cancel)
			{
				return;
			}

			// close all the part programs that were used for alignment.
			main.pcdApplication.PartPrograms.CloseAll();

			
			//************** begin to measure tip diameter, convex points and concave points ********************

			this.firstTipName = this.currentTipName;
			// A false result stops the whole run before the report server starts; only success
			// marks the main document dirty.
			if(this.MeasureRefPoints())
				main.isDirty = true;
			else
			{
				if(main.bCreateLogFile)
					main.logWriter.WriteLine("\t\tMeasureRefPoints() return FALSE");
				return;
			}
			
			if(main.bCreateLogFile)
			{	
				main.logWriter.WriteLine("\t\tMeasureRefPoints() return TRUE");
				main.logWriter.WriteLine(" ");
			}

			// The tip name is copied into the gear after MeasureRefPoints returns, since that call
			// can update currentTipName.
			bvGear.RefTipName = this.currentTipName;
			main.mesBevel.MeasDataTime = DateTime.Now.ToString();

			// no matter whether topo are measured or not, plot server must be called,
			// because setRangeData() is in the plot server, otherwise plottings are
			// out of range.

			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\tBegin to start Plot Server.");
			// The flag is raised before the thread starts, so the wait loop below cannot see a
			// false value left over from an earlier run and fall through early.
			main.isPlotSvrLoading = true;
			
			ThreadStart msgStartSvr=new ThreadStart(StartPlotSvr);
			Thread startSvr=new Thread(msgStartSvr);
			startSvr.Start();
			
			// Spins on DoEvents so the UI keeps painting while StartPlotSvr runs on its thread;
			// the loop ends only when that method clears isPlotSvrLoading.
			while (main.isPlotSvrLoading)
			{
				System.Windows.Forms.Application.DoEvents();
			}		

			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\tPlot server is ready");

			// Check to see if topograph measurement is selected  
			if(main.mesBevel.measFeatures.featTopograph.MeasureNow)			
			{
				if(main.bCreateLogFile)
					main.logWriter.WriteLine("\tAbout to call MeasureTopography().");
				// On failure the run stops before pitch: open programs are closed, the topography
				// result is marked as not measured, and the scan tooth counter is reset.
				if (!MeasureTopography())
				{
					main.pcdApplication.PartPrograms.CloseAll();
					main.lblMessage.Text = "";
					main.mesBevel.IsTopographyMeasured = false;
					this.currentToothIndex = 0;
					main.isDirty = true;
					return;
				}
			}
			
			
			if(main.mesBevel.measFeatures.featPitch.MeasureNow)
			{
				if(main.bCreateLogFile)
					main.logWriter.WriteLine("\tAbout to call MeasurePitch().");
				// A pitch failure clears the pitch result the same way; topography data from this
				// run stays as it was.
				if (!MeasurePitch())
				{
					main.pcdApplication.PartPrograms.CloseAll();

					main.mesBevel.IsPitchMeasured = false;
					main.lblMessage.Text = "";
					main.isDirty = true;
					return;
				}
			}
			// The item tree is rebuilt only after both steps succeed.
			main.ClearTree();
			main.UpdateItemsTree();

		}
		
		/// <summary>
		/// Returns the machine named CMM1 or null. The Machines collection is indexed from 1, so
		/// the loop runs from 1 through Count.
		/// </summary>
		private PCDLRN.Machine GetActiveMachine(PCDLRN.Application app)
		{
			if(app == null || app.Machines == null || app.Machines.Count <= 0)
				return null;
			PCDLRN.Machine machine = null;
			int machCount = app.Machines.Count;
			for(int i = 1; i <= app.Machines.Count; i++)
			{
				machine = app.Machines.Item(i);
				if(machine.Name == "CMM1")
					return machine;
			}
			return null;
		}

		/// <summary>
		/// Sign test of the normal against the position in the XY plane. Example: point (1, 0) with
		/// normal (0, 1) gives 0*0 - 1*1 = -1, so the point counts as left.
		/// </summary>
		private bool IsPointOnLeftFlank(DrarenoBevelPoint point)
		{
			return (point.I*point.Y - point.J*point.X < 0);
		}
		
		/// <summary>
		/// Both positions are flattened to the XY plane and normalized, so only the Z of the cross
		/// product carries the turning direction. A positive Z returns false; zero or negative
		/// returns true.
		/// </summary>
		private bool IsInClockwise(DrarenoBevelPoint point1, DrarenoBevelPoint point2)
		{
			double[] v1 = new double[3];
			double[] v2 = new double[3];
			v1[0] = point1.X;
			v1[1] = point1.Y;
			v1[2] = 0;
			v2[0] = point2.X;
			v2[1] = point2.Y;
			v2[2] = 0;
			GearMath.Normalize(ref v1);
			GearMath.Normalize(ref v2);
			//cross product of v2 and v1
			GearMath.Cross(ref v1, v2);
			GearMath.Normalize(ref v1);
			if(v1[2] > 0)
				return false;
			return true;
		}
		/// <summary>
		/// Rotates a direction from machine to part coordinates in place. Two PointData COM objects
		/// are created per call.
		/// </summary>
		private void MachineToPart(ref Vector vector, PCDLRN.DmisMatrix Matrix)
		{
			Type t= null;
			object loader = null;
			loader = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.PointData");
			PCDLRN.PointData pnt = loader as PCDLRN.PointData;
			pnt.X = vector.I;
			pnt.Y = vector.J;
			pnt.Z = vector.K;
			// The direction is passed through the X, Y and Z of a PointData because the transform
			// works on point data. The transformed origin is taken off, so only the rotation acts,
			// and the result is then renormalized to unit length.
			Matrix.TransformDataForward(ref pnt, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, PCDLRN.ENUM_PLANE_TYPE.DMIS_XYPLANE);
			// Transforming the origin gives the translation on its own, so subtracting it leaves
			// only the rotated direction.
			PCDLRN.PointData org = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.PointData") as PCDLRN.PointData;
			org.X = 0;
			org.Y = 0;
			org.Z = 0;
			Matrix.TransformDataForward(ref org, ENUM_TRANSFORMATION_TYPES.DMIS_MATRIX_ROTANDXLATE, PCDLRN.ENUM_PLANE_TYPE.DMIS_XYPLANE);
			vector.I = pnt.X - org.X;
			vector.J = pnt.Y - org.Y;
			vector.K = pnt.Z - org.Z;
			vector.Normalize();
			
		}
		
		/// <summary>
		/// The dialog always works on the first gear in main.bevelGears.
		/// </summary>
		private BevelGear GetCurrentGear()
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = (BevelGear)main.bevelGears[0];
			return bvGear;
		}
		/// <summary>
		/// Example: a path ending in gear.v2.aln has the name gear.v2.aln, and splitting into at
		/// most two parts at the first dot returns gear. Only text before the first dot is kept,
		/// not text before the last extension.
		/// </summary>
		private string GetFileNameFromFull(string FullName)
		{
			// GetFileNameFromFull() is used to get file name without extension.
			char[] separator={'.'};
			System.IO.FileInfo fileInfo =new System.IO.FileInfo(FullName);
			string[] grabAssignment=fileInfo.Name.Split(separator,2);
			string fileName = grabAssignment[0];
			return fileName;
		}

		/// <summary>
		/// Refresh repaints the label at once, so the message shows even while the UI thread stays
		/// busy.
		/// </summary>
		private void ShowMessageInPanel(string msg)
		{
			FormMain main = (FormMain)this.MdiParent;
			main.lblMessage.Text = msg;
			main.lblMessage.Refresh();
		}

		/// <summary>
		/// Compares names in upper case, so tip names match regardless of case. An empty list
		/// returns false, and any item that is not a ProbeTip throws on the cast.
		/// </summary>
		private bool CheckTipValid(string TipName, System.Collections.ArrayList TipList)
		{
			string tipNameUp = TipName.ToUpper();
			for(int i = 0; i < TipList.Count; i++)
			{
				ProbeTip tempTip = (ProbeTip) TipList[i];
				string tempTipName = tempTip.Name.ToUpper();
				if(tempTipName == tipNameUp)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Runs the wrapped part program and clears main.isExecuting only after Execute returns.
		/// </summary>
		private void ExecutingPartProgram()
		{
			FormMain main = (FormMain)this.MdiParent;
			prtWrapper.Execute();
			main.isExecuting = false;
		}
		
		/// <summary>
		/// Assigns a tip to the single [0, 0] point of each flank per pitch tooth. Multi-tip mode
		/// lets each point pick its tip through CalcBestTip; otherwise the first tip is used.
		/// TipList[0] is read in both modes, so an empty list throws.
		/// </summary>
		public void AssignTipForPitch(ref Pitch pitch, System.Collections.ArrayList TipList, bool isUsingSingleTip)
		{
			FormMain main= (FormMain)this.MdiParent;
			int teethNum = ((BevelGear)main.bevelGears[0]).BasicParams.ToothNum;
			bool isConvexOnRightSide = ((BevelGear)main.bevelGears[0]).BasicParams.IsConvexOnRightSide;
			DrarenoBevelPoint[,] convexPoints, concavePoints;
			DrarenoBevelPoint drarenoBevelPoint;
			ProbeTip singleTip = (ProbeTip) TipList[0];
			for(int i = 0; i < pitch.NominalData.Count; i++)
			{
				PointsMatrix pointsMatrix = (PointsMatrix) pitch.NominalData[i];
				convexPoints = pointsMatrix.ConvexPoints;
				concavePoints = pointsMatrix.ConcavePoints;
				drarenoBevelPoint = convexPoints[0, 0];
				if(!isUsingSingleTip)
					drarenoBevelPoint.CalcBestTip(TipList, teethNum, isConvexOnRightSide);
				else
					drarenoBevelPoint.Tip = singleTip;
				drarenoBevelPoint = concavePoints[0, 0];
				if(!isUsingSingleTip)
					drarenoBevelPoint.CalcBestTip(TipList, teethNum, isConvexOnRightSide);
				else
					drarenoBevelPoint.Tip = singleTip;
			}
		}
		/// <summary>
		/// Same tip rule as the pitch version, but applied to every convex and concave point of
		/// each measured master flank matrix, walking rows and columns from the matrix's own sizes.
		/// </summary>
		public void AssignTipForMasterFlank(ref MasterFlank master, System.Collections.ArrayList TipList, bool isUsingSingleTip)
		{
			FormMain main= (FormMain)this.MdiParent;
			int teethNum = ((BevelGear)main.bevelGears[0]).BasicParams.ToothNum;
			bool isConvexOnRightSide = ((BevelGear)main.bevelGears[0]).BasicParams.IsConvexOnRightSide;
			DrarenoBevelPoint[,] convexPoints, concavePoints;
			DrarenoBevelPoint drarenoBevelPoint;
			ProbeTip singleTip = (ProbeTip) TipList[0];
			for(int i = 0; i < master.MeasuredData.Count; i++)
			{
				PointsMatrix pointsMatrix = (PointsMatrix) master.MeasuredData[i];
				convexPoints = pointsMatrix.ConvexPoints;
				concavePoints = pointsMatrix.ConcavePoints;
				for(int r = 0; r < pointsMatrix.CV_Rows; r++)
				{
					for(int c = 0; c < pointsMatrix.CV_Columns; c++)
					{
						drarenoBevelPoint = convexPoints[r, c];
						if(!isUsingSingleTip)
							drarenoBevelPoint.CalcBestTip(TipList, teethNum, isConvexOnRightSide);
						else
							drarenoBevelPoint.Tip = singleTip;
					}
				}
				for(int r = 0; r < pointsMatrix.CC_Rows; r++)
				{
					for(int c = 0; c < pointsMatrix.CC_Columns; c++)
					{
						drarenoBevelPoint = concavePoints[r, c];
						if(!isUsingSingleTip)
							drarenoBevelPoint.CalcBestTip(TipList, teethNum, isConvexOnRightSide);
						else
							drarenoBevelPoint.Tip = singleTip;
					}
				}
			}
		}
		/// <summary>
		/// Same rule over every point of each nominal topography matrix. AssignTipObjToMeasTopo
		/// later copies these tips to the measured points.
		/// </summary>
		public void AssignTipForTopo(ref Topograph topo, System.Collections.ArrayList TipList, bool isUsingSingleTip)
		{
			FormMain main= (FormMain)this.MdiParent;
			int teethNum = ((BevelGear)main.bevelGears[0]).BasicParams.ToothNum;
			bool isConvexOnRightSide = ((BevelGear)main.bevelGears[0]).BasicParams.IsConvexOnRightSide;
			DrarenoBevelPoint[,] convexPoints, concavePoints;
			DrarenoBevelPoint drarenoBevelPoint;
			ProbeTip singleTip = (ProbeTip) TipList[0];
			for(int i = 0; i < topo.NominalData.Count; i++)
			{
				PointsMatrix pointsMatrix = (PointsMatrix) topo.NominalData[i];
				convexPoints = pointsMatrix.ConvexPoints;
				concavePoints = pointsMatrix.ConcavePoints;
				for(int r = 0; r < pointsMatrix.CV_Rows; r++)
				{
					for(int c = 0; c < pointsMatrix.CV_Columns; c++)
					{
						drarenoBevelPoint = convexPoints[r, c];
						if(!isUsingSingleTip)
							drarenoBevelPoint.CalcBestTip(TipList, teethNum, isConvexOnRightSide);
						else
							drarenoBevelPoint.Tip = singleTip;
					}
				}
				for(int r = 0; r < pointsMatrix.CC_Rows; r++)
				{
					for(int c = 0; c < pointsMatrix.CC_Columns; c++)
					{
						drarenoBevelPoint = concavePoints[r, c];
						if(!isUsingSingleTip)
							drarenoBevelPoint.CalcBestTip(TipList, teethNum, isConvexOnRightSide);
						else
							drarenoBevelPoint.Tip = singleTip;
					}
				}
			}
		}

		/// <summary>
		/// Measured and nominal matrices are paired by position t, so NominalData needs at least as
		/// many entries as MeasuredData. Loop bounds come from the feature's line and column
		/// counts, and the flank choice comes from main's topography feature rather than from topo.
		/// </summary>
		private void AssignTipObjToMeasTopo(ref Topograph topo)
		{
			// copies the tips of the nominal points to the measured points
			FormMain main = (FormMain)this.MdiParent;
			System.Collections.ArrayList nominalData = topo.NominalData;
			System.Collections.ArrayList measuredData = topo.MeasuredData;
			ProbeTip tip = null;
			PointsMatrix nomMatrix = null;
			PointsMatrix measMatrix = null;
			DrarenoBevelPoint[,] nomConvex = null;
			DrarenoBevelPoint[,] nomConcave = null;
			DrarenoBevelPoint[,] measConvex = null;
			DrarenoBevelPoint[,] measConcave = null;
			for(int t = 0; t < topo.MeasuredData.Count; t++)
			{
				nomMatrix = (PointsMatrix)nominalData[t];
				measMatrix = (PointsMatrix)measuredData[t];
				if(main.mesBevel.measFeatures.featTopograph.Flank == FlankMode.Both || main.mesBevel.measFeatures.featTopograph.Flank == FlankMode.Convex)
				{
					nomConvex = nomMatrix.ConvexPoints;
					measConvex = measMatrix.ConvexPoints;
					for(int r = 0; r < topo.ConvexLinesNum; r++)
					{
						for(int c = 0; c < topo.ConvexColumnsNum; c++)
						{
							// Each measured point gets a new ProbeTip built from the nominal tip's
							// name, direction and diameter, so the two points do not share one tip
							// object.
							Vector tipDir = (Vector)nomConvex[r, c].Tip;
							tip = new ProbeTip(nomConvex[r, c].Tip.Name, tipDir.I, tipDir.J, tipDir.K, nomConvex[r, c].Tip.Diameter);
							measConvex[r, c].Tip = tip;
						}
					}
				}
				if(main.mesBevel.measFeatures.featTopograph.Flank == FlankMode.Both || main.mesBevel.measFeatures.featTopograph.Flank == FlankMode.Concave)
				{
					nomConcave = nomMatrix.ConcavePoints;
					measConcave = measMatrix.ConcavePoints;
					for(int r = 0; r < topo.ConcaveLinesNum; r++)
					{
						for(int c = 0; c < topo.ConcaveColumnsNum; c++)
						{
							Vector tipDir = (Vector)nomConcave[r, c].Tip;
							tip = new ProbeTip(nomConcave[r, c].Tip.Name, tipDir.I, tipDir.J, tipDir.K, nomConcave[r, c].Tip.Diameter);
							measConcave[r, c].Tip = tip;
						}
					}
				}
			}
		}

		/// <summary>
		/// Pitch counterpart of AssignTipObjToMeasTopo: only the [0, 0] point of each flank is
		/// copied, and both flanks are always handled.
		/// </summary>
		private void AssignTipObjToMeasPitch(ref Pitch pitch)
		{
			// copies the tips of the nominal points to the measured points
			System.Collections.ArrayList nominalData = pitch.NominalData;
			System.Collections.ArrayList measuredData = pitch.MeasuredData;
			ProbeTip tip = null;
			PointsMatrix nomMatrix = null;
			PointsMatrix measMatrix = null;
			DrarenoBevelPoint[,] nomConvex = null;
			DrarenoBevelPoint[,] nomConcave = null;
			DrarenoBevelPoint[,] measConvex = null;
			DrarenoBevelPoint[,] measConcave = null;
			for(int t = 0; t < pitch.MeasuredData.Count; t++)
			{
				nomMatrix = (PointsMatrix)nominalData[t];
				measMatrix = (PointsMatrix)measuredData[t];
				nomConvex = nomMatrix.ConvexPoints;
				nomConcave = nomMatrix.ConcavePoints;
				measConvex = measMatrix.ConvexPoints;
				measConcave = measMatrix.ConcavePoints;

				Vector convexDir = (Vector)nomConvex[0, 0].Tip;
				tip = new ProbeTip(nomConvex[0, 0].Tip.Name, convexDir.I, convexDir.J, convexDir.K, nomConvex[0, 0].Tip.Diameter);
				measConvex[0, 0].Tip = tip;

				Vector concaveDir = (Vector)nomConcave[0, 0].Tip;
				tip = new ProbeTip(nomConcave[0, 0].Tip.Name, concaveDir.I, concaveDir.J, concaveDir.K, nomConcave[0, 0].Tip.Diameter);
				measConcave[0, 0].Tip = tip;
			}
		}

		/// <summary>
		/// Finds a clearance point outside the measured point, away from the gear's cone. Example:
		/// point (3, 4, 10), apex Z 20, half angle 45, clearance 2, tip diameter 4. Cone radius is
		/// 10, radius is 5, offset is 2 + 2 + 5*0.7071 = 7.536. The new radius is 5 + 7.536*0.7071
		/// = 10.33, giving X 6.20, Y 8.26 and Z 15.33.
		/// </summary>
		private DrarenoBevelPoint CalcClearPoint(DrarenoBevelPoint measPoint, double zCoordConeApex, double halfConeAngle, double clearanceDist, double prbDia)
		{
			DrarenoBevelPoint clearPoint;
			double halfAngleRad = halfConeAngle * Math.PI / 180;
			double polarAngle;
			double x = measPoint.X;
			double y = measPoint.Y;

			// polar angle of the point in the XY plane, 0..360 degrees
			polarAngle = Math.Atan(Math.Abs(y / x));
			polarAngle = polarAngle * 180 / Math.PI;
			if(y > 0 && x < 0)
				polarAngle = 180 - polarAngle;
			if(y < 0 && x < 0)
				polarAngle = 180 + polarAngle;
			if(y < 0 && x > 0)
				polarAngle = 360 - polarAngle;
			polarAngle = polarAngle * Math.PI / 180;

			double coneRadius = (zCoordConeApex - measPoint.Z) * Math.Tan(halfAngleRad);
			double radius = Math.Sqrt(x * x + y * y);
			// The offset adds clearance, tip radius and the radial gap to the cone projected onto
			// the cone's slant.
			double offset = clearanceDist + prbDia / 2 + (coneRadius - radius) * Math.Cos(halfAngleRad);
			double clearX = (radius + offset * Math.Cos(halfAngleRad)) * Math.Cos(polarAngle);
			double clearY = (radius + offset * Math.Cos(halfAngleRad)) * Math.Sin(polarAngle);
			double clearZ = measPoint.Z + offset * Math.Sin(halfAngleRad);

			// The direction, row and column are zero; only position, orientation and tooth number
			// are taken from the measured point.
			clearPoint = new DrarenoBevelPoint(clearX, clearY, clearZ, 0, 0, 0, 0, 0, 
				PointType.Clearance, measPoint.Orientation, measPoint.ToothNo);
			return clearPoint;
		}

		/// <summary>
		/// Handles each command added during the manual nine-point step. Each new feature is
		/// renamed CV_n or CC_n, its hit is read in the alignment named after the alignment file,
		/// and a row is added to the 3-by-3 dialog's list. After nine points the handler moves to
		/// the second flank; after nine more it enables Done.
		/// </summary>
		private void actPartProgramStep1_OnAddObject(PCDLRN.Command Command) 
		{

			FormMain main = (FormMain)this.MdiParent;
			PCDLRN.FeatCmd featCmd = Command.FeatureCommand;
			string Pname;
			
			PCDLRN.PointData ppp1 = null;
			PCDLRN.PointData ppp2 = null;
			//get the file name without extension for alignment file
			System.IO.FileInfo fileInfoToAlign =new System.IO.FileInfo(this.txtAlignmentFile.Text);
            string fileName =fileInfoToAlign.Name;
			char[] separator={'.'};
			string[] grabAssignment=fileName.Split(separator,2);
			string fileToAlignName = grabAssignment[0];
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\tactPartProgramStep1_OnAddObject() is called." +
					"Command tID = {0}, Command Type = {1}", Command.ID, Command.Type.ToString());

			if(Command.IsFeature)
			{
				// Once Done is enabled, further features are ignored and not counted.
				if(this.frmManual3By3.btnDone.Enabled)
					return;
				
				this.PointCount = this.PointCount + 1;									
					
				this.frmManual3By3.txtPointNumber.Text = PointCount.ToString();
					// Only PointCount == 1 is guarded by this if, so the active tip name is taken
					// only at the first point of the first flank.
					if(MasterFlankType == 0)
					if(PointCount == 1)
					{
							this.currentTipName = frmManual3By3.cboActiveTip.Text;
					}
					// When convex is not on the right side, the first flank collected is convex;
					// otherwise the first is concave.
					if(!((BevelGear)main.bevelGears[0]).BasicParams.IsConvexOnRightSide)
					{
						if(MasterFlankType == 0)
						{
							Pname = "CV_" + PointCount.ToString();
							
							frmManual3By3.lblFlankType.Text = "CONVEX FLANK:";
						}
						else
						{
							Pname = "CC_" + PointCount.ToString();
							
							frmManual3By3.lblFlankType.Text = "CONCAVE FLANK:";
						}
					}
					else
					{
						if(MasterFlankType == 0)
						{
							Pname = "CC_" + PointCount.ToString();
							
							frmManual3By3.lblFlankType.Text = "CONCAVE FLANK:";
						}
						else
						{
							Pname = "CV_" + PointCount.ToString();
							
							frmManual3By3.lblFlankType.Text = "CONVEX FLANK:";
						}
					}
					// Renaming the feature gives the part program point names from which the flank
					// and order can be read back.
					featCmd.ID = Pname;					
					ppp1 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT,
						FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, fileToAlignName + ":" + fileToAlignName, PCDLRN.ENUM_PLANE_TYPE.DMIS_XYPLANE);
					ppp2 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
						FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, fileToAlignName + ":" + fileToAlignName, PCDLRN.ENUM_PLANE_TYPE.DMIS_XYPLANE);
					
					System.Windows.Forms.ListViewItem item = new ListViewItem(PointCount.ToString());
					
					if(Pname.IndexOf("CV") != -1)
						item.SubItems.Add("CV");
					else
						item.SubItems.Add("CC");
					item.SubItems.Add(string.Format("{0:F4}", ppp1.X));
					item.SubItems.Add(string.Format("{0:F4}", ppp1.Y));
					item.SubItems.Add(string.Format("{0:F4}", ppp1.Z));
					item.SubItems.Add(string.Format("{0:F4}", ppp2.I));
					item.SubItems.Add(string.Format("{0:F4}", ppp2.J));
					item.SubItems.Add(string.Format("{0:F4}", ppp2.K));
					this.frmManual3By3.listVwPointData.Items.Add(item);

					// The first flank switches to the second at nine points. The second flank
					// enables Done and leaves PointCount at 9, so later features are ignored by
					// the check above.
					if(PointCount == 9)
					{
						if(MasterFlankType == 0)
						{
							this.PointCount = 0;
							this.frmManual3By3.txtPointNumber.Text = "0";
							MasterFlankType = 1;
							if(!((BevelGear)main.bevelGears[0]).BasicParams.IsConvexOnRightSide)
							{
								frmManual3By3.lblFlankType.Text = "CONCAVE FLANK:";
							}
							else
							{
								this.frmManual3By3.lblFlankType.Text = "CONVEX FLANK:";
							}

						}
						else
						{
							frmManual3By3.btnDone.Enabled = true;
						}
					}
				
			}
		}

		/// <summary>
		/// An empty box turns orange and has its Tag set to false; any text restores the window
		/// colour. ValidateAll then recomputes btnMeasure.
		/// </summary>
		private void txtMeasParams_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			
			if (txtBox.Text.Length == 0)
			{
				txtBox.BackColor = Color.Orange;
				txtBox.Tag       = false;
			}
			else
			{
				txtBox.BackColor = SystemColors.Window;
				txtBox.Tag       = true;
			}
			this.ValidateAll();
		}


		/// <summary>
		/// btnMeasure is enabled only when every always-required box has Tag true. Extra boxes are
		/// required only when their option is on: angle A for multiple tips, scan speed for analog
		/// scanning, fly radius for fly mode, and both program files when master flanks are not
		/// being measured.
		/// </summary>
		private void ValidateAll()
		{
			FormMain main = (FormMain)this.MdiParent;
				btnMeasure.Enabled = (bool)txtProbeFile.Tag && (bool)txtAlignmentFile.Tag && (bool)txtPrehitDist.Tag
					&& (bool)txtRetractDist.Tag && (bool)txtTouchSpeed.Tag && (bool)txtMoveSpeed.Tag &&
					(bool)txtClearanceDist.Tag && (bool)txtChangeProbeHeight.Tag;
			if(this.chkUseMultipleTips.Checked)
			{
				this.btnMeasure.Enabled &= (bool)this.txtAngleA.Tag;
			}
			// Index 1 is the Analog Scan entry that chkAnalogProbe_CheckedChanged adds; with Touch
			// Trigger selected, the scan speed box may stay empty.
			if(this.chkAnalogProbe.Checked && this.cboScanMode.SelectedIndex == 1)
			{
				this.btnMeasure.Enabled &= (bool)this.txtScanSpeed.Tag;
			}
			if(this.chkFlyMode.Checked)
			{
				this.btnMeasure.Enabled &= (bool)this.txtFlyRad.Tag;
			}
			if(!this.isMasterFlanksBeingMeasured)
			{
				this.btnMeasure.Enabled &= (bool)txtPitchFile.Tag && (bool)txtTopoFile.Tag;
			}
			
		}

		/// <summary>
		/// Trims the box, marks it valid when text remains, and revalidates. Assigning the trimmed
		/// text raises TextChanged once more, but the nested call finds nothing to trim, so it does
		/// not loop.
		/// </summary>
		private void txtMeasParams_TextChanged(object sender, System.EventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			txtBox.Text = txtBox.Text.Trim();
			if (txtBox.Text.Length != 0 && txtBox.Text != "")
			{
				txtBox.BackColor = Color.White;
				txtBox.Tag       = true;
				this.ValidateAll();
			}
			else
			{
				txtBox.BackColor = Color.Orange;
				txtBox.Tag       = false;
				this.ValidateAll();
			}
			// Any edit enables Apply again after btnApply_Click disabled it.
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Number filter for boxes that may hold a negative value. Digits, numpad digits,
		/// Backspace, both period keys and both minus keys pass; anything else flags the key so the
		/// KeyPress handler drops its character.
		/// </summary>
		private void txtMeasParamsRealWithSig_KeyDown(object sender, KeyEventArgs  e)
		{
			nonNumberEntered = false;
			if((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) &&
				(e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) &&
				e.KeyCode != Keys.Back && e.KeyCode != Keys.OemPeriod &&
				e.KeyCode != Keys.Decimal && e.KeyCode != Keys.Subtract && e.KeyCode != Keys.OemMinus)
			{
				nonNumberEntered=true;
			}

		}

		/// <summary>
		/// Same filter without the minus keys, so these boxes accept only non-negative numbers.
		/// Keys that produce no character, such as arrows or Delete, raise no KeyPress and still
		/// work.
		/// </summary>
		private void txtMeasParamsReal_KeyDown(object sender, KeyEventArgs  e)
		{
			nonNumberEntered = false;
			if((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) &&
				(e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9) &&
				e.KeyCode != Keys.Back && e.KeyCode != Keys.OemPeriod &&
				e.KeyCode != Keys.Decimal)
			{
				nonNumberEntered=true;
			}

		}

		/// <summary>
		/// Marking the event handled stops the flagged character from reaching the text box.
		/// </summary>
		private void txtMeasParams_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(nonNumberEntered == true)
			{
				e.Handled = true;
			}
		}

		#region FourMethodsForTwoRefereences
		/// <summary>
		/// Handles each command added while two reference points are taken. Up to two features are
		/// renamed REF_POINT1 and REF_POINT2, their hit location and direction are listed in the
		/// two-reference dialog, and Start is enabled once both exist.
		/// </summary>
		private void AddTwoPoints_OnAddObject(PCDLRN.Command Command)
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = (BevelGear) main.bevelGears[0];
			PCDLRN.FeatCmd featCmd = Command.FeatureCommand;
			ResourceManager resManager = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\tAddTwoPoints_OnAddObject() is called." +
					"Command tID = {0}, Command Type = {1}", Command.ID, Command.Type.ToString());

			PCDLRN.PointData ppp1 = null;
			PCDLRN.PointData ppp2 = null;
			//get the file name without extension for alignment file
			System.IO.FileInfo fileInfoToAlign =new System.IO.FileInfo(this.txtAlignmentFile.Text);
			string fileName = fileInfoToAlign.Name;
			char[] separator={'.'};
			string[] grabAssignment=fileName.Split(separator,2);
			string fileToAlignName = grabAssignment[0];
			
				// The prompt is set on every call, even when the cap below ignores the command.
				frmTwoRefPoints.lblTwoReferencePoints.Text = "Take 2 REF points";

			// After two points any further added command is ignored.
			if(this.PointCount >= 2)
				return;
				

			if(Command.IsFeature)
			{
				this.PointCount = this.PointCount + 1;
				// Once at least one point exists, the delete button is made available.
				if(this.PointCount > 0)
				{
					this.frmTwoRefPoints.btnDelPnt.Enabled = true;
				}
				string Pname = "REF_POINT"+ this.PointCount;
				featCmd.ID = Pname;

				ppp1 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT,
					FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, fileToAlignName + ":" + fileToAlignName, PCDLRN.ENUM_PLANE_TYPE.DMIS_XYPLANE);

				ppp2 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
					FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, fileToAlignName + ":" + fileToAlignName, PCDLRN.ENUM_PLANE_TYPE.DMIS_XYPLANE);

				frmTwoRefPoints.txtPointNumber.Text = PointCount.ToString();
				
				System.Windows.Forms.ListViewItem item = new ListViewItem(PointCount.ToString());
				item.SubItems.Add(string.Format("{0:F4}", ppp1.X));
				item.SubItems.Add(string.Format("{0:F4}", ppp1.Y));
				item.SubItems.Add(string.Format("{0:F4}", ppp1.Z));
				item.SubItems.Add(string.Format("{0:F4}", ppp2.I));
				item.SubItems.Add(string.Format("{0:F4}", ppp2.J));
				item.SubItems.Add(string.Format("{0:F4}", ppp2.K));
				this.frmTwoRefPoints.listVwPointData.Items.Add(item);

				if(PointCount == 2)
				{
					this.frmTwoRefPoints.btnStart.Enabled = true;
				}
			}
		}


		/// <summary>
		/// Opens TestForOperator.txt in Notepad, with main.DefaultGearPath as the working directory
		/// so the relative name resolves there.
		/// </summary>
		private void btnViewLog_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
			startInfo.FileName = "notepad.exe";
			startInfo.Arguments = "TestForOperator.txt";
			startInfo.WorkingDirectory = main.DefaultGearPath;
			System.Diagnostics.Process.Start(startInfo);
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = (BevelGear)main.bevelGears[0];
			Button btn = (Button) sender;
			if(txtPrehitDist.Text == "" || txtRetractDist.Text == "" || txtTouchSpeed.Text == "" || txtMoveSpeed.Text == ""
				|| (chkFlyMode.Checked && txtFlyRad.Text == "") || txtClearanceDist.Text == "" || txtChangeProbeHeight.Text == ""
				|| (chkUseMultipleTips.Checked && txtAngleA.Text == "") || (chkAnalogProbe.Checked && cboScanMode.SelectedIndex == 1 && txtScanSpeed.Text == ""))
				return;
			// Apply stays disabled until an edit or option change enables it again.
			btn.Enabled = false;
			main.mesBevel.measParams.PrehitDist = System.Convert.ToDouble(txtPrehitDist.Text);
			main.mesBevel.measParams.RetractDist = System.Convert.ToDouble(txtRetractDist.Text);
			main.mesBevel.measParams.TouchSpeed = System.Convert.ToDouble(txtTouchSpeed.Text);
			main.mesBevel.measParams.MoveSpeed = System.Convert.ToDouble(txtMoveSpeed.Text);
			main.mesBevel.measParams.ProbeFile = txtProbeFile.Text;
			main.mesBevel.measParams.AlignmentFile = txtAlignmentFile.Text;
			main.mesBevel.measParams.FlyMode = this.chkFlyMode.Checked;
			// The fly radius is kept from before when its box is empty.
			if(txtFlyRad.Text != "")
				main.mesBevel.measParams.FlyRadius = System.Convert.ToDouble(txtFlyRad.Text);
			main.mesBevel.measParams.ClearanceDistance = System.Convert.ToDouble(this.txtClearanceDist.Text);
			main.mesBevel.measParams.ChangeProbeHeight = System.Convert.ToDouble(this.txtChangeProbeHeight.Text);
			main.mesBevel.measFeatures.featTopograph = this.featTopograph;
			main.mesBevel.measFeatures.featPitch = this.featPitch;
			main.mesBevel.measParams.Unit = bvGear.BasicParams.Unit;
			main.mesBevel.measParams.MeasureNow = chkMeasure.Checked;
				main.mesBevel.measParams.AutoEval = this.chkAutoEval.Checked;
			main.mesBevel.measParams.OpenProgram = rdoOpenPP.Checked;
			main.mesBevel.measParams.PitchPartProgram = this.txtPitchFile.Text;
			main.mesBevel.measParams.TopoPartProgram = this.txtTopoFile.Text;

			if(this.chkUseMultipleTips.Checked)
				main.mesBevel.measParams.AngleA = System.Convert.ToDouble(this.txtAngleA.Text);
			else
				main.mesBevel.measParams.AngleA = 0;
			main.mesBevel.measParams.UseOnlyOneTipAngle = !this.chkUseMultipleTips.Checked;
			main.mesBevel.measParams.IsAnalogProbe = this.chkAnalogProbe.Checked;
			// Scan density is always stored as 2; no control sets it.
			main.mesBevel.measParams.ScanDensity = 2;
			if(this.chkAnalogProbe.Checked && this.txtScanSpeed.Text != "")
				main.mesBevel.measParams.ScanSpeed = Convert.ToDouble(this.txtScanSpeed.Text);
			else
				main.mesBevel.measParams.ScanSpeed = 0;
			// Index 1 is Analog Scan; any other selection, including Touch Trigger, stores false.
			if(this.cboScanMode.SelectedIndex == 1)
				main.mesBevel.measParams.UseAnalogScan = true;
			else
				main.mesBevel.measParams.UseAnalogScan = false;
			// Multiple tips with angle A of 0 assign by minimal distance; a non-zero angle A
			// assigns by the other error rule; a single tip uses the first tip for all points.
			if(this.chkUseMultipleTips.Checked)
			{
				if(main.mesBevel.measParams.AngleA == 0)
					main.mesBevel.measParams.TipCalcType = TipAssignmentType.AssignTipByMinimalDistance;
				else
					main.mesBevel.measParams.TipCalcType = TipAssignmentType.AssignTipByAbsenceError;
			}
			else
				main.mesBevel.measParams.TipCalcType = TipAssignmentType.AssignBySigleTip;
			main.UpdateItemsTree();
			
			main.isDirty = true;
		}

		/// <summary>
		/// Uses a save dialog so a new program path can be chosen. It starts in the folder of the
		/// current path only when that folder exists.
		/// </summary>
		private void btnBrowseTopoFile_Click(object sender, System.EventArgs e)
		{
			string topoFileName = this.txtTopoFile.Text;
			SaveFileDialog saveDlg = new SaveFileDialog();
				saveDlg.Filter = "part program (*.prg)|*.prg";
			if(topoFileName != "")
			{
				System.IO.FileInfo progFile = new System.IO.FileInfo(topoFileName);
				System.IO.DirectoryInfo parentDir = progFile.Directory;
				string parentName = parentDir.FullName;
				if(parentDir.Exists)
				{
					saveDlg.InitialDirectory = parentName;
					saveDlg.RestoreDirectory = true;
				}
			}

			if(saveDlg.ShowDialog() == DialogResult.OK)
			{
				this.txtTopoFile.Text = saveDlg.FileName;
			}
		}

		/// <summary>
		/// Same behaviour as the topography browse, for the pitch program path.
		/// </summary>
		private void btnBrowsePitchFile_Click(object sender, System.EventArgs e)
		{
			string pitchFileName = this.txtPitchFile.Text;
			SaveFileDialog saveDlg = new SaveFileDialog();
				saveDlg.Filter = "part program (*.prg)|*.prg";
			
			if(pitchFileName != "")
			{
				System.IO.FileInfo progFile = new System.IO.FileInfo(pitchFileName);
				System.IO.DirectoryInfo parentDir = progFile.Directory;
				string parentName = parentDir.FullName;
				if(parentDir.Exists)
				{
					saveDlg.InitialDirectory = parentName;
					saveDlg.RestoreDirectory = true;
				}
			}

			if(saveDlg.ShowDialog() == DialogResult.OK)
			{
				this.txtPitchFile.Text = saveDlg.FileName;
			}
		}

		private void chkOpenProgram_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		

		/// <summary>
		/// The feature type is the text before the first underscore. For example, a name starting
		/// with TOPOGRAPHY_ gives Topography, and an unknown prefix gives Unknown. The split limit
		/// of 10 leaves any later underscores inside the last part.
		/// </summary>
		private FeatType CheckFeatType(string featName)
		{
			char[] separator = {'_'};
			FeatType type = FeatType.Unknown;

			string[] grabAssignment=featName.Split(separator,10);
			switch(grabAssignment[0])
			{
				case "MASTERFLANK":
					type = FeatType.Masterflank;
					break;
				case "TOPOGRAPHY":
					type = FeatType.Topography;
					break;
				case "PITCH":
					type = FeatType.Pitch;
					break;
				default:
					break;
			}
			return type;
		}
		
		/// <summary>
		/// Pitch features return 0. For MASTERFLANK and TOPOGRAPHY names the tooth is the fourth
		/// token, so a name such as TOPOGRAPHY_CONVEX_X_3_5_9_2 gives tooth 3. Other names use the
		/// second token; a missing or non-numeric token throws.
		/// </summary>
		private int CheckFeatToothNo(string featName)
		{
			char[] separator = {'_'};

			string[] grabAssignment=featName.Split(separator,10);
			string firstStr = grabAssignment[0];
			if(firstStr == "PITCH")
				return 0;
			else if(firstStr == "MASTERFLANK" || firstStr == "TOPOGRAPHY")
				return System.Convert.ToInt32(grabAssignment[3]);

			return System.Convert.ToInt32(grabAssignment[1]);
			
		}
		/// <summary>
		/// Defaults to Convex. MASTERFLANK and TOPOGRAPHY names read CONVEX or CONCAVE from the
		/// second token. Other names give Convex when the second token is L, and otherwise give
		/// Concave when the third token is R.
		/// </summary>
		private FlankMode CheckFeatFlank(string featName)
		{
			char[] separator = {'_'};
			FlankMode mode = FlankMode.Convex;

			string[] grabAssignment=featName.Split(separator,10);
			string firstStr = grabAssignment[0];
			if(firstStr == "MASTERFLANK" || firstStr == "TOPOGRAPHY") 
			{
				if(grabAssignment[1] == "CONVEX")
					mode = FlankMode.Convex;
				else if(grabAssignment[1] == "CONCAVE")
					mode = FlankMode.Concave;
			}
			else 
			{
				if(grabAssignment[1] == "L")
					mode = FlankMode.Convex;
				else if(grabAssignment[2] == "R")
					mode = FlankMode.Concave;
			}
			
			return mode;			
		}
		
		/// <summary>
		/// Row count is the fifth token of a MASTERFLANK or TOPOGRAPHY name; for
		/// TOPOGRAPHY_CONVEX_X_3_5_9_2 it is 5. Other names return 0.
		/// </summary>
		private int CheckMasterFlankRow(string featName)
		{
			char[] separator = {'_'};

			string[] grabAssignment=featName.Split(separator,10);
			string firstStr = grabAssignment[0];
			if(firstStr == "MASTERFLANK" || firstStr == "TOPOGRAPHY")
				return System.Convert.ToInt32(grabAssignment[4]);
			return 0;
		}
		/// <summary>
		/// Column count is the sixth token; for the same example it is 9.
		/// </summary>
		private int CheckMasterFlankCol(string featName)
		{
			char[] separator = {'_'};

			string[] grabAssignment=featName.Split(separator,10);
			string firstStr = grabAssignment[0];
			if(firstStr == "MASTERFLANK" || firstStr == "TOPOGRAPHY")
				return System.Convert.ToInt32(grabAssignment[5]);
			return 0;
		}
		/// <summary>
		/// One-based row index is the seventh token; for the same example it is 2.
		/// </summary>
		private int CheckMasterFlankRowIndex(string featName)
		{
			char[] separator = {'_'};

			string[] grabAssignment=featName.Split(separator,10);
			string firstStr = grabAssignment[0];
			if(firstStr == "MASTERFLANK" || firstStr == "TOPOGRAPHY")
				return System.Convert.ToInt32(grabAssignment[6]);
			return 0;
		}


		/// <summary>
		/// Called for each executed pitch program command. Alignment and active tip commands update
		/// main's current matrix and tip name. Each pitch feature's hits are paired into teeth, the
		/// pitch result is marked measured, and the data is optionally evaluated and reported.
		/// </summary>
		private void pitchPartProgram_OnObjectExecuted(PCDLRN.Command Command)
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = (BevelGear)main.bevelGears[0];
			bool isConvexOnRightSide = bvGear.BasicParams.IsConvexOnRightSide;
			PCDLRN.PointData point = null;
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\tpitchPartProgram_OnObjectExecuted() is called." +
					"Command tID = {0}, Command Type = {1}", Command.ID, Command.Type.ToString());
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			double i = 0.0;
			double j = 0.0;
			double k = 0.0;
			int hitCount = 0;
			if(Command.IsAlignment)
			{
				PCDLRN.AlignCmnd algCmd = Command.AlignmentCommand;
				main.currentMatrix = algCmd.MachineToPartMatrix;
				main.currentCoordName = algCmd.ID;
			}
			if(Command.IsActiveTip)
			{
				PCDLRN.ActiveTip activeTip = Command.ActiveTipCommand;
				main.currentActiveTipName = activeTip.TipID;
			}
			if(Command.IsFeature)
			{
				PCDLRN.FeatCmd featCmd = Command.FeatureCommand;
				string tempID = Command.ID;
				if(this.CheckFeatType(featCmd.ID) == FeatType.Pitch)
				{
					// Hits are read in the TEMPALIGN alignment with no projection plane.
					hitCount = featCmd.NumHits;
					for(int k1 = 1; k1 <= hitCount; k1++)
					{
						point = featCmd.GetHit(k1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT,
							FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, "TEMPALIGN:tempalign", ENUM_PLANE_TYPE.DMIS_NONE);
                
						x = point.X;
						y = point.Y;
						z = point.Z;			
						i = point.I;
						j = point.J;
						k = point.K;
						// hitNo is not reset here, so pairing continues across pitch features. Odd
						// hits start a tooth and even hits finish it. With convex not on the right
						// side, hit 1 starts tooth 1 as convex, hit 2 adds the concave point and
						// stores the tooth, and hit 3 starts tooth 2, since 3/2 + 1 = 2.
						this.hitNo++;
						if(!isConvexOnRightSide)
						{
							if((this.hitNo % 2) == 0 && this.hitNo != 1)
							{
								this.currentToothData.ConcavePoints[0, 0] = new DrarenoBevelPoint(
									x, y, z, i, j, k, 1, 1, 
									PointType.Topography, FlankMode.Concave, this.hitNo/2);
								main.mesBevel.measFeatures.featPitch.MeasuredData.Add(currentToothData);
							}
							else
							{
								currentToothData = new PointsMatrix(hitNo/2 + 1, 1, 1, 1, 1);
								currentToothData.ConvexPoints[0, 0] = new DrarenoBevelPoint(
									x, y, z, i, j, k, 1, 1, 
									PointType.Topography, FlankMode.Convex, hitNo/2 + 1);
							}
						}
						else
						{
							if((this.hitNo % 2) == 0 && this.hitNo != 1)
							{
								this.currentToothData.ConvexPoints[0, 0] = new DrarenoBevelPoint(x, y, z, i, j, k, 1, 1, 
									PointType.Topography, FlankMode.Convex, this.hitNo/2);
								main.mesBevel.measFeatures.featPitch.MeasuredData.Add(currentToothData);
							}
							else
							{
								currentToothData = new PointsMatrix(hitNo/2 + 1, 1, 1, 1, 1);
								currentToothData.ConcavePoints[0, 0] = new DrarenoBevelPoint(x, y, z, i, j, k, 1, 1, 
									PointType.Topography, FlankMode.Concave, hitNo/2 + 1);
							}
						}
					}
					
					// Everything from here runs after every pitch feature, so a program with
					// several pitch features evaluates and reports several times.
					main.mesBevel.IsPitchMeasured = true;
					
					main.evaBevel.bvMeasure = main.mesBevel;
					
						
					// Tips are copied from nominal to measured points only when a new program was
					// created, not when an existing one was opened.
					if(!this.rdoOpenPP.Checked)
						this.AssignTipObjToMeasPitch(ref main.evaBevel.bvMeasure.measFeatures.featPitch);
					if(main.mesBevel.measParams.AutoEval)
					{
						Analyze(main.evaBevel, FeatType.Pitch);
						CreateReport(main.evaBevel, FeatType.Pitch);
					}
				}
			}
			
		}

		private double DistanceTwoPoints(DrarenoBevelPoint pt1, DrarenoBevelPoint pt2)
		{
			return Math.Sqrt((pt1.X - pt2.X)*(pt1.X - pt2.X) + (pt1.Y - pt2.Y)*(pt1.Y - pt2.Y) + (pt1.Z - pt2.Z)*(pt1.Z - pt2.Z));
		}

		/// <summary>
		/// Returns copies of the two measured points closest to point. The closest one is removed
		/// from measPoints, so the caller's list shrinks by one each call. measPoints needs at
		/// least two entries, or the second lookup throws.
		/// </summary>
		private DrarenoBevelPoint[] FindNearestPoints(System.Collections.ArrayList measPoints, DrarenoBevelPoint point)
		{
			DrarenoBevelPoint[] on = new DrarenoBevelPoint[2];
			//find the nearest
			int ix = 0;
			// The search starts from 9999, so only distances below that can be chosen.
			double min = 9999;
			double srx;
			for(int i = 0; i < measPoints.Count; i++)
			{
				DrarenoBevelPoint ptNoSorted = (DrarenoBevelPoint)measPoints[i];
				srx = this.DistanceTwoPoints(point, ptNoSorted);
				if(srx < min)
				{
					min = srx;
					ix = i;
				}
			}

			DrarenoBevelPoint ptST = (DrarenoBevelPoint)measPoints[ix];
			DrarenoBevelPoint pttuS = new DrarenoBevelPoint(ptST.X, ptST.Y, ptST.Z, ptST.I, ptST.J, ptST.K, ptST.Row, ptST.Col, ptST.Type, ptST.Orientation, ptST.ToothNo);
			on[0] = pttuS;
			measPoints.RemoveAt(ix);

			min = 9999;
			for(int i = 0; i < measPoints.Count; i++)
			{
				DrarenoBevelPoint ptNoSorted = (DrarenoBevelPoint)measPoints[i];
				srx = this.DistanceTwoPoints(point, ptNoSorted);
				if(srx < min)
				{
					min = srx;
					ix = i;
				}
			}

			DrarenoBevelPoint ptll = (DrarenoBevelPoint)measPoints[ix];
			DrarenoBevelPoint pttuu = new DrarenoBevelPoint(ptll.X, ptll.Y, ptll.Z, ptll.I, ptll.J, ptll.K, ptll.Row, ptll.Col, ptll.Type, ptll.Orientation, ptll.ToothNo);
			on[1] = pttuu;
			return on;
		}

		/// <summary>
		/// Moves a point by the tip radius along its direction, keeping every other field. Example:
		/// point (10, 0, 5), direction (1, 0, 0) and tip diameter 2 give (11, 0, 5). point.Tip must
		/// be set.
		/// </summary>
		private DrarenoBevelPoint CompensatePoint(DrarenoBevelPoint point)
		{
			DrarenoBevelPoint pointCom = new DrarenoBevelPoint();
			double radius = point.Tip.Diameter / 2;
			pointCom.X = point.X + radius * point.I;
			pointCom.Y = point.Y + radius * point.J;
			pointCom.Z = point.Z + radius * point.K;
			pointCom.I = point.I;
			pointCom.J = point.J;
			pointCom.K = point.K;
			pointCom.Row = point.Row;
			pointCom.Col = point.Col;
			pointCom.ToothNo = point.ToothNo;
			pointCom.Type = point.Type;
			pointCom.Orientation = point.Orientation;
			return pointCom;
		}

		/// <summary>
		/// Copies each scanned point in order into a new array of the same length, leaving the list
		/// itself unchanged.
		/// </summary>
		private DrarenoBevelPoint[] GetScanData(System.Collections.ArrayList measPoints)
		{
			DrarenoBevelPoint[] newArray = new DrarenoBevelPoint[measPoints.Count];
			int NumberOfPts = measPoints.Count;
			
			DrarenoBevelPoint pointTakenFromPCDmis = null;
			DrarenoBevelPoint pointCopy = null;

			for(int i = 0; i < NumberOfPts; i++)
			{
				pointTakenFromPCDmis	= (DrarenoBevelPoint)measPoints[i];
				pointCopy = new DrarenoBevelPoint(pointTakenFromPCDmis.X, 
					pointTakenFromPCDmis.Y,
					pointTakenFromPCDmis.Z,
					pointTakenFromPCDmis.I,
					pointTakenFromPCDmis.J,
					pointTakenFromPCDmis.K,
					pointTakenFromPCDmis.Row,
					pointTakenFromPCDmis.Col,
					pointTakenFromPCDmis.Type,
					pointTakenFromPCDmis.Orientation,
					pointTakenFromPCDmis.ToothNo
					);

				newArray[i] = pointCopy as DrarenoBevelPoint; //copy it
			} // end of the for loop

			return newArray;
		} // end of the method


		/// <summary>
		/// For each nominal point, shifts it by the tip radius, takes the two nearest scanned
		/// points, and projects the shifted point onto the line through them. Example: nearest (0,
		/// 0, 0), second (2, 0, 0), shifted point (1, 1, 0) give length 1.414, dot 0.707 and change
		/// 1, so the result is (1, 0, 0). The result keeps the nominal direction, row, column and
		/// tooth.
		/// </summary>
		private DrarenoBevelPoint[] FindBestData(System.Collections.ArrayList measPoints, DrarenoBevelPoint[] nomPoints)

		{
			DrarenoBevelPoint[] newPoints = new DrarenoBevelPoint[nomPoints.Length];	
			DrarenoBevelPoint pointCom = null;
			DrarenoBevelPoint pM, pMoveDirection, pNewpoint;
			
			int N = nomPoints.Length;
			// Each pass removes one point from measPoints, so N nominal points need at least N + 1
			// scanned points.
			for(int n1 = 0; n1 < N; n1++)
			{
				pointCom = CompensatePoint(nomPoints[n1]);
				
				DrarenoBevelPoint[] foundPoints = FindNearestPoints(measPoints, pointCom);
				
				pM = foundPoints[0];
				pMoveDirection = foundPoints[1];

				Vector Dx = new Vector(pointCom.X - pM.X, pointCom.Y - pM.Y, pointCom.Z - pM.Z);		// pM -> pointCom
				
				double length = Dx.Length;
				
				Dx.Normalize();

				Vector Dy = new Vector(pMoveDirection.X - pM.X, pMoveDirection.Y - pM.Y, pMoveDirection.Z -pM.Z);
				
				Dy.Normalize();

				double dotProduct = Vector.Dot(Dx, Dy);
				
				double change = length * dotProduct;

				pNewpoint = new DrarenoBevelPoint(pM.X + change * Dy.I, pM.Y + change * Dy.J, pM.Z + change * Dy.K, 
					pointCom.I, pointCom.J, pointCom.K, pointCom.Row, pointCom.Col, pointCom.Type, pointCom.Orientation,
					pointCom.ToothNo);

				newPoints[n1] = pNewpoint;
				
			} // end of for loop

			// find nearest 2 points for each target point
			// compensate the geometric center by tip diameter
			// remove pM
			// collect the nearest points

			return newPoints;
		}


		
		/// <summary>
		/// Called for each executed topography program command. In point mode, each topography
		/// feature's hits go into the current tooth's matrix. In scan mode, each topography scan
		/// fills one row. When a tooth's expected flanks or lines are complete, tips are copied
		/// and, if AutoEval is on, the tooth is analyzed and reported.
		/// </summary>
		private void topoPartProgram_OnObjectExecuted(PCDLRN.Command Command)
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = (BevelGear)main.bevelGears[0];
			PCDLRN.PointData point = null;
			PCDLRN.PointData ptVector = null;

			bool isAnalog = main.mesBevel.measParams.UseAnalogScan;
			System.Collections.ArrayList measPoints = new System.Collections.ArrayList();
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\ttopoPartProgram_OnObjectExecuted() is called." +
					"Command tID = {0}, Command Type = {1}", Command.ID, Command.Type.ToString());
			double x = 0.0;
			double y = 0.0;
			double z = 0.0;
			double i = 0.0;
			double j = 0.0;
			double k = 0.0;
			int hitCount = 0;
			int featToothNo = -1;
			if(Command.IsAlignment)
			{
				PCDLRN.AlignCmnd algCmd = Command.AlignmentCommand;
				main.currentMatrix = algCmd.MachineToPartMatrix;
				main.currentCoordName = algCmd.ID;
			}
			if(Command.IsActiveTip)
			{
				PCDLRN.ActiveTip activeTip = Command.ActiveTipCommand;
				main.currentActiveTipName = activeTip.TipID;
			}

			if(isAnalog == false)//Point Mode
			{
				if (Command.IsFeature)
				{
					PCDLRN.FeatCmd featCmd = Command.FeatureCommand;
					string tempID = Command.ID;
					if(this.CheckFeatType(featCmd.ID) == FeatType.Topography)//topo point
					{			
						this.currentFeatName = featCmd.ID;
						this.currentFlank =  this.CheckFeatFlank(featCmd.ID);
						this.currentRows = this.CheckMasterFlankRow(featCmd.ID);
						this.currentColumns = this.CheckMasterFlankCol(featCmd.ID);
						featToothNo = this.CheckFeatToothNo(featCmd.ID);
						// A new tooth number creates and stores a new matrix, sized for both
						// flanks from this feature's row and column counts; the same number means
						// the other flank of the current tooth.
						if(featToothNo != this.currentToothNo)
						{
							currentToothData = new PointsMatrix(featToothNo, currentRows, currentColumns, currentRows, currentColumns);
							main.mesBevel.measFeatures.featTopograph.MeasuredData.Add(currentToothData);
							this.measuredFlankNum = 1;
							main.mesBevel.IsTopographyMeasured = true;
							this.currentToothNo = featToothNo;
						}
						else
							this.measuredFlankNum += 1;

						hitCount = featCmd.NumHits;
						for(int k1 = 1; k1 <= hitCount; k1++)
						{
							point = featCmd.GetHit(k1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT,
								FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, "TEMPALIGN:tempalign", ENUM_PLANE_TYPE.DMIS_NONE);
                
							x = point.X;
							y = point.Y;
							z = point.Z;
			

							ptVector = featCmd.GetHit(k1, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
								FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, "TEMPALIGN:tempalign", ENUM_PLANE_TYPE.DMIS_NONE);
                
							i = ptVector.I;
							j = ptVector.J;
							k = ptVector.K;

							// Hits fill the flank row by row. With 9 columns, hit 12 goes to row
							// (12 - 1) / 9 = 1 and column (12 - 1) % 9 = 2.
							this.hitNo++;
							int rows;
							if(currentFlank == FlankMode.Convex)
							{									
								rows = this.currentColumns;
								int curRow = (this.hitNo - 1)/rows;
								int curCol = (hitNo - 1) % rows;
								currentToothData.ConvexPoints[curRow, curCol] = new DrarenoBevelPoint(x, y, z, i, j, k, 
									curRow, curCol, 
									PointType.Topography, FlankMode.Convex, currentToothNo);
							}
							else if(currentFlank == FlankMode.Concave)
							{
								rows = this.currentColumns;
								int curRow = (this.hitNo - 1)/rows;
								int curCol = (this.hitNo - 1) % rows;
								currentToothData.ConcavePoints[curRow, curCol] = new DrarenoBevelPoint(x, y, z, i, j, k, 
									curRow, curCol, 
									PointType.Topography, FlankMode.Concave, this.currentToothNo);
							}
						}
						// Reset after each feature, so the next feature fills its flank from [0,
						// 0] again.
						hitNo = 0;
						// With both flanks selected, a tooth is finished only after its second
						// flank; the first flank's call returns here.
						if(main.mesBevel.measFeatures.featTopograph.Flank == FlankMode.Both)
						{
							if(this.measuredFlankNum == 2)
							{
								this.indexTopo ++;
								main.evaBevel.bvMeasure = main.mesBevel;
								
									if(!this.rdoOpenPP.Checked)
										this.AssignTipObjToMeasTopo(ref main.evaBevel.bvMeasure.measFeatures.featTopograph);
								if(main.mesBevel.measParams.AutoEval)
								{
									Analyze(main.evaBevel, FeatType.Topography);
									// The report index is the zero-based tooth position. When the
									// finished count reaches the length of TeethNumbers, an extra
									// report with index -1 covers all teeth.
									CreateReport(main.evaBevel, FeatType.Topography, this.indexTopo - 1);
									if(main.mesBevel.measFeatures.featTopograph.TeethNumbers.Length == this.indexTopo)
									{
										CreateReport(main.evaBevel, FeatType.Topography, -1);
									}
								}
								this.measuredFlankNum = 0;
							}
							else
								return;
						}
						else
						{
							if(this.measuredFlankNum == 1)
							{
								this.indexTopo ++;
								main.evaBevel.bvMeasure = main.mesBevel;
								if(!this.rdoOpenPP.Checked)
									this.AssignTipObjToMeasTopo(ref main.evaBevel.bvMeasure.measFeatures.featTopograph);
								if(main.mesBevel.measParams.AutoEval)
								{
									Analyze(main.evaBevel, FeatType.Topography);
									CreateReport(main.evaBevel, FeatType.Topography, this.indexTopo - 1);
									if(main.mesBevel.measFeatures.featTopograph.TeethNumbers.Length == this.indexTopo)
									{
										CreateReport(main.evaBevel, FeatType.Topography, -1);
									}
								}
								this.measuredFlankNum = 0;
							}
							else
								return;
						}
					}
				}
			}
			else if(Command.IsBasicScan)//Scan Mode
			{
				string s;
				s = Command.ID;

				if(this.CheckFeatType(s) == FeatType.Topography)
				{			
					currentFeatName = s;
					currentFlank =  this.CheckFeatFlank(s);
					this.currentRows = this.CheckMasterFlankRow(s);
					this.currentColumns = this.CheckMasterFlankCol(s);
					this.currentRowIndex = this.CheckMasterFlankRowIndex(s);
					featToothNo = this.CheckFeatToothNo(s);
					if(featToothNo != currentToothNo)
					{
						currentToothData = new PointsMatrix(featToothNo, currentRows, currentColumns, currentRows, currentColumns);
						main.mesBevel.measFeatures.featTopograph.MeasuredData.Add(currentToothData);
						main.mesBevel.IsTopographyMeasured = true;
						this.indexTopo = 0;
						this.currentToothNo = featToothNo;
						this.currentToothIndex ++;
					}
					this.indexTopo ++;
					// The hit count is read as text from the command field with type code 70 and
					// converted to an integer.
					hitCount = Convert.ToInt32(Command.GetText((ENUM_FIELD_TYPES)70, 0));

					PCDLRN.FeatCmd featCmd = Command.FeatureCommand;
					for(int kk1 = 1; kk1 <= hitCount; kk1++)
					{
						point = featCmd.GetHit(kk1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT,
							FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, "TEMPALIGN:tempalign", ENUM_PLANE_TYPE.DMIS_XYPLANE);
                
						x = point.X;
						y = point.Y;
						z = point.Z;

						ptVector = featCmd.GetHit(kk1, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
							FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, "TEMPALIGN:tempalign", ENUM_PLANE_TYPE.DMIS_XYPLANE);
                
						i = ptVector.I;
						j = ptVector.J;
						k = ptVector.K;
						// Each point keeps the scan's one-based row index and a column of kk1 + 1,
						// so the first hit gets column 2.
						DrarenoBevelPoint pt = new DrarenoBevelPoint
							(x, y, z, i, j, k, currentRowIndex, kk1 + 1, PointType.Topography, this.currentFlank, 
							this.currentToothNo);
						measPoints.Add(pt);
					}

					
					//If you select Partial Scan in the Execution Mode section of the Scan Options dialog, 
					//PC-DMIS completes the analog scan, puts the data in a file, then evaluates the data to find the 
					//points that best match the nominal measured. This "Points" from the data file are then used to 
					//completes the remainder of the scan in actual reality.

					DrarenoBevelPoint[] nomPts = new DrarenoBevelPoint[currentColumns];
					DrarenoBevelPoint[] measPs = null;
										
					DrarenoBevelPoint[,] pos = null;

					// The nominal row comes from the tooth at currentToothIndex - 1 in
					// NominalData, so nominal teeth must be in the same order as the scanned
					// teeth.
					if(this.currentFlank == FlankMode.Convex)
						pos = ((PointsMatrix)main.mesBevel.measFeatures.featTopograph.NominalData[currentToothIndex - 1]).ConvexPoints;
					if(this.currentFlank == FlankMode.Concave)
						pos = ((PointsMatrix)main.mesBevel.measFeatures.featTopograph.NominalData[currentToothIndex - 1]).ConcavePoints;
				
					for(int n = 0; n < currentColumns; n++)
					{
						nomPts[n] = pos[currentRowIndex - 1, n];
					}

					// Execution mode index 1 projects the nominal points onto the scan through
					// FindBestData; any other index keeps the raw scanned points in order. In both
					// cases at least currentColumns points must come back for the copy below.
					if(this.cboExecMode.SelectedIndex == 1)
						measPs = FindBestData(measPoints, nomPts);
					else
						measPs = GetScanData(measPoints);

					measPoints.Clear();

					if(currentFlank == FlankMode.Convex)
					{
						for(int n = 0; n < currentColumns; n++)
						{
							currentToothData.ConvexPoints[currentRowIndex - 1, n] = new DrarenoBevelPoint(measPs[n].X, measPs[n].Y, measPs[n].Z, 
								measPs[n].I, measPs[n].J, measPs[n].K,
								measPs[n].Row, measPs[n].Col, measPs[n].Type, measPs[n].Orientation, measPs[n].ToothNo);
						}
					}
					else if(currentFlank == FlankMode.Concave)
					{
						for(int n = 0; n < currentColumns; n++)
						{
							currentToothData.ConcavePoints[currentRowIndex - 1, n] = new DrarenoBevelPoint(measPs[n].X, measPs[n].Y, measPs[n].Z, 
								measPs[n].I, measPs[n].J, measPs[n].K,
								measPs[n].Row, measPs[n].Col, measPs[n].Type, measPs[n].Orientation, measPs[n].ToothNo);
						}
					}

					// indexTopo counts scan lines of the current tooth. With both flanks, the
					// tooth is evaluated once the count reaches the convex plus concave line
					// counts, for example 5 + 5 = 10.
					if(main.mesBevel.measFeatures.featTopograph.Flank == FlankMode.Both)
					{
						if(this.indexTopo >= main.mesBevel.measFeatures.featTopograph.ConvexLinesNum + main.mesBevel.measFeatures.featTopograph.ConcaveLinesNum)
						{
							main.evaBevel.bvMeasure = main.mesBevel;
							// In scan mode tips are copied whether or not an existing program was
							// opened.
							this.AssignTipObjToMeasTopo(ref main.evaBevel.bvMeasure.measFeatures.featTopograph);
							if(main.mesBevel.measParams.AutoEval)
							{
								Analyze(main.evaBevel, FeatType.Topography);
								CreateReport(main.evaBevel, FeatType.Topography, this.currentToothIndex - 1);
								if(main.mesBevel.measFeatures.featTopograph.TeethNumbers.Length == this.currentToothIndex)
								{
									CreateReport(main.evaBevel, FeatType.Topography, -1);
									// Resetting the index after the summary report lets a later
									// run start counting from the first tooth again.
									this.currentToothIndex = 0;
								}
							}
						}
					}
					else if(main.mesBevel.measFeatures.featTopograph.Flank == FlankMode.Convex)
					{
						if(this.indexTopo >= main.mesBevel.measFeatures.featTopograph.ConvexLinesNum)
						{
							main.evaBevel.bvMeasure = main.mesBevel;
							this.AssignTipObjToMeasTopo(ref main.evaBevel.bvMeasure.measFeatures.featTopograph);
							if(main.mesBevel.measParams.AutoEval)
							{
								Analyze(main.evaBevel, FeatType.Topography);
								CreateReport(main.evaBevel, FeatType.Topography, this.currentToothIndex - 1);
								if(main.mesBevel.measFeatures.featTopograph.TeethNumbers.Length == this.currentToothIndex)
								{
									CreateReport(main.evaBevel, FeatType.Topography, -1);
									this.currentToothIndex = 0;
								}
							}
						}
					}
					else
					{
						if(this.indexTopo >= main.mesBevel.measFeatures.featTopograph.ConcaveLinesNum)
						{
							main.evaBevel.bvMeasure = main.mesBevel;
							this.AssignTipObjToMeasTopo(ref main.evaBevel.bvMeasure.measFeatures.featTopograph);
							if(main.mesBevel.measParams.AutoEval)
							{
								Analyze(main.evaBevel, FeatType.Topography);
								CreateReport(main.evaBevel, FeatType.Topography, this.currentToothIndex - 1);
								if(main.mesBevel.measFeatures.featTopograph.TeethNumbers.Length == this.currentToothIndex)
								{
									CreateReport(main.evaBevel, FeatType.Topography, -1);
									this.currentToothIndex = 0;
								}
							}

						}
					}
				}
			}
				
		}

		/// <summary>
		/// Tracks only the current alignment matrix, its name and the active tip for the master
		/// flank program; no hits are stored here.
		/// </summary>
		private void MasterPartProgram_OnObjectExecuted(PCDLRN.Command Command)
		{
			FormMain main = (FormMain)this.MdiParent;
			if(Command.IsAlignment)
			{
				PCDLRN.AlignCmnd algCmd = Command.AlignmentCommand;
				main.currentMatrix = algCmd.MachineToPartMatrix;
				main.currentCoordName = algCmd.ID;
			}
			if(Command.IsActiveTip)
			{
				PCDLRN.ActiveTip activeTip = Command.ActiveTipCommand;
				main.currentActiveTipName = activeTip.TipID;
			}
		}

		/// <summary>
		/// Stores the two reference hits of the master program on prtWrapper, read in the TEMPALIGN
		/// alignment. It also keeps main's current alignment and tip up to date.
		/// </summary>
		private void actPartProgram_OnObjectExecuted(PCDLRN.Command Command)
		{
			FormMain main = (FormMain)this.MdiParent;
			BevelGear bvGear = (BevelGear) main.bevelGears[0];
			
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\tactPartProgram_OnObjectExecuted() is called. " +
					"Command tID = {0}, Command Type = {1}", Command.ID, Command.Type.ToString());
			if(Command.IsFeature)
			{
				PCDLRN.FeatCmd featCmd = Command.FeatureCommand;
				string tempID = Command.ID;
				string alignStr = "TEMPALIGN:tempalign";
				PCDLRN.PointData ptData1 = null;
				PCDLRN.PointData ptData2 = null;
				if(featCmd.ID == "REF_MASTERPOINT1")
				{
					ptData1 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT, 
						FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, alignStr, ENUM_PLANE_TYPE.DMIS_XYPLANE);
					ptData2 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
						FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, alignStr, ENUM_PLANE_TYPE.DMIS_XYPLANE);
					
					// The direction comes from the orientation hit and the position from the
					// location hit; the row, column, flank and tooth values passed here are fixed.
					prtWrapper.RefPoint1 = new DrarenoBevelPoint(ptData1.X, ptData1.Y, ptData1.Z, ptData2.I, ptData2.J, ptData2.K, 
						0, 0, PointType.Topography, FlankMode.Convex, 1);
				}
				else if(featCmd.ID == "REF_MASTERPOINT2")
				{
					
					ptData1 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_LOCATION, FDATA_DATASET.DMIS_FDATA_PNT, 
						FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, alignStr, ENUM_PLANE_TYPE.DMIS_XYPLANE);
					ptData2 = featCmd.GetHit(1, FHITDATA_TYPES.DMIS_FHITDATA_ORIENTATION, FDATA_DATASET.DMIS_FDATA_PNT,
						FDATA_COORDSYS.DMIS_FDATA_PRTCOORSYS, alignStr, ENUM_PLANE_TYPE.DMIS_XYPLANE);
					prtWrapper.RefPoint2 = new DrarenoBevelPoint(ptData1.X, ptData1.Y, ptData1.Z, ptData2.I, ptData2.J, ptData2.K, 
						0, 0, PointType.Topography, FlankMode.Convex, 1);
				}
			}
			if(Command.IsAlignment)
			{
				PCDLRN.AlignCmnd algCmd = Command.AlignmentCommand;
				main.currentMatrix = algCmd.MachineToPartMatrix;
				main.currentCoordName = algCmd.ID;
			}
			if(Command.IsActiveTip)
			{
				PCDLRN.ActiveTip activeTip = Command.ActiveTipCommand;
				main.currentActiveTipName = activeTip.TipID;
			}
		}

		/// <summary>
		/// Shows the program's status text on main's label; unlike the status message handler
		/// below, it does not force a repaint.
		/// </summary>
		private void actPartProgram_OnExecuteDialogStatusMsg(string StatusMsg)
		{
			FormMain main = (FormMain)this.MdiParent;
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\t" + "actPartProgram_OnExecuteDialogStatusMsg() is called. " +
					"    Message = {0}", StatusMsg);
			main.lblMessage.Text = StatusMsg;
		}

		private void ApplicationEvents_OnOpenRemotePanelDialog2( PCDLRN.PartProgram PartProg, int DialogId, int hWnd, string Message, int BtnId1, int BtnId2, int BtnId3, int BtnId4, int BtnId5, int DefaultBtn )
		{
		}

		/// <summary>
		/// Writes the message to both the label and the status strip, repaints the label at once,
		/// and logs it when logging is on.
		/// </summary>
		private void ApplicationEvents_OnUpdateStatusMessage(string Msg)
		{
			FormMain main = (FormMain)this.MdiParent;
			main.lblMessage.Text = Msg;
			main.lblMessage.Refresh();
			main.tssMessage.Text = Msg;
			if(main.bCreateLogFile)
				main.logWriter.WriteLine("\t\t" + "ApplicationEvents_OnUpdateStatusMessage() is called. " +
					" Message = {0}", Msg);
		}


		#endregion

		
		

		/// <summary>
		/// Angle A can be edited only with multiple tips on. Any change enables Apply.
		/// </summary>
		private void chkUseMultipleTips_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chkBox = (CheckBox) sender;
			if(chkBox.Checked)
			{
				lblAngleA.Enabled = true;
				txtAngleA.Enabled = true;
			}
			else
			{
				lblAngleA.Enabled = false;
				txtAngleA.Enabled = false;
			}
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Rebuilds the scan mode list: Touch Trigger and Analog Scan when the probe is analog,
		/// otherwise Touch Trigger only. Clear drops the selection, so setting index 0 afterwards
		/// raises cboScanMode_SelectedIndexChanged, which disables the scan speed and execution
		/// mode controls.
		/// </summary>
		private void chkAnalogProbe_CheckedChanged(object sender, System.EventArgs e)
		{
			
			CheckBox chkBox = (CheckBox) sender;
			if(chkBox.Checked)
			{
				this.cboScanMode.Items.Clear();
				this.cboScanMode.Items.Add("Touch Trigger");
				this.cboScanMode.Items.Add("Analog Scan");
				this.cboScanMode.SelectedIndex = 0;
			}
			else
			{
				this.lblScanSpeed.Enabled = false;
				this.txtScanSpeed.Enabled = false;				
				this.cboScanMode.Items.Clear();
				this.cboScanMode.Items.Add("Touch Trigger");
				this.cboScanMode.SelectedIndex = 0;
			}
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Index 0 (Touch Trigger) disables scan speed and execution mode; any other index enables
		/// them.
		/// </summary>
		private void cboScanMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox cbo = (ComboBox)sender;
			if(cbo.SelectedIndex == 0)
			{
				this.lblScanSpeed.Enabled = false;
				this.txtScanSpeed.Enabled = false;				
				this.cboExecMode.Enabled = false;
				
			} 
			else
			{
				this.lblScanSpeed.Enabled = true;
				this.txtScanSpeed.Enabled = true;
				this.cboExecMode.Enabled = true;
			}
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Only enables Apply.
		/// </summary>
		private void chkMoveOut_CheckedChanged(object sender, System.EventArgs e)
		{
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// The fly radius box and its unit are usable only while fly mode is checked.
		/// </summary>
		private void chkFlyMode_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox chkBox = (CheckBox)sender;
			if(chkBox.Checked)
			{
				this.txtFlyRad.Enabled = true;
				this.lblFlyRadUnit.Enabled = true;
			}
			else
			{
				this.txtFlyRad.Enabled = false;
				this.lblFlyRadUnit.Enabled = false;
			}
			this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Loads featMasterFlank into the master flank settings dialog and copies the values back
		/// on OK. Integer boxes use Convert.ToInt32, so non-numeric text throws FormatException.
		/// </summary>
		private void btnMasterFlankSetting_Click(object sender, System.EventArgs e)
		{
			FormMain main = (FormMain)this.MdiParent;
			FormMasterFlankParams formMasterFlankParams = new FormMasterFlankParams();
			int teethNum = ((BevelGear)main.bevelGears[0]).BasicParams.ToothNum;
			formMasterFlankParams.TotalTeethNum = teethNum;
			
			
			formMasterFlankParams.numMasterFlankTeethNum.Value = this.featMasterFlank.NumOfTeeth;
			formMasterFlankParams.txtMasterLinesNumConvex.Text = this.featMasterFlank.ConvexLinesNum.ToString();
			formMasterFlankParams.txtMasterColumnsNumConvex.Text = this.featMasterFlank.ConvexColumnsNum.ToString();
			formMasterFlankParams.txtMasterLineRefPointConvex.Text = this.featMasterFlank.ConvexRefPointLine.ToString();
			formMasterFlankParams.txtMasterColumnRefPointConvex.Text = this.featMasterFlank.ConvexRefPointColumn.ToString();
			formMasterFlankParams.txtMasterLinesNumConcave.Text = this.featMasterFlank.ConcaveLinesNum.ToString();
			formMasterFlankParams.txtMasterColumnsNumConcave.Text = this.featMasterFlank.ConcaveColumnsNum.ToString();
			formMasterFlankParams.txtMasterLineRefPointConcave.Text = this.featMasterFlank.ConcaveRefPointLine.ToString();
			formMasterFlankParams.txtMasterColumnRefPointConcave.Text = this.featMasterFlank.ConcaveRefPointColumn.ToString();
			// An empty file name defaults to the gear name plus _MasterFlank.dat in
			// main.DefaultGearPath, and the default is stored on the feature even if the dialog is
			// cancelled.
			if(this.featMasterFlank.GleasonFile.Trim() == "")
				this.featMasterFlank.GleasonFile = main.DefaultGearPath + @"\" + ((BevelGear)main.bevelGears[0]).Name + @"_MasterFlank.dat";
			formMasterFlankParams.txtMasterFlankGleasonFileName.Text = this.featMasterFlank.GleasonFile;

			// Flank modes map to list positions 0 Both, 1 Convex and 2 Concave; the reverse switch
			// below uses the same mapping.
			switch(this.featMasterFlank.Flanks)
			{
				case FlankMode.Both:
					formMasterFlankParams.cboMasterFlankSelection.SelectedIndex = 0;
					break;
				case FlankMode.Convex:
					formMasterFlankParams.cboMasterFlankSelection.SelectedIndex = 1;
					break;
				case FlankMode.Concave:
					formMasterFlankParams.cboMasterFlankSelection.SelectedIndex = 2;
					break;
			}

			if(formMasterFlankParams.ShowDialog() == DialogResult.OK)
			{
				this.featMasterFlank.NumOfTeeth = (int)formMasterFlankParams.numMasterFlankTeethNum.Value;
				this.featMasterFlank.ConvexLinesNum = System.Convert.ToInt32(formMasterFlankParams.txtMasterLinesNumConvex.Text);
				this.featMasterFlank.ConvexColumnsNum = System.Convert.ToInt32(formMasterFlankParams.txtMasterColumnsNumConvex.Text);
				this.featMasterFlank.ConvexRefPointLine = System.Convert.ToInt32(formMasterFlankParams.txtMasterLineRefPointConvex.Text);
				this.featMasterFlank.ConvexRefPointColumn = System.Convert.ToInt32(formMasterFlankParams.txtMasterColumnRefPointConvex.Text);
				this.featMasterFlank.ConcaveLinesNum = System.Convert.ToInt32(formMasterFlankParams.txtMasterLinesNumConcave.Text);
				this.featMasterFlank.ConcaveColumnsNum = System.Convert.ToInt32(formMasterFlankParams.txtMasterColumnsNumConcave.Text);
				this.featMasterFlank.ConcaveRefPointLine = System.Convert.ToInt32(formMasterFlankParams.txtMasterLineRefPointConcave.Text);
				this.featMasterFlank.ConcaveRefPointColumn = System.Convert.ToInt32(formMasterFlankParams.txtMasterColumnRefPointConcave.Text);
				this.featMasterFlank.GleasonFile = formMasterFlankParams.txtMasterFlankGleasonFileName.Text;
				int selIndex = formMasterFlankParams.cboMasterFlankSelection.SelectedIndex;
				switch(selIndex)
				{
					case 0:
						this.featMasterFlank.Flanks = FlankMode.Both;
						break;
					case 1:
						this.featMasterFlank.Flanks = FlankMode.Convex;
						break;
					case 2:
						this.featMasterFlank.Flanks = FlankMode.Concave;
						break;
				}
				
				// Tooth lists may be split by slash or comma; for example 1,5/9 gives 1, 5 and 9.
				// An empty box yields one empty part, which throws on conversion.
				char[] separator = {'/', ','};
				// "*" fills teeth 1..teethNum into a new array of length teethNum.
				if(formMasterFlankParams.txtMasterFlankTeethNumbers.Text == "*")
				{
					this.featMasterFlank.TeethNumbers = new int[teethNum];
					for(int i = 0; i < teethNum; i++)
						this.featMasterFlank.TeethNumbers[i] = i + 1;
				}
				else
				{
					string[] grabAssignment = formMasterFlankParams.txtMasterFlankTeethNumbers.Text.Split(separator, 100);
					this.featMasterFlank.TeethNumbers = new int[grabAssignment.Length];
					for(int i = 0; i < grabAssignment.Length; i++)
					{
						this.featMasterFlank.TeethNumbers[i] = System.Convert.ToInt32(grabAssignment[i]);
					}
				}
			}
		}

		/// <summary>
		/// Only this radio button has a handler. Checking the other button in the group unchecks
		/// this one and raises this handler, which enables the probe, alignment and motion groups
		/// again. Opening an existing program disables them.
		/// </summary>
		private void rdoOpenPP_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdo = (RadioButton) sender;
			if(rdo.Checked)
			{
				this.grpProbe.Enabled = false;
				this.grpAlignment.Enabled = false;
				this.grpMotion.Enabled = false;
				
			}
			else
			{
				this.grpProbe.Enabled = true;
				this.grpAlignment.Enabled = true;
				this.grpMotion.Enabled = true;
			}
		}
	}//end class
}//end namespace
