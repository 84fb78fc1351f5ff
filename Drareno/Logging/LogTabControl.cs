/*
 * Hosts the log view's tabs: one LogListPage per online or offline message view, plus the optional
 * text page used for file logging. The text page object is kept even while it is removed from the
 * tab control, so its colors and font serve as the reference for every page and it can be shown
 * again. Changing the selected tab runs OnSelectedIndexChanged, which syncs the menu's enabled
 * items and the status bar with that page. ViewData captures one entry per tab and can rebuild the
 * tabs from such a list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Xml;
using Drareno.Icons;

namespace Drareno.Logging
{
	internal class LogTabControl
	{
		#region INTERNAL VARIABLES

		private LogView _view;
		private LogMenu _menu;
		private TabControl _tab;
		private LogTextPage _pageTextView;

		#endregion

		#region INTERNAL PROPERTIES

		/// <summary>
		/// Set on the text page first because it may not be among the tabs; new pages get these
		/// values in AddPage.
		/// </summary>
		public Color TextForeColor
		{
			get{ return _pageTextView.TextForeColor;}
			set
			{ 
				_pageTextView.TextForeColor = value;
				foreach(ILogPage p in _tab.TabPages)
				{
					p.TextForeColor = value;
				}
			}
		}

		public Color TextBackColor
		{
			get{ return _pageTextView.TextBackColor;}
			set
			{
				_pageTextView.TextBackColor = value;
				foreach(ILogPage p in _tab.TabPages)
				{
					p.TextBackColor = value;
				}
			}
		}

		public Font TextFont
		{
			get{ return _pageTextView.TextFont;}
			set
			{
				_pageTextView.TextFont = value;
				foreach(ILogPage p in _tab.TabPages)
				{
					p.TextFont = value;
				}
			}
		}

		/// <summary>
		/// True only while the text page is among the tabs.
		/// </summary>
		internal bool LogToView
		{
			get
			{
				return _tab.TabPages.Contains(_pageTextView); 				
			}
			set
			{
				if(this.LogToView!=value)
				{
					if(value)
					{
						_tab.TabPages.Add(_pageTextView);
						_menu.EnableClose = true;
					}
					else
					{
						_tab.TabPages.Remove(_pageTextView);
						_menu.EnableClose = (_tab.TabPages.Count>0);
					}
				}
			}
		}

		internal LogListPage ListPage
		{
			get { return _tab.SelectedTab as LogListPage; }
		}

		internal LStatus LogStatus
		{
			get
			{ 
				// With no list page selected, the getter reports Online; the setter still updates
				// the menu in that case.
				if(this.ListPage==null)
				{
					return LStatus.Online;
				}
				else
				{
					return this.ListPage.LogStatus;
				}
			}
			set
			{ 
				_menu.LogStatus = value;
				if(this.ListPage!=null)
				{
					this.ListPage.LogStatus = value;
				}
			}
		}

		internal ArrayList ViewData
		{
			get
			{
				ArrayList al = new ArrayList();
				foreach(ILogPage p in _tab.TabPages)
				{
					al.Add(p.ViewData);
				}
				return al;
			}
			set
			{
				// Removing the text page through LogToView before clearing also refreshes the
				// menu. Entries rebuild the tabs in list order. Any entry that is not
				// ListViewData, such as the text page's FileViewData, re-adds the text page, and a
				// second such entry changes nothing.
				this.LogToView = false;
				_tab.TabPages.Clear();

				foreach(ViewData v in value)
				{
					ListViewData lv = v as ListViewData;
					if(lv==null)
					{
						this.LogToView = true;
					}
					else
					{
						this.AddView(lv.Name, lv.Status, lv.Filters);
					}
				}
			}
		}

		#endregion

		#region INTERNAL METHODS

		internal LogTabControl(LogView view)
		{
			_view = view;
			// The view's LogMenu must already exist; its page menu becomes the tab context menu.
			_menu = view.LogMenu;

			// LOGTABS
			{
				_tab = new TabControl();
				_tab.Dock = DockStyle.Fill;
				_tab.Padding = new Point(8,3);
				_tab.Name = "tabControl";
				_tab.ContextMenu = _menu.PageMenu;
				_tab.SelectedIndexChanged +=new EventHandler(OnSelectedIndexChanged);
			}

			_pageTextView = new LogTextPage(view, _menu.PageMenu);

			view.Controls.Add(_tab);
			// Called directly with null arguments to sync the menu and status bar while no tabs
			// exist; the handler ignores its arguments.
			OnSelectedIndexChanged(null, null);
		}

		public void Init()
		{
			_pageTextView.Init();
		}

		public int Search(string pattern, int offset, bool searchUp, bool ignoreCase)
		{
            if (_tab.SelectedTab is ILogPage page)
                return page.Search(pattern, offset, searchUp, ignoreCase);
			// -1 means no match or no searchable page.
			return -1;
		}

		public Point TranslatePosition(int pos)
		{
            if (_tab.SelectedTab is ILogPage page)
                return page.TranslatePosition(pos);
			// The status bar shows (0,0) as no match.
			return new Point();
		}

		public void AddOnlineView(string name)
		{
			LogListPage view = new LogListPage(_view, name);
			AddPage(view);
			view.UpdateView();
		}

		public void AddOfflineView(string name)
		{
			ArrayList exp = ParseExported(name);
			LogListPage view = new LogListPage(_view, name, exp);
			AddPage(view);
			view.UpdateView();
		}

		private void AddView(string name, LStatus status, ArrayList filters)
		{
			ArrayList exp = null;
			// Only offline views load exported data; all other views get null.
			if(status == LStatus.Offline)
			{
				exp = ParseExported(name);
			}
			LogListPage view = new LogListPage(_view, name, exp);
			view.Filters = filters;
			view.LogStatus = status;
			AddPage(view);
			view.UpdateView();
		}

		private ArrayList ParseExported(string name)
		{
			ArrayList exp = null;
			// Any failure while parsing or casting yields an empty list, so a missing or malformed
			// export file opens as an empty offline view.
			try{ exp = (ArrayList)XmlFacade.Parse(name); }
			catch(Exception){ exp = new ArrayList(); }
			return exp;
		}

		private void AddPage(ILogPage page)
		{
			// A page that is not a TabPage is ignored without error.
			TabPage t = page as TabPage;
			if(t!=null)
			{
				_tab.TabPages.Add(t);
				_tab.SelectedTab = t;
				page.TextForeColor = TextForeColor;
				page.TextBackColor = TextBackColor;
				page.TextFont = TextFont;
				// When this is the only page, the handler is called directly so the menu and
				// status bar are synced even if the tab control raised no selection change.
				if(_tab.TabPages.Count == 1)
				{
					OnSelectedIndexChanged(null, null);
				}
			}
		}

		public void RemovePage()
		{
			if(_tab.SelectedTab != null)
			{
				// The text page is removed through LogToView so that the menu is updated and the
				// page object is kept.
				if(_tab.SelectedTab == _pageTextView)
				{
					this.LogToView = false;
				}
				else
				{
					_tab.TabPages.Remove(_tab.SelectedTab);
				}
			}
		}

		public void Clear()
		{
            if (_tab.SelectedTab is ILogPage page)
                page.Clear();
		}

		public void Update(Filter f)
		{
			LogListPage view = this.ListPage;
			if(view!=null)
			{
				view.UpdateView(f);
			}
		}

		public void Update(ArrayList flist)
		{
			LogListPage view = this.ListPage;
			if(view!=null)
			{
				view.UpdateView(flist);
			}
		}

		public void Update()
		{
			LogListPage view = this.ListPage;
			if(view!=null)
			{
				view.UpdateView();
			}
		}

		public void UpdateSize()
		{
			LogListPage view = this.ListPage;
			if(view!=null)
			{
				view.UpdateSize();
			}
		}

		public void Append(LogMessage msg)
		{
			// Only list pages receive messages; the text page is filled through LogToFileView.
			foreach (TabPage p in _tab.TabPages)
			{
				if(p is LogListPage v)
				{
					v.Append(msg);
				}
			}
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			_menu.EnableClose = _tab.TabPages.Count>0 || this.LogToView;
			_menu.EnableEdit  = (this.ListPage!=null);
			_menu.EnableStatus = (this.ListPage!=null) && ListPage.LogStatus != LStatus.Offline;

			if(this.ListPage!=null)
			{
				// The chained assignment gives the menu and the status bar the same status.
				_view.StatusBar.LogStatus = _menu.LogStatus = ListPage.LogStatus;
				this.ListPage.UpdateSize();
				this.ListPage.GetFilterStatus(out bool status, out string filter);
				_view.StatusBar.SetFilterStatus(status, filter);
			}
			else if(this.LogToView)
			{
				_view.StatusBar.LogStatus = _menu.LogStatus = LStatus.Online;
				// The int.MinValue sentinel makes the status bar show the current search pattern
				// without a match result.
				_view.StatusBar.SetSearchStatus(_menu.SearchPattern, new Point(int.MinValue, 0));
			}
			else
			{
				_view.StatusBar.LogStatus = _menu.LogStatus = LStatus.Online;
				_view.StatusBar.SetFilterStatus(false, "");
			}
		}

		internal void CheckMaxLines()
		{
			foreach(ILogPage p in _tab.TabPages)
			{
				p.CheckMaxLines();
			}
		}

		internal void LogToFileView(string s)
		{
			// Each call adds one line, which the text page counts toward its MaxLines trimming.
			_pageTextView.Append(s+"\n");
			_tab.SelectNextControl(_pageTextView, true, false, true, true);
			_pageTextView.ScrollToEnd();	
		}
	
		#endregion
	}
}
