/*
 * Dialog step that collects two reference points on the part. Choosing a probe tip inserts a tip
 * command, Delete undoes the latest point, and Start reads the measured REF_POINT1 and REF_POINT2
 * features from the part program. The readings are stored on the shared PartProgramWrapper and
 * copied into RefPoint1 and RefPoint2, and isReady with isSuccessful tells whether Start or Cancel
 * ended the step. AlignFile must be set before Start runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalraNor.Gear
{
  /// <summary>
  /// Summary description for FormTwoRefPoints.
  /// </summary>
  public partial class FormTwoRefPoints : System.Windows.Forms.Form
  {
    public System.Windows.Forms.Button btnStart;
    public System.Windows.Forms.ComboBox cboActiveTip;
    private System.Windows.Forms.Label lblActiveTip;
    public System.Windows.Forms.Label lblTwoReferencePoints;
    private System.Windows.Forms.PictureBox picStep1;
    public System.Windows.Forms.Button btnCancel;
    public System.Windows.Forms.TextBox txtPointNumber;
    public System.Windows.Forms.Button btnDelPnt;
    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.ListView listVwPointData;
    private System.Windows.Forms.ColumnHeader colIndex;
    private System.Windows.Forms.ColumnHeader colX;
    private System.Windows.Forms.ColumnHeader colY;
    private System.Windows.Forms.ColumnHeader colZ;
    private System.Windows.Forms.ColumnHeader colI;
    private System.Windows.Forms.ColumnHeader colJ;
    private System.Windows.Forms.ColumnHeader colK;
    private System.ComponentModel.Container components;

    public string firstTipName;
    public PartProgramWrapper prtWrapper;
    public FormMeasure parent;
    public bool isReady;
    public bool isSuccessful;
    /// <summary>
    /// These are filled in only at the end of Start, copied from the wrapper.
    /// </summary>
    public RalraNor.Gear.SpiralBevelGear.Lib.DrarenoBevelPoint RefPoint1;
    public RalraNor.Gear.SpiralBevelGear.Lib.DrarenoBevelPoint RefPoint2;
    public string AlignFile;

    public FormTwoRefPoints(PartProgramWrapper prtWrapper,FormMeasure frmMeasure)
    {
      this.InitializeComponent();
      this.prtWrapper = prtWrapper;
      this.parent = frmMeasure;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
			components.Dispose();
        }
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTwoRefPoints));
        this.btnStart = new System.Windows.Forms.Button();
        this.cboActiveTip = new System.Windows.Forms.ComboBox();
        this.lblActiveTip = new System.Windows.Forms.Label();
        this.lblTwoReferencePoints = new System.Windows.Forms.Label();
        this.picStep1 = new System.Windows.Forms.PictureBox();
        this.btnCancel = new System.Windows.Forms.Button();
        this.txtPointNumber = new System.Windows.Forms.TextBox();
        this.btnDelPnt = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.listVwPointData = new System.Windows.Forms.ListView();
        this.colIndex = new System.Windows.Forms.ColumnHeader();
        this.colX = new System.Windows.Forms.ColumnHeader();
        this.colY = new System.Windows.Forms.ColumnHeader();
        this.colZ = new System.Windows.Forms.ColumnHeader();
        this.colI = new System.Windows.Forms.ColumnHeader();
        this.colJ = new System.Windows.Forms.ColumnHeader();
        this.colK = new System.Windows.Forms.ColumnHeader();
        ((System.ComponentModel.ISupportInitialize)(this.picStep1)).BeginInit();
        this.SuspendLayout();
        // 
        // btnStart
        // 
        resources.ApplyResources(this.btnStart, "btnStart");
        this.btnStart.Name = "btnStart";
        this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
        // 
        // cboActiveTip
        // 
        this.cboActiveTip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        resources.ApplyResources(this.cboActiveTip, "cboActiveTip");
        this.cboActiveTip.Name = "cboActiveTip";
        this.cboActiveTip.SelectedIndexChanged += new System.EventHandler(this.cboActiveTip_SelectedIndexChanged);
        // 
        // lblActiveTip
        // 
        resources.ApplyResources(this.lblActiveTip, "lblActiveTip");
        this.lblActiveTip.Name = "lblActiveTip";
        // 
        // lblTwoReferencePoints
        // 
        resources.ApplyResources(this.lblTwoReferencePoints, "lblTwoReferencePoints");
        this.lblTwoReferencePoints.Name = "lblTwoReferencePoints";
        // 
        // picStep1
        // 
        this.picStep1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        resources.ApplyResources(this.picStep1, "picStep1");
        this.picStep1.Name = "picStep1";
        this.picStep1.TabStop = false;
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // txtPointNumber
        // 
        this.txtPointNumber.BackColor = System.Drawing.Color.Black;
        resources.ApplyResources(this.txtPointNumber, "txtPointNumber");
        this.txtPointNumber.ForeColor = System.Drawing.Color.Lime;
        this.txtPointNumber.Name = "txtPointNumber";
        this.txtPointNumber.ReadOnly = true;
        // 
        // btnDelPnt
        // 
        resources.ApplyResources(this.btnDelPnt, "btnDelPnt");
        this.btnDelPnt.Name = "btnDelPnt";
        this.btnDelPnt.Click += new System.EventHandler(this.btnDelPnt_Click);
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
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
        // FormTwoRefPoints
        // 
        resources.ApplyResources(this, "$this");
        this.ControlBox = false;
        this.Controls.Add(this.listVwPointData);
        this.Controls.Add(this.btnDelPnt);
        this.Controls.Add(this.txtPointNumber);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnStart);
        this.Controls.Add(this.cboActiveTip);
        this.Controls.Add(this.lblActiveTip);
        this.Controls.Add(this.lblTwoReferencePoints);
        this.Controls.Add(this.picStep1);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormTwoRefPoints";
        this.Load += new System.EventHandler(this.FormTwoRefPoints_Load);
        ((System.ComponentModel.ISupportInitialize)(this.picStep1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
	#endregion

    /// <summary>
    /// Each change of selection inserts a tip command into the part program and remembers the
    /// chosen tip name.
    /// </summary>
    private void cboActiveTip_SelectedIndexChanged(object sender, EventArgs e)
    {
      prtWrapper.InsertTipCommand(cboActiveTip.Text, true);
      firstTipName = cboActiveTip.Text;
    }


    private FormMain GetMainWindow()
    {
      FormMeasure parent = (FormMeasure)this.parent;
      return (FormMain)parent.MdiParent;
    }

    /// <summary>
    /// Undoes the latest point by renaming its command, so that its REF_POINTn ID no longer
    /// matches. For example, with "2" shown, REF_POINT2 becomes DEL_REF_POINT2, PointCount drops
    /// from 2 to 1, and the box shows 1.
    /// </summary>
    private void btnDelPnt_Click(object sender, EventArgs e)
    {
      string featid = "";
      featid = "REF_POINT" + txtPointNumber.Text;

      parent.PointCount = Convert.ToInt32(txtPointNumber.Text);
      btnStart.Enabled = false;

      PCDLRN.Commands cmds = prtWrapper.partProgram.Commands;

      // Commands are indexed from 1. Every command with the matching ID is renamed, and each match
      // lowers both the count and the shown number.
      for (int i = 1; i <= cmds.Count; i++)
      {
        PCDLRN.Command cmd = cmds.Item(i);

        if (cmd.ID == featid)
        {
          cmd.ID = "DEL_" + featid;
          parent.PointCount--;
          txtPointNumber.Text = (Convert.ToInt32(txtPointNumber.Text) -1) .ToString();
          // When the count reaches zero, the delete button is disabled.
          if (parent.PointCount == 0)
          {
            btnDelPnt.Enabled = false;
          }	
        }
      }
      // Only the last list row is removed, whether or not a matching command was found.
      if (listVwPointData.Items.Count > 0)
      {
        listVwPointData.Items.RemoveAt(listVwPointData.Items.Count-1); 
      }
    }
    
    /// <summary>
    /// Each REF_POINTn feature gives hit 1 as a position and as a vector in alignment coordinates,
    /// which are combined into one point with X, Y, Z and I, J, K.
    /// </summary>
    private void btnStart_Click(object sender, EventArgs e)
    {
      FormMain main = GetMainWindow();

      PCDLRN.Commands cmds = prtWrapper.partProgram.Commands;
      PCDLRN.Probes probes = prtWrapper.partProgram.Probes;

      PCDLRN.Command cmd;
      PCDLRN.FeatCmd fcmd;

      // The slice name is the file name up to its first dot, written twice around a colon: for
      // gear.one.aln the first part is gear, so strActiveSlice is gear:gear.
      System.IO.FileInfo AlignFileInfo = new System.IO.FileInfo(AlignFile) ;
			string strTempAlignFile = AlignFileInfo.Name;
			string [] strSplitAlignFileName = strTempAlignFile.Split(new char[] {'.'},2);
			string sliceAlignName = strSplitAlignFileName[0];
      string strActiveSlice = sliceAlignName+":"+strSplitAlignFileName[0];
      
      if (main.bCreateLogFile)
      {
        main.logWriter.WriteLine("\t\tMEASURE button is pressed in FormTwoRefPoints dialog");
        main.logWriter.Flush();
      }

      PCDLRN.PointData point = null;
      PCDLRN.PointData vector = null;

      // If a feature is missing, the wrapper keeps whatever reference point it already held, and
      // that value is copied below.
      for (int n = 1; n <= cmds.Count; n++)
      {
        cmd = cmds.Item(n);
        if (cmd.IsFeature)
        {
          fcmd = cmd.FeatureCommand;
          if (fcmd.ID == "REF_POINT1")
          {
            point = (PCDLRN.PointData)fcmd.GetHit(1, PCDLRN.FHITDATA_TYPES.PTDATA, PCDLRN.FDATA_DATASET.FDSNAL, PCDLRN.FDATA_COORDSYS.ALIGNCOORD, strActiveSlice, PCDLRN.ENUM_PLANE_TYPE.PLANE_XYZ);
            vector = (PCDLRN.PointData)fcmd.GetHit(1, PCDLRN.FHITDATA_TYPES.AVEKDATA, PCDLRN.FDATA_DATASET.FDSNAL, PCDLRN.FDATA_COORDSYS.ALIGNCOORD, strActiveSlice, PCDLRN.ENUM_PLANE_TYPE.PLANE_XYZ);
            prtWrapper.RefPoint1 = new RalraNor.Gear.SpiralBevelGear.Lib.DrarenoBevelPoint(point.X, point.Y,point.Z,vector.I,vector.J,vector.K);
          }
          else if (fcmd.ID == "REF_POINT2")
          {
            point = (PCDLRN.PointData)fcmd.GetHit(1, PCDLRN.FHITDATA_TYPES.PTDATA, PCDLRN.FDATA_DATASET.FDSNAL, PCDLRN.FDATA_COORDSYS.ALIGNCOORD, strActiveSlice, PCDLRN.ENUM_PLANE_TYPE.PLANE_XYZ);
            vector = (PCDLRN.PointData)fcmd.GetHit(1, PCDLRN.FHITDATA_TYPES.AVEKDATA, PCDLRN.FDATA_DATASET.FDSNAL, PCDLRN.FDATA_COORDSYS.ALIGNCOORD, strActiveSlice, PCDLRN.ENUM_PLANE_TYPE.PLANE_XYZ);
            prtWrapper.RefPoint2 = new RalraNor.Gear.SpiralBevelGear.Lib.DrarenoBevelPoint(point.X, point.Y,point.Z,vector.I,vector.J,vector.K);
          }					
        }
      }
      RefPoint1 = prtWrapper.RefPoint1;
      RefPoint2 = prtWrapper.RefPoint2;
      isReady = true;
      isSuccessful = true;

      if (main.bCreateLogFile)
      {
        main.logWriter.WriteLine("\t\tRefPoint1.X = {0:F4},RefPoint1.Y = {1:F4},RefPoint1.Z = {2:F4}", RefPoint1.X, RefPoint1.Y, RefPoint1.Z);
        main.logWriter.WriteLine("\t\tRefPoint2.X = {0:F4},RefPoint2.Y = {1:F4},RefPoint2.Z = {2:F4}", RefPoint2.X, RefPoint2.Y, RefPoint2.Z);
        main.logWriter.Flush();
      }
      
    }

    /// <summary>
    /// Also marks the step finished, but with isSuccessful false so that it can be told apart from
    /// Start.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      isReady = true;
      isSuccessful = false;
    }
    /// <summary>
    /// Runs Start automatically when the machine reports code 4030, but only while Start is
    /// enabled, so after a point deletion this route does nothing.
    /// </summary>
    private void pcdMachine_Command(int Code)
    {
      if(Code == 4030)
      {
        if(btnStart.Enabled == true)
          ExecuteDone();
      }		
    }	
    /// <summary>
    /// Passes null for the sender and arguments, which the Start handler does not use.
    /// </summary>
    private void ExecuteDone()
    {
      btnStart_Click(null,null);
    }

  }
}
