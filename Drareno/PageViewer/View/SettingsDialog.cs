/*
 * Gathers application settings in five tabs and exposes each setting as a property forwarded to
 * its tab. Nothing is stored here; every read and write goes to the tab's controls. The general,
 * ruler and search path tabs receive this dialog as their parent; the general tab uses it to
 * enable or disable OK. The search path can only be set, and ApplySearchPath asks the search tab
 * to apply its edits.
 */
using Drareno.Controls;
using Drareno.Controls.Tab;
using System.Windows.Forms;
using Drareno.Drawing;
using Drareno.Util;

namespace Drareno.PageViewer.View
{
  class SettingsDialog : SettingsDialogBase
  {
    GeneralSettingsTab _generalTab;
    FormatOptionsTab _optionsTab;
    DrawContextTab  _dcTab;
    RulerTab _rulerTab;
    SearchPathTab _searchTab;
    
    
    public SettingsDialog(Form owner) : base(owner)
    {
      // The general tab writes EnableOk on this dialog whenever a field is revalidated.
      _generalTab = new GeneralSettingsTab(this);
      _optionsTab = new FormatOptionsTab();
      // Unlike the page properties dialog, no default option is offered here.
      _optionsTab.ShowDefault = false;
      _dcTab = new DrawContextTab();
      _rulerTab = new RulerTab(this);
      _searchTab = new SearchPathTab(this);

      SuspendLayout();
      AddTabPage(_generalTab);
      AddTabPage(_optionsTab);
      AddTabPage(_dcTab);
      AddTabPage(_rulerTab);
      AddTabPage(_searchTab);

      Name                    = "SettingsDialog";
      Text                    = "Settings...";
      ClientSize              = new System.Drawing.Size(424,336);
      ResumeLayout(false);
    }

    public string  PageDir
    {
      get
      {
        return _generalTab.PageDir;
      }
      set
      {
        _generalTab.PageDir = value;
      }
    }

    public string ExportDir
    {
      get
      {
        return _generalTab.ExportDir;
      }
      set
      {
        _generalTab.ExportDir = value;
      }
    }

    /// <summary>
    /// The getters for MruLength, RepaintTimeout and ImageSize return the last successfully parsed
    /// value, even while the box shows invalid text.
    /// </summary>
    public int MruLength
    {
      get
      {
        return _generalTab.MruLength;
      }
      set
      {
        _generalTab.MruLength = value;
      }
    }

    public int RepaintTimeout
    {
      get
      {
        return _generalTab.RepaintTimeout;
      }
      set
      {
        _generalTab.RepaintTimeout = value;
      }
    }

    public int ImageSize
    {
      get
      {
        return _generalTab.ImageSize;
      }
      set
      {
        _generalTab.ImageSize = value;
      }
    }

    public DrawContext DrawContext
    {
      get
      {
        return _dcTab.DrawContext;
      }
      set
      {
        _dcTab.DrawContext = value;
      }
    }

    public XmlFormatOptions Options
    {
      get
      {
        return _optionsTab.Options;
      }
      set
      {
        _optionsTab.Options = value;
      }
    }

    public RulerInfo RulerInfo
    {
      get
      {
        return _rulerTab.RulerInfo;
      }
      set
      {
        _rulerTab.RulerInfo = value;
      }
    }

    /// <summary>
    /// Write-only: edits made in the tab are not read back, but are pushed out through
    /// ApplySearchPath.
    /// </summary>
    public Util.SearchPath SearchPath
    {
      set
      {
        _searchTab.SearchPath = value;
      }
    }

    public void ApplySearchPath()
    {
      _searchTab.Apply();
    }
  }
}
