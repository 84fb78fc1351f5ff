/*
 * Collects a log filter from the user and hands it to the owning LogView, either on Apply or as
 * the dialog's OK result. The caller first passes the current messages to LogMessages, which fills
 * the thread, assembly and namespace lists with the distinct values found, and can then preset the
 * controls through Filter. That order matters, because LogMessages puts those three lists back on
 * "Any". Source and message are editable combos whose typed text becomes history through
 * UpdateHistory, which runs before Apply reads Filter and when OK is pressed. A colour chosen with
 * the colour button travels with the filter.
 */
using System;

using System.Drawing;

using System.Windows.Forms;

using System.Collections;



namespace Drareno.Logging {

  // dialog for specifying selection filter

  internal class FilterDialog : Form {



    // private field definitions



    static readonly string[] levels =

      new string[] {"Any", "Error", "Warning", "Info", "Debug"};

    /// <summary>
    /// Seed for the thread, assembly and namespace lists until LogMessages replaces them; "Any" at
    /// index 0 is the entry that ResetFilter and LogMessages fall back to, as is the first entry of
    /// levels for the type combo.
    /// </summary>
    static readonly string[] any =

      new string[] {"Any"};

    /// <summary>
    /// Seed for the editable source and message combos, so index 0 holds this entry ahead of any
    /// history, and ResetFilter selects it again.
    /// </summary>
    static readonly string[] star =

      new string[] {"*"};



    private ComboBox typeCombo;

    private ComboBox threadCombo;

    private ComboBox assemblyCombo;

    private ComboBox nspaceCombo;

    private ComboBox srcCombo;

    private ComboBox msgCombo;

    /// <summary>
    /// Shared by all six combos; OnComboChanged rewrites each one's tip to that combo's current
    /// text.
    /// </summary>
    private ToolTip toolTip;



    private LogView _view;

    /// <summary>
    /// Its BackColor is the filter's colour: shown to the user, read by Filter and MessageColor,
    /// and written by the colour picker, Filter's setter and ResetFilter.
    /// </summary>
    private Label colorLabel;



    /// <summary>
    /// Builds a fixed layout: a row of labels, a row of combos beneath them, then a row of colour
    /// and action buttons; each combo starts on its first entry.
    /// </summary>
    public FilterDialog(LogView view) {

      _view = view;

      // Owning the dialog to the view keeps it above that window and gives CenterParent a window
      // to centre on.
      Owner = view;



      Label typeLabel = new Label();

      Label threadLabel = new Label();

      Label assemblyLabel = new Label();

      Label nspaceLabel = new Label();

      Label sourceLabel = new Label();

      Label msgLabel = new Label();



      Button okButton = new Button();

      Button cancelButton = new Button();

      Button resetButton = new Button();

      Button applyButton = new Button();

      Button colorButton = new Button();



      // Intialize components 



      typeCombo = new ComboBox();

      threadCombo = new ComboBox();

      assemblyCombo = new ComboBox();

      nspaceCombo = new ComboBox();

      srcCombo = new ComboBox();

      msgCombo = new ComboBox();



      colorLabel = new Label();

      toolTip = new ToolTip();



      // Layout is held until every control is configured and added; ResumeLayout(false) lifts the
      // hold without forcing an immediate layout pass.
      SuspendLayout();



      // typeLabel

 

      typeLabel.Location = new System.Drawing.Point(8, 8);

      typeLabel.Name = "typeLabel";

      typeLabel.Size = new System.Drawing.Size(72, 24);

      typeLabel.Text = "Type:";

      typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      // typeCombo

      

      typeCombo.Items.AddRange(levels);

      typeCombo.Location = new System.Drawing.Point(8, 40);

      typeCombo.Size = new System.Drawing.Size(72, 24);

      typeCombo.DropDownStyle = ComboBoxStyle.DropDownList;

      typeCombo.SelectedIndex = 0;



      typeCombo.SelectedIndexChanged += 

      new EventHandler(OnComboChanged);



      // threadLabel



      threadLabel.Location = new System.Drawing.Point(88, 8);

      threadLabel.Name = "threadLabel";

      threadLabel.Size = new System.Drawing.Size(124, 28);

      threadLabel.Text = "Thread:";

      threadLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      // threadCombo 

          

      threadCombo.Items.AddRange(any);

      threadCombo.Location = new System.Drawing.Point(88, 40);

      threadCombo.Size = new System.Drawing.Size(124, 24);

      threadCombo.DropDownStyle = ComboBoxStyle.DropDownList;

      threadCombo.SelectedIndex = 0;



      threadCombo.SelectedIndexChanged += new 

      EventHandler(OnComboChanged);



      // assemblyLabel



      assemblyLabel.Location = new System.Drawing.Point(220, 8);

      assemblyLabel.Name = "assemblyLabel";

      assemblyLabel.Size = new System.Drawing.Size(124, 24);

      assemblyLabel.Text = "Assembly:";

      assemblyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      // assemblyCombo



      assemblyCombo.Items.AddRange(any);

      assemblyCombo.Location = new System.Drawing.Point(220, 40);

      assemblyCombo.Size = new System.Drawing.Size(124, 28);

      assemblyCombo.DropDownStyle = ComboBoxStyle.DropDownList;

      assemblyCombo.SelectedIndex = 0;



      assemblyCombo.SelectedIndexChanged += new 

      EventHandler(OnComboChanged);



      // nspaceLabel



      nspaceLabel.Location = new System.Drawing.Point(352, 8);

      nspaceLabel.Name = "nspaceLabel";

      nspaceLabel.Size = new System.Drawing.Size(124, 24);

      nspaceLabel.Text = "Namespace:";

      nspaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      //  nspaceCombo



      nspaceCombo.Items.AddRange(any);

      nspaceCombo.Location = new System.Drawing.Point(352, 40);

      nspaceCombo.Size = new System.Drawing.Size(124, 28);

      nspaceCombo.DropDownStyle = ComboBoxStyle.DropDownList;

      nspaceCombo.SelectedIndex = 0;



      nspaceCombo.SelectedIndexChanged += new 

      EventHandler(OnComboChanged);

         

      // sourceLabel



      sourceLabel.Location = new System.Drawing.Point(484, 8);

      sourceLabel.Name = "sourceLabel";

      sourceLabel.Size = new System.Drawing.Size(108, 24);

      sourceLabel.Text = "Source:";

      sourceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      // srcCombo 



      srcCombo.Items.AddRange(star);

      srcCombo.Location = new System.Drawing.Point(484, 40);

      srcCombo.Size = new System.Drawing.Size(108, 28);

      // No DropDownStyle is set, so this combo and msgCombo keep the editable default and the user
      // can type a pattern that is not yet an item.
      srcCombo.SelectedIndex = 0;



      srcCombo.SelectedIndexChanged += new 

      EventHandler(OnComboChanged);



      // msgLabel 



      msgLabel.Location = new System.Drawing.Point(600, 8);

      msgLabel.Name = "msgLabel";

      msgLabel.Size = new System.Drawing.Size(108, 24);

      msgLabel.Text = "Message:";

      msgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      // msgCombo



      msgCombo.Items.AddRange(star);

      msgCombo.Location = new System.Drawing.Point(600, 40);

      msgCombo.Size = new System.Drawing.Size(108, 28);

      msgCombo.SelectedIndex = 0;



      msgCombo.SelectedIndexChanged += new 

      EventHandler(OnComboChanged);



      // colorLabel



      colorLabel.Location = new System.Drawing.Point(8, 80);

      colorLabel.BorderStyle = BorderStyle.Fixed3D;

      colorLabel.BackColor = Color.Red;

      colorLabel.TextAlign = ContentAlignment.MiddleCenter;

      colorLabel.Size = new System.Drawing.Size(72, 24);



      // colorButton



      colorButton.Location = new System.Drawing.Point(88, 80);

      colorButton.Name = "colorButton";

      colorButton.Size = new System.Drawing.Size(72, 24);

      colorButton.Text = "Color...";

      colorButton.Click += new EventHandler(OnClickColor);



      // applyButton



      applyButton.Location = new System.Drawing.Point(220, 80);

      applyButton.Name = "applyButton";

      applyButton.Size = new System.Drawing.Size(72, 24);

      applyButton.Text = "Apply...";

      applyButton.Click += new EventHandler(OnClickApply);



      // resetButton



      resetButton.Location = new System.Drawing.Point(352, 80);

      resetButton.Name = "resetButton";

      resetButton.Size = new System.Drawing.Size(72, 24);

      resetButton.Text = "Reset";

      resetButton.Click += new EventHandler(OnClickReset);



      // okButton 



      okButton.DialogResult = DialogResult.OK;

      okButton.Location = new System.Drawing.Point(484, 80);

      okButton.Name = "okButton";

      okButton.Size = new System.Drawing.Size(84, 30);

      okButton.Text = "OK";

      okButton.Click += new EventHandler(OnClickOk);



      // cancelButton



      cancelButton.DialogResult = DialogResult.Cancel;

      cancelButton.Location = new System.Drawing.Point(600, 80);

      cancelButton.Name = "cancelButton";

      cancelButton.Size = new System.Drawing.Size(84, 30);

      cancelButton.Text = "cancel";



      // FilterDialog 



      AcceptButton = okButton;

      CancelButton = cancelButton;

      MaximizeBox = false;

      MinimizeBox = false;

      AutoScale = false;

      AutoScaleBaseSize = new System.Drawing.Size(5, 13);

      ClientSize = new System.Drawing.Size(716, 124);

      FormBorderStyle = FormBorderStyle.FixedToolWindow;

      StartPosition = FormStartPosition.CenterParent;

      Name = "FilterDialog";

      Text = "Set Filter...";



      Controls.AddRange(new Control[] {typeLabel, typeCombo,

      threadLabel, threadCombo, assemblyLabel,

      assemblyCombo, nspaceLabel, nspaceCombo,

      sourceLabel, srcCombo, msgLabel, msgCombo, colorLabel,

      colorButton, applyButton, resetButton, okButton,  cancelButton} );



      ResumeLayout(false);

    }



    /// <summary>
    /// Rebuilds the three lists from the given LogMessage sequence: "Any" first, then each
    /// non-empty value in order of first appearance, with duplicates dropped by a linear Contains
    /// check. For threads "7", "3", "7", "" the list becomes Any, 7, 3.
    /// </summary>
    internal IEnumerable LogMessages {

      set {

        ArrayList threadList = new ArrayList();

        ArrayList assemblyList = new ArrayList();

        ArrayList namespaceList = new ArrayList(); 



        threadList.Add("Any");

        assemblyList.Add("Any");

        namespaceList.Add("Any"); 





        foreach(LogMessage entry in value) {

          string thread = entry.Thread;

          string assembly = entry.Assembly;

          string nspace = entry.Namespace;



          if(thread.Length > 0 && !threadList.Contains(thread))

            threadList.Add(thread);

          if(assembly.Length > 0 && !assemblyList.Contains(assembly) )

            assemblyList.Add(assembly);

          if(nspace.Length > 0 && !namespaceList.Contains(nspace))

            namespaceList.Add(nspace);

        }



        string[] threadItems = (string[]) threadList.

        ToArray(typeof(string));

        string[] assemblyItems = (string[]) assemblyList.

        ToArray(typeof(string));

        string[] namespaceItems = (string[]) namespaceList.

        ToArray(typeof(string));



        // Clearing replaces the lists rather than merging them, so values from an earlier call
        // that no longer occur disappear, and so does any previous choice.
        threadCombo.Items.Clear();

        assemblyCombo.Items.Clear();

        nspaceCombo.Items.Clear();



        threadCombo.Items.AddRange(threadItems);

        assemblyCombo.Items.AddRange(assemblyItems);

        nspaceCombo.Items.AddRange(namespaceItems);



        // Going from no selection back to index 0 raises SelectedIndexChanged, which refreshes the
        // tooltips.
        threadCombo.SelectedIndex = 0; 

        assemblyCombo.SelectedIndex = 0;

        nspaceCombo.SelectedIndex = 0;

      }

    }



    /// <summary>
    /// The getter reads SelectedItem rather than Text for source and message, so typed text only
    /// counts once UpdateHistory has made it an item and selected it. When presetting, set
    /// LogMessages before this setter, because LogMessages resets thread, assembly and namespace.
    /// </summary>
    internal Filter Filter {

      get {

        return new Filter(

          typeCombo.SelectedItem as string,

          threadCombo.SelectedItem as string,

          assemblyCombo.SelectedItem as string,

          nspaceCombo.SelectedItem as string,

          srcCombo.SelectedItem as string,

          msgCombo.SelectedItem as string,

          colorLabel.BackColor);

      }

      set {

        // Unlike source and message below, these four values are not added to their lists first.
        typeCombo.SelectedItem = value.Level;

        threadCombo.SelectedItem = value.Thread;

        assemblyCombo.SelectedItem = value.Assembly;

        nspaceCombo.SelectedItem = value.Namespace;



        // A source not already in the history is added, and the given source is then selected.
        // A null source leaves the combo as it is.
        if(value.Source != null) {

          if(!srcCombo.Items.Contains(value.Source))

          srcCombo.Items.Add(value.Source);

          srcCombo.SelectedItem = value.Source;

        }



        if(value.Message != null) {

          if(!msgCombo.Items.Contains(value.Message))

          msgCombo.Items.Add(value.Message);

          msgCombo.SelectedItem = value.Message;

        }



        colorLabel.BackColor = value.Color;

      }

    }



    internal Color MessageColor {

      get {

        return colorLabel.BackColor;

      }

    }



    /// <summary>
    /// Puts every combo back on its first entry ("Any" or "*") and the colour on black; source and
    /// message history stays in the lists.
    /// </summary>
    internal void ResetFilter() {

      typeCombo.SelectedIndex = 0;

      threadCombo.SelectedIndex = 0;

      assemblyCombo.SelectedIndex = 0;

      nspaceCombo.SelectedIndex = 0;

      srcCombo.SelectedIndex = 0;

      msgCombo.SelectedIndex = 0;

      colorLabel.BackColor = Color.Black;

    }



    // update history on dialog exit



    private void UpdateHistory() {

      // Typed text that is not yet an item is appended and selected, so SelectedItem, which Filter
      // reads, matches what the user sees.
      if(srcCombo.Text != null && 

      !srcCombo.Items.Contains(srcCombo.Text)) {

        srcCombo.Items.Add(srcCombo.Text);

        srcCombo.SelectedItem = srcCombo.Text;

      }



      if(msgCombo.Text != null && 

      !msgCombo.Items.Contains(msgCombo.Text)) {

        msgCombo.Items.Add(msgCombo.Text);

        msgCombo.SelectedItem = msgCombo.Text;

      }

    }



    // process tooltips for combo boxes



    private void OnComboChanged(object sender, EventArgs e) {

      // Whichever combo changed, all six tips are refreshed, so hovering over any combo shows its
      // full current value.
      toolTip.SetToolTip(typeCombo, typeCombo.Text);

      toolTip.SetToolTip(threadCombo, threadCombo.Text);

      toolTip.SetToolTip(assemblyCombo, assemblyCombo.Text);

      toolTip.SetToolTip(nspaceCombo, nspaceCombo.Text);

      toolTip.SetToolTip(srcCombo, srcCombo.Text);

      toolTip.SetToolTip(msgCombo, msgCombo.Text);

    }



    // handler for button press event 



    private void OnClickReset(object sender, EventArgs e) {

      ResetFilter();

    }



    /// <summary>
    /// Only stores typed text; the button's DialogResult does the closing.
    /// </summary>
    private void OnClickOk(object sender, EventArgs e) {

      UpdateHistory();

    }



    // take all the filter settings and apply to the log view



    private void OnClickApply(object sender, EventArgs e) {

      // History is updated first so that Filter's SelectedItem reads pick up the typed source and
      // message; the dialog stays open after applying.
      UpdateHistory();

      _view.Tab.Update(Filter);

    }



    // show a windows messages dialog for selecting a color



    private void OnClickColor(object sender, EventArgs e) {

      // A new picker each time, started on the current colour; the colour changes only on OK, and
      // the picker is disposed either way.
      ColorDialog colorDialog = new ColorDialog();



      colorDialog.Color = colorLabel.BackColor;



      if(colorDialog.ShowDialog() == DialogResult.OK)

        colorLabel.BackColor = colorDialog.Color;



      colorDialog.Dispose();

    }

  }

}
