/*
 * Shows and edits the file behind a page in a settings dialog: the path (or the archive path when
 * the page lives in an archive), its size in kB, three time stamps and four attribute check boxes.
 * Setting Page reads everything from disk into the controls and caches a FileInfo, which the check
 * box handlers use to write attribute changes to the file at once. The file button toggles an edit
 * mode for the path box, and the parent's OK button is disabled while the mode is on. Leaving edit
 * mode with a valid, changed path moves the file or repoints the page. The _changeText flag
 * brackets programmatic text updates so that OnFileBoxChanged skips validating them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Drareno.Drawing;
using Drareno.Forms;
using Drareno.Util;

namespace Drareno.Controls.Tab {
  ///<summary>
  ///Provides methods for manipulating file-related settings of a page.
  ///</summary>
  public class FileInfoTab : TabPage {
#region properties

    /**
     *The current page.
     */
    public IPage Page {
      // Leaves edit mode first, which also re-enables the parent's OK button. For a non-null page
      // that is in an archive, the archive path is shown, otherwise the page's own file. Only an
      // existing file fills the details and returns early; a null page or a missing file falls
      // through to the reset block below.
      set {
        EnableFileBox = false;
        _page = value;
        if(_page != null) {
          string archive = _page.Archive;
          bool inArchive = _page.PageInfo.InArchive;
          string filePath = inArchive ? archive : _page.File;
          _fileExists = File.Exists(filePath);
          // The lowercased extension is kept so that OnFileBoxChanged can compare it against a
          // path the user types.
          _extension = Path.GetExtension(filePath).ToLower();

          // The flag makes OnFileBoxChanged ignore this assignment, and FileValid is forced true
          // because the loaded path is the current one.
          _changeText = true;
          fileBox.Text = filePath;
          fileButton.Enabled = true;
          FileValid = true;
          _changeText = false;
          if(_fileExists) {
            // _info is set before the check boxes change, so each CheckedChanged raised here
            // reaches SetAttribute and writes back the same state that was just read.
            _info = new FileInfo(filePath);
            attrArchive.Enabled =
              attrReadOnly.Enabled =
              attrHidden.Enabled =
              attrCompressed.Enabled = true;
            attrArchive.Checked = HasAttribute(FileAttributes.Archive);
            attrReadOnly.Checked = HasAttribute(FileAttributes.ReadOnly);
            attrHidden.Checked = HasAttribute(FileAttributes.Hidden);
            attrCompressed.Checked = HasAttribute(FileAttributes.Compressed);
            // Bytes are divided by 1024, so a 2560-byte file gives 2.5.
            float kbSize = (float)_info.Length / 1024F;
            sizeBox.Text = Strings.Format((double)kbSize);
            lastWriteBox.Text = FormatTime(_info.LastWriteTime);
            lastAccessBox.Text = FormatTime(_info.LastAccessTime);
            createTimeBox.Text = FormatTime(_info.CreationTime);
            return;
          }
        }
        else {
          // With no page, the button is disabled so edit mode cannot be entered, and the empty box
          // is marked invalid.
          _changeText = true;
          _fileExists = false;
          fileBox.Text = "";
          fileButton.Enabled = false;
          FileValid = false;
          _changeText = false;
        }
        //reset on failure
        _info = null;
        attrArchive.Enabled =
          attrReadOnly.Enabled =
          attrHidden.Enabled =
          attrCompressed.Enabled = false;
        attrArchive.Checked =
          attrReadOnly.Checked =
          attrHidden.Checked =
          attrCompressed.Checked = false;
        sizeBox.Text = Strings.Format(0.0);
        lastWriteBox.Text =
          lastAccessBox.Text =
          createTimeBox.Text = "";
      }
    }

    /**
     *Determines whether the current file path is valid or not.
     */
    private bool FileValid {
      get {
        return _fileValid;
      }
      // The colour is touched only when the value changes: valid text uses the normal window text
      // colour, invalid text turns red.
      set {
        if(_fileValid != value) {
          _fileValid = value;
          fileBox.ForeColor =
            _fileValid ? SystemColors.WindowText : Color.Red;
        }
      }
    }

    /**
     *Determines whether the file box is modifiable or not.
     */
    private bool EnableFileBox {
      get {
        return fileBox.Enabled;
      }
      // Enabling puts the caret after the last character and focuses the box. Any call needs
      // _parent to be set already, because the setter writes its EnableOk.
      set {
        fileBox.Enabled = value;
        _parent.EnableOk = !value;//disable OK button while editing file path
        if(value) {
          fileBox.Select(fileBox.Text.Length, 0);
          fileBox.Select();
        }
      }
    }
#endregion //properties

#region methods
    /**
     *Determines whether the specified attribute is present or not.
     *@param flag The attribute to check.
     *@return true if the attribute is present.
     */
    private bool HasAttribute(FileAttributes flag) {
      if(_info == null) {
        return false;
      }
      // Masks the cached attributes with the flag and keeps every other bit out of the result. For
      // example, ReadOnly|Archive tested against Hidden gives 0, so the result is false.
      return (_info.Attributes & flag) != (FileAttributes)0;
    }

    /**
     *Modifies the specified attribute's state.
     *@param flag The attribute to modify.
     *@param true to set, false to unset.
     */
    private void SetAttribute(FileAttributes flag, bool state) {
      // OR sets the flag and AND with its complement clears it, leaving the other attributes as
      // they were. Assigning FileInfo.Attributes applies the change to the file on disk
      // immediately, not when the dialog is confirmed.
      if(_info != null) {
        if(state) {
          _info.Attributes |= flag;
        }
        else {
          _info.Attributes &= ~flag;
        }
      }
    }

    /// <summary>
    /// The invariant culture gives the same text whatever the user's regional settings, for example
    /// 03/15/2020 14:05:09 through the general "G" pattern.
    /// </summary>
    private string FormatTime(DateTime time) {
      return time.ToString(CultureInfo.InvariantCulture);
    }
#endregion //methods

#region event callbacks

    /// <summary>
    /// Each of the four handlers maps one check box to one FileAttributes flag. They also fire for
    /// programmatic Checked changes, so the null check keeps resets from touching a file.
    /// </summary>
    private void OnReadOnlyChanged(Object sender, EventArgs e) {
      if(_info != null) {
        SetAttribute(FileAttributes.ReadOnly, attrReadOnly.Checked);
      }
    }

    private void OnHiddenChanged(Object sender, EventArgs e) {
      if(_info != null) {
        SetAttribute(FileAttributes.Hidden, attrHidden.Checked);
      }
    }

    private void OnArchiveChanged(Object sender, EventArgs e) {
      if(_info != null) {
        SetAttribute(FileAttributes.Archive, attrArchive.Checked);
      }
    }

    private void OnCompressedChanged(Object sender, EventArgs e) {
      if(_info != null) {
        SetAttribute(FileAttributes.Compressed, attrCompressed.Checked);
      }
    }

    private void OnFileBoxChanged(Object sender, EventArgs e) {
      // Only edits made by the user are validated; the flag is set during validation so that
      // nested text changes are ignored too.
      if(!_changeText) {
        _changeText = true;//disable modification changes while updating
        string test = fileBox.Text;
        // A path must have an extension that FileUtil.CompareExtension accepts against the
        // extension of the loaded path.
        bool valid = Path.HasExtension(test) &&
          FileUtil.CompareExtension(test, _extension);
        if(valid) {
          // Then the path must not name an existing file, unless it is the page's own file,
          // compared ignoring case. Typing the path of another file that already exists turns the
          // text red.
          valid = !File.Exists(test) || test.ToLower() == _page.File.ToLower();
        }
        FileValid = valid;
        _changeText = false;
      }
    }

    private void OnFileButtonClick(Object sender, EventArgs e) {
      // Each click toggles edit mode; the commit below runs only on the click that turns editing
      // off.
      EnableFileBox = !EnableFileBox;
      string newPath = fileBox.Text;
      // The commit needs the path to be valid and different from the page's file, ignoring case,
      // so a change of case alone moves nothing.
      if(!fileBox.Enabled && FileValid &&
          newPath.ToLower() != _page.File.ToLower()) {//if editing is done and the path has changed,
        if(_fileExists) {
          try {
            // MoveTo renames the file on disk and points the cached FileInfo at the new location.
            // After that, either the archive is renamed or the page's file is updated, depending
            // on where the page lives.
            _info.MoveTo(newPath);
            if(_page.PageInfo.InArchive) {
              FileArchive.Rename(_page.Archive, newPath);
            }
            else {
              _page.File = newPath;
            }
          }
          catch(Exception error) {
            // If the move or rename throws, the error is logged and the box is restored to the
            // page's file under the guard flag, so validation does not mark it again.
            Services.Logger.LogError(this, "OnFileButtonClick", "", error);
            //revert on failure
            _changeText = true;
            fileBox.Text = _page.File;
            FileValid = true;
            _changeText = false;
          }
        }
        else {
          // When no file exists on disk, only the page's path is changed and nothing is moved.
          _page.File = newPath;
        }
      }
      // Requests a repaint of the button after every click.
      fileButton.Invalidate();
    }
#endregion //event callbacks

#region protected methods
    protected override void OnVisibleChanged(EventArgs e) {
      //force layout update when tab becomes visible
      if(Visible) {
        // The constructor resumes layout without performing it, so the pending layout is forced
        // here once the tab is shown.
        ResumeLayout(true);
      }
      base.OnVisibleChanged(e);
    }
#endregion //protected methods

#region constructors
    /// <summary>
    /// _parent must be stored before the EnableFileBox call below, which sets the parent's
    /// EnableOk. Every container suspends layout while it is built and resumes it at the end
    /// without laying out.
    /// </summary>
    public FileInfoTab(ISettingsDialog parent) {
      _parent = parent;
      _changeText = false;

      //building UI tree; minimal documentation, since it's very repetitive method
      GroupBox filePanel = new GroupBox();
      GroupBox sizePanel = new GroupBox();
      GroupBox datePanel = new GroupBox();
      GroupBox attribPanel = new GroupBox();
      sizeBox = new Label();
      fileBox = new TextBox();
      fileButton = new SelectButton();
      Label unitLabel = new Label();
      Label createTimeLabel = new Label();
      lastWriteBox = new Label();
      Label lastWriteLabel = new Label();
      lastAccessBox = new Label();
      Label lastAccessLabel = new Label();
      createTimeBox = new Label();
      attrCompressed = new CheckBox();
      attrReadOnly = new CheckBox();
      attrHidden = new CheckBox();
      attrArchive = new CheckBox();
      Panel panel0 = new Panel();
      Panel panel1 = new Panel();
      Panel top = new Panel();
      Panel spacer0 = new Panel();
      Panel spacer1 = new Panel();
      Panel spacer2 = new Panel();


      sizePanel.SuspendLayout();
      filePanel.SuspendLayout();
      datePanel.SuspendLayout();
      attribPanel.SuspendLayout();
      panel0.SuspendLayout();
      panel1.SuspendLayout();
      top.SuspendLayout();
      spacer0.SuspendLayout();
      spacer1.SuspendLayout();
      spacer2.SuspendLayout();
      this.SuspendLayout();

      // filePanel
      // 
      filePanel.Controls.Add(fileBox);
      filePanel.Controls.Add(fileButton);
      filePanel.Dock = DockStyle.Fill;
      filePanel.Location = new Point(0, 0);
      filePanel.Size = new Size(272, 56);
      filePanel.TabStop = false;
      filePanel.Name = "fileGroup";
      filePanel.Text = "File:";

      // 
      // fileBox
      // 
      fileBox.Location = new Point(8, 24);
      fileBox.Size = new Size(228, 22);
      fileBox.BackColor = SystemColors.Window;
      fileBox.Text = "";
      fileBox.TextChanged += new EventHandler(OnFileBoxChanged);
      // The path box starts read-only, which also leaves the parent's OK button enabled.
      EnableFileBox = false;

      // 
      // fileButton
      // 
      fileButton.Location = new Point(242, 24);
      fileButton.Size = new Size(22, 22);
      fileButton.Click += new EventHandler(OnFileButtonClick);

      // 
      // sizePanel
      // 
      sizePanel.Controls.Add(sizeBox);
      sizePanel.Controls.Add(unitLabel);
      sizePanel.Dock = DockStyle.Right;
      sizePanel.Location = new Point(280, 0);
      sizePanel.Size = new Size(112, 56);
      sizePanel.TabStop = false;
      sizePanel.Name = "sizeGroup";
      sizePanel.Text = "Size:";

      // 
      // sizeBox
      // 
      sizeBox.BackColor = SystemColors.Window;
      sizeBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      sizeBox.Location = new Point(8, 22);
      sizeBox.Size = new Size(64, 22);
      sizeBox.TextAlign = ContentAlignment.MiddleRight;
      sizeBox.Text = "0";

      // 
      // unitLabel
      // 
      unitLabel.Location = new Point(72, 24);
      unitLabel.Size = new Size(32, 22);
      unitLabel.Name = "unitLabel";
      unitLabel.Text = "kB";
      unitLabel.TextAlign = ContentAlignment.MiddleCenter;

      // 
      // attribGroup
      // 
      attribPanel.Controls.Add(attrReadOnly);
      attribPanel.Controls.Add(attrHidden);
      attribPanel.Controls.Add(attrArchive);
      attribPanel.Controls.Add(attrCompressed);
      attribPanel.Dock = DockStyle.Fill;
      attribPanel.Location = new Point(0, 0);
      attribPanel.Size = new Size(152, 168);
      attribPanel.TabStop = false;
      attribPanel.Name = "attribGroup";
      attribPanel.Text = "Attributes:";

      // 
      // attrReadOnly
      // 
      attrReadOnly.Location = new Point(16, 32);
      attrReadOnly.Size = new Size(128, 24);
      attrReadOnly.Name = "attrReadOnly";
      attrReadOnly.Text = "Read-Only";
      // A click toggles Checked directly, so the attribute is written to the file through the
      // handler as soon as the box is clicked.
      attrReadOnly.AutoCheck = true;
      attrReadOnly.CheckedChanged += new EventHandler(OnReadOnlyChanged);

      // 
      // attrHidden
      // 
      attrHidden.Location = new Point(16, 64);
      attrHidden.Size = new Size(128, 24);
      attrHidden.Name = "attrHidden";
      attrHidden.Text = "Hidden";
      attrHidden.AutoCheck = true;
      attrHidden.CheckedChanged += new EventHandler(OnHiddenChanged);

      // 
      // attrArchive
      // 
      attrArchive.Location = new Point(16, 96);
      attrArchive.Size = new Size(128, 24);
      attrArchive.Name = "attrArchive";
      attrArchive.Text = "Archive";
      attrArchive.AutoCheck = true;
      attrArchive.CheckedChanged += new EventHandler(OnArchiveChanged);

      // 
      // attrCompressed
      // 
      attrCompressed.Location = new Point(16, 128);
      attrCompressed.Size = new Size(128, 24);
      attrCompressed.Name = "attrCompressed";
      attrCompressed.Text = "Compressed";
      attrCompressed.AutoCheck = true;
      attrCompressed.CheckedChanged += new EventHandler(OnCompressedChanged);

      // 
      // dateGroup
      // 
      datePanel.Controls.Add(lastWriteBox);
      datePanel.Controls.Add(lastWriteLabel);
      datePanel.Controls.Add(lastAccessBox);
      datePanel.Controls.Add(lastAccessLabel);
      datePanel.Controls.Add(createTimeBox);
      datePanel.Controls.Add(createTimeLabel);
      datePanel.Dock = DockStyle.Right;
      datePanel.Location = new Point(160, 0);
      datePanel.Size = new Size(232, 168);
      datePanel.TabStop = false;
      datePanel.Name = "dateGroup";
      datePanel.Text = "Time Stamps:";

      //
      // createTime
      //
      createTimeLabel.Location = new Point(8, 16);
      createTimeLabel.Size = new Size(216, 24);
      createTimeLabel.Name = "createTimeLabel";
      createTimeLabel.Text = "Created:";
      createTimeLabel.TextAlign = ContentAlignment.MiddleLeft;
      createTimeBox.BackColor = SystemColors.Window;
      createTimeBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      createTimeBox.Location = new Point(8, 40);
      createTimeBox.Size = new Size(216, 22);
      createTimeBox.TextAlign = ContentAlignment.MiddleLeft;

      // 
      // lastAccess
      //
      lastAccessLabel.Location = new Point(8, 64);
      lastAccessLabel.Size = new Size(216, 24);
      lastAccessLabel.Name = "lastAccessLabel";
      lastAccessLabel.Text = "Last Access:";
      lastAccessLabel.TextAlign = ContentAlignment.MiddleLeft;
      lastAccessBox.BackColor = SystemColors.Window;
      lastAccessBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      lastAccessBox.Location = new Point(8, 88);
      lastAccessBox.Size = new Size(216, 22);
      lastAccessBox.TextAlign = ContentAlignment.MiddleLeft;

      // 
      // lastWrite
      //
      lastWriteLabel.Location = new Point(8, 112);
      lastWriteLabel.Size = new Size(216, 24);
      lastWriteLabel.Name = "lastWriteLabel";
      lastWriteLabel.Text = "Last Write:";
      lastWriteLabel.TextAlign = ContentAlignment.MiddleLeft;
      lastWriteBox.BackColor = SystemColors.Window;
      lastWriteBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      lastWriteBox.Location = new Point(8, 136);
      lastWriteBox.Size = new Size(216, 22);
      lastWriteBox.TextAlign = ContentAlignment.MiddleLeft;

      // 
      // panel1
      //
      panel1.Controls.Add(attribPanel);
      panel1.Controls.Add(spacer0);
      panel1.Controls.Add(datePanel);
      panel1.Dock = DockStyle.Fill;
      panel1.Location = new Point(4, 77);
      panel1.Size = new Size(432, 168);
      panel1.Name = "panel1";
      panel1.TabIndex = 1;

      //
      // top
      //
      top.Controls.Add(filePanel);
      top.Controls.Add(spacer2);
      top.Controls.Add(sizePanel);
      top.Dock = DockStyle.Top;
      top.Location = new Point(4, 4);
      top.Size = new Size(432, 57);
      top.Name = "panel2";
      top.TabIndex = 0;

      // 
      // spacer0
      // 
      spacer0.Dock = DockStyle.Right;
      spacer0.Location = new Point(152, 0);
      spacer0.Size = new Size(4, 168);

      // 
      // spacer1
      // 
      spacer1.Dock = DockStyle.Top;
      spacer1.Location = new Point(4, 61);
      spacer1.Size = new Size(432, 16);

      // 
      // spacer2
      // 
      spacer2.Dock = DockStyle.Right;
      spacer2.Location = new Point(252, 0);
      spacer2.Size = new Size(4, 168);

      //
      // panel0
      //
      panel0.Anchor = AnchorStyles.Top;
      panel0.Location = new Point(20, 0);
      panel0.Size = new Size(440, 249);
      panel0.Name = "panel0";
      // The top row docks first, then the 16-pixel spacer1 below it, and panel1 fills the rest.
      panel0.Controls.Add(panel1);
      panel0.Controls.Add(spacer1);
      panel0.Controls.Add(top);

      // 
      // FileInfo
      // 
      this.Controls.Add(panel0);

      // Keeps a 4-pixel margin between the tab's edges and its docked content.
      this.DockPadding.All = 4;
      this.Location = new Point(4, 25);
      this.Size = new Size(440, 249);
      this.Name = "filePage";
      this.Text = "File";

      // Passing false defers the actual layout to OnVisibleChanged.
      attribPanel.ResumeLayout(false);
      datePanel.ResumeLayout(false);
      sizePanel.ResumeLayout(false);
      filePanel.ResumeLayout(false);
      spacer2.ResumeLayout(false);
      spacer1.ResumeLayout(false);
      spacer0.ResumeLayout(false);
      top.ResumeLayout(false);
      panel1.ResumeLayout(false);
      panel0.ResumeLayout(false);
      this.ResumeLayout(false);
    }
#endregion //constructors

#region fields
    private CheckBox attrCompressed;
    private CheckBox attrReadOnly;
    private CheckBox attrHidden;
    private CheckBox attrArchive;
    private Label createTimeBox;
    private Label lastAccessBox;
    private Label lastWriteBox;
    private TextBox fileBox;
    private Button fileButton;
    private Label sizeBox;
    private IPage _page;
    /// <summary>
    /// Null whenever the page is null or its file does not exist; every attribute read and write
    /// depends on it.
    /// </summary>
    private FileInfo _info;
    /// <summary>
    /// Set from the loaded path and used as the reference extension for typed paths.
    /// </summary>
    private string _extension;
    private bool _fileExists;
    /// <summary>
    /// True while code, not the user, is changing the path box text, so validation is skipped.
    /// </summary>
    private bool _changeText;
    /// <summary>
    /// Starts false and is changed only through FileValid, which recolours the path text when the
    /// value changes.
    /// </summary>
    private bool _fileValid;
    private ISettingsDialog _parent;
#endregion //fields
  }
}
