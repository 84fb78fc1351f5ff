/*
 * Lets the user pick where to save one page or every page in a tab control, either as a plain file
 * or as an entry in a zip archive. Derived classes supply the file-type message box, an optional
 * type control, the options button, the filter index and the file-name checks. The base
 * constructor reads those abstract members, so they must work before the derived constructor body
 * runs. The Page or Tab setter fills _fileName and _archiveName. OnClickArchive then builds the
 * text box contents from them. Each text change goes through CheckValid, which stores valid text
 * back and enables OK. ShowSaveDialog shows the form again until the overwrite and
 * create-directory prompts are accepted or the user cancels.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Serial;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.Controls {
    public abstract class SaveDialog : Form, IMessageBoxContainer {
        public SaveDialog(Form owner) {
            this.Owner = owner;
            // Slots by index: 0 file picker, 1 archive picker, 2 folder picker, 3 overwrite
            // prompt, 4 create-directory prompt. OnClickSelect and the Confirm methods rely on
            // these indexes. For slots 0 and 1, Text holds the file filter and Caption holds the
            // picker title.
            MessageBoxInfo[] msgBoxes = new MessageBoxInfo[5];
            msgBoxes[0] = this.SaveToFileBox;
            msgBoxes[1] = new MessageBoxInfo(
                this,
                "SaveArchiveDialog",
                "Archive (*.zip)|*.zip|All Files (*.*)|*.*",
                "Save Page(s) to Archive...",
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk
            );
            msgBoxes[2] = new MessageBoxInfo(
                this,
                "SaveFolderDialog",
                "",
                "Select a Folder...",
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk
            );
            msgBoxes[3] = new MessageBoxInfo(
                this,
                "OverwriteFileDialog",
                "Overwrite the File",
                "Confirmation",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );
            msgBoxes[4] = new MessageBoxInfo(
                this,
                "CreatePathDialog",
                "Create the Directory",
                "Confirmation",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );
            _msgBoxes = msgBoxes;

            _ok = new Button();
            _cancel = new Button();
            Button select = new Button();
            Label fileLabel = new Label();
            _fileBox = new TextBox();
            _overwrite = new BorderCheckBox();
            _createPath = new BorderCheckBox();
            _inArchive = new BorderCheckBox();
            SuspendLayout();
            Control typeBox = this.TypeBox;
            // The layout hangs off y. The checkboxes sit at y-80, the buttons at y-40, and y is
            // the client height. Without a type box, y=120, so the checkboxes go at 40 and the
            // buttons at 80. A type box adds 40 to all three.
            int y = 120 + (typeBox != null ? 40 : 0);
            fileLabel.Location = new Point(8, 8);
            fileLabel.Size = new Size(40, 24);
            fileLabel.Name = "fileLabel";
            fileLabel.Text = "File:";
            fileLabel.TextAlign = ContentAlignment.MiddleLeft;
            _fileBox.AutoSize = false;
            _fileBox.Multiline = true;
            _fileBox.Location = new Point(56, 8);
            _fileBox.Size = new Size(400, 24);
            _fileBox.Text = "";
            _fileBox.TextChanged += new EventHandler(OnFileBoxChanged);
            select.Location = new Point(472, 8);
            select.Size = new Size(40, 24);
            select.Text = "...";
            select.BackColor = Color.Gainsboro;
            select.Click += new EventHandler(OnClickSelect);
            _overwrite.Location = new Point(56, y - 80);
            _overwrite.Size = new Size(128, 24);
            _overwrite.Checked = false;
            _overwrite.Text = "Overwrite Files";
            _overwrite.Name = "checkOverwriteFiles";
            _overwrite.BorderStyle = Border3DStyle.RaisedInner;
            _createPath.Location = new Point(192, y - 80);
            _createPath.Size = new Size(128, 24);
            _createPath.Checked = false;
            _createPath.Text = "Create Path";
            _createPath.Name = "checkCreatePath";
            _createPath.BorderStyle = Border3DStyle.RaisedInner;
            _inArchive.Location = new Point(328, y - 80);
            _inArchive.Size = new Size(128, 24);
            _inArchive.Checked = false;
            _inArchive.Text = "Save in Archive";
            _inArchive.Name = "checkInArchive";
            _inArchive.BorderStyle = Border3DStyle.RaisedInner;
            // Only the archive toggle has a handler. Switching it rewrites the text box for the
            // other mode.
            _inArchive.Click += new EventHandler(OnClickArchive);
            Button optionButton = this.OptionsButton;
            optionButton.Location = new Point(56, y - 40);
            _ok.DialogResult = DialogResult.OK;
            _ok.Location = new Point(240, y - 40);
            _ok.Size = new Size(80, 28);
            _ok.Name = "okButton";
            _ok.Text = "OK";
            _cancel.DialogResult = DialogResult.Cancel;
            _cancel.Location = new Point(376, y - 40);
            _cancel.Size = new Size(80, 28);
            _cancel.Name = "cancelButton";
            _cancel.Text = "cancel";
            Controls.Add(fileLabel);
            Controls.Add(_fileBox);
            Controls.Add(select);
            if (typeBox != null) Controls.Add(typeBox);
            Controls.Add(_overwrite);
            Controls.Add(_createPath);
            Controls.Add(_inArchive);
            Controls.Add(optionButton);
            Controls.Add(_ok);
            Controls.Add(_cancel);
            AcceptButton = _ok;
            CancelButton = _cancel;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AutoScale = false;
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(520, y);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Name = "SaveDialog";
            Text = "Save Page(s)...";
            ResumeLayout(false);
        }

        protected abstract MessageBoxInfo SaveToFileBox { get; }

        protected abstract Control TypeBox { get; }

        protected abstract Button OptionsButton { get; }

        protected abstract int SaveFilterIndex { get; set; }

        protected virtual string DefaultArchiveName {
            get { return "Archive.zip"; }
        }

        #region IMessageBoxConainer
        public MessageBoxInfo[] MessageBoxes {
            get { return _msgBoxes; }
        }
        #endregion

        #region Properties and Events.
        /// <summary>
        /// Single-page mode. A page already inside an archive keeps its entry name and archive.
        /// Otherwise the page's default file name is used, and the archive name is the page's file
        /// with the archive extension. The OnClickArchive call then fills the text box, which runs
        /// CheckValid.
        /// </summary>
        public IPage Page {
            set {
                _multiple = false;
                bool inArchive = value.PageInfo.InArchive;
                if (inArchive) {
                    _fileName = value.File;
                    _archiveName = value.Archive;
                } else {
                    _fileName = value.DefaultFileName;
                    _archiveName = Path.ChangeExtension(
                        value.File, FileUtil.ARCHIVE_EXT);
                }
                _inArchive.Checked = inArchive;
                this.OnClickArchive(null, null);
            }
        }

        /// <summary>
        /// Multi-page mode. Every tab page must be an IPageRef. The archive name is kept only if
        /// all pages share the same archive. Otherwise it falls back to _defaultDir, so DefaultDir
        /// must be set before this.
        /// </summary>
        public TabControl Tab {
            set {
                _multiple = true;
                IPageRef pr = value.SelectedTab as IPageRef;
                IPage page = pr.Page;
                _archiveName = page.Archive;
                foreach (IPageRef prf in value.TabPages) {
                    page = prf.Page;
                    if (_archiveName != page.Archive) {
                        _archiveName = "";
                        break;
                    }
                }
                if (_archiveName.Length < 1) {
                    _archiveName = _defaultDir;
                    _fileName = _archiveName;
                } else {
                    _fileName = FileUtil.GetDirectoryName(_archiveName);
                }
                // The archive box is checked whenever _archiveName is non-empty. That includes the
                // case where it fell back to the default directory.
                _inArchive.Checked = _archiveName != null
                    && _archiveName.Length > 0;
                this.OnClickArchive(null, null);
            }
        }

        public string DefaultDir {
            set { _defaultDir = value; }
        }

        public string FileName {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public string ArchiveName {
            get { return _archiveName; }
        }

        public bool Overwrite {
            get { return _overwrite.Checked; }
        }

        public bool Archive {
            get { return _inArchive.Checked; }
        }

        public bool CreatePath {
            get { return _createPath.Checked; }
        }

        protected string FileBoxText {
            get { return _fileBox.Text; }
            set { _fileBox.Text = value; }
        }

        /// <summary>
        /// On show, this validates the text and selects all of it. It then moves focus forward from
        /// Cancel, the last control added, with wrapping, so focus comes round to the start of the
        /// tab order.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            if (this.Visible) {
                CheckValid();
                _fileBox.SelectionStart = 0;
                _fileBox.SelectionLength = _fileBox.Text.Length;
                SelectNextControl(_cancel, true, true, true, true);
            }
            base.OnVisibleChanged(e);
        }
        #endregion

        #region Public and Protected Methods.
        /// <summary>
        /// A No answer to either prompt shows the dialog again with the same values. The loop ends
        /// on Cancel, or on OK followed by Yes or by no prompt.
        /// </summary>
        public DialogResult ShowSaveDialog() {
            DialogResult dr;
            DialogResult msgResult = DialogResult.Yes;
            do {
                dr = ShowDialog();
                if (dr == DialogResult.OK) {
                    bool inArchive = false;
                    string file = this.FileName;
                    if (this.Archive) {
                        file = ExtractFileNameInArchive(file);
                        // The archive is opened only to test whether the entry already exists. An
                        // invalid archive counts as not containing it.
                        PageArchive pa = new PageArchive(ArchiveName);
                        if (pa.IsValid) inArchive = pa.IsContained(file);
                        pa.Close();
                    }
                    msgResult = this.ConfirmOverwrite(file, inArchive);
                }
            } while (dr == DialogResult.OK && msgResult == DialogResult.No);
            return dr;
        }

        /// <summary>
        /// If Overwrite is checked or there is no conflict, this skips the prompt and passes the
        /// target directory to ConfirmCreate. In archive mode that directory is the archive's own.
        /// </summary>
        public DialogResult ConfirmOverwrite(string file, bool inArchive) {
        	if (Archive) {
                if (!this.Overwrite && inArchive) {
                    string text = _msgBoxes[3].Text;
                    _msgBoxes[3].Text = text + " '" + _archiveName + "@"
                        + file + "'?";
                    DialogResult msgResult = _msgBoxes[3].Show();
                    _msgBoxes[3].Text = text;
                    return msgResult;
                }
                return this.ConfirmCreate(FileUtil.GetDirectoryName(_archiveName));
            } else {
                if (!this.Overwrite && File.Exists(file)) {
                    string text = _msgBoxes[3].Text;
                    _msgBoxes[3].Text = text + " '" + file + "'?";
                    DialogResult msgResult = _msgBoxes[3].Show();
                    _msgBoxes[3].Text = text;
                    return msgResult;
                }
                return this.ConfirmCreate(Path.GetDirectoryName(file));
            }
        }

        /// <summary>
        /// Returns Yes when the path is empty or already exists. With Create Path checked, it
        /// creates the directory without asking. Otherwise it asks, and creates the directory only
        /// on Yes.
        /// </summary>
        public DialogResult ConfirmCreate(string path) {
            if (path.Length > 0 && !Directory.Exists(path)) {
                if (!this.CreatePath) {
                    string text = _msgBoxes[4].Text;
                    _msgBoxes[4].Text = text + " '" + path + "'?";
                    DialogResult msgResult = _msgBoxes[4].Show();
                    _msgBoxes[4].Text = text;
                    if (msgResult == DialogResult.Yes) {
                        Directory.CreateDirectory(path);
                    }
                    return msgResult;
                }
                Directory.CreateDirectory(path);
            }
            return DialogResult.Yes;
        }
        #endregion

        #region Private Methods.
        /// <summary>
        /// Only valid text is stored, into _archiveName or _fileName depending on the mode, so
        /// invalid text leaves the last good value in place. Archive mode needs the archive
        /// extension. Multi-page file mode needs a folder path with no invalid characters.
        /// Single-page file mode uses CheckFileValid.
        /// </summary>
        private void CheckValid() {
            bool valid = false;
            string text = _fileBox.Text;
            if (_inArchive.Checked) {
                valid = FileUtil.HasArchiveExt(text);
                if (valid) _archiveName = text;
            } else {
                if (_multiple) {
                    valid = text.IndexOfAny(Path.InvalidPathChars) < 0;
                } else {
                    valid = CheckFileValid(text);
                }
                if (valid) _fileName = text;
            }
            _fileBox.ForeColor = valid ? SystemColors.WindowText : SystemColors.GrayText;
            _ok.Enabled = valid;
        }

        /// <summary>
        /// Opens one of three pickers: a zip file picker in archive mode, a folder picker for
        /// multiple pages, or a file picker otherwise. Setting FileBoxText runs CheckValid on the
        /// result.
        /// </summary>
        private void OnClickSelect(object sender, EventArgs e) {
            if (this.Archive) {
                SaveFileDialog sfd = new SaveFileDialog();
                try {
                    // A name with an extension is split into its folder and base name. A name
                    // without one is treated as a folder to start in.
                    if (Path.HasExtension(_archiveName)) {
                        sfd.InitialDirectory = FileUtil.GetDirectoryName(_archiveName);
                        sfd.FileName = Path.GetFileNameWithoutExtension(_archiveName);
                    } else {
                        sfd.InitialDirectory = _archiveName;
                        sfd.FileName = "";
                    }
                    sfd.AddExtension = true;
                    sfd.DefaultExt = FileUtil.ARCHIVE_EXT;
                    sfd.Title = this._msgBoxes[1].Caption;
                    sfd.Filter = this._msgBoxes[1].Text;
                    sfd.FilterIndex = 1;
                    sfd.RestoreDirectory = false;
                    if (sfd.ShowDialog() == DialogResult.OK) {
                        this._archiveName
                            = this.FileBoxText = sfd.FileName;
                    }
                } catch (Exception ex) {
                    // Errors are logged rather than rethrown, and the dialog is still disposed
                    // below.
                    Services.Logger.LogError(this, "OnClickSelect",
                        "Save to Archive", ex);
                }
                sfd.Dispose();
            } else {
                if (this._multiple) {
                    FolderBrowserDialog dlg = new FolderBrowserDialog();
                    dlg.RootFolder = Environment.SpecialFolder.MyComputer;
                    dlg.SelectedPath = this._fileName;
                    dlg.Description = this._msgBoxes[2].Caption;
                    dlg.ShowNewFolderButton = true;
                    if (dlg.ShowDialog() == DialogResult.OK) {
                        this.FileBoxText = dlg.SelectedPath;
                    }
                    dlg.Dispose();
                } else {
                    SaveFileDialog sfd = new SaveFileDialog();
                    try {
                        sfd.InitialDirectory = FileUtil.GetDirectoryName(_fileName);
                        sfd.FileName = Path.GetFileNameWithoutExtension(_fileName);
                        sfd.AddExtension = true;
                        sfd.Title = this._msgBoxes[0].Caption;
                        sfd.Filter = this._msgBoxes[0].Text;
                        // SaveFileDialog.FilterIndex counts from 1, while SaveFilterIndex counts
                        // from 0. So index 0 selects the first filter pair, and the reverse
                        // mapping is applied on OK.
                        sfd.FilterIndex = this.SaveFilterIndex + 1;
                        sfd.RestoreDirectory = false;
                        if (sfd.ShowDialog() == DialogResult.OK) {
                            this._fileName = this.FileBoxText = sfd.FileName;
                            this.SaveFilterIndex = sfd.FilterIndex - 1;
                        }
                    } catch (Exception ex) {
                        Services.Logger.LogError(this, "OnClickSelect",
                            "Save to File", ex);
                    }
                    sfd.Dispose();
                }
            }
        }

        /// <summary>
        /// Relative names are placed under _defaultDir. An archive name without the archive
        /// extension is treated as a folder, and DefaultArchiveName is added to it. For example, ""
        /// with a default folder of C:\out gives C:\out\Archive.zip.
        /// </summary>
        private void OnClickArchive(object sender, EventArgs e) {
            if (_inArchive.Checked) {
                string dir = _archiveName;
                if (!Path.IsPathRooted(dir)) {
                    if (dir.Length > 0) {
                        dir = _defaultDir + Path.DirectorySeparatorChar + dir;
                    } else dir = _defaultDir;
                }
                if (!FileUtil.HasArchiveExt(_archiveName)) {
                    this.FileBoxText = dir + Path.DirectorySeparatorChar + this.DefaultArchiveName;
                } else this.FileBoxText = dir;
            } else {
                if (!Path.IsPathRooted(_fileName)) {
                    this.FileBoxText = _defaultDir + Path.DirectorySeparatorChar + _fileName;
                } else this.FileBoxText = _fileName;
            }
        }

        private void OnFileBoxChanged(object sender, EventArgs e) {
            this.CheckValid();
        }
        #endregion

        #region Abstract methods.
        /// <summary>
        /// Turns the chosen file into the entry name that ShowSaveDialog looks for inside the
        /// archive.
        /// </summary>
        protected abstract string ExtractFileNameInArchive(string file);

        /// <summary>
        /// This check is used only in single-page, non-archive mode.
        /// </summary>
        protected abstract bool CheckFileValid(string text);
        #endregion

        #region member fields
        private Button _ok, _cancel;
        private TextBox _fileBox;
        private BorderCheckBox _overwrite, _createPath;
        private BorderCheckBox _inArchive;
        private MessageBoxInfo[] _msgBoxes;
        /// <summary>
        /// True after the Tab setter and false after the Page setter. It selects between the folder
        /// rules and the file rules.
        /// </summary>
        protected bool _multiple;
        private string _fileName;
        private string _archiveName;
        /// <summary>
        /// This is the base folder for relative names. It is also the fallback archive location for
        /// tabs with mixed archives.
        /// </summary>
        private string _defaultDir;
        #endregion
    }

    /// <summary>
    /// Saves pages as XML files. It has no type control, and its Format... button edits
    /// XmlFormatOptions.
    /// </summary>
    public class PageSaveDialog : SaveDialog {
        /// <summary>
        /// The options dialog is created after the base constructor has already read OptionsButton.
        /// That is why the button getter only wires the click handler and does not touch the
        /// dialog.
        /// </summary>
        public PageSaveDialog(Form owner) : base(owner) {
            _optionDialog = new OptionsDialog();
        }

        protected override MessageBoxInfo SaveToFileBox {
            get {
                return new MessageBoxInfo(
                    this,
                    "SaveFileDialog",
                    "Xml File (*.xml)|*.xml|All Files (*.*)|*.*",
                    "Save Page(s) to File System...",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk
                );
            }
        }

        protected override Control TypeBox {
            get { return null; }
        }

        /// <summary>
        /// The button is created on first use because the base constructor asks for it before this
        /// class's fields are set up. Caching it means the same button is always returned.
        /// </summary>
        protected override Button OptionsButton {
            get {
                if (_optionButton == null) {
                    _optionButton = new Button();
                    _optionButton.Size = new Size(104, 28);
                    _optionButton.BackColor = Color.Gainsboro;
                    _optionButton.Name = "optionButton";
                    _optionButton.Text = "Format...";
                    _optionButton.Click += new EventHandler(OnClickOptions);
                }
                return _optionButton;
            }
        }

        /// <summary>
        /// There is one XML filter, so the index stays 0 and assignments are ignored.
        /// </summary>
        protected override int SaveFilterIndex {
            get { return 0; }
            set { /* nothing to do. */ }
        }

        public OptionsDialog OptionsDialog {
            get { return _optionDialog; }
        }

        public XmlFormatOptions Options {
            get { return _options; }
            set { _options = value; }
        }

        public XmlFormatOptions DefaultOptions {
            set { _optionDialog.DefaultOptions = value; }
        }

        /// <summary>
        /// The options dialog is not one of this form's controls, so it is disposed here. Setting
        /// it to null makes a repeated Dispose call skip it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (_optionDialog != null) {
                _optionDialog.Dispose();
                _optionDialog = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The current options are copied into the dialog. They are taken back only on OK, so
        /// Cancel keeps the previous options.
        /// </summary>
        private void OnClickOptions(object sender, EventArgs e) {
            _optionDialog.Options = this.Options;
            if (_optionDialog.ShowDialog() == DialogResult.OK) {
                this.Options = _optionDialog.Options;
            }
        }

        protected override bool CheckFileValid(string text) {
            return FileUtil.HasPageExt(text);
        }
        protected override string ExtractFileNameInArchive(string file) {
            return PageArchive.ExtractFileName(file, FileUtil.PAGE_EXT);
        }

        private Button _optionButton;
        private OptionsDialog _optionDialog;
        private XmlFormatOptions _options;
    }
}
