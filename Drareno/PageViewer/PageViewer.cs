/*
 * A singleton page handler that owns the main view and forwards page operations to it. Instance
 * starts the application lazily under a lock on the type, handing ApplicationStarter the StartApp
 * callback, whose constructor stores _instance and calls Start. CreateView builds the view and the
 * delegates that Add, Remove, Select and RemoveAll post to the view's thread with BeginInvoke, so
 * these calls return without waiting. Calls made before the view exists or has a window handle are
 * dropped. Page numbers come from the plot service once Init has supplied one, otherwise from a
 * local counter.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Drareno.Drawing;
using Drareno.Applic;
using Drareno.Applic.Xml;
using Drareno.Util;
using Drareno.Services;
using Drareno.Services.Log;
using Drareno.Services.Plotting;
using Drareno.Services.Pages;
using Drareno.PageViewer.View;
using Drareno.PageViewer.Xml;
using Drareno.Icons;
using Drareno.Xml;

namespace Drareno.PageViewer
{
  class PageViewer : ApplicationBase, IPageHandler, IBrowsableService
  {
    static PageViewer _instance = null;

    static IPlotService _plotService  = null;
	static int _pageNr = 0;

    internal static IPageHandler Instance
    {
      get
      {
        lock(typeof(PageViewer))
        {
          if (_instance == null)
            new ApplicationStarter("PageViewer", new ApplicationInit(StartApp));

          // Still null if starting the application did not reach the constructor.
          return _instance;
        }
      }
    }


    static void StartApp()
    {
      new PageViewer();
    }

	/// <summary>
	/// Without a plot service the counter is pre-incremented, so the numbers run 1, 2, 3 and so on.
	/// </summary>
	internal static int GeneratePageNumber()
	{
		if(_plotService != null)
		{
			return _plotService.GeneratePageNumber();
		}
		else
		{
			return ++_pageNr;
		}
	}

    PageDelegate  _add;
    PageDelegate  _remove;
    PageDelegate  _select;
    VoidDelegate  _removeAll;
    PvMainView    _view;


    PageViewer()
    {
      // Assigned before Start so that _instance is already set for whatever Start goes on to call.
      _instance = this;
      
      Start();
    }


    /// <summary>
    /// The delegates are bound to this view's methods, so BeginInvoke later runs them on the thread
    /// that owns the view.
    /// </summary>
    protected override ServiceView CreateView()
    {
      _view     = new PvMainView(this);
      _add      = new PageDelegate(_view.Add);
      _remove   = new PageDelegate(_view.Remove);
      _select   = new PageDelegate(_view.Select);
      _removeAll = new VoidDelegate(_view.RemoveAll);

      return _view;
    }


    /// <summary>
    /// Null until CreateView has run.
    /// </summary>
    public IPage SelectedPage
    {
      get
      {
        if (_view == null)
          return null;

        return _view.SelectedPage;
      }
    }


    public void Init(IPlotService plotService)
    {
      _plotService = plotService;
    }


    public void Add(IPage page)
    {
      try
      {
        // BeginInvoke needs a created handle, so this check keeps the call from throwing and
        // silently skips pages sent too early.
        if ((_view != null) && _view.IsHandleCreated)
          _view.BeginInvoke(_add, page);
      }
      catch (NullReferenceException e)
      {
        Logger.LogError(this, "Add", "", e);
      }
    }

    public void Remove(IPage page)
    {
      try
      {
        if ((_view != null) && _view.IsHandleCreated)
          _view.BeginInvoke(_remove, page);
      }
      catch (NullReferenceException e)
      {
        Logger.LogError(this, "Remove", "", e);
      }
    }

    public void RemoveAll()
    {
      try
      {
        if ((_view != null) && _view.IsHandleCreated)
          _view.BeginInvoke(_removeAll);
      }
      catch (NullReferenceException e)
      {
        Logger.LogError(this, "RemoveAll", "", e);
      }
    }

    public void Select(IPage page)
    {
      try
      {
        if ((_view != null) && _view.IsHandleCreated)
          _view.BeginInvoke(_select, page);
      }
      catch (NullReferenceException e)
      {
        Logger.LogError(this, "Select", "", e);
      }
    }

    string IBrowsableService.Name
    {
      get
      {
        return base.Name;
      }
    }

    Image IBrowsableService.Image
    {
      get
      {
        return base.Image;
      }
    }
}
}
