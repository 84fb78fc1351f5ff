namespace Drareno.Logging
{
  using System;
  using System.IO;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Collections;
  using Drareno.Services.Log;

  /// <summary>
  /// Log list view page.
  /// </summary>
  internal class LogListPage:TabPage,ILogPage 
  {
    /// <summary>Current status</summary>
    LStatus _status;
    /// <summary>Parent view</summary>
    LogView _view;
    /// <summary>The list view</summary>
    LogListView _listView;
    /// <summary>Highlight filters</summary>
    ArrayList _filters;
    /// <summary>List of messages</summary>
    ArrayList _messages;
    /// <summary>Name of the logger</summary>
    string _name;

    /// <summary>Constructor</summary>
    /// 
    /// <param name="view">Parent view</param>
    /// <param name="name">Name of the log</param>
    /// 
    internal LogListPage(LogView view,string name):this(view,name,null) 
    {
    }

    /// <summary>Constructor</summary>
    /// 
    /// <param name="view">Parent view</param>
    /// <param name="name">Name of the log</param>
    /// <param name="list">
    /// Static list of messages.
    /// If it's used, the status will always be offline.
    /// </param>
    /// 
    internal LogListPage(LogView view,string name,ArrayList list) 
    {
      _name= name;
      _view= view;
      _messages= list;
      // A page built from a static list stays Offline; the LogStatus setter never changes it.
      _status= (list == null) ? LStatus.Active : LStatus.Offline;
      _filters= new ArrayList();
      _listView= new LogListView();
      Controls.Add(_listView);
      _listView.ContextMenu= _view.LogMenu.PageMenu;

      // A static list is shown at once and titled by its file name; a live page is titled by the
      // log name and fills later.
      if(_messages != null) 
      {
        UpdateView();
        Text= Path.GetFileName(name);
      }
      else
        Text= name;
    }

    #region ILogPage Members

    public System.Drawing.Color TextForeColor 
    {
      get 
      {
        return _listView.ForeColor;
      }

      set 
      {
        _listView.ForeColor = value;
      }
    }

    public System.Drawing.Color TextBackColor 
    {
      get 
      {
        return _listView.BackColor;
      }

      set 
      {
        _listView.BackColor= value;
      }
    }


    public System.Drawing.Font TextFont 
    {
      get 
      {
        return _listView.Font;
      }

      set 
      {
        _listView.Font = value;
      }
    }
  
      
    public LStatus LogStatus 
    {
      get 
      {
        return _status;
      }

      set 
      {
        // The setter ignores static pages, requests for Offline and repeats of the current status.
        // Switching to Active rebuilds the list so messages missed while paused appear.
        if(_messages == null && value != LStatus.Offline && _status != value) 
        {
          _status= value;

          if(_status == LStatus.Active)
            UpdateView();
        }
      }
    }


    public ViewData ViewData 
    {
      get 
      {
        return new ListViewData(_name,_status,_filters);
      }
    }


    /// <summary>List of log messages</summary>
    internal IEnumerable LogMessages 
    {
      get 
      {
        // A live page reads the parent view's shared message store, and a static page reads its
        // own list.
        return (_messages == null) ? _view.LogMessages : _messages;
      }
    }


    /// <summary>Enumeration of `Filter' objects</summary>
    internal ArrayList Filters 
    {
      get 
      {
        // The getter returns copies, so callers cannot change the page's filters without going
        // through the setter.
        ArrayList list= new ArrayList();

        foreach(Filter f in _filters)
          list.Add(f.Copy());

        return list;
      }

      set 
      {
        // The current list is cleared before the new list replaces it. Passing null therefore
        // leaves the page with no filters.
        _filters.Clear();

        if(value != null)
          _filters= value;

        UpdateView();
      }
    }



    /// <summary>
    /// Clear the page
    /// </summary>
    /// 
    public void Clear() 
    {
      _listView.Items.Clear();
    }

    #endregion

    /// <summary>Check the number of lines</summary>
    public void CheckMaxLines() 
    {
      // Hysteresis: once MaxLines is exceeded, the oldest lines are trimmed down to MinLines. With
      // MaxLines 1000 and MinLines 800, item 1001 removes 201 items.
      if(_listView.Items.Count > _view.MaxLines) 
      {
        // Hiding the view during the trimming loop avoids repainting after each removal.
        _listView.Visible = false;
        while(_listView.Items.Count > _view.MinLines)
          _listView.Items.RemoveAt(0);

        _listView.Visible = true;
      }
    }


    /// <summary>
    /// Finds the next location of a string
    /// </summary>
    /// 
    /// <param name="pattern">Pattern to search for</param>
    /// <param name="offset">Searching offset</param>
    /// <param name="searchUp">Search upwards or downwards</param>
    /// <param name="ignoreCase">Should ignore case</param>
    /// 
    public int Search(string pattern,int offset,bool searchUp,bool ignoreCase) 
    {
      return -1;
    }


    /// <summary>Translates a document position to screen</summary>
    /// 
    /// <param name="pos">Multiline document position</param>
    /// 
    /// <returns>Screen position</returns>
    /// 
    public Point TranslatePosition(int pos) 
    {
      return new Point();
    }


    #region Internal and private methods

    /// <summary>
    /// Update size of the window
    /// </summary>
    /// 
    internal void UpdateSize() 
    {
      _listView.UpdateSize(_view.LogMenu);
    }

    /// <summary>
    /// Update the view with a new filter
    /// </summary>
    /// 
    /// <param name="f">Highlight filter</param>
    /// 
    internal void UpdateView(Filter f) 
    {
      // Locks the message collection so that appends cannot change it while the list is being
      // rebuilt.
      lock(LogMessages) 
      {
        Clear();

        foreach(LogMessage msg in LogMessages) 
        {
          // ImageIndex doubles as the log level, and a message is shown only if its level is
          // enabled in the menu.
          if(_view.LogMenu.IsLogged((LogLevel)msg.ImageIndex))
            if(f.Match(msg))
              Add(msg.Item,f.Color);
        }
      }

      UpdateSize();
    }




    /// <summary>
    /// Update the view with the current filter
    /// </summary>
    /// 
    internal void UpdateView() 
    {
      UpdateView(_filters);
    }

    /// <summary>
    /// Update the view with a new filter list
    /// </summary>
    /// 
    /// <param name="flist">Highlight filter list</param>
    /// 
    internal void UpdateView(ArrayList flist) 
    {
      bool show;

      lock(LogMessages) 
      {
        Clear();

        foreach(LogMessage msg in LogMessages) 
        {
          if(_view.LogMenu.IsLogged((LogLevel)msg.ImageIndex)) 
          {
            // With filters present, a message appears only if some filter matches it. Without
            // filters, each message appears in the default colour.
            if(flist.Count > 0)
              FilterMessage(msg,flist);
            else 
            {
              show= true;

              // Indexes 0 to 3 follow the icon order in LogListView. Any other index keeps show
              // true.
              switch(msg.ImageIndex) 
              {
                case 0: show= _view.LogMenu.LogError;   break;
                case 1: show= _view.LogMenu.LogWarning; break;
                case 2: show= _view.LogMenu.LogInfo;    break;
                case 3: show= _view.LogMenu.LogDebug;   break;
              }

              if(show)
                Add(msg.Item,TextForeColor);
            }
          }
        }
      }

      CheckMaxLines();
      UpdateSize();
    }


    /// <summary>
    /// Append a new message to the log if automatic
    /// and pause flags are off
    /// </summary>
    /// 
    /// <param name="msg">The new message</param>
    /// 
    internal void Append(LogMessage msg) 
    {
      // New messages are dropped while the page is paused, hidden, without a handle or exiting.
      // They show up on the next full rebuild from the store.
      if(!_view.Exiting && IsHandleCreated && Visible && _status == LStatus.Active) 
      {
        FilterMessage(msg,_filters);
        CheckMaxLines();
        UpdateSize();
        
        try 
        {
          // Scrolls to the newest line. The exception covers an empty list, for example when no
          // filter matched.
          _listView.EnsureVisible(_listView.Items.Count-1);
        }
        catch(ArgumentOutOfRangeException) 
        {
        }
      }
    }


    /// <summary>Filter a message with the given filter list</summary>
    /// 
    /// <param name="msg">Message to check</param>
    /// <param name="flist">List of filters</param>
    /// 
    private void FilterMessage(LogMessage msg,ArrayList flist) 
    {
      if(flist.Count > 0) 
      {
        foreach(Filter f in flist) 
        {
          // The first matching filter decides the colour, so the order of the filters sets
          // precedence. A message that no filter matches is not added.
          if(f.Match(msg)) 
          {
            Add(msg.Item,f.Color);
            break;
          }
        }
      }
      else
        Add(msg.Item,TextForeColor);
    }


    /// <summary>
    /// Get all filters in a string.
    /// </summary>
    /// 
    /// <param name="status">Whether any filter is active</param>
    /// <param name="result">All filters as a string</param>
    /// 
    internal void GetFilterStatus(out bool status,out string result) 
    {
      result = "";
      status = false;

      foreach(Filter f in _filters) 
      {
        result += f.ToString();
        // Any one active filter makes the overall status true.
        status |= f.Active;
      }
    }


    /// <summary>
    /// Add a listview item to the list
    /// </summary>
    /// 
    /// <param name="item">Source of the message</param>
    /// <param name="color">Text color of the item</param>
    /// 
    private void Add(ListViewItem item,Color color) 
    {
      item.ForeColor = color;
      _listView.Items.Add(item);
    }

    #endregion

    #region LogPage Members

    protected override void OnVisibleChanged(EventArgs e) 
    {
      // Each time the page becomes visible, it rebuilds from all messages, catching up on what
      // Append skipped.
      if(Visible)
        UpdateView();

      base.OnVisibleChanged (e);
    }

    #endregion
  }
}
