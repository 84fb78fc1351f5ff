/*
 * A properties dialog for one page, built from five tabs. The SelectedPage setter loads the page,
 * its page info, draw context and format options into those tabs. It must run before any tab
 * raises Changed or Apply, because OnValueChanged calls Sync on that page. ValueChanged folds the
 * tabs' change flags into three levels that tell the caller whether to update at once, only on
 * confirmation, or not at all.
 */
using System;
using System.Windows.Forms;
using Drareno.Drawing;
using Drareno.Controls;
using Drareno.Controls.Tab;

namespace Drareno.PageViewer.View
{
  class PagePropsDialog : SettingsDialogBase
  {
    IPage              _page;
    PropertyTab       _propTab;
    FormatOptionsTab  _optionsTab;
    ExtDrawContextTab _dcTab;
    FileInfoTab       _fileInfoTab;
    PageInfoTab       _pageTab;

    public PagePropsDialog(Form owner) : base(owner)
    {
      _propTab = new PropertyTab();
      _propTab.Text = "Details";
      _propTab.ShowApply = true;
      // Both editing and Apply on the details tab sync the page immediately.
      _propTab.Changed += new EventHandler(OnValueChanged);
      _propTab.Apply += new EventHandler(OnValueChanged);

      _optionsTab = new FormatOptionsTab();
      _optionsTab.ShowDefault = true;
      _dcTab = new ExtDrawContextTab();
      _dcTab.Apply += new EventHandler(OnValueChanged);
      _fileInfoTab = new FileInfoTab(this);
      _pageTab = new PageInfoTab(this);

      SuspendLayout();
      AddTabPage(_propTab);
      AddTabPage(_pageTab);
      AddTabPage(_fileInfoTab);
      AddTabPage(_optionsTab);
      AddTabPage(_dcTab);
      
      Name                    = "PagePropsDialog";
      FormBorderStyle         = FormBorderStyle.FixedToolWindow;
      // The size at this point becomes the minimum, so the window cannot shrink below its initial
      // layout.
      MinimumSize             = this.Size;
      Text                    = "Page Properties...";
      ResumeLayout(false);
    }


    public PvTabPage SelectedPage
    {
      set
      {
        _page                   = value.Page;
        _propTab.Selected       = _page;
        _propTab.SelectedIndex  = value.SelectedIndex;
        _pageTab.PageInfo       = _page.PageInfo;
        _fileInfoTab.Page       = _page;
        _dcTab.DrawContext      = _page.DrawContext;
        _optionsTab.Options     = value.FormatOptions;
      }
    }


    public int SelectedIndex
    {
      get
      {
        return _propTab.SelectedIndex;
      }
    }


    public DrawContext DrawContext
    {
      get
      {
        return _dcTab.DrawContext;
      }
    }

    public PageInfo PageInfo
    {
      get
      {
        return _pageTab.PageInfo;
      }
    }

    /// <summary>
    /// Draw context edits count as an immediate change only when the DrawContextFflag bit is set in
    /// the options. For example, if only the draw context tab changed and that bit is clear, and
    /// neither the options tab nor the page tab changed, the result is Unchanged.
    /// </summary>
    public PagePropsChangeState ValueChanged
    {
      get
      {
        if (_propTab.ValueChanged || 
          (_dcTab.ValueChanged && 
          ((_optionsTab.Options & XmlFormatOptions.DrawContextFflag) != 0))) 
          return PagePropsChangeState.Changed;
        
        if (_optionsTab.ValueChanged || _pageTab.ValueChanged)
          return PagePropsChangeState.ChangeOnConfirm;

        return PagePropsChangeState.Unchanged;
      }
    }

    public XmlFormatOptions FormatOptions
    {
      get
      {
        return _optionsTab.Options;
      }
    }

    public XmlFormatOptions DefaultOptions
    {
      set
      {
        _optionsTab.DefaultOptions = value;
      }
    }


    /// <summary>
    /// _page is null until SelectedPage has been set.
    /// </summary>
    private void OnValueChanged(object s, EventArgs e)
    {
      _page.Sync();
    }
  }
}
