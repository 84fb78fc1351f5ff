/*
 * Shows the live probe position. A timer repeatedly asks the main window's machine object for the
 * probe position, maps it through the current alignment matrix, and writes X, Y and Z into three
 * value labels. The form must be created with its main window, which becomes its MDI parent and
 * supplies all machine state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalraNor.Gear
{
  /// <summary>
  /// Summary description for FormReadXYZ.
  /// </summary>
  public class FormReadXYZ : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label lblX;
    public System.Windows.Forms.Label  lblXVal;
    public System.Windows.Forms.Label  lblYVal;
    private System.Windows.Forms.Label lblY;
    public System.Windows.Forms.Label lblZVal;
    private System.Windows.Forms.Label lblZ;
    private System.Windows.Forms.Timer timerReadXYZ;
    
    private System.ComponentModel.IContainer components;

    public FormReadXYZ(FormMain main)
    {
      this.InitializeComponent();
      // GetMainWindow casts MdiParent back to FormMain on every tick, so this assignment must stay
      // and must receive a FormMain.
      MdiParent = main;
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
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReadXYZ));
        this.lblX = new System.Windows.Forms.Label();
        this.lblXVal = new System.Windows.Forms.Label();
        this.lblYVal = new System.Windows.Forms.Label();
        this.lblY = new System.Windows.Forms.Label();
        this.lblZVal = new System.Windows.Forms.Label();
        this.lblZ = new System.Windows.Forms.Label();
        this.timerReadXYZ = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        // 
        // lblX
        // 
        resources.ApplyResources(this.lblX, "lblX");
        this.lblX.ForeColor = System.Drawing.Color.Lime;
        this.lblX.Name = "lblX";
        // 
        // lblXVal
        // 
        resources.ApplyResources(this.lblXVal, "lblXVal");
        this.lblXVal.ForeColor = System.Drawing.Color.Lime;
        this.lblXVal.Name = "lblXVal";
        // 
        // lblYVal
        // 
        resources.ApplyResources(this.lblYVal, "lblYVal");
        this.lblYVal.ForeColor = System.Drawing.Color.Lime;
        this.lblYVal.Name = "lblYVal";
        // 
        // lblY
        // 
        resources.ApplyResources(this.lblY, "lblY");
        this.lblY.ForeColor = System.Drawing.Color.Lime;
        this.lblY.Name = "lblY";
        // 
        // lblZVal
        // 
        resources.ApplyResources(this.lblZVal, "lblZVal");
        this.lblZVal.ForeColor = System.Drawing.Color.Lime;
        this.lblZVal.Name = "lblZVal";
        // 
        // lblZ
        // 
        resources.ApplyResources(this.lblZ, "lblZ");
        this.lblZ.ForeColor = System.Drawing.Color.Lime;
        this.lblZ.Name = "lblZ";
        // 
        // timerReadXYZ
        // 
        this.timerReadXYZ.Enabled = true;
        this.timerReadXYZ.Tick += new System.EventHandler(this.timerReadXYZ_Tick);
        // 
        // FormReadXYZ
        // 
        resources.ApplyResources(this, "$this");
        this.BackColor = System.Drawing.Color.Black;
        this.ControlBox = false;
        this.Controls.Add(this.lblZVal);
        this.Controls.Add(this.lblZ);
        this.Controls.Add(this.lblYVal);
        this.Controls.Add(this.lblY);
        this.Controls.Add(this.lblXVal);
        this.Controls.Add(this.lblX);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "FormReadXYZ";
        this.Load += new System.EventHandler(this.FormReadXYZ_Load);
        this.ResumeLayout(false);
    }
  #endregion

    public FormMain GetMainWindow()
    {
      return (FormMain)MdiParent;
    }
    
    private void UpdateStatusXYZ()
    {
      FormMain main = GetMainWindow();
      // All three conditions must hold before the machine is read; otherwise the labels are
      // blanked rather than left showing a stale reading.
      if (main.pcdMachine != null && main.currentMatrix != null && main.isPcdmisOnline)
      {
        PCDLRN.PointData point = (PCDLRN.PointData)main.pcdMachine.ProbePosition;
        main.currentMatrix.TransformDataForward (ref point, 0, 0);
        
        // F4 gives four decimals, so 12.3 shows as 12.3000.
        lblXVal.Text = string.Format("{0:F4}", point.X);
        lblYVal.Text = string.Format("{0:F4}", point.Y);
        lblZVal.Text = string.Format("{0:F4}", point.Z);
      }
      else
      {
        lblXVal.Text = "";
        lblYVal.Text = "";
        lblZVal.Text = "";
      }
    }

    private void timerReadXYZ_Tick(object sender, EventArgs e)
    {
      UpdateStatusXYZ();
    }

    private void FormReadXYZ_Load(object sender, EventArgs e)
    {
      timerReadXYZ.Start();
    }
  }
}
