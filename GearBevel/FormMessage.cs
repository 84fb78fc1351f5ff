using System.ComponentModel;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	/// <summary>
	/// Summary description for FormMessage.
	/// </summary>
	public class FormMessage : System.Windows.Forms.Form
	{
		#region Private attributes
		public System.Windows.Forms.Label lblMessage;
		public System.Windows.Forms.ProgressBar progressBarMsg;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		#endregion	
		public FormMessage(FormMain main)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Making this an MDI child keeps the message window inside the main window; main must
			// be an MDI container or Windows Forms throws.
			MdiParent = main;
		}

		public FormMain GetMainWindow()
		{
			// The cast holds because the constructor sets the parent to a FormMain.
			return (FormMain)MdiParent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMessage));
            this.lblMessage = new System.Windows.Forms.Label();
            this.progressBarMsg = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // FormMessage
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.progressBarMsg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarMsg.Name = "progressBarMsg";
            this.Controls.Add(this.progressBarMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMessage";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
