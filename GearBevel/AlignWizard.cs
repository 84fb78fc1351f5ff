/*
 * Guides an operator through measuring an ordered list of alignment features in a PCDLRN part
 * program, in a fixed-size dialog that is an MDI child of FormMain. When the host adds a measured
 * feature, the dialog checks its type against the expected entry, gives it the expected feature ID
 * and shows its measured point, vector and diameter. Machine events add or drop rows in the hit
 * list, and Back trims the part program and steps the shared stepWizard counter back. When
 * isFaceRootMeasure is set, two manual points, MAN_PNT_1 and MAN_PNT_2, follow the list. Other
 * helpers build alignment commands, convert part coordinates to machine coordinates, rotate hit
 * points about Z, and insert clearance moves.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using RalraNor.Gear.SpiralBevelGear.Lib;
using System.Runtime.InteropServices;
using PCDLRN;
using System.Threading;
using System.Resources;
using System.Reflection;


namespace RalraNor.Gear
{
	public partial class AlignWizard : System.Windows.Forms.Form
	{
        /// <summary>
        /// Win32 lookup of a top-level window by class name. The handle comes back as an int and is
        /// passed on to SetForegroundWindow in DeleteHit.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string _ClassName, string _WindowName);

        /// <summary>
        /// Brings the window whose handle is given to the foreground, so that keystrokes sent
        /// afterwards go to that window.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int SetForegroundWindow(int hWnd);

        /// <summary>
        /// Holds the feature whose ID btnBack_Click trims back to when the step index is 0 or 1.
        /// </summary>
        public FeatAlign featZAxis = new FeatAlign();
        public FeatAlign featXOrig = new FeatAlign();
        public FeatAlign featYOrig = new FeatAlign();
        public FeatAlign featZOrig = new FeatAlign();
        /// <summary>
        /// Set by the constructor to the feature type the wizard was opened with.
        /// </summary>
        public FeatType featType;
        public FaceRootCone faceRootCone;
        /// <summary>
        /// Filled in by DeleteFeature from actPrtProgram. btnBack_Click then reuses it in its
        /// MAN_PNT_2 trimming loops, so that command list has to be set before those loops run.
        /// </summary>
        private Commands cmdsPcdmis = null; // this would be used as pcdmis commands
        private Command cmd = null;
        private PartProgram actPrtProgram = null;
        private PCDLRN.Probes prbsPrtProgram = null;
        private PCDLRN.probe prbPrtProgram = null;
        private PCDLRN.Tips tipsProbe = null;
        private PCDLRN.Tip tipProbe = null;
        private FeatCmd pFeat = null;
        private OBTYPE obType;
        /// <summary>
        /// Cleared by the execution error-dialog handler and by end code 2, and set again by end
        /// code 1.
        /// </summary>
        private bool executeOK = true;
        private PointData hitFirstPoint = null;
        private PointData hitSecondPoint = null;
        /// <summary>
        /// Shared with other forms of the program.
        /// </summary>
        public bool isFace = true;
        /// <summary>
        /// Stays true until a measured feature arrives in actPrtProgram_OnAddObject. btnBack_Click
        /// sets it back to true when it returns to step 0 or 1, and while it is true Back at step 0
        /// leaves the wizard.
        /// </summary>
        private bool isFirst = true;
        public PartProgramWrapper prtWrapper = null;
        /// <summary>
        /// Set whenever a measured feature of the wrong type is renamed "DELETE".
        /// </summary>
        private bool isDeleted = false;
        /// <summary>
        /// Counts how many measured features have been renamed "DELETE" since the form was created.
        /// </summary>
        private int delete = 0;
        /// <summary>
        /// Shared flag that other forms can read.
        /// </summary>
        public bool isbreak = false;
        public bool isCalledByMeasDlg = false;
        private string errMessage;

        /// <summary>
        /// Selects the longer sequence: after the wizardArray entries, the last feature is taken
        /// again, then MAN_PNT_1 and then MAN_PNT_2 are expected.
        /// </summary>
        public bool isFaceRootMeasure = false ;
        /// <summary>
        /// Read-only access to firstPoint and secondPoint, which the form creates once and callers
        /// then fill in.
        /// </summary>
        public DrarenoBevelPoint FirstPoint { get { return firstPoint; } }
        public DrarenoBevelPoint SecondPoint { get { return secondPoint; } }
        
        public bool isMoveOrigin = false;
        /// <summary>
        /// Set to false by each new measured feature and set to true at the end of every Back
        /// press. On the first Back after a measurement it therefore stays at the current step, and
        /// on the Backs after that it goes one step back.
        /// </summary>
        private bool isNext = false;

        public bool isDcc = true;
        private string zVector = "1";
        private DrarenoBevelPoint[] hitPoints = null;

        /// <summary>
        /// Clearance settings kept on the form. InsertClearHeightInManualAlignProgram takes the
        /// height as a parameter.
        /// </summary>
        public bool useClearHeight = false;
        public double clearHeight = 0.0;

        /// <summary>
        /// Distance from the Z axis of the most recent learned hit, computed in
        /// pcdMachine_LearnHit. btnReMeasureDCC_Click uses it as the radius of the circle of plane
        /// hits. It is 10 until the first hit arrives.
        /// </summary>
        public double FeatRad = 10;
        /// <summary>
        /// Plane hit points from the last re-measure, produced by CalcHitPoints.
        /// </summary>
        public ArrayList NewHits = new ArrayList();

        /// <summary>
        /// Index of the current wizard step. Values below wizardArray.Count select an entry of
        /// wizardArray. With isFaceRootMeasure set, Count is the last feature taken again, Count+1
        /// waits for MAN_PNT_1, Count+3 waits for MAN_PNT_2 and Count+4 follows it.
        /// </summary>
        private int stepWizard = 0;

		

		private System.Windows.Forms.ComboBox comboTipSelect;
        private System.Windows.Forms.Label labelSignal;
        private System.Windows.Forms.Label labelWarn;

        public System.Windows.Forms.Button buttonDone;
        private System.Windows.Forms.Label lblActiveTip;
        private System.Windows.Forms.PictureBox picAlign;
        private System.Windows.Forms.ImageList imageListAlign;
        private System.Windows.Forms.Button buttonCancel;

        private DrarenoBevelPoint firstPoint = new DrarenoBevelPoint();
        private DrarenoBevelPoint secondPoint = new DrarenoBevelPoint();

        /// <summary>
        /// Ordered FeatAlign entries, each with a featureID and a Type, that the wizard asks the
        /// operator to measure. It is replaced through arrayListWizard.
        /// </summary>
        private ArrayList wizardArray = new ArrayList();


        private System.Windows.Forms.Button btnBack;        
        public System.Windows.Forms.TextBox txtHitNumber;
        private System.Windows.Forms.Button btnDelPnt;
        public System.Windows.Forms.ListView listVwPointData;
        private System.Windows.Forms.ColumnHeader colIndex;
        private System.Windows.Forms.ColumnHeader colX;
        private System.Windows.Forms.ColumnHeader colY;
        private System.Windows.Forms.ColumnHeader colZ;
        private System.Windows.Forms.ColumnHeader colI;
        private System.Windows.Forms.ColumnHeader colJ;
        private System.Windows.Forms.ColumnHeader colK;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.Label lblZ;
        private System.Windows.Forms.Label lblK;
        private System.Windows.Forms.Label lblJ;
        private System.Windows.Forms.Label lblI;
        public System.Windows.Forms.TextBox txtXVal;
        public System.Windows.Forms.TextBox txtYVal;
        public System.Windows.Forms.TextBox txtZVal;
        public System.Windows.Forms.TextBox txtKVal;
        public System.Windows.Forms.TextBox txtJVal;
        public System.Windows.Forms.TextBox txtIVal;
        private System.Windows.Forms.GroupBox grpMeasItems;
        private System.Windows.Forms.Label lblD;
        public System.Windows.Forms.TextBox txtDiam;
        public System.Windows.Forms.TextBox txtHitNum;
        private System.Windows.Forms.Label lblHitNum;
        private System.Windows.Forms.Label lblFeatID;
        public System.Windows.Forms.TextBox txtFeatID;
        private System.Windows.Forms.Label lblFeatType;
        public System.Windows.Forms.TextBox txtFeatType;
        private System.Windows.Forms.GroupBox grpDCCMotion;
        public System.Windows.Forms.TextBox txtEndAng;
        private System.Windows.Forms.Label lblEndAngle;
        private System.Windows.Forms.Label lblStartAng;
        public System.Windows.Forms.TextBox txtStartAng;
        public System.Windows.Forms.CheckBox chkReAssignHit;
        private System.Windows.Forms.Button btnReMeasureDCC;
        private System.ComponentModel.IContainer components;


         /// <summary>
         /// Holds the alignment ID and the Z offset that CreateFirstCSY and createConeAlignCmd
         /// write into the commands they create.
         /// </summary>
         public AlignParameter parMachineWizard = new AlignParameter();
        
        /// <summary>
        /// Disposes the designer component container, which owns imageListAlign, before the base
        /// Form cleans up.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Designer-generated layout. Text and positions come from the form's resources. It wires
        /// the tip combo, Cancel, Done, Back, delete-point, re-assign checkbox, re-measure and Load
        /// handlers. The coordinate, diameter, feature ID and feature type boxes are read-only, and
        /// grpDCCMotion holds the hit count and start and end angle inputs.
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlignWizard));
            this.labelSignal = new System.Windows.Forms.Label();
            this.comboTipSelect = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelWarn = new System.Windows.Forms.Label();
            this.picAlign = new System.Windows.Forms.PictureBox();
            this.buttonDone = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblActiveTip = new System.Windows.Forms.Label();
            this.imageListAlign = new System.Windows.Forms.ImageList(this.components);
            this.txtHitNumber = new System.Windows.Forms.TextBox();
            this.btnDelPnt = new System.Windows.Forms.Button();
            this.listVwPointData = new System.Windows.Forms.ListView();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colX = new System.Windows.Forms.ColumnHeader();
            this.colY = new System.Windows.Forms.ColumnHeader();
            this.colZ = new System.Windows.Forms.ColumnHeader();
            this.colI = new System.Windows.Forms.ColumnHeader();
            this.colJ = new System.Windows.Forms.ColumnHeader();
            this.colK = new System.Windows.Forms.ColumnHeader();
            this.txtXVal = new System.Windows.Forms.TextBox();
            this.lblX = new System.Windows.Forms.Label();
            this.txtYVal = new System.Windows.Forms.TextBox();
            this.lblY = new System.Windows.Forms.Label();
            this.txtZVal = new System.Windows.Forms.TextBox();
            this.lblZ = new System.Windows.Forms.Label();
            this.txtKVal = new System.Windows.Forms.TextBox();
            this.lblK = new System.Windows.Forms.Label();
            this.txtJVal = new System.Windows.Forms.TextBox();
            this.lblJ = new System.Windows.Forms.Label();
            this.txtIVal = new System.Windows.Forms.TextBox();
            this.lblI = new System.Windows.Forms.Label();
            this.grpMeasItems = new System.Windows.Forms.GroupBox();
            this.lblD = new System.Windows.Forms.Label();
            this.txtDiam = new System.Windows.Forms.TextBox();
            this.txtHitNum = new System.Windows.Forms.TextBox();
            this.lblHitNum = new System.Windows.Forms.Label();
            this.lblFeatID = new System.Windows.Forms.Label();
            this.txtFeatID = new System.Windows.Forms.TextBox();
            this.lblFeatType = new System.Windows.Forms.Label();
            this.txtFeatType = new System.Windows.Forms.TextBox();
            this.grpDCCMotion = new System.Windows.Forms.GroupBox();
            this.txtEndAng = new System.Windows.Forms.TextBox();
            this.lblEndAngle = new System.Windows.Forms.Label();
            this.lblStartAng = new System.Windows.Forms.Label();
            this.txtStartAng = new System.Windows.Forms.TextBox();
            this.chkReAssignHit = new System.Windows.Forms.CheckBox();
            this.btnReMeasureDCC = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picAlign)).BeginInit();
            this.grpMeasItems.SuspendLayout();
            this.grpDCCMotion.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelSignal
            // 
            resources.ApplyResources(this.labelSignal, "labelSignal");
            this.labelSignal.Name = "labelSignal";
            // 
            // comboTipSelect
            // 
            this.comboTipSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboTipSelect, "comboTipSelect");
            this.comboTipSelect.Name = "comboTipSelect";
            this.comboTipSelect.SelectedIndexChanged += new System.EventHandler(this.comboTipSelect_SelectedIndexChanged);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancle_Click);
            // 
            // labelWarn
            // 
            resources.ApplyResources(this.labelWarn, "labelWarn");
            this.labelWarn.Name = "labelWarn";
            // 
            // picAlign
            // 
            this.picAlign.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.picAlign, "picAlign");
            this.picAlign.Name = "picAlign";
            this.picAlign.TabStop = false;
            // 
            // buttonDone
            // 
            resources.ApplyResources(this.buttonDone, "buttonDone");
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblActiveTip
            // 
            resources.ApplyResources(this.lblActiveTip, "lblActiveTip");
            this.lblActiveTip.Name = "lblActiveTip";
            // 
            // imageListAlign
            // 
            this.imageListAlign.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAlign.ImageStream")));
            this.imageListAlign.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAlign.Images.SetKeyName(0, "");
            this.imageListAlign.Images.SetKeyName(1, "");
            this.imageListAlign.Images.SetKeyName(2, "");
            this.imageListAlign.Images.SetKeyName(3, "");
            this.imageListAlign.Images.SetKeyName(4, "");
            this.imageListAlign.Images.SetKeyName(5, "");
            this.imageListAlign.Images.SetKeyName(6, "");
            this.imageListAlign.Images.SetKeyName(7, "");
            this.imageListAlign.Images.SetKeyName(8, "");
            this.imageListAlign.Images.SetKeyName(9, "");
            // 
            // txtHitNumber
            // 
            this.txtHitNumber.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.txtHitNumber, "txtHitNumber");
            this.txtHitNumber.ForeColor = System.Drawing.Color.Lime;
            this.txtHitNumber.Name = "txtHitNumber";
            // 
            // btnDelPnt
            // 
            resources.ApplyResources(this.btnDelPnt, "btnDelPnt");
            this.btnDelPnt.Name = "btnDelPnt";
            this.btnDelPnt.Click += new System.EventHandler(this.btnDelPnt_Click);
            // 
            // listVwPointData
            // 
            this.listVwPointData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIndex,
            this.colX,
            this.colY,
            this.colZ,
            this.colI,
            this.colJ,
            this.colK});
            resources.ApplyResources(this.listVwPointData, "listVwPointData");
            this.listVwPointData.Name = "listVwPointData";
            this.listVwPointData.UseCompatibleStateImageBehavior = false;
            this.listVwPointData.View = System.Windows.Forms.View.Details;
            // 
            // colIndex
            // 
            resources.ApplyResources(this.colIndex, "colIndex");
            // 
            // colX
            // 
            resources.ApplyResources(this.colX, "colX");
            // 
            // colY
            // 
            resources.ApplyResources(this.colY, "colY");
            // 
            // colZ
            // 
            resources.ApplyResources(this.colZ, "colZ");
            // 
            // colI
            // 
            resources.ApplyResources(this.colI, "colI");
            // 
            // colJ
            // 
            resources.ApplyResources(this.colJ, "colJ");
            // 
            // colK
            // 
            resources.ApplyResources(this.colK, "colK");
            // 
            // txtXVal
            // 
            resources.ApplyResources(this.txtXVal, "txtXVal");
            this.txtXVal.Name = "txtXVal";
            this.txtXVal.ReadOnly = true;
            this.txtXVal.Tag = true;
            // 
            // lblX
            // 
            resources.ApplyResources(this.lblX, "lblX");
            this.lblX.Name = "lblX";
            // 
            // txtYVal
            // 
            resources.ApplyResources(this.txtYVal, "txtYVal");
            this.txtYVal.Name = "txtYVal";
            this.txtYVal.ReadOnly = true;
            this.txtYVal.Tag = true;
            // 
            // lblY
            // 
            resources.ApplyResources(this.lblY, "lblY");
            this.lblY.Name = "lblY";
            // 
            // txtZVal
            // 
            resources.ApplyResources(this.txtZVal, "txtZVal");
            this.txtZVal.Name = "txtZVal";
            this.txtZVal.ReadOnly = true;
            this.txtZVal.Tag = true;
            // 
            // lblZ
            // 
            resources.ApplyResources(this.lblZ, "lblZ");
            this.lblZ.Name = "lblZ";
            // 
            // txtKVal
            // 
            resources.ApplyResources(this.txtKVal, "txtKVal");
            this.txtKVal.Name = "txtKVal";
            this.txtKVal.ReadOnly = true;
            this.txtKVal.Tag = true;
            // 
            // lblK
            // 
            resources.ApplyResources(this.lblK, "lblK");
            this.lblK.Name = "lblK";
            // 
            // txtJVal
            // 
            resources.ApplyResources(this.txtJVal, "txtJVal");
            this.txtJVal.Name = "txtJVal";
            this.txtJVal.ReadOnly = true;
            this.txtJVal.Tag = true;
            // 
            // lblJ
            // 
            resources.ApplyResources(this.lblJ, "lblJ");
            this.lblJ.Name = "lblJ";
            // 
            // txtIVal
            // 
            resources.ApplyResources(this.txtIVal, "txtIVal");
            this.txtIVal.Name = "txtIVal";
            this.txtIVal.ReadOnly = true;
            this.txtIVal.Tag = true;
            // 
            // lblI
            // 
            resources.ApplyResources(this.lblI, "lblI");
            this.lblI.Name = "lblI";
            // 
            // grpMeasItems
            // 
            this.grpMeasItems.Controls.Add(this.lblD);
            this.grpMeasItems.Controls.Add(this.txtDiam);
            this.grpMeasItems.Controls.Add(this.txtKVal);
            this.grpMeasItems.Controls.Add(this.txtYVal);
            this.grpMeasItems.Controls.Add(this.lblY);
            this.grpMeasItems.Controls.Add(this.lblX);
            this.grpMeasItems.Controls.Add(this.txtXVal);
            this.grpMeasItems.Controls.Add(this.lblZ);
            this.grpMeasItems.Controls.Add(this.txtZVal);
            this.grpMeasItems.Controls.Add(this.lblI);
            this.grpMeasItems.Controls.Add(this.txtIVal);
            this.grpMeasItems.Controls.Add(this.lblJ);
            this.grpMeasItems.Controls.Add(this.txtJVal);
            this.grpMeasItems.Controls.Add(this.lblK);
            resources.ApplyResources(this.grpMeasItems, "grpMeasItems");
            this.grpMeasItems.Name = "grpMeasItems";
            this.grpMeasItems.TabStop = false;
            // 
            // lblD
            // 
            resources.ApplyResources(this.lblD, "lblD");
            this.lblD.Name = "lblD";
            // 
            // txtDiam
            // 
            resources.ApplyResources(this.txtDiam, "txtDiam");
            this.txtDiam.Name = "txtDiam";
            this.txtDiam.ReadOnly = true;
            this.txtDiam.Tag = true;
            // 
            // txtHitNum
            // 
            resources.ApplyResources(this.txtHitNum, "txtHitNum");
            this.txtHitNum.Name = "txtHitNum";
            this.txtHitNum.Tag = true;
            // 
            // lblHitNum
            // 
            resources.ApplyResources(this.lblHitNum, "lblHitNum");
            this.lblHitNum.Name = "lblHitNum";
            // 
            // lblFeatID
            // 
            resources.ApplyResources(this.lblFeatID, "lblFeatID");
            this.lblFeatID.Name = "lblFeatID";
            // 
            // txtFeatID
            // 
            resources.ApplyResources(this.txtFeatID, "txtFeatID");
            this.txtFeatID.Name = "txtFeatID";
            this.txtFeatID.ReadOnly = true;
            this.txtFeatID.Tag = true;
            // 
            // lblFeatType
            // 
            resources.ApplyResources(this.lblFeatType, "lblFeatType");
            this.lblFeatType.Name = "lblFeatType";
            // 
            // txtFeatType
            // 
            resources.ApplyResources(this.txtFeatType, "txtFeatType");
            this.txtFeatType.Name = "txtFeatType";
            this.txtFeatType.ReadOnly = true;
            this.txtFeatType.Tag = true;
            // 
            // grpDCCMotion
            // 
            this.grpDCCMotion.Controls.Add(this.txtEndAng);
            this.grpDCCMotion.Controls.Add(this.lblEndAngle);
            this.grpDCCMotion.Controls.Add(this.lblStartAng);
            this.grpDCCMotion.Controls.Add(this.txtStartAng);
            this.grpDCCMotion.Controls.Add(this.lblHitNum);
            this.grpDCCMotion.Controls.Add(this.txtHitNum);
            resources.ApplyResources(this.grpDCCMotion, "grpDCCMotion");
            this.grpDCCMotion.Name = "grpDCCMotion";
            this.grpDCCMotion.TabStop = false;
            // 
            // txtEndAng
            // 
            resources.ApplyResources(this.txtEndAng, "txtEndAng");
            this.txtEndAng.Name = "txtEndAng";
            this.txtEndAng.Tag = true;
            // 
            // lblEndAngle
            // 
            resources.ApplyResources(this.lblEndAngle, "lblEndAngle");
            this.lblEndAngle.Name = "lblEndAngle";
            // 
            // lblStartAng
            // 
            resources.ApplyResources(this.lblStartAng, "lblStartAng");
            this.lblStartAng.Name = "lblStartAng";
            // 
            // txtStartAng
            // 
            resources.ApplyResources(this.txtStartAng, "txtStartAng");
            this.txtStartAng.Name = "txtStartAng";
            this.txtStartAng.Tag = true;
            // 
            // chkReAssignHit
            // 
            resources.ApplyResources(this.chkReAssignHit, "chkReAssignHit");
            this.chkReAssignHit.Name = "chkReAssignHit";
            this.chkReAssignHit.Tag = false;
            this.chkReAssignHit.CheckedChanged += new System.EventHandler(this.chkReAssignHit_CheckedChanged);
            // 
            // btnReMeasureDCC
            // 
            resources.ApplyResources(this.btnReMeasureDCC, "btnReMeasureDCC");
            this.btnReMeasureDCC.Name = "btnReMeasureDCC";
            this.btnReMeasureDCC.Click += new System.EventHandler(this.btnReMeasureDCC_Click);
            // 
            // AlignWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnReMeasureDCC);
            this.Controls.Add(this.chkReAssignHit);
            this.Controls.Add(this.txtFeatID);
            this.Controls.Add(this.lblFeatType);
            this.Controls.Add(this.txtFeatType);
            this.Controls.Add(this.grpMeasItems);
            this.Controls.Add(this.listVwPointData);
            this.Controls.Add(this.btnDelPnt);
            this.Controls.Add(this.txtHitNumber);
            this.Controls.Add(this.buttonDone);
            this.Controls.Add(this.comboTipSelect);
            this.Controls.Add(this.lblActiveTip);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.picAlign);
            this.Controls.Add(this.labelWarn);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelSignal);
            this.Controls.Add(this.grpDCCMotion);
            this.Controls.Add(this.lblFeatID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlignWizard";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AlignWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picAlign)).EndInit();
            this.grpMeasItems.ResumeLayout(false);
            this.grpMeasItems.PerformLayout();
            this.grpDCCMotion.ResumeLayout(false);
            this.grpDCCMotion.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// Making the form an MDI child of main is what lets GetMainWindow and the handlers cast
        /// MdiParent back to FormMain.
        /// </summary>
        public AlignWizard(FormMain main, FeatType featType)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.MdiParent = main;
            this.featType = featType;
        }


        /// <summary>
        /// Throws InvalidCastException if the MDI parent is not a FormMain, and returns null when
        /// no parent is set.
        /// </summary>
        public FormMain GetMainWindow()
        {
            return (FormMain)this.MdiParent;
        }

        /// <summary>
        /// Maps the five wizard feature types to PCDLRN object types and also stores the result in
        /// obType. Any other FeatType returns whatever obType held before, which at first is the
        /// enum's default value.
        /// </summary>
        public OBTYPE checkFeature(FeatType type)
        {
            switch (type)
            {
                case FeatType.Cone:
                    obType = OBTYPE.OB_CONE;
                    break;
                case FeatType.Cylinder:
                    obType = OBTYPE.OB_CYLINDER;
                    break;
                case FeatType.Circle:
                    obType = OBTYPE.OB_CIRCLE;
                    break;
                case FeatType.Plane:
                    obType = OBTYPE.OB_PLANE;
                    break;
                case FeatType.Point:
                    obType = OBTYPE.OB_POINT;
                    break;
            }
            return obType;
        }

        /// <summary>
        /// Blanks the text boxes that show the last measured feature, so that values from an
        /// earlier step do not linger after Back.
        /// </summary>
        private void ClearFeatValue()
        {
            txtFeatID.Text = "";
            txtFeatType.Text = "";
            txtHitNum.Text = "";
            txtXVal.Text = "";
            txtYVal.Text = "";
            txtZVal.Text = "";
            txtIVal.Text = "";
            txtJVal.Text = "";
            txtKVal.Text = "";
            txtDiam.Text = "";
        }



        /// <summary>
        /// Runs when the host adds a command. Only measured features are handled. stepWizard
        /// chooses the check: a feature of the wrong type is renamed "DELETE", the operator is told
        /// to measure it again and the handler returns. A feature of the right type gets the
        /// expected ID. This handler moves stepWizard forward only at the two manual-point steps.
        /// </summary>
        private void actPrtProgram_OnAddObject(PCDLRN.Command Command)
        {
            FormMain pFormMain = GetMainWindow();
            FeatCmd pFeat = null;

            // Message texts come from the Gear.strings resources, so the prompts follow the
            // current UI culture.
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
            if (Command.IsMeasuredFeature == true)
            {
                pFeat = Command.FeatureCommand;
                // A new measurement means the next Back starts by trimming back to this step
                // instead of going back a step.
                isNext = false;
                isFirst = false;
                // Steps past Count+3 are beyond the sequence, so features measured then are
                // ignored.
                if (this.stepWizard <= wizardArray.Count + 3)
                {
                                      
                    if (stepWizard < wizardArray.Count)
                    {
                        // The host's object type for the command has to match the type that
                        // wizardArray expects at this step.
                        if (Command.Type != checkFeature(((FeatAlign)wizardArray[stepWizard]).Type))
                        {
                            if (MessageBox.Show(rm.GetString("RemeasureFeat") + ((FeatAlign)wizardArray[stepWizard]).featureID + " !",
                               rm.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK)
                            {
                                // Renaming the feature to "DELETE" marks it as rejected, and
                                // disabling Done keeps the wizard from moving on until a feature
                                // of the right type is measured.
                                pFeat.ID = "DELETE";
                                isDeleted = true;
                                delete = delete + 1;
                                this.buttonDone.Enabled = false;
                                return;
                            }
                            
                        }
                        else
                        {
                            // Gives the host feature the planned ID so that later alignment
                            // commands and DeleteFeature can find it by label.
                            pFeat.ID = System.Convert.ToString(((FeatAlign)wizardArray[stepWizard]).featureID);
                            
                            //----Data Display---012808
                            txtFeatID.Text = pFeat.ID;
                            
                            //----Get Measure Value----012808
                            double x = 0.0;
                            double y = 0.0;
                            double z = 0.0;
                            double i = 0.0;
                            double j = 0.0;
                            double k = 0.0;

         	           		// Reads the measured centroid and the measured IJK vector from the
         	           		// feature. FD_MEAS selects measured values rather than theoretical
         	           		// ones.
         	           		pFeat.GetPoint(FPOINT_TYPES.FP_PT, FDATA_DATASET.FD_MEAS, ref x, ref y, ref z);
            	       		pFeat.GetVector(FVECTOR_TYPES.FV_IJK, FDATA_DATASET.FD_MEAS, ref i, ref j, ref k);

                            //---Find Feature Type--------
                            string type = "";

                            // Turns the object type into the text shown in txtFeatType, which the
                            // diameter check below relies on.
                            switch (Command.Type)
                            {
                                case OBTYPE.OB_PLANE:
                                    type = "PLANE";                                   
                                    break;

                                case OBTYPE.OB_CIRCLE:
                                    type = "CIRCLE";
                                    break;

                                case OBTYPE.OB_CYLINDER:
                                    type = "CYLINDER";
                                    break;

                                case OBTYPE.OB_CONE:
                                    type = "CONE";
                                    break;

                                case OBTYPE.OB_POINT:
                                    type = "POINT";
                                    break;
                            }

                            //---Display Value -----------010808
                            txtFeatType.Text  = type;
                            string X = String.Format("{0:F4}", x);
                            string Y = String.Format("{0:F4}", y);
                            string Z = String.Format("{0:F4}", z);
                            
                            string I = String.Format("{0:F4}", i);
                            string J = String.Format("{0:F4}", j);
                            string K = String.Format("{0:F4}", k);                                                       

                            txtXVal.Text = X;
                            txtYVal.Text = Y;
                            txtZVal.Text = Z;
                            txtIVal.Text = I;
                            txtJVal.Text = J;
                            txtKVal.Text = K;

                            // Only circles and cylinders carry a measured diameter, so the
                            // diameter box is left as it was for other types.
                            if ((type == "CIRCLE") || (type == "CYLINDER"))
                            {
                                string D = String.Format("{0:F4}", pFeat.MeasDiam);
                                txtDiam.Text = D;

                            }


                            //----List DMIS aprogram command on right of Wizard
                            listVwPointData.Items.Clear();
                            // Resets the hit count shown on the form and the main form's counter,
                            // so hits for the next feature start at 0.
                            this.txtHitNumber.Text = "0";
                            pFormMain.currentHitNum = 0;

                            buttonDone.Text = "Next";
                            buttonDone.Enabled = true;
                        }

                    }
                    // Face/root sequence. Note the comparisons are against Count, Count+1 and
                    // Count+3, because the stepWizard < Count block above has already dealt with
                    // the planned features.
                    if (isFaceRootMeasure)
                    {
                        btnBack.Enabled = true;
                        if (stepWizard == wizardArray.Count)
                        {
                            // At step Count the last planned feature, at index Count-1, is
                            // measured again and checked against its type.
                            if (Command.Type != checkFeature(((FeatAlign)wizardArray[stepWizard - 1]).Type))
                            {
                                if(MessageBox.Show(rm.GetString("RemeasureFeat")+ ((FeatAlign)wizardArray[stepWizard - 1]).featureID + " !",
                                rm.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk)==DialogResult.OK)
                                {
                                    pFeat.ID = "DELETE";
                                    isDeleted = true;
                                    delete = delete + 1;

                                    pFormMain.currentHitNum = 0;
                                    this.txtHitNumber.Text = "0";
                                    return;
                                }
                                
                            }
                            buttonDone.Enabled = true ;
                            pFeat.ID = System.Convert.ToString(((FeatAlign)wizardArray[stepWizard - 1]).featureID);
                            // Images 3 and 4 of imageListAlign show the face/root and manual point
                            // stages.
                            picAlign.Image = (Image)imageListAlign.Images[3];
                            buttonDone.Text = "Next";
                        }
                        // Step Count+1 accepts only a point and names it MAN_PNT_1.
                        if (stepWizard == (wizardArray.Count + 1))
                        {
                            if (Command.Type != PCDLRN.OBTYPE.OB_POINT)
                            {
                                if (MessageBox.Show(rm.GetString("RemeasureFeat") + "MAN_PNT_1 !",
                                rm.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK)
                                {
                                    pFeat.ID = "DELETE";
                                    isDeleted = true;
                                    delete = delete + 1;
                                    pFormMain.currentHitNum = 0;
                                    this.txtHitNumber.Text = "0";
                                    return;
                                }
                            }
                            else
                            {
                                pFeat.ID = "MAN_PNT_1";
                                picAlign.Image = (Image)imageListAlign.Images[4];
                                // Skips from Count+1 to Count+3, so the next measured point is
                                // checked by the MAN_PNT_2 block.
                                this.stepWizard = this.stepWizard + 2;
                                this.buttonDone.Enabled = false;
                                return;
                            }
                            
                        }
                        // Step Count+3 accepts only a point, names it MAN_PNT_2 and ends the
                        // sequence with Done enabled.
                        if (stepWizard == (wizardArray.Count + 3))
                        {
                            if (Command.Type != PCDLRN.OBTYPE.OB_POINT)
                            {
                                if(MessageBox.Show( rm.GetString("RemeasureFeat") +"MAN_PNT_2 !",
                                    rm.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk)==DialogResult.OK)
                                {
                                    pFeat.ID = "DELETE";
                                    isDeleted = true;
                                    delete = delete + 1;
                                    pFormMain.currentHitNum = 0;
                                    this.txtHitNumber.Text = "0";
                                    return;
                                }
                            }
                            else
                            {
                                pFeat.ID = "MAN_PNT_2";
                                this.buttonDone.Enabled = true;
                                buttonDone.Text = "Done";
                                // Moves to Count+4, the step btnBack_Click uses to remove
                                // MAN_PNT_2.
                                this.stepWizard++;
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (!isFaceRootMeasure)
                        {
                            // Without face/root, the last planned entry, at Count-1, is also
                            // handled here so the button reads "Done" instead of "Next". The ID is
                            // the same as the one the block above assigned.
                            if (stepWizard == (wizardArray.Count - 1))
                            {
                                // The type check uses entry stepWizard, while the message names
                                // entry stepWizard-1.
                                if (Command.Type != checkFeature(((FeatAlign)wizardArray[stepWizard]).Type))
                                {
                                    if (MessageBox.Show(rm.GetString("RemeasureFeat") + ((FeatAlign)wizardArray[stepWizard - 1]).featureID + " !",
                                    rm.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk) == DialogResult.OK)
                                    {
                                        pFeat.ID = "DELETE";
                                        isDeleted = true;
                                        delete = delete + 1;

                                        pFormMain.currentHitNum = 0;
                                        this.txtHitNumber.Text = "0";
                                        return;
                                    }
                                    
                                }
                                pFeat.ID = System.Convert.ToString(((FeatAlign)wizardArray[stepWizard]).featureID);
                                buttonDone.Text = "Done";

                                this.buttonDone.Enabled = true;
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Exposes the program that DeleteFeature and btnBack_Click work on. It stays null unless
        /// set elsewhere.
        /// </summary>
        public PartProgram ActivePartProgram
        {
            get
            {
                return this.actPrtProgram;
            }
        }

		private void actPrtProgram_OnEndExecution(int TerminationType)
		{
		}


        
        /// <summary>
        /// Changes the probe tip. At step 0, every active-tip command already in the program is
        /// pointed at the chosen tip. After that a new tip command is inserted through the wrapper
        /// and the main form's current tip name is updated.
        /// </summary>
        private void comboTipSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FormMain pFormMain = GetMainWindow();

            // Empty text happens while the list is being filled or cleared, so nothing is changed
            // then.
            if (comboTipSelect.Text == "" ) return; 

            Commands pCommands = prtWrapper.partProgram.Commands;
               
            if (this.stepWizard == 0)
            {
                                
                // PCDLRN command collections are 1-based, so the loop runs from 1 to Count
                // inclusive.
                for (int i = 1; i <= pCommands.Count; i++)
                {
                    Command cmd = pCommands.Item(i);
                    if (cmd.IsActiveTip == true)
                    {
                        ActiveTip actTip = cmd.ActiveTipCommand;
                        actTip.TipID = comboTipSelect.Text;
                    }
                }
            }

          
            // The second argument is passed to the wrapper; what it controls is defined in
            // PartProgramWrapper.
            prtWrapper.InsertTipCommand(comboTipSelect.Text, true);            
            comboTipSelect.Text = System.Convert.ToString(comboTipSelect.SelectedItem);
            pFormMain.currentActiveTipName = comboTipSelect.Text;
            
        }

       
        /// <summary>
        /// The ordered feature list that drives the steps. It is replaced as a whole, and the
        /// handlers index it by stepWizard, so it must hold FeatAlign objects.
        /// </summary>
        public ArrayList arrayListWizard
        {
            get
            {
                return wizardArray;
            }
            set
            {
                wizardArray = value;
            }
        }



        /// <summary>
        /// Appends an alignment block to the program in this order: an alignment start labelled
        /// with alignId, an X-axis entry from FeatOrigX, a Y-axis entry from FeatOrigY, an entry
        /// with no axis from FeatOrigZ, a move with parMachineWizard.ZOffset, and an
        /// end-of-alignment command. Each Add places the next command after the previous one, so
        /// that order is the order of the block.
        /// </summary>
        private void CreateFirstCSY(string FeatZAxis, string FeatOrigX, string FeatOrigY, string FeatOrigZ)
        {

            // define and create a new alignment command object
            Command pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_ALIGNMENT, false);
            // The alignment ID is what partProgram_OnObjectExecuted later copies into
            // currentCoordName.
            pCmnd.ID = this.parMachineWizard.alignId;

            pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_ALN_CMND, false);
            AlignCmnd pAlign = pCmnd.AlignmentCommand;
            pAlign.FeatID = FeatOrigX;
            pAlign.AXIS = ENUM_AXIS_TYPE.X_AXIS;

            pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_ALN_CMND, false);
            pAlign = pCmnd.AlignmentCommand;
            pAlign.FeatID = FeatOrigY;
            pAlign.AXIS = ENUM_AXIS_TYPE.Y_AXIS;

            pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_ALN_CMND, false);
            pAlign = pCmnd.AlignmentCommand;
            pAlign.FeatID = FeatOrigZ;
            pAlign.AXIS = ENUM_AXIS_TYPE.NO_AXIS;

            // The move command is read through AlignmentCommand to set its offset. With NO_AXIS
            // the offset is just the value held in ZOffset.
            pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_MOVE_CMND, false);
            pAlign = pCmnd.AlignmentCommand;
            pAlign.AXIS = ENUM_AXIS_TYPE.NO_AXIS;
            pAlign.Offset = parMachineWizard.ZOffset;

            // press END_MEAS key
            pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_END_MEAS, false);
        }


        /// <summary>
        /// Builds the shortest alignment block: start, one single-point alignment command on
        /// FeatID, end.
        /// </summary>
        private void createConeAlignCmd(string FeatID)
        {
            Command pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_ALIGNMENT, false);
            pCmnd.ID = this.parMachineWizard.alignId;

            pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_ALN_CMND_1PT, false);
            AlignCmnd pAlign = pCmnd.AlignmentCommand;
            pAlign.FeatID = FeatID;
            pAlign.AXIS = ENUM_AXIS_TYPE.NO_AXIS;

            // press END_MEAS key
            pCmnd = prtWrapper.partProgram.Commands.Add(OBTYPE.OB_END_MEAS, false);
        }

        /// <summary>
        /// Moves a sphere centre point by ballRadius onto the cone surface. The radial unit
        /// direction in XY is scaled by cos(coneAngle), and sin(coneAngle) is used as its Z part;
        /// that vector is subtracted and is also stored as the hit vector. Example: centre
        /// (30,40,10), cone 0 degrees, radius 2, gives length 50, vector (0.6,0.8,0) and point
        /// (28.8,38.4,10).
        /// </summary>
        private DrarenoBevelPoint calculateSingleHitPoint(DrarenoBevelPoint centerPoint, double coneAngle, double ballRadius)
        {
            double l, m, n;
            // coneAngle is taken in degrees and converted to radians for Math.Cos and Math.Sin.
            double cone = coneAngle * Math.PI / 180;
            // When the centre has X = Y = 0 the square root is zero, so l and m become NaN.
            l = centerPoint.X / Math.Sqrt((centerPoint.X * centerPoint.X + centerPoint.Y * centerPoint.Y)) * Math.Cos(cone);
            m = centerPoint.Y / Math.Sqrt((centerPoint.X * centerPoint.X + centerPoint.Y * centerPoint.Y)) * Math.Cos(cone);
            n = Math.Sin(cone);
            DrarenoBevelPoint newPoint = new DrarenoBevelPoint();
            newPoint.X = centerPoint.X - l * ballRadius;
            newPoint.Y = centerPoint.Y - m * ballRadius;
            newPoint.Z = centerPoint.Z - n * ballRadius;
            newPoint.I = l;
            newPoint.J = m;
            newPoint.K = n;

            return newPoint;
        }



        /// <summary>
        /// Produces 2*tolTeeth hit points. The first half comes from firstCenterPoint and the
        /// second half from secondCenterPoint. Tooth 0 uses the centre as given, and each later
        /// tooth uses the centre rotated about Z to that tooth's angle. Each result is then moved
        /// by calculateSingleHitPoint.
        /// </summary>
        private DrarenoBevelPoint[] calculateHitPoint(PointData firstCenterPoint, PointData secondCenterPoint, int tolTeeth, int tolTeethNumbers, int[] toothNo, double coneAngle, double ballRadius)
        {
            // toothNo[0] is never read. Entry i here comes from toothNo[i+1], so toothNo needs at
            // least tolTeeth elements. A tolTeeth of 0 asks for a negative array size and throws
            // OverflowException.
            double[] teethAngle = new double[tolTeeth - 1];
            for (int i = 0; i < tolTeeth - 1; i++ )
            {
                // Angle of the tooth counted from tooth 1. Example: 20 teeth and toothNo 6 give
                // 2π/20*5 = π/2, which is 90 degrees.
                teethAngle[i] = 2 * Math.PI / tolTeethNumbers * (toothNo[i + 1] - 1);
            }

            DrarenoBevelPoint[] calculatedPoint = new DrarenoBevelPoint[2 * tolTeeth];

            // The first centre is used unchanged at j = 0. Later j values use teethAngle[j-1], and
            // they rotate position and vector alike, leaving Z and K as they are.
            for (int j = 0; j < tolTeeth; j++)
            {
                DrarenoBevelPoint pointA = new DrarenoBevelPoint();

                if (j == 0)
                {
                    pointA.X = firstCenterPoint.X;
                    pointA.Y = firstCenterPoint.Y;
                    pointA.Z = firstCenterPoint.Z;
                    pointA.I = firstCenterPoint.I;
                    pointA.J = firstCenterPoint.J;
                    pointA.K = firstCenterPoint.K;
                }

                if (j > 0)
                {
                    // Standard rotation about Z: x' = x cos a - y sin a and y' = x sin a + y cos
                    // a.
                    pointA.X = firstCenterPoint.X * Math.Cos(teethAngle[j - 1]) - firstCenterPoint.Y * Math.Sin(teethAngle[j - 1]);
                    pointA.Y = firstCenterPoint.X * Math.Sin(teethAngle[j - 1]) + firstCenterPoint.Y * Math.Cos(teethAngle[j - 1]);
                    pointA.Z = firstCenterPoint.Z;
                    pointA.I = firstCenterPoint.I * Math.Cos(teethAngle[j - 1]) - firstCenterPoint.J * Math.Sin(teethAngle[j - 1]);
                    pointA.J = firstCenterPoint.I * Math.Sin(teethAngle[j - 1]) + firstCenterPoint.J * Math.Cos(teethAngle[j - 1]);
                    pointA.K = firstCenterPoint.K;
                }

                calculatedPoint[j] = calculateSingleHitPoint(pointA, coneAngle, ballRadius);
            }

            // Same rotation for the second centre. Its results fill indices tolTeeth to
            // 2*tolTeeth-1.
            for (int j = 0; j < tolTeeth; j++)
            {
                DrarenoBevelPoint pointB = new DrarenoBevelPoint();

                if (j == 0)
                {
                    pointB.X = secondCenterPoint.X;
                    pointB.Y = secondCenterPoint.Y;
                    pointB.Z = secondCenterPoint.Z;
                    pointB.I = secondCenterPoint.I;
                    pointB.J = secondCenterPoint.J;
                    pointB.K = secondCenterPoint.K;
                }

                if (j > 0)
                {
                    pointB.X = secondCenterPoint.X * Math.Cos(teethAngle[j - 1]) - secondCenterPoint.Y * Math.Sin(teethAngle[j - 1]);
                    pointB.Y = secondCenterPoint.X * Math.Sin(teethAngle[j - 1]) + secondCenterPoint.Y * Math.Cos(teethAngle[j - 1]);
                    pointB.Z = secondCenterPoint.Z;
                    pointB.I = secondCenterPoint.I * Math.Cos(teethAngle[j - 1]) - secondCenterPoint.J * Math.Sin(teethAngle[j - 1]);
                    pointB.J = secondCenterPoint.I * Math.Sin(teethAngle[j - 1]) + secondCenterPoint.J * Math.Cos(teethAngle[j - 1]);
                    pointB.K = secondCenterPoint.K;                    
                }

                calculatedPoint[j + tolTeeth] = calculateSingleHitPoint(pointB, coneAngle, ballRadius);
            }

            return calculatedPoint;

        }

        /// <summary>
        /// Transforms only the XYZ of point through the matrix, using TransformDataBack with the
        /// part plane. I, J and K are not changed, and the result is written back into the ref
        /// argument.
        /// </summary>
        private void PartToMachine(ref DrarenoBevelPoint point, PCDLRN.DmisMatrix Matrix)
        {
            Type typeFromProgID = null;
            object institle = null;
            // A PCDLRN PointData object is created by COM ProgID, because TransformDataBack needs
            // that type and not DrarenoBevelPoint.
            institle = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.PointData");
            PointData ptCore = institle as PointData;

            ptCore.X = point.X;
            ptCore.Y = point.Y;
            ptCore.Z = point.Z;
            Matrix.TransformDataBack(ref ptCore, ENUM_TRANSFORMATION_TYPES.ENUM_TRANSFORM_POINT_ONLY, ENUM_PLANE_TYPE.PART_PLANE);
            point.X = ptCore.X;
            point.Y = ptCore.Y;
            point.Z = ptCore.Z;
        }

        /// <summary>
        /// Runs the wrapped part program and then clears the main form's isExecuting flag.
        /// </summary>
        private void ExecutingPartProgram()
        {
            FormMain pFormMain = (FormMain)this.MdiParent;

            prtWrapper.Execute();

            pFormMain.isExecuting = false;
        }

        /// <summary>
        /// Turns a Z height given in part coordinates into the machine Z of the point
        /// (0,0,zValueInPART), using the matrix of the program's last alignment. X and Y of the
        /// transformed point are dropped.
        /// </summary>
        private double GetClearZInMAC(double zValueInPART, PartProgramWrapper prtWrapper)
        {
            DmisMatrix pIPartToMachMatrix = null;
            prtWrapper.GetLastAlignMatrix(ref pIPartToMachMatrix);


            DrarenoBevelPoint autoSafetyPointPART = new DrarenoBevelPoint(0.0, 0.0, zValueInPART, 0.0, 0.0, 1.0);
            // Transform it into MAC
            PartToMachine(ref autoSafetyPointPART, pIPartToMachMatrix);


            return autoSafetyPointPART.Z;
        }
        


        /// <summary>
        /// Inserts clearance-plane commands into a manual alignment program. After each command
        /// whose type value is 101 it inserts a clear plane at clearHeight. After each feature that
        /// is not a hit, and after each comment, it inserts a clear-plane move. The part is
        /// refreshed at the end.
        /// </summary>
        private void InsertClearHeightInManualAlignProgram(PartProgramWrapper wrapper, double clearHeight)
        {
            Commands cmds = wrapper.partProgram.Commands;
            Command cmd = null;

            // cmds.Count is read again on every pass of the loop.
            for (int i = 1; i <= cmds.Count; i++)
            {
                
                cmd = cmds.Item(i);

                if ((int)(cmd.Type) == 101)
                {
                    // Each insertion is placed right after the matched command through
                    // InsertionPointAfter, so the inserted command directly follows it.
                    cmds.InsertionPointAfter(cmd);
                    wrapper.InsertClearPlaneAnyWhere(0, clearHeight.ToString(), 0, "0.0");
                }
                if ((cmd.IsFeature == true) && (cmd.IsHit == false))
                {
                    cmds.InsertionPointAfter(cmd);
                    wrapper.InsertClearPlaneMoveAnyWhere();
                }
                if (cmd.IsComment == true)
                {
                    cmds.InsertionPointAfter(cmd);
                    wrapper.InsertClearPlaneMoveAnyWhere();            
                }
                
            }

            // RefreshPart brings the program's display up to date after the insertions.
            wrapper.partProgram.RefreshPart();            
        }


        /// <summary>
        /// Machine learn-hit event. Each hit adds a row with its number and its coordinates and
        /// vector to four decimals, and updates FeatRad and the hit counters. If Done is enabled,
        /// the previous feature is finished, so the hit list and counter are cleared first and Done
        /// is disabled.
        /// </summary>
        private void pcdMachine_LearnHit(double X, double Y, double Z, double I, double J, double K)
        {
            FormMain pFormMain = (FormMain)this.MdiParent;
            
            // The check goes through the wizard instance that FormMain keeps in frmAlignWizard.
            if (pFormMain.frmAlignWizard.buttonDone.Enabled == true)
            {
                pFormMain.currentHitNum = 0;
                listVwPointData.Items.Clear();
                
                this.buttonDone.Enabled = false;
                
            }
            
            
            // Rows are numbered from 1. After clearing, the first hit gets number 1.
            int numOfLvIts = listVwPointData.Items.Count + 1;
            ListViewItem lvItem = new ListViewItem(numOfLvIts.ToString());
            lvItem.SubItems.Add(String.Format("{0:F4}", X));
            lvItem.SubItems.Add(String.Format("{0:F4}", Y));
            lvItem.SubItems.Add(String.Format("{0:F4}", Z));
            lvItem.SubItems.Add(String.Format("{0:F4}", I));
            lvItem.SubItems.Add(String.Format("{0:F4}", J));
            lvItem.SubItems.Add(String.Format("{0:F4}", K));


            // Distance of the hit from the Z axis. Example: X = 3 and Y = 4 give 5.
            // btnReMeasureDCC_Click uses it as its hit circle radius.
            FeatRad = Math.Sqrt(X * X + Y * Y);

            listVwPointData.Items.Add(lvItem);
            txtHitNumber.Text = (listVwPointData.Items.Count).ToString();

            pFormMain.currentHitNum++;
            
           
        }



        /// <summary>
        /// Machine command event. Code 4050, while Done is disabled, drops the last learned hit.
        /// Code 4030, while Done is enabled, runs the Done handler. Other codes are ignored.
        /// </summary>
        private void pcdMachine_Command(int Code)
        {
            FormMain pFormMain = (FormMain)this.MdiParent;

            // The hit counter is never taken below zero, and a row is removed only if one exists.
            if((Code == 4050) && (!this.buttonDone.Enabled))
            {              
                if (pFormMain.currentHitNum > 0)
                {

                    pFormMain.currentHitNum--;
                                        
                }
                if (listVwPointData.Items.Count > 0)
                {
                     listVwPointData.Items.RemoveAt(listVwPointData.Items.Count - 1);
                     //----Modify to track col
                     txtHitNumber.Text = (listVwPointData.Items.Count).ToString();
                }
            }

            // The Done handler runs on a new background thread started here, not on the event's
            // thread.
            if ((Code == 4030) && (buttonDone.Enabled))
            {
                ThreadStart threadStart = new ThreadStart(ExecuteDone);
                Thread thrDone = new Thread(threadStart);
                thrDone.Start();
            }


        }
        
        /// <summary>
        /// Thread entry point. It calls the Done handler with null sender and null arguments.
        /// </summary>
        private void ExecuteDone()
        {
            buttonDone_Click(null, null);
        }

		/// <summary>
		/// Cancel resets the hit counters, has the main form call SetCurrentRegistrySettings with
		/// false, closes the wizard and shows the alignment form again.
		/// </summary>
		private void buttonCancle_Click(object sender, System.EventArgs e)
		{
            FormMain pFormMain = GetMainWindow();
            pFormMain.currentHitNum = 0;
            this.txtHitNumber.Text = "0";
            pFormMain.SetCurrentRegistrySettings(pFormMain.pcdApplication, false);
                        
            this.Close();
           
            pFormMain.frmAlignment.Show();
                       
		}


        /// <summary>
        /// Trims the program back to a feature. It finds the last command whose label field equals
        /// FeatureID and removes every command after it, keeping the match itself. If nothing
        /// matches, j stays 0 and all commands are removed. It also stores the command list in
        /// cmdsPcdmis for btnBack_Click.
        /// </summary>
        private void DeleteFeature(string FeatureID)
        {
            this.cmdsPcdmis = actPrtProgram.Commands;
            int j = 0;
            // A later match overwrites j, so the last command with that label is the one kept.
            for (int i = 1; i <= cmdsPcdmis.Count; i++)
            {                 
                if (cmdsPcdmis.Item(i).GetText(ENUM_FIELD_TYPES.OB_LABEL, 1) == FeatureID)
                {
                    j = i;
                }
            }

            // Removing from the end keeps the 1-based indices of the commands still to be removed
            // valid.
            for (int i = cmdsPcdmis.Count; i > j; i--)
            {
                cmdsPcdmis.Item(i).Remove();
            }

        }

        /// <summary>
        /// Back button. Each press clears the shown feature and hit data. On the first press after
        /// a measurement (isNext false) the program is trimmed back to the current step's feature
        /// and the current prompt is shown again. On later presses the program is trimmed to the
        /// previous step, that step's prompt is shown and stepWizard goes down by one.
        /// </summary>
        private void btnBack_Click(object sender, System.EventArgs e)
        {
            bool flag =true;
            int j;
            FormMain pFormMain = (FormMain)this.MdiParent;
            ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());

            // The hit list is emptied first, so any partly learned hits are dropped whichever
            // branch runs.
            pFormMain.currentHitNum = 0;
            this.txtHitNumber.Text = "0";
            ClearFeatValue();  
            listVwPointData.Items.Clear();

            // At the very start there is nothing to undo, so Back leaves the wizard: it hides this
            // form, shows the alignment form and closes the active part program.
            if (isFirst)
            {
                if (stepWizard == 0)
                {  
                    this.Hide();
                    pFormMain.frmAlignment.Show();
                    actPrtProgram.Close();
                    return;
                }
            }

            // Going back a step: trims to the feature of step stepWizard-1, or to featZAxis when
            // at step 1, and shows that step's prompt.
            if (isNext)
            {
                // The check allows steps up to and including Count. At Count the entry at Count-1
                // is the feature measured again.
                if ((stepWizard <= wizardArray.Count) && (stepWizard != 0))
                {
                    if (stepWizard <= 1)
                    {
                        DeleteFeature(this.featZAxis.featureID);
                    }
                    else
                    {
                        DeleteFeature(((FeatAlign)wizardArray[stepWizard - 1]).featureID);
                    }
                }

                // Steps at or past Count are not re-prompted here.
                if ((stepWizard < wizardArray.Count) && (stepWizard != 0))
                {                    
                    if (stepWizard != 0)
                    {
                        labelSignal.Text = rm.GetString("PleaseMeasure") + System.Convert.ToString(((FeatAlign)wizardArray[stepWizard - 1]).Type);
                        switch (System.Convert.ToString(((FeatAlign)wizardArray[stepWizard - 1]).Type))
                        {
                            case "Cylinder":
                                picAlign.Image = (Image)imageListAlign.Images[0];
                                pFormMain.lblMessage.Text = rm.GetString("MeasureCylinder") +
                                    " [" + ((FeatAlign)wizardArray[stepWizard - 1]).featureID + "] " +
                                     rm.GetString("SelectTipPressNext");
                                pFormMain.panelMessage.Refresh();
                                break;

                            case "Plane":
                                picAlign.Image = (Image)imageListAlign.Images[2];
                                pFormMain.lblMessage.Text = rm.GetString("MeasurePlane") +
                                    " [" + ((FeatAlign)wizardArray[stepWizard - 1]).featureID + "] " +
                                     rm.GetString("SelectTipPressNext");
                                pFormMain.panelMessage.Refresh();
                                break;
                            case "Circle":
                                picAlign.Image = (Image)imageListAlign.Images[1];
                                pFormMain.lblMessage.Text = rm.GetString("MeasureCircle") +
                                    " [" + ((FeatAlign)wizardArray[stepWizard - 1]).featureID + "] " +
                                     rm.GetString("SelectTipPressNext");
                                pFormMain.panelMessage.Refresh();
                                break;

                            case "Cone":
                                picAlign.Image = (Image)imageListAlign.Images[1];
                                pFormMain.lblMessage.Text = rm.GetString("MeasureCone") +
                                    " [" + ((FeatAlign)wizardArray[stepWizard - 1]).featureID + "] " +
                                     rm.GetString("SelectTipPressNext");
                                pFormMain.panelMessage.Refresh();
                                break;
                        }

                    }
                    // Back at step 1 counts as a return to the start, so the next Back at step 0
                    // leaves the wizard.
                    if (stepWizard == 1)
                    {
                        isFirst = true;
                    }
                }
            }
            
            
            // First Back after a measurement: the step stays the same and the prompt for
            // stepWizard is shown again.
            if (isNext == false)
            {
                // Steps up to Count+2 are trimmed to their own feature. Step 0 trims to featZAxis.
                if (stepWizard < wizardArray.Count + 3)
                {
                    this.btnBack.Text = "Back";
                    if (stepWizard < 1)
                    {
                        DeleteFeature(this.featZAxis.featureID );
                    }

                 
                    // From step Count on, the feature taken is the last one again (see
                    // actPrtProgram_OnAddObject), so the index stops at Count-1.
                    if ((stepWizard >= 1) && (stepWizard < wizardArray.Count + 3))
                    {
                        DeleteFeature(((FeatAlign)wizardArray[Math.Min(stepWizard, wizardArray.Count - 1)]).featureID );
                    }
                    // At Count+3 the program is cut back to MAN_PNT_1, which drops whatever came
                    // after it.
                    if (stepWizard == (wizardArray.Count + 3))
                    {
                        DeleteFeature("MAN_PNT_1");
                    }

                    // Past Count+3 (after MAN_PNT_2) the commands are removed from MAN_PNT_2
                    // onward, including that point. This uses the cmdsPcdmis list stored by an
                    // earlier DeleteFeature call.
                    if (stepWizard > (wizardArray.Count + 3))
                    {
                       j = 0;
                       for (int i = 1; i <= cmdsPcdmis.Count; i++)
                       {
                           if (cmdsPcdmis.Item(i).ID == "MAN_PNT_2")
                           {
                               j = i;
                           }
                       }

                       // Here the bound is i >= j, so the matched command is removed as well,
                       // unlike in DeleteFeature.
                       for (int i = cmdsPcdmis.Count; i >= j; i--)
                       {
                           cmdsPcdmis.Item(i).Remove();
                       }
                    }

                    // The prompt image depends on the type: Cylinder uses image 0, Circle and Cone
                    // use image 1, and Plane uses image 2.
                    if (stepWizard < (wizardArray.Count))
                    {
                        pFormMain = (FormMain)this.MdiParent;
                        labelSignal.Text = "Please measure a " +
                                System.Convert.ToString(((FeatAlign)wizardArray[stepWizard]).Type);
                        switch (System.Convert.ToString(((FeatAlign)wizardArray[stepWizard]).Type))
                       {
                           case "Cylinder":
                                picAlign.Image = (Image)imageListAlign.Images[0];
                                pFormMain.lblMessage.Text = rm.GetString("MeasureCylinder") +
                                    " [" + ((FeatAlign)wizardArray[stepWizard]).featureID + "] " +
                                    rm.GetString("SelectTipPressNext");
                                pFormMain.panelMessage.Refresh();
                                break;

                           case "Plane":
                                picAlign.Image = (Image)imageListAlign.Images[2];
                                pFormMain.lblMessage.Text = rm.GetString("MeasurePlane") +
                                    " [" + ((FeatAlign)wizardArray[stepWizard]).featureID + "] " +
                                    rm.GetString("SelectTipPressNext");
                                pFormMain.panelMessage.Refresh();
                                break;

                           case "Circle":
                                 picAlign.Image = (Image)imageListAlign.Images[1];
                                 pFormMain.lblMessage.Text = rm.GetString("MeasureCircle") +
                                     " [" + ((FeatAlign)wizardArray[stepWizard]).featureID + "] " +
                                      rm.GetString("SelectTipPressNext");
                                 pFormMain.panelMessage.Refresh();
                               break;

                           case "Cone":
                                 picAlign.Image = (Image)imageListAlign.Images[1];
                                 pFormMain.lblMessage.Text = rm.GetString("MeasureCone") +
                                     " [" + ((FeatAlign)wizardArray[stepWizard]).featureID + "] " +
                                      rm.GetString("SelectTipPressNext");
                                 pFormMain.panelMessage.Refresh();
                               break;

                        }

                    }
                    // Back at step 0 restores isFirst, so another Back leaves the wizard.
                    if(stepWizard==0)
                    {
                        isFirst = true;
                    }
                        
                }
                // The manual-point trims run again when isNext is false, at Count+3 and past
                // Count+3.
                if (stepWizard == (wizardArray.Count + 3))
                {
                    DeleteFeature("MAN_PNT_1");
                }
                if (stepWizard > (wizardArray.Count + 3))
                {
                    j = 0;
                    for (int i = 1; i <= cmdsPcdmis.Count; i++)
                    {
                        if (cmdsPcdmis.Item(i).ID == "MAN_PNT_2")
                        {
                            j = i;
                        }
                    }

                    for (int i = cmdsPcdmis.Count; i >= j; i--)
                    {
                        cmdsPcdmis.Item(i).Remove();
                    }
                }


            }
            //----Stop next button pressed -------
            this.buttonDone.Enabled = false;

            // The step goes down only when isNext was already true on entry and the step is
            // between 1 and Count+2. flag is always true at this point.
            if (stepWizard > 0 && stepWizard < (wizardArray.Count +3))
            {
                if ((flag == false) || (isNext == true))
                {
                    this.stepWizard = this.stepWizard - 1;
                }
            }

            // After any Back, the next Back is treated as going back a step.
            if (flag == true)
            {
                isNext = true;
                flag = false;
            }
           
            
        }


        /// <summary>
        /// Records an execution error from the host. partProgram_OnEndExecution with code 1 can set
        /// executeOK true again.
        /// </summary>
        private void actPrtProgram_OnExecuteDialogErrorMsg(string ErrorMsg)
        {
            executeOK = false;
            errMessage = ErrorMsg;
        }

        /// <summary>
        /// After each executed command, copies alignment results into FormMain: an alignment stores
        /// its machine-to-part matrix and its ID, and an active-tip command stores its tip ID. The
        /// call is logged when logging is enabled.
        /// </summary>
        private void partProgram_OnObjectExecuted(PCDLRN.Command Command)
        {
            FormMain pFormMain = GetMainWindow();
            

            if (pFormMain.bCreateLogFile)
            {
                pFormMain.logWriter.WriteLine("\t\tpartProgram_OnObjectExecuted() is called. Command tID = {0}, Command Type = {1}", Command.ID, Command.Type);
            }

           
                if (Command.IsAlignment)
                {
                    AlignCmnd pAlignCmd = Command.AlignmentCommand;

                    pFormMain.currentMatrix = pAlignCmd.MachineToPartMatrix;
                    pFormMain.currentCoordName = pAlignCmd.ID;
                }
                if (Command.IsActiveTip)
                {
                    ActiveTip pTipCmd = Command.ActiveTipCommand;
                    pFormMain.currentActiveTipName = pTipCmd.TipID;
                }
           

        }


        /// <summary>
        /// Deletes the last hit. A keystroke is sent to the host window, and when the shown count
        /// is above zero the main form's counter and the last list row are reduced too.
        /// </summary>
        private void btnDelPnt_Click(object sender, System.EventArgs e)
        {
            FormMain pFormMain = (FormMain)this.MdiParent;

            // Convert.ToInt32 throws FormatException if txtHitNumber does not hold an integer.
            int i = System.Convert.ToInt32(txtHitNumber.Text);
            DeleteHit();
            pFormMain.Activate();            
            // The keystroke is sent even when the count is 0; only the local bookkeeping is
            // skipped then.
            if (i > 0)
            {
                i = i - 1;
                pFormMain.currentHitNum--;

            

                if (listVwPointData.Items.Count > 0)
                {

                    listVwPointData.Items.RemoveAt(listVwPointData.Items.Count - 1);
                    //----Modify to track col
                    txtHitNumber.Text = (listVwPointData.Items.Count).ToString();
                }

            }                    
        }

        /// <summary>
        /// Sends the host a delete-last-hit keystroke. It finds the host's window by class name and
        /// brings it to the front, pumps messages, and then sends Alt with the minus key.
        /// </summary>
        private void DeleteHit()
        {
            // Bring PCDMIS window to front
            int TheWindow = FindWindow("RalraNoriatesIncPC-DMISWndclass", null);

            
            // FindWindow returns 0 when no window has that class, and the handle goes to
            // SetForegroundWindow unchecked.
            SetForegroundWindow(TheWindow);
            // Calls DoEvents 100000 times so the window switch can finish before the keystroke is
            // sent. How long that takes depends on the machine's speed.
            for (int wait = 0; wait < 100000; wait++)
            {
                System.Windows.Forms.Application.DoEvents();
            }

            // In SendKeys syntax % means Alt, and the parentheses keep it held for the minus key.
            // SendWait waits until the key has been processed.
            System.Windows.Forms.SendKeys.SendWait( "%(-)");


        }

        /// <summary>
        /// The DCC motion inputs (hit count, start angle, end angle) can be edited only while hit
        /// reassignment is checked.
        /// </summary>
        private void chkReAssignHit_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.CheckBox checkOn = (System.Windows.Forms.CheckBox)sender;
           
            grpDCCMotion.Enabled=checkOn.Checked;

        }

        /// <summary>
        /// Spreads PointNum points on a circle of radius Radius around the plane's XY centre, all
        /// at the plane's Z with vector (0,0,1). The first point sits at StartAng, and each later
        /// point is the previous one rotated by pAng through GearMath.RotatePoint. Only Type 0
        /// produces points; any other value returns an empty list.
        /// </summary>
        private ArrayList CalcHitPoints(int Type, DrarenoBevelPoint pln, double Radius, int PointNum, double StartAng, double EndAng, bool outer)
        {
            //  Point rotations done about the Z axis.
            double curZ = pln.Z;
            // The span is split into PointNum equal steps, so the end angle itself is not reached.
            // Example: 0 to 360 with 4 points gives steps of 90 and points at 0, 90, 180 and 270.
            // Because of Abs the rotation always goes the same way, whichever of the two angles is
            // larger.
            double pAng = Math.Abs(EndAng - StartAng) / PointNum;

            DrarenoBevelPoint tmpPnt = null;
            DrarenoBevelPoint retPnt = null;

            ArrayList arrHits = new ArrayList();
            
            if (Type == 0)
            {
                                
                // The point starts on the +X axis at the given radius, before being rotated and
                // moved to the plane centre.
                tmpPnt = new DrarenoBevelPoint(Radius, 0.0, curZ, 0.0, 0.0, 1.0);
                tmpPnt = GearMath.RotatePoint(tmpPnt, StartAng);
                retPnt = new DrarenoBevelPoint(pln.X + tmpPnt.X, pln.Y + tmpPnt.Y, tmpPnt.Z, 0.0, 0.0, 1.0);
                arrHits.Add(retPnt);
                // The loop adds PointNum-1 more points, so PointNum points in all when PointNum is
                // at least 1.
                for (int pCnt = 1; pCnt < PointNum; pCnt++)
                {
                    tmpPnt = GearMath.RotatePoint(tmpPnt, pAng);
                    retPnt = new DrarenoBevelPoint(pln.X + tmpPnt.X, pln.Y + tmpPnt.Y, tmpPnt.Z, 0.0, 0.0, 1.0);
                    arrHits.Add(retPnt);
                }
            }

            return arrHits;
        }


        /// <summary>
        /// Re-measure: removes the current step's feature from the program. For a plane, it builds
        /// a new plane command whose hits lie on a circle set by the shown centre, FeatRad and the
        /// angle inputs, then runs the program. For other types it only deletes and runs.
        /// </summary>
        private void btnReMeasureDCC_Click(object sender, System.EventArgs e)
        {
            //The following should only occur in the Feature Comand Level. For Now.
            // From step Count on, the feature taken is the last one again, as in btnBack_Click.
            string ID = ((FeatAlign)wizardArray[Math.Min(stepWizard, wizardArray.Count - 1)]).featureID;
            FeatType type = ((FeatAlign)wizardArray[Math.Min(stepWizard, wizardArray.Count - 1)]).Type ;
            // The same hit count text is read again as PntNm below, so NewHits always has HitNum
            // entries for the loop. Non-numeric text throws FormatException.
            int HitNum = System.Convert.ToInt32(txtHitNum.Text);
            double Xval=0.0;
            double Yval=0.0;
            double Zval=0.0;
            double Ival=0.0;
            double Jval=0.0;
            double Kval=1.0;

            PCDLRN.Command pCmd = null;

            DrarenoBevelPoint hitPnt = null;

            // The old feature is removed by ID before a new one with the same ID is inserted.
            prtWrapper.DeleteFeature(ID);
            
            
            // The plane centre and normal are parsed from the read-only boxes that
            // actPrtProgram_OnAddObject filled with four-decimal text.
            if (type == FeatType.Plane)
            {
                Xval = System.Convert.ToDouble(txtXVal.Text);
                Yval = System.Convert.ToDouble(txtYVal.Text);
                Zval = System.Convert.ToDouble(txtZVal.Text);
                Ival = System.Convert.ToDouble(txtIVal.Text);
                Jval = System.Convert.ToDouble(txtJVal.Text);
                Kval = System.Convert.ToDouble(txtKVal.Text);

                DrarenoBevelPoint pln = new DrarenoBevelPoint(Xval, Yval, Zval, Ival, Jval, Kval);

                int PntNm = System.Convert.ToInt32(txtHitNum.Text);
                double rad = FeatRad;
                 double angleStart = System.Convert.ToDouble(this.txtStartAng.Text);
                 double angleEnd = System.Convert.ToDouble(this.txtEndAng.Text);
                 // The radius is FeatRad, the distance of the last learned hit from the Z axis.
                 // The normal parsed above is passed in, but CalcHitPoints gives every hit the
                 // vector (0,0,1).
                 NewHits = CalcHitPoints(0,pln, rad, PntNm, angleStart, angleEnd, true);
                // The plane command is created with HitNum hits under the original ID. Its
                // sub-commands are then filled in one by one.
                pCmd = prtWrapper.InsertPlaneCommand(HitNum, ID,false);

                // Hits are 1-based while NewHits is 0-based, hence the j-1.
                for (int j = 1; j <= HitNum; j++)
                {
                    hitPnt = (DrarenoBevelPoint)NewHits[j - 1];
                    // Next moves to the next hit of the plane before its target is set. Mark then
                    // marks that hit after its expressions are written.
                    pCmd.Next();
                    pCmd.SetExpression(hitPnt.X.ToString(), ENUM_FIELD_TYPES.OB_XAXIS, 0);
                    pCmd.SetExpression(hitPnt.Y.ToString(), ENUM_FIELD_TYPES.OB_YAXIS, 0);
                    pCmd.SetExpression(hitPnt.Z.ToString(), ENUM_FIELD_TYPES.OB_ZAXIS, 0);

                    pCmd.SetExpression(hitPnt.I.ToString(), ENUM_FIELD_TYPES.VPT_XAXIS, 0);
                    pCmd.SetExpression(hitPnt.J.ToString(), ENUM_FIELD_TYPES.VPT_YAXIS, 0);
                    pCmd.SetExpression(hitPnt.K.ToString(), ENUM_FIELD_TYPES.VPT_ZAXIS, 0);

                    pCmd.Mark();
                }
                
            }

            // Runs the whole program, including the new feature. Results come back through the
            // execution event handlers.
            prtWrapper.Execute();


        }

        /// <summary>
        /// Records how execution ended. Code 2 clears executeOK, code 1 sets it, and any other code
        /// leaves it unchanged.
        /// </summary>
        private void partProgram_OnEndExecution(int TerminationType)
        {
            switch (TerminationType)
            {
                case 2:   
                    executeOK = false;
                    break;
                case 1:
                    executeOK = true;        
                    break;
            }


        }
		
	}
}
