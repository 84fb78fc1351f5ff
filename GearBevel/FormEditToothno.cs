/*
 * Dialog that asks for a tooth number. The caller reads the typed text from the public txtToothNo
 * box, and when the form is shown with ShowDialog, the OK and Cancel buttons close it by setting
 * its DialogResult.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalraNor.Gear
{
  /// <summary>
  /// Summary description for FormEditToothno.
  /// </summary>
  public class FormEditToothno : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label lblEditToothNo;
    /// <summary>
    /// Public so the caller can read the entered value after the dialog closes; the form itself
    /// never checks or parses it.
    /// </summary>
    public System.Windows.Forms.TextBox txtToothNo;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;

    public FormEditToothno()
    {
      this.InitializeComponent();
    }

  #region Windows Form Designer Generated Code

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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditToothno));
        this.lblEditToothNo = new System.Windows.Forms.Label();
        this.txtToothNo = new System.Windows.Forms.TextBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblEditToothNo
        // 
        resources.ApplyResources(this.lblEditToothNo, "lblEditToothNo");
        this.lblEditToothNo.Name = "lblEditToothNo";
        // 
        // txtToothNo
        // 
        resources.ApplyResources(this.txtToothNo, "txtToothNo");
        this.txtToothNo.Name = "txtToothNo";
        // 
        // btnOK
        // 
        resources.ApplyResources(this.btnOK, "btnOK");
        this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOK.Name = "btnOK";
        this.btnOK.UseVisualStyleBackColor = true;
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // FormEditToothno
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ControlBox = false;
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.txtToothNo);
        this.Controls.Add(this.lblEditToothNo);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "FormEditToothno";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
  #endregion
  }
}
