/*
 * Asks for a view name and whether the view should be a list view or a file view, and returns both
 * through Entry and ListViewChecked once the user leaves the dialog with OK or Cancel. The name
 * box is enabled only while the list option is checked, and ViewSelectable can lock the choice to
 * the list option.
 */
using System;

using System.Drawing;

using System.Windows.Forms;



namespace Drareno.Logging {

  // dialog for entering a view name



  internal class NameDialog : Form {



    // private field definitions



    private TextBox textBox;

    private Button okButton;

    private Button cancelButton;

    private RadioButton radioList;

    private RadioButton radioFile;



    /// <summary>
    /// Owned by the view so that CenterParent places it over that window.
    /// </summary>
    public NameDialog(LogView view) {

      Owner = view;



      Label label = new Label();



      cancelButton =  new Button();

      textBox = new TextBox();

      okButton = new Button();

      radioList = new RadioButton();

      radioFile = new RadioButton(); 



      // Intialize components



      SuspendLayout();



      // label 



      label.Location = new System.Drawing.Point(8, 8);

      label.Size = new System.Drawing.Size(104, 22);

      label.Name = "label";

      label.Text = "View Name:";

      label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      // textBox



      textBox.Location = new System.Drawing.Point(112, 8);

      textBox.Size = new System.Drawing.Size(132, 22);

      textBox.Text = "";



      // radioList



      radioList.Location = new System.Drawing.Point(32, 48);

      radioList.Size = new System.Drawing.Size(80, 22);

      radioList.Name = "radioList";

      radioList.Text = "List View";

      // List view is the default, so the name box starts enabled.
      radioList.Checked = true;

      // Only radioList is watched: the two radio buttons share a container and uncheck each other,
      // so any switch between them changes radioList's state.
      radioList.CheckedChanged += new

      EventHandler(OnCheckedChanged);



      // radioFile



      radioFile.Location = new System.Drawing.Point(140, 48);

      radioFile.Size = new System.Drawing.Size(80, 22);

      radioFile.Name = "radioFile";

      radioFile.Text = "File View";

      radioFile.Checked = false;



      // okButton 



      okButton.DialogResult = DialogResult.OK;

      okButton.Location = new System.Drawing.Point(32, 88);

      okButton.Size = new System.Drawing.Size(80, 30);

      okButton.Name = "okButton";

      okButton.Text = "OK";



      // cancelButton



      cancelButton.DialogResult = DialogResult.Cancel;

      cancelButton.Location = new System.Drawing.Point(140, 88);

      cancelButton.Name = "cancelButton";

      cancelButton.Size = new System.Drawing.Size(80, 30);

      cancelButton.Text = "cancel";



      // NameDialog 



      AcceptButton = okButton;

      CancelButton = cancelButton;

      AutoScale = false;

      AutoScaleBaseSize = new System.Drawing.Size(5, 13);

      ClientSize = new System.Drawing.Size(252, 128);

      MaximizeBox = false;

      MinimizeBox = false;

      ShowInTaskbar = false;

      Name = "NameDialog";

      FormBorderStyle = FormBorderStyle.FixedToolWindow;

      StartPosition = FormStartPosition.CenterParent; 

      Text = "Enter View Name...";



      Controls.Add(label);

      Controls.Add(textBox);

      Controls.Add(radioList);

      Controls.Add(radioFile);

      Controls.Add(okButton);

      Controls.Add(cancelButton);



      ResumeLayout(false);

    }



    // properties for accessing name dialog



    public string Entry { 

      get { return textBox.Text; }

      set { textBox.Text = value; }

    }



    public bool ListViewChecked {

      get { return radioList.Checked; }

      set {  radioList.Checked = value; }

    }



    /// <summary>
    /// Enables or disables both options together; the getter reads radioList alone because this
    /// setter gives both the same value. Turning selection off also forces the list option, which
    /// keeps the name box enabled.
    /// </summary>
    public bool ViewSelectable {

      get { return radioList.Enabled; }

      set {  radioList.Enabled = radioFile.Enabled = value;

      if(!value) radioList.Checked = true; }

    }



    // handler for check box state 



    private void OnCheckedChanged(object sender, System.EventArgs e) {

      textBox.Enabled = radioList.Checked;

    }



    /// <summary>
    /// Runs on both show and hide, but only a show moves focus; searching forward from the cancel
    /// button with wrap-around takes the next tab stop past the end of the tab order.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e){

      // when dialog becomes visible move focus past the cancel button

      if(Visible)  SelectNextControl(cancelButton,

             true, true, false, true);

      base.OnVisibleChanged(e);

    }

  }

}
