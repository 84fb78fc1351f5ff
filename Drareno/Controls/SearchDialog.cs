/*
 * Drives a non-modal find tool window over whatever TextBoxBase is assigned to SearchTextBox. Each
 * Find Next treats the combo text as a regular expression and searches from _searchIndex. It
 * selects and scrolls to the match, shows its row and column in the status bar, and moves
 * _searchIndex past it. Showing the dialog, editing the pattern or assigning another text box
 * resets the search to the start and clears the position display.
 */
using Drareno.Logging;
using System;
using System.Text.RegularExpressions;
using WinForms = System.Windows.Forms;

namespace Drareno.Controls
{
    using Drawing = System.Drawing;
    public class SearchDialog: WinForms.Form
    {
		#region Private data

		/// <summary>
		/// Offset where the next search starts; 0 means a fresh search, which upward searches treat
		/// as the end of the text.
		/// </summary>
		private int _searchIndex;
		private WinForms.TextBoxBase _searchBox;

		private WinForms.CheckBox matchCase;
		private WinForms.Button closeButton;
		private WinForms.Button nextButton;
		private WinForms.Label searchLabel;
		private WinForms.ComboBox searchCombo;
		private WinForms.CheckBox searchUp;
		private EmptyStatusBarPanel rowPanel;
		private EmptyStatusBarPanel colPanel;
		#endregion

		#region Constructor
        
		public SearchDialog (WinForms.Form view)
		{
			// An owned form stays in front of its owner.
			Owner = view;
		
            // Variables
			_searchIndex = 0;
		
			// Form Objects
			//
			this.closeButton = new WinForms.Button();
			this.nextButton = new WinForms.Button();
			this.searchLabel = new WinForms.Label();
			this.searchCombo = new WinForms.ComboBox();
			this.matchCase = new WinForms.CheckBox();
			this.searchUp = new WinForms.CheckBox();
			SuspendLayout();
			//
			// closeButton
			//
			this.closeButton.Location = new Drawing.Point(168, 88);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Drawing.Size(96, 30);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler (OnClickClose);
			//
			// nextButton
			//
			this.nextButton.Location = new Drawing.Point(24, 88);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new Drawing.Size(96, 30);
			this.nextButton.Text = "Find Next...";
			this.nextButton.Enabled = false;
			this.nextButton.Click += new EventHandler (OnClickSearch);
			//
			// searchLabel
			//
			this.searchLabel.Location = new Drawing.Point(8, 8);
			this.searchLabel.Name = "searchLabel";
			this.searchLabel.Size = new Drawing.Size(80, 24);
			this.searchLabel.Text = "Find:";
			this.searchLabel.TextAlign = Drawing.ContentAlignment.MiddleLeft;
			//
			// searchCombo
			//
			this.searchCombo.Location = new Drawing.Point(96, 8);
			this.searchCombo.Size = new Drawing.Size(184, 24);
			this.searchCombo.TextChanged += new EventHandler (OnSearchComboChanged);
			this.searchCombo.SelectedIndexChanged += new EventHandler (OnSearchComboChanged);
			//
			// matchCase
			//
			this.matchCase.Location = new Drawing.Point(16, 40);
			this.matchCase.Name = "matchCase";
			this.matchCase.Size = new Drawing.Size(128, 40);
			this.matchCase.Text = "Match Case";
			//
			// searchUp
			//
			this.searchUp.Location = new Drawing.Point(152, 40);
			this.searchUp.Name = "searchUp";
			this.searchUp.Size = new Drawing.Size(128, 40);
			this.searchUp.Text = "Search Up";
			//
			// rowPanel
			//
			rowPanel = new EmptyStatusBarPanel();
			rowPanel.Text = "Row:";
			rowPanel.AutoSize = WinForms.StatusBarPanelAutoSize.Spring;
			//
			// colPanel
			//
			colPanel = new EmptyStatusBarPanel();
			colPanel.Text = "Col:";
			colPanel.AutoSize = WinForms.StatusBarPanelAutoSize.Spring;
			//
			// statusBar
			//
			BorderStatusBar status = new BorderStatusBar ();
			status.Name = "statusBar";
			status.Dock = WinForms.DockStyle.Bottom;
			status.ShowPanels = true;
			status.Location = new Drawing.Point(0, 89);
			status.Size = new Drawing.Size(832, 22);
			status.SizingGrip = false;
			status.Panels.AddRange (
				new WinForms.StatusBarPanel[] {
					rowPanel,
					colPanel
				}
			);
			//
			// SearchDialog
			//
			this.Controls.Add (this.searchLabel);
			this.Controls.Add (this.searchCombo);
			this.Controls.Add (this.searchUp);
			this.Controls.Add (this.matchCase);
			this.Controls.Add (this.nextButton);
			this.Controls.Add (this.closeButton);
			this.Controls.Add (status);
			this.AcceptButton = this.nextButton;
			this.CancelButton = this.closeButton;
			this.AutoScale = false;
			AutoScaleBaseSize = new Drawing.Size(5, 13);
			ClientSize = new Drawing.Size(288, 150);
			FormBorderStyle = WinForms.FormBorderStyle.FixedToolWindow;
			StartPosition = WinForms.FormStartPosition.CenterParent;
			Name = "SearchDialog";
			Text = "Search...";
			TopMost = true;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ResumeLayout(false);
		}

		#endregion

        #region Properties
        
		public String SearchPattern {
			get { return searchCombo.Text; }
			set { searchCombo.Text = value; }
		}

		/// <summary>
		/// Write-only. Find Next is enabled only while a text box is assigned, which Search depends
		/// on because it reads _searchBox without a null check.
		/// </summary>
		public WinForms.TextBoxBase SearchTextBox {
			set {
				if (_searchBox != value) {
					_searchBox = value;
					if (_searchBox != null)
						_searchBox.HideSelection = false;
					_searchIndex = 0;
					SetPosition (-1);
				}
				nextButton.Enabled = value != null;
			}
		}

		#endregion

		#region Private methods
		
		/// <summary>
		/// Returns the match index, or -1 when nothing matches or when the pattern is not a valid
		/// regular expression, which is only logged.
		/// </summary>
		private int Search (string pattern)
		{
			bool ignoreCase = ! matchCase.Checked;
			String term = _searchBox.Text;
			int first = _searchIndex;
			RegexOptions options = RegexOptions.None;
			if (ignoreCase) options |= RegexOptions.IgnoreCase;
			if (searchUp.Checked) {
				options |= RegexOptions.RightToLeft;
				// RightToLeft scans backward from the start offset, so a fresh upward search
				// begins at the end of the text.
				if (first == 0) first = term.Length;
			}
			try {
				Regex re = new Regex (pattern, options);
				// Searching down, this finds the first match at or after first; with RightToLeft
				// it finds the nearest match ending at or before first.
				Match m = re.Match (term, first);
				if (m != null && m.Success) {
					_searchBox.Select (m.Index, m.Length);
					_searchBox.ScrollToCaret();
					return m.Index;
				}
			} catch (Exception ex) {
				Logging.LogService.LogError (this, "Search", "Invalid Regular Expression", ex);
			}
			return -1;
		}
		
		/// <summary>
		/// Converts a character offset to a 1-based row and column, ignoring '\r' so CRLF counts as
		/// one break. Example: in "ab\r\ncd", pos 5 counts a, b, \r, \n and c, and shows Row: 2,
		/// Col: 2. A negative pos shows "-" for both.
		/// </summary>
		private void SetPosition (int pos)
		{
			int row = 0;
			int col = 0;
			if (pos >= 0 && _searchBox != null) {
				String term = _searchBox.Text;
				for (int ix = 0; (ix < term.Length) && (ix < pos); ix ++) {
					char c = term[ix];
					if (c == '\n') {
						row ++;
						col = 0;
					} else if (c != '\r') {
						col ++;
					}
				}
				row ++;
				col ++;
			}
			rowPanel.Text = Add (rowPanel.Text, row);
			colPanel.Text = Add (colPanel.Text, col);
		}
		
		/// <summary>
		/// Keeps the caption up to and including the first colon and appends the value, or "-" for
		/// zero, so "Row: 7" with 0 becomes "Row: -". Without a colon only the value is kept.
		/// </summary>
		private string Add (String t, int v)
		{
			int ix = t.IndexOf (':');
			return t.Substring (0, ix + 1) + " " + (v > 0 ? v.ToString() : "-");
		}

		#endregion

		#region Event handlers

		protected override void OnVisibleChanged (System.EventArgs e)
		{
			if (Visible) {
				// Moves focus to the control after closeButton in tab order, wrapping around.
				SelectNextControl (closeButton, true, true, false, true);
				_searchIndex = 0;
				SetPosition (-1);
			}
			base.OnVisibleChanged (e);
		}

		private void OnClickSearch (object sender, EventArgs e)
		{
			String search = searchCombo.Text;
			if (search.Length > 0) {
				// New patterns go into the dropdown history; selecting one raises
				// SelectedIndexChanged, so a newly added pattern starts from the top.
				if (! searchCombo.Items.Contains (search)) {
					searchCombo.Items.Add (search);
					searchCombo.SelectedItem = search;
				}
				search = searchCombo.Text;
				if (search != null && search.Length > 0) {
					int next = Search (search);
					SetPosition (next);
					// Searching down, the next search starts one past the match, e.g. 11 after a
					// match at 10; a miss gives -1 + 1 = 0, so searching wraps to the top.
					// Searching up, it continues before the match, and a miss resets to 0, which
					// Search maps back to the end.
					_searchIndex = (searchUp.Checked && next >= 0) ? next : 1 + next;
				}
			}
		}

		private void OnSearchComboChanged (object sender, EventArgs e)
		{
			_searchIndex = 0;
			SetPosition (-1);
		}

		private void OnClickClose (object sender, EventArgs e)
		{
			// Hiding rather than closing keeps the form and its pattern history for the next time
			// it is shown.
			Visible = false;
		}

		#endregion
    }
}
