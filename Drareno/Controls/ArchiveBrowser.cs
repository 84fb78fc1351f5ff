/*
 * Shows a list of path entries with a checkbox on each, plus a "Select All" box, inside a
 * resizable modal dialog. Assigning Entries removes the directory part that all the paths share
 * and lists only the remainder. SelectedEntries adds that part back to each checked item. The
 * "Select All" box and the list keep each other in step through two handlers that share the
 * _changing flag, so a change made by one handler is not answered by the other.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls {
    public class ArchiveBrowser : Form {
        public ArchiveBrowser(Form owner) {
            this.Owner = owner;
            Button ok = new Button();
            Button cancel = new Button();
            entryList = new CheckedListBox();
            checkAll = new CheckBox();
            SuspendLayout();
            entryList.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            entryList.Location = new Point(16, 16);
            entryList.Size = new Size(304, 164);
            entryList.ItemCheck += new ItemCheckEventHandler(OnItemChecked);
            entryList.CheckOnClick = true;
            checkAll.AutoCheck = true;
            checkAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            checkAll.Location = new Point(20, 184);
            checkAll.Size = new Size(304, 24);
            checkAll.Text = "Select All";
            checkAll.Name = "checkAll";
            checkAll.CheckedChanged += new EventHandler(OnCheckAllChanged);
            ok.Anchor = AnchorStyles.Bottom;
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(60, 224);
            ok.Size = new Size(96, 28);
            ok.Name = "ok";
            ok.Text = "OK";
            cancel.Anchor = AnchorStyles.Bottom;
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(180, 224);
            cancel.Size = new Size(96, 28);
            cancel.Name = "cancel";
            cancel.Text = "cancel";
            Controls.Add(entryList);
            Controls.Add(checkAll);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoScale = false;
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(336, 260);
            MinimumSize = new Size(304, 152);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Name = "ArchiveBrowser";
            Text = "Browse Archive...";
            ResumeLayout(false);
        }

        #region Properties and Events.
        /// <summary>
        /// Write-only. It finds the shared text by shortening _prefix, one character at a time,
        /// against each later entry. For example, "docs/a.txt" and "docs/img/b.png" share "docs/",
        /// so the list shows "a.txt" and "img/b.png".
        /// </summary>
        public string[] Entries {
            set {
                entryList.SuspendLayout();
                entryList.Items.Clear();
                if (value != null) {
                    // A null or missing first entry leaves _prefix empty, so every path is listed
                    // in full.
                    if (value.Length > 0 && value[0] != null) {
                        _prefix = value[0];
                        for (int i = 1; i < value.Length; i++) {
                            int j = 0;
                            while (j < Math.Min(_prefix.Length, value[i].Length)
                                && _prefix[j] == value[i][j]) j++;
                            _prefix = _prefix.Substring(0, j);
                        }
                        // The shared text can end mid-name ("a/b/x" for "a/b/x1" and "a/b/x2"), so
                        // it is cut back to the last separator; with no separator it becomes empty.
                        int p = _prefix.LastIndexOf(Path.DirectorySeparatorChar);
                        // The alternate separator is only tried when the path holds no primary
                        // separator.
                        if (p < 0) p = _prefix.LastIndexOf(Path.AltDirectorySeparatorChar);
                        _prefix = p >= 0 ? _prefix.Substring(0, p + 1) : "";
                    } else _prefix = "";
                    foreach (string i in value) {
                        if (i != null) {
                            // The Substring call is safe because each entry that fed the prefix
                            // starts with it.
                            string j = i.Substring(_prefix.Length);
                            entryList.Items.Add(j);
                        }
                    }
                }
                // This clears "Select All" for the new list. If the box was checked,
                // OnCheckAllChanged fires and unchecks every item.
                checkAll.CheckState = CheckState.Unchecked;
                entryList.ResumeLayout(false);
            }
        }

        /// <summary>
        /// Items come back in list order, each with the stripped prefix put back. If nothing is
        /// checked, the array is empty.
        /// </summary>
        public string[] SelectedEntries {
            get {
                string[] entries = new string[entryList.CheckedItems.Count];
                int i = 0;
                foreach (string entry in entryList.CheckedItems) {
                    entries[i] = _prefix + entry;
                    i++;
                }
                return entries;
            }
        }

        /// <summary>
        /// The flag stops the ItemCheck events raised by SetItemChecked from recounting the items
        /// and setting the box back.
        /// </summary>
        private void OnCheckAllChanged(object sender, EventArgs e) {
            if (!_changing) {
                _changing = true;
                bool check = checkAll.Checked;
                for (int i = 0; i < entryList.Items.Count; i++)
                    entryList.SetItemChecked(i, check);
                _changing = false;
            }
        }

        /// <summary>
        /// ItemCheck fires before the item changes, so GetItemChecked still gives the old state of
        /// e.Index. XOR with i == e.Index flips that one value. For example, with 3 items, none
        /// checked, and item 1 being clicked, only i=1 counts, so n=1 and the box shows
        /// Indeterminate.
        /// </summary>
        private void OnItemChecked(object sender, ItemCheckEventArgs e) {
            if (!_changing) {
                _changing = true;
                int n = 0, m = entryList.Items.Count;
                for (int i = 0; i < m; i++)
                    if (i == e.Index ^ entryList.GetItemChecked(i)) n++;
                // The box shows Unchecked when no items are checked, Checked when all are, and
                // Indeterminate otherwise.
                checkAll.CheckState = n == 0 ? CheckState.Unchecked : (n == m ?
                    CheckState.Checked : CheckState.Indeterminate);
                _changing = false;
            }
        }
        #endregion

        #region member fields
        private CheckedListBox entryList;
        private CheckBox checkAll;
        /// <summary>
        /// This is the stripped directory prefix. It is shared by the Entries setter and the
        /// SelectedEntries getter.
        /// </summary>
        private string _prefix;
        /// <summary>
        /// This flag is set while one handler changes the other control, so the second handler does
        /// nothing.
        /// </summary>
        private bool _changing;
        #endregion
    }
}
