/*
 * Shows a fixed-size About dialog. On Load it fills the product line from the main window's
 * Product and Version, and each module line from a resource name plus the matching flag.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace RalraNor.Gear
{
	/// <summary>
	/// Help > About (also a double-click on the logo): the product, its version and which gear
	/// modules the hardware key enables. The caller sets the two flags before ShowDialog.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form
	{
		/// <summary>Cylindrical gear module (feature 61) enabled.</summary>
		public bool isGearHXOK = false;
		/// <summary>Spiral bevel gear module (feature 80) enabled.</summary>
		public bool isGearBVOK = false;

		private FormMain main;
		private System.Windows.Forms.Label lblProduct;
		public System.Windows.Forms.Label lblModuleCYG;
		public System.Windows.Forms.Label lblModuleBVG;
		private System.Windows.Forms.Button btnOK;

		public FormAbout(FormMain main)
		{
			this.main = main;
			InitializeComponent();
		}

		private void FormAbout_Load(object sender, System.EventArgs e)
		{
			// The flags are read only here at Load, so changing them after the form has loaded
			// does not update the labels.
			ResourceManager rm = new ResourceManager("Gear.strings", Assembly.GetExecutingAssembly());
			lblProduct.Text = main.Product + " v" + main.Version;
			// Only the module names come from resources; "licensed" and "not licensed" are fixed
			// English text.
			lblModuleCYG.Text = rm.GetString("CYGEAR") + ": " + (isGearHXOK ? "licensed" : "not licensed");
			lblModuleBVG.Text = rm.GetString("BVGEAR") + ": " + (isGearBVOK ? "licensed" : "not licensed");
		}

		/// <summary>
		/// btnOK is both AcceptButton and CancelButton and carries DialogResult.OK, so Enter, Esc
		/// and the button all close the dialog with OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblModuleCYG = new System.Windows.Forms.Label();
			this.lblModuleBVG = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.lblProduct.Location = new System.Drawing.Point(12, 15);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(336, 25);
			// 
			// lblModuleCYG
			// 
			this.lblModuleCYG.Location = new System.Drawing.Point(12, 55);
			this.lblModuleCYG.Name = "lblModuleCYG";
			this.lblModuleCYG.Size = new System.Drawing.Size(336, 20);
			// 
			// lblModuleBVG
			// 
			this.lblModuleBVG.Location = new System.Drawing.Point(12, 80);
			this.lblModuleBVG.Name = "lblModuleBVG";
			this.lblModuleBVG.Size = new System.Drawing.Size(336, 20);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(273, 115);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			// 
			// FormAbout
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(360, 150);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblModuleBVG);
			this.Controls.Add(this.lblModuleCYG);
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.FormAbout_Load);
			this.ResumeLayout(false);
		}
	}
}
