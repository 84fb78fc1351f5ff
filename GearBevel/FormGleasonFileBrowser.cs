/*
 * An MDI child window of the main form that holds one text box configured from resources and keeps
 * the .dat file path passed in. The constructor stores that path in GleasonFile but does not copy
 * it into the text box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RalraNor.Gear {
	public class FormGleasonFileBrowser : System.Windows.Forms.Form {
		#region Components
		public System.Windows.Forms.TextBox txtGleasonFile;
		#endregion

		public string GleasonFile;

		private System.ComponentModel.Container components = null;

		#region Constructors
		public FormGleasonFileBrowser(FormMain main, string strFile) {
			InitializeComponent();

			this.MdiParent = main;
			this.GleasonFile = strFile;			
		}
		#endregion
		

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Initialize
		/// <summary>
		/// Designer layout: size, position and text come from the form's resource file through
		/// ApplyResources.
		/// </summary>
		private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGleasonFileBrowser));
      this.txtGleasonFile = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // txtGleasonFile
      // 
      resources.ApplyResources(this.txtGleasonFile, "txtGleasonFile");
      this.txtGleasonFile.Name = "txtGleasonFile";
      // 
      // FormGleasonFileBrowser
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.txtGleasonFile);
      this.Name = "FormGleasonFileBrowser";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.FormGleasonFileBrowser_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

		}
    #endregion

		private void FormGleasonFileBrowser_Load( object sender, System.EventArgs e ) {
			
		}

	}
}
