/*
 * A Windows Forms MDI child dialog that shows and edits the parameters of a FaceRootCone. The
 * constructor either reuses the cone already held by the main form's alignment form or builds a
 * new one from the first bevel gear's basic parameters. Load copies the cone's values into the
 * text boxes, and OK parses them back into the cone, stores it on the alignment form and hides the
 * dialog. The checkbox writes its move-origin flag into the cone as soon as it changes, without
 * waiting for OK. The combo box picks face (index 0) or root (index 1), and only root enables the
 * tooth height field.
 */
using RalraNor.Gear.SpiralBevelGear.Lib;
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace RalraNor.Gear
{
    /// <summary> 
    /// Summary description for FormFaceRoot.
    /// </summary>
    public class FormFaceRootPar : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox TextFRZDist;
        private System.Windows.Forms.TextBox TextFRDist;
        private System.Windows.Forms.TextBox TextFRTeethNum;
        private System.Windows.Forms.Label labelFRDist;
        private System.Windows.Forms.Label labelFRZDist;
        private System.Windows.Forms.Label labelFRTeethNum;
        private System.Windows.Forms.Button btnFRCancle;
        private System.Windows.Forms.Button btnFROK;
        private System.Windows.Forms.Label labelFRClearDist;
        private System.Windows.Forms.TextBox TextFRClearDist;
        private System.Windows.Forms.ComboBox comboFaceRoot;
        private System.Windows.Forms.Label labelFaceRoot;
        private System.Windows.Forms.Label labelToothHeight;
        private System.Windows.Forms.TextBox textToothHeight;
        private System.Windows.Forms.CheckBox checkIfMoveOrigin;
        /// <summary>
        /// Required Designer variable
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// The cone this dialog edits. When the alignment form already has one, this is the same
        /// object, so edits made here reach the alignment form directly.
        /// </summary>
        private RalraNor.Gear.SpiralBevelGear.Lib.FaceRootCone faceRootCone;

        /// <summary>
        /// The main form must already have an alignment form, and the cast assumes element 0 of
        /// bevelGears is a BevelGear.
        /// </summary>
        public FormFaceRootPar(FormMain main)
        {
            InitializeComponent();
            this.MdiParent = main;
            if (main.frmAlignment.faceRootCone != null)

                faceRootCone = main.frmAlignment.faceRootCone;
            else
                faceRootCone = new FaceRootCone(
                    ((SpiralBevelGear.Lib.BevelGear)main.bevelGears[0]).BasicParams);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFaceRootPar));
            this.TextFRZDist = new System.Windows.Forms.TextBox();
            this.TextFRDist = new System.Windows.Forms.TextBox();
            this.TextFRTeethNum = new System.Windows.Forms.TextBox();
            this.labelFRDist = new System.Windows.Forms.Label();
            this.labelFRZDist = new System.Windows.Forms.Label();
            this.labelFRTeethNum = new System.Windows.Forms.Label();
            this.btnFRCancle = new System.Windows.Forms.Button();
            this.btnFROK = new System.Windows.Forms.Button();
            this.labelFRClearDist = new System.Windows.Forms.Label();
            this.TextFRClearDist = new System.Windows.Forms.TextBox();
            this.comboFaceRoot = new System.Windows.Forms.ComboBox();
            this.labelFaceRoot = new System.Windows.Forms.Label();
            this.labelToothHeight = new System.Windows.Forms.Label();
            this.textToothHeight = new System.Windows.Forms.TextBox();
            this.checkIfMoveOrigin = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // TextFRZDist
            // 
            resources.ApplyResources(this.TextFRZDist, "TextFRZDist");
            this.TextFRZDist.Name = "TextFRZDist";
            this.TextFRZDist.Tag = true;
            // 
            // TextFRDist
            // 
            resources.ApplyResources(this.TextFRDist, "TextFRDist");
            this.TextFRDist.Name = "TextFRDist";
            this.TextFRDist.Tag = true;
            // 
            // TextFRTeethNum
            // 
            resources.ApplyResources(this.TextFRTeethNum, "TextFRTeethNum");
            this.TextFRTeethNum.Name = "TextFRTeethNum";
            this.TextFRTeethNum.Tag = true;
            // 
            // labelFRDist
            // 
            resources.ApplyResources(this.labelFRDist, "labelFRDist");
            this.labelFRDist.Name = "labelFRDist";
            // 
            // labelFRZDist
            // 
            resources.ApplyResources(this.labelFRZDist, "labelFRZDist");
            this.labelFRZDist.Name = "labelFRZDist";
            // 
            // labelFRTeethNum
            // 
            resources.ApplyResources(this.labelFRTeethNum, "labelFRTeethNum");
            this.labelFRTeethNum.Name = "labelFRTeethNum";
            // 
            // btnFRCancle
            // 
            resources.ApplyResources(this.btnFRCancle, "btnFRCancle");
            this.btnFRCancle.Name = "btnFRCancle";
            this.btnFRCancle.Click += new System.EventHandler(this.btnFRCancle_Click);
            // 
            // btnFROK
            // 
            resources.ApplyResources(this.btnFROK, "btnFROK");
            this.btnFROK.Name = "btnFROK";
            this.btnFROK.Click += new System.EventHandler(this.btnFROK_Click);
            // 
            // labelFRClearDist
            // 
            resources.ApplyResources(this.labelFRClearDist, "labelFRClearDist");
            this.labelFRClearDist.Name = "labelFRClearDist";
            // 
            // TextFRClearDist
            // 
            resources.ApplyResources(this.TextFRClearDist, "TextFRClearDist");
            this.TextFRClearDist.Name = "TextFRClearDist";
            this.TextFRClearDist.Tag = true;
            // 
            // comboFaceRoot
            // 
            resources.ApplyResources(this.comboFaceRoot, "comboFaceRoot");
            this.comboFaceRoot.Items.AddRange(new object[] {
            resources.GetString("comboFaceRoot.Items"),
            resources.GetString("comboFaceRoot.Items1")});
            this.comboFaceRoot.Name = "comboFaceRoot";
            this.comboFaceRoot.SelectedIndexChanged += new System.EventHandler(this.comboFaceRoot_SelectedIndexChanged);
            // 
            // labelFaceRoot
            // 
            resources.ApplyResources(this.labelFaceRoot, "labelFaceRoot");
            this.labelFaceRoot.Name = "labelFaceRoot";
            // 
            // labelToothHeight
            // 
            resources.ApplyResources(this.labelToothHeight, "labelToothHeight");
            this.labelToothHeight.Name = "labelToothHeight";
            // 
            // textToothHeight
            // 
            resources.ApplyResources(this.textToothHeight, "textToothHeight");
            this.textToothHeight.Name = "textToothHeight";
            // 
            // checkIfMoveOrigin
            // 
            resources.ApplyResources(this.checkIfMoveOrigin, "checkIfMoveOrigin");
            this.checkIfMoveOrigin.Name = "checkIfMoveOrigin";
            this.checkIfMoveOrigin.CheckStateChanged += new System.EventHandler(this.checkIfMoveOrigin_CheckStateChanged);
            // 
            // FormFaceRootPar
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.checkIfMoveOrigin);
            this.Controls.Add(this.textToothHeight);
            this.Controls.Add(this.labelToothHeight);
            this.Controls.Add(this.labelFaceRoot);
            this.Controls.Add(this.comboFaceRoot);
            this.Controls.Add(this.btnFROK);
            this.Controls.Add(this.btnFRCancle);
            this.Controls.Add(this.TextFRTeethNum);
            this.Controls.Add(this.TextFRZDist);
            this.Controls.Add(this.TextFRClearDist);
            this.Controls.Add(this.TextFRDist);
            this.Controls.Add(this.labelFRDist);
            this.Controls.Add(this.labelFRZDist);
            this.Controls.Add(this.labelFRClearDist);
            this.Controls.Add(this.labelFRTeethNum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormFaceRootPar";
            this.Load += new System.EventHandler(this.FormFaceRootPar_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void btnFRCancle_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnFROK_Click(object sender, System.EventArgs e)
        {
            // MdiParent was set to the main form in the constructor, so this cast relies on the
            // dialog having been built through that constructor.
            FormMain main = (FormMain)this.MdiParent;

            // The teeth-number result depends on the gear's own tooth count as well as the entered
            // total, while the next line stores the entered total unchanged.
            faceRootCone.TeethNumbers = faceRootCone.calculateToothNumbers(faceRootCone.BasicParams.ToothNum, Convert.ToInt32(this.TextFRTeethNum.Text));
            // Each Convert call throws FormatException on non-numeric text, and a throw here
            // leaves the fields assigned on earlier lines already changed.
            faceRootCone.TolTeethNums = Convert.ToInt32(this.TextFRTeethNum.Text);
            faceRootCone.DistFRConeApexToPitchConeApex = Convert.ToDouble(this.TextFRDist.Text);
            faceRootCone.ClearanceDistFromFRCone = Convert.ToDouble(this.TextFRClearDist.Text);
            faceRootCone.ClearanceDistInZCoord = Convert.ToDouble(this.TextFRZDist.Text);
            faceRootCone.ToothHeight = Convert.ToDouble(this.textToothHeight.Text);

            main.frmAlignment.faceRootCone = faceRootCone;

            // With no selection (index -1), neither case runs, so both face flags keep their
            // previous values.
            switch (comboFaceRoot.SelectedIndex)
            {
                case 0:
                    faceRootCone.Isface = true;
                    main.frmAlignment.isFace = true;
                    break;
                case 1:
                    faceRootCone.Isface = false;
                    main.frmAlignment.isFace = false;
                    break;
            }
            // The dialog is hidden rather than closed, so the form object still exists after OK.
            this.Hide();
        }

        private void FormFaceRootPar_Load(object sender, System.EventArgs e)
        {
            // The distance field starts disabled. Setting Checked on the next line raises
            // CheckStateChanged only when the value changes, so a true Ismoveorigin re-enables it,
            // and a false one leaves it disabled.
            labelFRDist.Enabled = false;
            TextFRDist.Enabled = false;
            checkIfMoveOrigin.Checked = faceRootCone.Ismoveorigin;
            if (faceRootCone.Isface == true)
            {
                this.labelToothHeight.Enabled = false;
                this.textToothHeight.Enabled = false;
            }
            else if (faceRootCone.Isface == false)
            {
                this.labelToothHeight.Enabled = true;
                this.textToothHeight.Enabled = true;
            }
            TextFRTeethNum.Text = Convert.ToString(faceRootCone.TolTeethNums);
            TextFRDist.Text = Convert.ToString(faceRootCone.DistFRConeApexToPitchConeApex);
            TextFRClearDist.Text = Convert.ToString(faceRootCone.ClearanceDistFromFRCone);
            TextFRZDist.Text = Convert.ToString(faceRootCone.ClearanceDistInZCoord);
            this.textToothHeight.Text = Convert.ToString(faceRootCone.ToothHeight);
            // Setting SelectedIndex raises SelectedIndexChanged, which applies the same tooth
            // height enabling as the lines above.
            if (faceRootCone.Isface == true)
                comboFaceRoot.SelectedIndex = 0;
            else if (faceRootCone.Isface == false)
                comboFaceRoot.SelectedIndex = 1;
        }

        private void comboFaceRoot_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 means face, where tooth height is disabled. Index 1 means root, where it is
            // enabled. Any other index leaves the controls as they are.
            switch (comboFaceRoot.SelectedIndex)
            {
                case 0:
                    this.labelToothHeight.Enabled = false;
                    this.textToothHeight.Enabled = false;

                    break;
                case 1:
                    this.labelToothHeight.Enabled = true;
                    this.textToothHeight.Enabled = true;

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The distance field is editable only while the origin is moved, and the flag goes to the
        /// cone at once, so pressing Cancel does not undo it.
        /// </summary>
        private void checkIfMoveOrigin_CheckStateChanged(object sender, System.EventArgs e)
        {
            FormMain main = (FormMain)this.MdiParent;
            if (checkIfMoveOrigin.Checked == true)
            {
                TextFRDist.Enabled = true;
                labelFRDist.Enabled = true;
                faceRootCone.Ismoveorigin = true;

            }
            else if (checkIfMoveOrigin.Checked == false)
            {
                TextFRDist.Enabled = false;
                labelFRDist.Enabled = false;
                faceRootCone.Ismoveorigin = false;
            }

        }

    }
}
