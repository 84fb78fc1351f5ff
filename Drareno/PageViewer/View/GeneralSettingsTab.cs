/*
 * A settings tab with boxes for the page directory, export directory, default image width, repaint
 * delay and MRU list length. Each box's TextChanged handler revalidates only its own field:
 * numbers through int.Parse, directories through Directory.Exists. UpdateStatus then grays invalid
 * boxes and enables the parent dialog's OK only while all five fields are valid. The numeric
 * properties return a cached int, which keeps its last successfully parsed value. Their setters
 * write the box, and the resulting TextChanged recomputes validity. The directory properties pass
 * the box text straight through, whether or not it names an existing directory.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Services;

namespace Drareno.PageViewer.View
{
  class GeneralSettingsTab : TabPage 
  {
    /// <summary>
    /// Hidden labels whose text serves only as the description shown in the folder browser dialogs.
    /// </summary>
    Label      textPageDir;
    Label      textExportDir;
    TextBox    boxTimeout;
    TextBox    boxPageDir;
    TextBox    boxExportDir;
    TextBox    boxMru;
    TextBox    boxImSize;

    /// <summary>
    /// Cached results of the last successful parse; a failed parse leaves them unchanged.
    /// </summary>
    int        _mruLength;
    int        _timeout;
    int        _imSize;
    /// <summary>
    /// Validity flags combined by UpdateStatus. All start true, so a directory box counts as valid
    /// until its text first changes.
    /// </summary>
    bool       _mruValid;
    bool       _timeoutValid;
    bool       _imSizeValid;
    bool       _pageDirValid;
    bool       _exportDirValid;

    /// <summary>
    /// Owning dialog, whose EnableOk is driven by UpdateStatus.
    /// </summary>
    SettingsDialog _parent;

    
    public GeneralSettingsTab(SettingsDialog parent)
    {
      // Set first because every change handler ends in UpdateStatus, which writes to _parent.
      _parent         = parent;
      // These defaults match the initial box texts "5", "250" and "1000", so the cached values and
      // the displayed text agree before any edit.
      _mruLength      = 5;
      _timeout        = 250;
      _imSize         = 1000;
      _mruValid       = true;
      _timeoutValid   = true;
      _imSizeValid    = true;
      _pageDirValid   = true;
      _exportDirValid = true;

      Label labelPageDir                = new Label();
      textPageDir                       = new Label();
      Label labelExportDir              = new Label();
      textExportDir                     = new Label();
      Label labelTimeout                = new Label();
      Label labelTimeoutUnit            = new Label();
      Label labelMru                    = new Label();
      Label labelMruUnit                = new Label();
      Label labelImSize                 = new Label();
      Label labelImSizeUnit             = new Label();
      Button buttonPageDir              = new Button();
      Button buttonExportDir            = new Button();

      boxTimeout                        = new TextBox();
      boxPageDir                        = new TextBox();
      boxExportDir                      = new TextBox();
      boxMru                            = new TextBox();
      boxImSize                         = new TextBox();

      SuspendLayout();
      // 
      // labelPageDir
      // 
      labelPageDir.Location             = new System.Drawing.Point(8, 8);
      labelPageDir.Size                 = new System.Drawing.Size(328, 22);
      labelPageDir.Name                 = "labelPageDir";
      labelPageDir.Text                 = "Page Directory:";
      labelPageDir.TextAlign            = ContentAlignment.MiddleLeft;
      // 
      // textPageDir
      // 
      textPageDir.Name                  = "textPageDir";
      textPageDir.Text                  = "Please select the Page Directory...";
		// Never shown; added to Controls only to carry the dialog description.
		textPageDir.Visible				        = false;
      // 
      // boxPageDir
      // 
      boxPageDir.Location               = new System.Drawing.Point(8, 32);
      boxPageDir.Size                   = new System.Drawing.Size(328, 22);
      boxPageDir.Text                   = "";
      // The text is set before the handler is attached, so construction does not trigger
      // validation.
      boxPageDir.TextChanged           += new EventHandler(OnPageDirChanged);
      // 
      // buttonPageDir
      // 
      buttonPageDir.Location            = new Point(352, 32);
      buttonPageDir.Size                = new Size(32, 22);
      buttonPageDir.Name                = "buttonPageDir";
      buttonPageDir.Text                = "...";
      buttonPageDir.Click              += new EventHandler(OnSelectPageDir);
      // 
      // labelExportDir
      // 
      labelExportDir.Location           = new Point(8, 64);
      labelExportDir.Size               = new Size(328, 22);
      labelExportDir.Name               = "labelExportDir";
      labelExportDir.Text               = "Export Directory:";
      labelExportDir.TextAlign          = ContentAlignment.MiddleLeft;
      // 
      // textExportDir
      // 
      textExportDir.Name                = "textExportDir";
      textExportDir.Text                = "Please select the Export Directory...";
		textExportDir.Visible		= false;
      // 
      // boxExportDir
      // 
      boxExportDir.Location             = new Point(8, 88);
      boxExportDir.Size                 = new Size(328, 22);
      boxExportDir.Text                 = "";
      boxExportDir.TextChanged         += new EventHandler(OnExportDirChanged);
      // 
      // buttonExportDir
      // 
      buttonExportDir.Location          = new Point(352, 88);
      buttonExportDir.Name              = "buttonExportDir";
      buttonExportDir.Size              = new System.Drawing.Size(32, 22);
      buttonExportDir.Text              = "...";
      buttonExportDir.Click            += new EventHandler(OnSelectExportDir);
      // 
      // labelImSize
      // 
      labelImSize.Location              = new System.Drawing.Point(8, 128);
      labelImSize.Size                  = new System.Drawing.Size(232, 22);
      labelImSize.Name                  = "labelImSize";
      labelImSize.Text                  = "Default Image Width:";
      labelImSize.TextAlign             = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // boxImSize
      // 
      boxImSize.Location                = new System.Drawing.Point(240, 128);
      boxImSize.Size                    = new System.Drawing.Size(64, 22);
      boxImSize.Text                    = "1000";
      boxImSize.TextAlign               = HorizontalAlignment.Right;
      boxImSize.TextChanged            += new EventHandler(OnImSizeChanged);
      // 
      // labelImSizeUnit
      // 
      labelImSizeUnit.Location          = new System.Drawing.Point(320, 128);
      labelImSizeUnit.Size              = new System.Drawing.Size(72, 22);
      labelImSizeUnit.Name              = "labelImSizeUnit";
      labelImSizeUnit.Text              = "Pixel";
      labelImSizeUnit.TextAlign         = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelTimeout
      // 
      labelTimeout.Location             = new System.Drawing.Point(8, 168);
      labelTimeout.Size                 = new System.Drawing.Size(232, 22);
      labelTimeout.Name                 = "labelTimeout";
      labelTimeout.Text                 = "Repaint Delay:";
      labelTimeout.TextAlign            = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // boxTimeout
      // 
      boxTimeout.Location               = new System.Drawing.Point(240, 168);
      boxTimeout.Size                   = new System.Drawing.Size(64, 22);
      boxTimeout.Text                   = "250";
      boxTimeout.TextAlign              = HorizontalAlignment.Right;
      boxTimeout.TextChanged           += new EventHandler(OnTimeoutChanged);
      // 
      // labelTimeoutUnit
      // 
      labelTimeoutUnit.Location         = new System.Drawing.Point(320, 168);
      labelTimeoutUnit.Size             = new System.Drawing.Size(72, 22);
      labelTimeoutUnit.Name             = "labelTimeoutUnit";
      labelTimeoutUnit.Text             = "ms";
      labelTimeoutUnit.TextAlign        = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelMru
      // 
      labelMru.Location                 = new System.Drawing.Point(8, 208);
      labelMru.Size                     = new System.Drawing.Size(232, 22);
      labelMru.Name                     = "labelMru";
      labelMru.Text                     = "Maximum Length of MRU List:";
      labelMru.TextAlign                = ContentAlignment.MiddleLeft;
      // 
      // boxMru
      // 
      boxMru.Location                   = new Point(240, 208);
      boxMru.Size                       = new System.Drawing.Size(64, 22);
      boxMru.Text                       = "5";
      boxMru.TextAlign                  = HorizontalAlignment.Right;
      boxMru.TextChanged               += new EventHandler(OnMruLengthChanged);
      // 
      // labelMruUnit
      // 
      labelMruUnit.Location             = new Point(320, 208);
      labelMruUnit.Size                 = new System.Drawing.Size(72, 22);
      labelMruUnit.Name                 = "labelMruUnit";
      labelMruUnit.Text                 = "Entries";
      labelMruUnit.TextAlign            = ContentAlignment.MiddleLeft;
      // 
      // generalSettingsTab
      // 
      this.Controls.Add(labelPageDir);
      this.Controls.Add(boxPageDir);
      this.Controls.Add(buttonPageDir);
      
      this.Controls.Add(textPageDir);

      this.Controls.Add(labelExportDir);
      this.Controls.Add(boxExportDir);
      this.Controls.Add(buttonExportDir);
      this.Controls.Add(textExportDir);

      this.Controls.Add(labelImSize);
      this.Controls.Add(boxImSize);
      this.Controls.Add(labelImSizeUnit);

      this.Controls.Add(labelTimeout);
      this.Controls.Add(boxTimeout);
      this.Controls.Add(labelTimeoutUnit);

      this.Controls.Add(labelMru);
      this.Controls.Add(boxMru);
      this.Controls.Add(labelMruUnit);

      this.Name                       = "generalSettingsTab";
      this.Text                       = "General";
      
      // false skips an immediate layout pass after the batch of control setup.
      ResumeLayout(false);
    }


    /// <summary>
    /// Returns the raw box text; the setter fires OnPageDirChanged, which revalidates the
    /// directory.
    /// </summary>
    public string  PageDir
    {
      get
      {
        return boxPageDir.Text;
      }
      set
      {
        boxPageDir.Text = value;
      }
    }

    public string ExportDir
    {
      get
      {
        return boxExportDir.Text;
      }
      set
      {
        boxExportDir.Text = value;
      }
    }

    /// <summary>
    /// Returns the last valid value. For example, after "250" is edited to "250x", the box turns
    /// gray but this still returns 250.
    /// </summary>
    public int RepaintTimeout
    {
      get
      {
        return _timeout;
      }
      set
      {
        _timeout     = value;
        boxTimeout.Text = _timeout.ToString();
      }
    }

    public int MruLength
    {
      get
      {
        return _mruLength;
      }
      set
      {
        _mruLength = value;
        boxMru.Text = _mruLength.ToString();
      }
    }

    public int ImageSize
    {
      get
      {
        return _imSize;
      }
      set
      {
        _imSize = value;
        boxImSize.Text = _imSize.ToString();
      }
    }
    
    /// <summary>
    /// Gray text marks a field that failed validation; it is not cleared or reset.
    /// </summary>
    private void UpdateStatus()
    {
      boxMru.ForeColor     = (_mruValid) ? SystemColors.WindowText 
                                   : SystemColors.GrayText;
      boxTimeout.ForeColor = (_timeoutValid) ? SystemColors.WindowText 
                                   : SystemColors.GrayText;
      boxImSize.ForeColor  = (_imSizeValid) ? SystemColors.WindowText 
                                   : SystemColors.GrayText;

      boxPageDir.ForeColor = (_pageDirValid) ? SystemColors.WindowText 
        : SystemColors.GrayText;
      boxExportDir.ForeColor = (_exportDirValid) ? SystemColors.WindowText 
        : SystemColors.GrayText;

      // OK is enabled only when every one of the five flags is true; a single invalid field
      // disables it.
      _parent.EnableOk     = _mruValid && _timeoutValid && _imSizeValid 
        && _pageDirValid && _exportDirValid;
    }

    /// <summary>
    /// int.Parse tolerates surrounding spaces and accepts negative numbers. For example, "-5" is
    /// accepted, "" or "25x" throws FormatException, and "99999999999" throws OverflowException;
    /// both exceptions mark the field invalid.
    /// </summary>
    private void OnTimeoutChanged(Object sender, EventArgs e)
    {
      try
      {
        _timeout      = int.Parse(boxTimeout.Text);
        _timeoutValid = true;
      }
      catch(FormatException)
      {
        _timeoutValid = false;
      }
      catch(OverflowException)
      {
        _timeoutValid = false;
      }
      UpdateStatus();
    }

    private void OnMruLengthChanged(Object sender, EventArgs e)
    {
      try
      {
        _mruLength = int.Parse(boxMru.Text);
        _mruValid  = true;
      }
      catch(FormatException)
      {
        _mruValid = false;
      }
      catch(OverflowException)
      {
        _mruValid = false;
      }
      UpdateStatus();
    }

    private void OnImSizeChanged(Object sender, EventArgs e)
    {
      try
      {
        _imSize      = int.Parse(boxImSize.Text);
        _imSizeValid = true;
      }
      catch(FormatException)
      {
        _imSizeValid = false;
      }
      catch(OverflowException)
      {
        _imSizeValid = false;
      }
      UpdateStatus();
    }

    /// <summary>
    /// False for an empty string, a path to a file, or a missing folder; a relative path is
    /// resolved against the current directory.
    /// </summary>
    private void OnPageDirChanged(Object sender, EventArgs e)
    {
      _pageDirValid = Directory.Exists(boxPageDir.Text);
      UpdateStatus();
    }

    /// <summary>
    /// The dialog opens at the current box text. Writing the chosen path back to the box fires
    /// OnPageDirChanged, so validation runs as if the user had typed it. Cancel leaves the box
    /// untouched.
    /// </summary>
    private void OnSelectPageDir(Object sender, EventArgs e)
    {
      FolderBrowserDialog dialog = new FolderBrowserDialog();
      dialog.SelectedPath        = boxPageDir.Text;
      dialog.RootFolder          = Environment.SpecialFolder.MyComputer;
      dialog.ShowNewFolderButton = true;
      dialog.Description         = textPageDir.Text;

      if (DialogResult.OK == dialog.ShowDialog())
      {
        boxPageDir.Text = dialog.SelectedPath;
      }
      dialog.Dispose();
    }

    private void OnExportDirChanged(Object sender, EventArgs e)
    {
      _exportDirValid = Directory.Exists(boxExportDir.Text);
      UpdateStatus();
    }

    /// <summary>
    /// Same flow as OnSelectPageDir, but for the export directory box.
    /// </summary>
    private void OnSelectExportDir(Object sender, EventArgs e)
    {
      FolderBrowserDialog dialog = new FolderBrowserDialog();
      dialog.SelectedPath        = boxExportDir.Text;
      dialog.RootFolder          = Environment.SpecialFolder.MyComputer;
      dialog.ShowNewFolderButton = true;
      dialog.Description         = textExportDir.Text;

      if (DialogResult.OK == dialog.ShowDialog())
      {
        boxExportDir.Text = dialog.SelectedPath;
      }
      dialog.Dispose();
    }
  }
}
