/*
 * Runs incremental text searches over the view's current tab. Each Find Next asks the tab for the
 * pattern starting at _searchIndex, reports the hit on the view's status bar, and moves
 * _searchIndex so the next press continues from there. Showing the dialog or changing the pattern
 * sends the search back to position 0. Searched patterns are kept as combo history, and Close only
 * hides the form, so that history survives to the next showing.
 */
using System;

using System.Drawing;

using System.Windows.Forms;



namespace Drareno.Logging {

  // dialog for searching the log text

  internal class SearchDialog : Form {

    private LogView _view;

    /// <summary>
    /// Position the next Search starts from; it is 0 after the dialog is shown or the pattern
    /// changes.
    /// </summary>
    private int _searchIndex;



    private CheckBox matchCase;

    private Button closeButton;

    private Button nextButton;

    private Label searchLabel;

    private ComboBox searchCombo;

    private CheckBox searchUp;



    public SearchDialog(LogView view) {

      _view = view;

      Owner = view;

      _searchIndex = 0;



      closeButton = new Button();

      nextButton = new Button();

      searchLabel = new Label();

      searchCombo = new ComboBox();

      matchCase = new CheckBox();

      searchUp = new CheckBox();



      // initialize components

      SuspendLayout();



      // closeButton



      closeButton.Location = new System.Drawing.Point(168, 88);

      closeButton.Name = "closeButton";

      closeButton.Size = new System.Drawing.Size(96, 30);

      closeButton.Text = "Close";

      closeButton.Click += new EventHandler(OnClickClose);



      // nextButton 



      nextButton.Location = new System.Drawing.Point(24, 88);

      nextButton.Name = "nextButton";

      nextButton.Size = new System.Drawing.Size(96, 30);

      nextButton.Text = "Find Next...";

      nextButton.Click += new EventHandler(OnClickSearch);



      // searchLabel 



      searchLabel.Location = new System.Drawing.Point(8, 8);

      searchLabel.Name = "searchLabel";

      searchLabel.Size = new System.Drawing.Size(80, 24);

      searchLabel.Text = "Find:";

      searchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



      // searchCombo 



      searchCombo.Location = new System.Drawing.Point(96, 8);

      searchCombo.Name = "searchCombo";

      searchCombo.Size = new System.Drawing.Size(184, 24);

      searchCombo.TextChanged += new EventHandler(OnSearchComboChanged);

      searchCombo.SelectedIndexChanged += new

          EventHandler(OnSearchComboChanged);



      // matchCase



      matchCase.Location = new System.Drawing.Point(16, 40);

      matchCase.Name = "matchCase";

      matchCase.Size = new System.Drawing.Size(128, 40);

      matchCase.Text = "Match Case";



      // searchup 



      searchUp.Location = new System.Drawing.Point(152, 40);

      searchUp.Name = "searchUp";

      searchUp.Size = new System.Drawing.Size(128, 40);

      searchUp.Text = "Search Up"; 



      // SearchDialog 



      Controls.Add(searchLabel); Controls.Add(searchCombo);

      Controls.Add(searchUp); Controls.Add(matchCase);

      Controls.Add(nextButton); Controls.Add(closeButton);

      // Enter runs Find Next, and Escape clicks Close, which hides the dialog.
      AcceptButton = nextButton; CancelButton = closeButton;

      MaximizeBox = false; MinimizeBox = false; AutoScale = false;

      AutoScaleBaseSize = new System.Drawing.Size(5, 13);

      ClientSize = new System.Drawing.Size(288, 128);

      FormBorderStyle = FormBorderStyle.FixedToolWindow;

      StartPosition = FormStartPosition.CenterParent;

      Name = "SearchDialog"; Text = "Search...";

      // Stays above other windows and out of the taskbar while it is open.
      TopMost = true; ShowInTaskbar = false;



      ResumeLayout(false);

    }



    internal string SearchPattern {

      get { return searchCombo.Text; }

    }



    /// <summary>
    /// Runs on both show and hide; a show also restarts the search at position 0.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e){

      // when dialog becomes visible move focus past the close button

      if(Visible)  {

        SelectNextControl(closeButton, true, 

          true, false, true); _searchIndex = 0;

      }

      base.OnVisibleChanged(e);

    }



    // handler for search button press



    private void OnClickSearch(object sender, System.EventArgs e) {

      string pattern = searchCombo.Text;



      // An empty pattern does nothing and leaves the position and the status as they were.
      if(pattern.Length > 0) {

        // A new pattern is added to history and selected; if that changes the selected index,
        // OnSearchComboChanged runs and resets _searchIndex to 0 before the search below.
        if(!searchCombo.Items.Contains(pattern)) {

          searchCombo.Items.Add(pattern);

          searchCombo.SelectedItem = pattern;

        }

        searchCombo.SelectedItem = pattern;



        // Search Up sets the direction, and case is ignored unless Match Case is ticked. The
        // result can be negative, and the update below then restarts the next search at 0, since
        // for -1 the value match + 1 gives 0.
        int match = _view.Tab.Search(pattern, 

          _searchIndex, searchUp.Checked, 

          !matchCase.Checked);



        // Turns the match offset into a position for the status bar.
        Point p = _view.Tab.TranslatePosition(match);

        _view.StatusBar.SetSearchStatus(pattern, p);



        // The next search starts one past this match so the same hit is not found again. A match
        // at 40 continues from 41; upward, from 40, which ends the backward scan before it.
        _searchIndex = (searchUp.Checked && match >= 0) ? match : match + 1;

      }

    }



    // handler for search combo box change event



    private void OnSearchComboChanged

    (object sender, EventArgs e) {

      // Both typing and picking from history land here, so either one restarts the search at 0;
      // the status shows the new pattern with the fixed point (int.MinValue, 0) instead of a match
      // position.
      _searchIndex = 0;

      _view.StatusBar.SetSearchStatus(searchCombo.Text, 

        new Point(int.MinValue, 0));

    }



    // handler for exit event



    private void OnClickClose(object sender, System.EventArgs e) {

      // Hidden rather than closed, so this instance, its history and its owner link remain for the
      // next showing.
      Visible = false;

    }

  }

}
