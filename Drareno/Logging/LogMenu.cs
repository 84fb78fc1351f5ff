using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Drareno.Xml;
using Drareno.Serial;
using Drareno.Icons;
using Drareno.Controls;
using Drareno.Services.Log;

namespace Drareno.Logging
{
	/// <summary>
	/// LogMenu definines and implements the main menu and all sub menu actions.
	/// </summary>
	internal class LogMenu : IconMainMenu
	{
		#region Constructor
		
		/// <summary>
		/// Create a new LogMenu instance.
		/// </summary>
		/// <param name="view">The LogView reference.</param>
		internal LogMenu(LogView view)
		{
			_view = view;

			// The slots are fixed: 0 is used by the log file dialog, 1 by export and 2 by import.
			// Each entry's Text is used as the file filter and its Caption as the dialog title.
			_msgBoxes = new MessageBoxInfo[3];
			_msgBoxes[0] = new MessageBoxInfo(view, "LogFileDialog", "Log File (*.log)|*.log", "Select LogFile...", MessageBoxButtons.OK, MessageBoxIcon.Information);
			_msgBoxes[1] = new MessageBoxInfo(view, "ExportDialog", "Xml File (*.xml)|*.xml", "Export to Xml File...", MessageBoxButtons.OK, MessageBoxIcon.Information);
			_msgBoxes[2] = new MessageBoxInfo(view, "ImportDialog", "Xml File (*.xml)|*.xml", "Import from Xml File...", MessageBoxButtons.OK, MessageBoxIcon.Information);

			_filterDialog = new FilterDialog(_view);
			// The edit filter dialog is built with the filter dialog, which OnClickEdit loads with
			// the page messages before showing it.
			_editFilterDialog = new EditFilterDialog(_view, _filterDialog);
			_settingsDialog = new SettingsDialog(_view);		
			_nameDialog = new NameDialog(_view);
			_searchDialog = new SearchDialog(_view);
						
			// ImageList positions follow the ICONS array, so the icon index given to each
			// IconMenuItem below selects ICONS at that position; for example index 8 picks
			// Find.ico for Search and 14 picks BufferSize.ico.
			ImageList = IconLoader.LoadImages(ICONS);

			//operation menu
			MenuItem itemFile = new IconMenuItem("File");
			MenuItem itemImport = new IconMenuItem("Import from Xml...", 0);
			MenuItem itemExport = new IconMenuItem("Export to Xml...", 1);
			itemClearOnStart = new IconMenuItem("Clear File on Startup");
			MenuItem itemClearFile = new IconMenuItem("Clear Log File", 2);
			MenuItem itemClearBuffer = new IconMenuItem("Clear Message Buffer", 3); 
			itemLogToFile = new IconMenuItem("Log to File");
			itemLogToConsole = new IconMenuItem("Log to Console");

			//logging view menu
			MenuItem itemView = new IconMenuItem("View");
			itemClearView = new IconMenuItem("Clear", 4);
			MenuItem itemOpen = new IconMenuItem("Open...", 5);
			itemCloseView = new IconMenuItem("Close...", 6);
			itemEdit = new IconMenuItem("Edit Filters...", 7);
			itemSearch = new IconMenuItem("Search...", 8);
			itemStatus = new IconMenuItem("Change Status");
			
			//logging level menu
			MenuItem itemLog = new IconMenuItem("Logging");
			itemLogErrors = new IconMenuItem("Log Errors");
			itemLogWarnings = new IconMenuItem("Log Warnings");
			itemLogInfo = new IconMenuItem("Log Info");
			itemLogDebug = new IconMenuItem("Log Debug");
			itemLogStackTrace = new IconMenuItem("Log StackTrace");
			itemLogTimeStamp = new IconMenuItem("Log Timestamp");
			itemLogContext = new IconMenuItem("Log Thread Context");
			itemLogAssembly = new IconMenuItem("Log Assembly");
			itemLogNamespace = new IconMenuItem("Log Namespace");
			
			//settings menu
			MenuItem itemSettings = new IconMenuItem("Settings");
			MenuItem itemSetLogFile = new IconMenuItem("Log File...", 9);
			IconMenuItem itemToolBar = new IconMenuItem("Toolbar...", 10);
			IconMenuItem itemFont = new IconMenuItem("Font...", 11);
			IconMenuItem itemForeground = new IconMenuItem("Foreground...", 12);
			IconMenuItem itemBackground = new IconMenuItem("Background...", 13);
			MenuItem itemBufferSize = new IconMenuItem("Buffer Size...", 14);
			MenuItem itemSaveProps = new IconMenuItem("Save Profile...");
			MenuItem itemLoadProps = new IconMenuItem("Load Profile...");
			
			//help menu
			MenuItem itemHelp = new IconMenuItem("Help");
			MenuItem itemEmpty = new IconMenuItem("Log empty Line");
			MenuItem itemTest = new IconMenuItem("Log Test Messages");
			// The Contents and About items, and the language item in Settings, are owned by the
			// view; this menu only places them and handles Contents clicks.
			MenuItem itemContents = _view.ContentsItem;
			
			//main menu
			MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				itemFile, itemView, itemLog, itemSettings, itemHelp });
			
			//file menu
			itemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { itemExport, 
				itemImport, new IconMenuItem("-"), itemClearFile, itemClearBuffer,
				new IconMenuItem("-"), itemClearOnStart, itemLogToFile, itemLogToConsole});
			// These items do not flip their own check mark; each Click handler below toggles
			// Checked itself.
			itemClearOnStart.CheckBox = true;
			itemLogToFile.CheckBox = true;
			itemLogToConsole.CheckBox = true;
			itemExport.Click += new EventHandler(OnClickExport); 
			itemImport.Click += new EventHandler(OnClickImport); 
			itemClearOnStart.Click += new EventHandler(OnClickClearFileOnStartup);
			itemClearFile.Click += new EventHandler(OnClickClearFile); 
			itemClearBuffer.Click += new EventHandler(OnClickClearBuffer);
			itemLogToFile.Click += new EventHandler(OnClickFileLogging);
			itemLogToConsole.Click += new EventHandler(OnClickConsoleLogging);
			itemExport.Shortcut = Shortcut.CtrlE;
			itemImport.Shortcut = Shortcut.CtrlI;

			//view menu
			itemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { 
				itemOpen, itemCloseView, itemClearView, new IconMenuItem("-"), itemEdit, 
				itemSearch, new IconMenuItem("-"), itemStatus });
			itemOpen.Click += new EventHandler(OnClickOpenView);
			itemClearView.Click += new EventHandler(OnClickClearView);
			itemCloseView.Click += new EventHandler(OnClickCloseView); 
			itemEdit.Click += new EventHandler(OnClickEdit);
			itemSearch.Click += new EventHandler(OnClickSearch);
			itemStatus.Click += new EventHandler(OnClickStatus);
			itemOpen.Shortcut = Shortcut.CtrlO;
			itemClearView.Shortcut = Shortcut.CtrlR;
			itemCloseView.Shortcut = Shortcut.CtrlQ;
			itemEdit.Shortcut = Shortcut.F3;
			itemSearch.Shortcut = Shortcut.CtrlF3;
			itemStatus.Shortcut = Shortcut.CtrlP;

			//logging menu
			itemLog.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				itemLogErrors, itemLogWarnings, itemLogInfo, itemLogDebug, new IconMenuItem("-"), 
				itemLogStackTrace, itemLogTimeStamp, itemLogContext, itemLogAssembly, itemLogNamespace });
			// Defaults: errors and warnings are shown, info and debug are hidden, and all detail
			// columns are on.
			itemLogErrors.Checked = true;
			itemLogErrors.CheckBox = true;
			itemLogWarnings.Checked = true;
			itemLogWarnings.CheckBox = true;
			itemLogInfo.Checked = false;
			itemLogInfo.CheckBox = true;
			itemLogDebug.Checked = false;
			itemLogDebug.CheckBox = true;
			itemLogStackTrace.Checked = true;
			itemLogStackTrace.CheckBox = true;
			itemLogTimeStamp.Checked = true;
			itemLogTimeStamp.CheckBox = true;
			itemLogContext.Checked = true;
			itemLogContext.CheckBox = true;
			itemLogAssembly.Checked = true;
			itemLogAssembly.CheckBox = true;
			itemLogNamespace.Checked = true;
			itemLogNamespace.CheckBox = true;
			itemLogErrors.Click += new EventHandler(OnClickToggleLogErrors);
			itemLogWarnings.Click += new EventHandler(OnClickToggleLogWarnings);
			itemLogInfo.Click += new EventHandler(OnClickToggleLogInfo);
			itemLogDebug.Click += new EventHandler(OnClickToggleLogDebug);
			itemLogStackTrace.Click += new EventHandler(OnClickToggleStackTrace);
			itemLogTimeStamp.Click += new EventHandler(OnClickToggleTimeStamp);
			itemLogContext.Click += new EventHandler(OnClickToggleLogContext);
			itemLogAssembly.Click += new EventHandler(OnClickToggleLogAssembly);
			itemLogNamespace.Click += new EventHandler(OnClickToggleLogNamespace);

			//settings menu
			itemSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				_view.LanguageItem, new IconMenuItem("-"), itemSetLogFile, itemToolBar,
				itemBufferSize, itemFont, itemForeground, itemBackground, new IconMenuItem("-"),
				itemSaveProps, itemLoadProps});
			itemSetLogFile.Click += new EventHandler(OnClickSetLogFile);
			itemToolBar.Click += new EventHandler(OnClickToolBar);			
			itemFont.Click += new EventHandler(OnClickFont);
			itemForeground.Click += new EventHandler(OnClickForeground);
			itemBackground.Click += new EventHandler(OnClickBackground);
			itemBufferSize.Click += new EventHandler(OnClickBufferSize);
			itemSaveProps.Click += new EventHandler(OnClickSaveProps);
			itemLoadProps.Click += new EventHandler(OnClickLoadProps);
			// These four settings items stay out of the toolbar.
			itemToolBar.ShowInToolBar = false;
			itemFont.ShowInToolBar = false;
			itemForeground.ShowInToolBar = false;
			itemBackground.ShowInToolBar = false;
			itemSetLogFile.Shortcut = Shortcut.CtrlF;
			itemToolBar.Shortcut = Shortcut.CtrlShiftT;
			itemBufferSize.Shortcut = Shortcut.CtrlB;
			
			//help menu
			itemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				itemEmpty, itemTest, new IconMenuItem("-"), itemContents, _view.AboutItem });
			// Ins logs a blank line without opening the Help menu.
			itemEmpty.Shortcut = Shortcut.Ins;
			itemEmpty.Click += new EventHandler(OnClickEmpty);
			itemTest.Click += new EventHandler(OnClickTest);
			itemContents.Click += new EventHandler(OnClickContents);		
						
			//create context menus
			_pageMenu = new ContextMenu();
			// MergeMenu copies the View items into the page context menu. It must run after their
			// handlers and shortcuts are attached so the copies pick them up; changes made to the
			// View items later do not reach the copies.
			_pageMenu.MergeMenu(itemView);
			
			_openMenu = new ContextMenu();
			// A MenuItem can belong to only one menu, so the tab and toolbar context menus each
			// get their own item built from the original instead of sharing it.
			_openMenu.MenuItems.Add(new IconMenuItem(itemOpen));
			
			_toolBarMenu = new ContextMenu();
			_toolBarMenu.MenuItems.Add(new IconMenuItem(itemToolBar));
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Provide message box references.
		/// </summary>
		internal MessageBoxInfo[] MessageBoxes
		{
			get { return _msgBoxes; }
		}
		
		/// <summary>
		/// Provide form references.
		/// </summary>
		internal System.Windows.Forms.Form[] Forms
		{
			// A new array is built on every call, so callers can change it without touching the
			// dialog fields.
			get { return new System.Windows.Forms.Form[] { _filterDialog, _editFilterDialog, 
				_settingsDialog, _nameDialog, _searchDialog }; }
		}
		
		/// <summary>
		/// Provide page list menu.
		/// </summary>
		internal ContextMenu PageMenu
		{
			get { return _pageMenu; }
		}

		/// <summary>
		/// Provide tab menu.
		/// </summary>
		internal ContextMenu TabMenu
		{
			get { return _openMenu; }
		}
		
		/// <summary>
		/// Provide toolbar menu.
		/// </summary>
		internal ContextMenu ToolBarMenu
		{
			get { return _toolBarMenu;}
		}
		
		/// <summary>
		/// Enable or disable clear and close commands.
		/// </summary>
		internal bool EnableClose
		{
			// Clear and close are always enabled or disabled together.
			set { itemClearView.Enabled = itemCloseView.Enabled = value; }
		}
		
		/// <summary>
		/// Enable or disable edit and search command.
		/// </summary>
		internal bool EnableEdit
		{
			set
			{
				itemEdit.Enabled = value;
				// Edit and Search are never enabled together. Enabling Edit disables Search and
				// also hides an open search dialog so it cannot act on the wrong page.
				itemSearch.Enabled = !value;
				if (value) _searchDialog.Visible = false;
			}
		}
		
		/// <summary>
		/// Enable or disable state command.
		/// </summary>
		internal bool EnableStatus
		{
			set { itemStatus.Enabled = value; }
		}
		
		/// <summary>
		/// Return a search pattern or null.
		/// </summary>
		internal string SearchPattern
		{
			get { return _searchDialog.SearchPattern; }
		}
		
		/// <summary>
		/// Set the log status information.
		/// </summary>
		internal LStatus LogStatus
		{
			set 
			{ 
				// Every status other than Offline and Running, such as Paused, shows the red dot.
				if (value == LStatus.Offline)
					itemStatus.Image = grayDot;
				else if (value == LStatus.Running)
					itemStatus.Image = greenDot;
				else
					itemStatus.Image = redDot;
			}
		}
					
		/// <summary>
		/// Set the state to clear an existing log file on startup.
		/// </summary>
		internal bool ClearFileOnStartup
		{
			get { return itemClearOnStart.Checked; }
			set { itemClearOnStart.Checked = value; }
		}
		
		/// <summary>
		/// Set the state to log errors.
		/// </summary>
		internal bool LogError
		{
			get { return itemLogErrors.Checked; }
			set { itemLogErrors.Checked = value; }
		}

		/// <summary>
		/// Set the state to log warnings.
		/// </summary>
		internal bool LogWarning
		{
			get { return itemLogWarnings.Checked; }
			set { itemLogWarnings.Checked = value; }
		}

		/// <summary>
		/// Set the state to log info messages.
		/// </summary>
		internal bool LogInfo
		{
			get { return itemLogInfo.Checked; }
			set { itemLogInfo.Checked = value; }
		}

		/// <summary>
		/// Set the state to log debug messages.
		/// </summary>
		internal bool LogDebug
		{
			get { return itemLogDebug.Checked; }
			set { itemLogDebug.Checked = value; }
		}

		/// <summary>
		/// Set the state to log stacktraces.
		/// </summary>
		internal bool LogStackTrace
		{
			get { return itemLogStackTrace.Checked; }
			set { itemLogStackTrace.Checked = value; }
		}
		
		/// <summary>
		/// Set the state to log timestamps.
		/// </summary>
		internal bool LogTimeStamp
		{
			get { return itemLogTimeStamp.Checked; }
			set { itemLogTimeStamp.Checked = value; }
		}
		
		/// <summary>
		/// Set the state to log context.
		/// </summary>
		internal bool LogContext
		{
			get { return itemLogContext.Checked; }
			set { itemLogContext.Checked = value; }
		}
		
		/// <summary>
		/// Set the state to log assembly.
		/// </summary>
		internal bool LogAssembly
		{
			get { return itemLogAssembly.Checked; }
			set { itemLogAssembly.Checked = value; }
		}
		
		/// <summary>
		/// Set the state to log namespace.
		/// </summary>
		internal bool LogNamespace
		{
			get { return itemLogNamespace.Checked; }
			set { itemLogNamespace.Checked = value; }
		}

		
		/// <summary>
		/// Enable or disable log to file.
		/// </summary>
		internal bool LogToFile
		{
			get { return itemLogToFile.Checked; }
			set
			{
				itemLogToFile.Checked = value; 
			}
		}
		
		/// <summary>
		/// Enabl or disable log to console.
		/// </summary>
		internal bool LogToConsole
		{
			get { return itemLogToConsole.Checked; }
			set { itemLogToConsole.Checked = value; }
		}

		/// <summary>
		/// Evaluate the logging level of given level.
		/// </summary>
		/// <param name="level">The log level: Error, Warning, Info or Debug.</param>
		/// <returns>True, if the logging level is enabled.</returns>
		internal bool IsLogged(LogLevel level)
		{
			switch (level)
			{
				case LogLevel.Error: 
					return LogError;
				case LogLevel.Warning: 
					return LogWarning;
				case LogLevel.Info: 
					return LogInfo;
				case LogLevel.Debug: 
					return LogDebug;
			}
			// Levels not listed here, such as Empty, are never reported as logged.
			return false;
		}
		#endregion
		
		#region LogMenu methods
		/// <summary>
		/// Remove generated resources.
		/// </summary>
		/// <param name="disposing">Indication, if called from Dispose() or Finalize().</param>
		protected override void Dispose(bool disposing)
		{
			// The dialogs are disposed before the base menu is disposed; a finalizer leaves them
			// to their own.
			_msgBoxes = null;
			if (disposing)
			{
				_filterDialog.Dispose();
				_settingsDialog.Dispose();
				_nameDialog.Dispose();
			}
			_filterDialog = null;
			_settingsDialog = null;
			_nameDialog = null;
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Log empty line.
		/// </summary>
		private void LogEmpty()
		{
			// An Empty level with no source, no method and an empty text writes a blank separator
			// line.
			_view.Log(LogLevel.Empty, null, "", "", null);
		}
		
		/// <summary>
		/// Log some test messages.
		/// </summary>
		private void LogTestMessages()
		{
			//test error messages
			//the exception func is for testing stack tracing
			try
			{
				// The exception is thrown two calls deep so the logged stack trace has several
				// frames to show.
				SomeMethod();
			}
			catch (Exception exc)
			{
				// The error entry carries the caught exception so its stack trace can be
				// displayed; the method label passed is "OnClickTest".
				_view.Log(LogLevel.Error, this, "OnClickTest", 
					"Error Messages reflect severe exceptional program states, like " + 
					"missing resources, failed assertions, or uncaught exceptions. " +
					"Example", exc);
			}
			//test warning
			_view.Log(LogLevel.Warning, this, "OnClickTest", 
				"Warning Messages are used to indicate recoverable exceptional program states.", null);
			//test info
			_view.Log(LogLevel.Info, this, "OnClickTest", 
				"Info Messages contain information on the current program state.", null);
			//test debug
			_view.Log(LogLevel.Debug, this, "OnClickTest", 
				"Debug Messages provide detailed debugging information.", null);
		}
		
		/// <summary>
		/// Execute some method.
		/// </summary>
		private void SomeMethod()
		{
			//now goto module of exception
			ThrowsAnExceptionMethod();
		}
		
		/// <summary>
		/// Method that throws an exception.
		/// </summary>
		private void ThrowsAnExceptionMethod()
		{
			throw new FileNotFoundException("Just a test");
		}
		#endregion
		
		#region Event handling
		
		/// <summary>
		/// Log empty line.
		/// </summary>
		private void OnClickEmpty(object sender, EventArgs e)
		{
			LogEmpty();
		}

		/// <summary>
		/// Log empty line und some test messages.
		/// </summary>
		private void OnClickTest(object sender, EventArgs e)
		{
			// A blank line goes first to separate the test block from earlier output.
			LogEmpty();
			LogTestMessages();
		}
		
		/// <summary>
		/// Show application contents (action not available yet).
		/// </summary>
		private void OnClickContents(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("Function not implemented!", "LogMenu.OnClickContents");
		}		
		
		/// <summary>
		/// Store current settings and (filter) properties in local xml file.
		/// </summary>
		private void OnClickSaveProps(object sender, EventArgs e)
		{
			_view.StoreProperties(true);
		}
		
		/// <summary>
		/// Restore current settings and (filter) properties from local xml file.
		/// </summary>
		private void OnClickLoadProps(object sender, EventArgs e)
		{
			_view.RestoreProperties(true);
		}
		
		/// <summary>
		/// Clear message buffer.
		/// </summary>
		private void OnClickClearBuffer(object sender, EventArgs e)
		{
			_view.ClearBuffer();
		}

		/// <summary>
		/// Clear log file.
		/// </summary>
		private void OnClickClearFile(object sender, EventArgs e)
		{
			_view.ClearFile();
		}
		
		/// <summary>
		/// Toggle the state to clear log file on startup.
		/// </summary>
		private void OnClickClearFileOnStartup(object sender, EventArgs e)
		{
			// Only the check mark changes here; the state is read back through ClearFileOnStartup.
			itemClearOnStart.Checked = !itemClearOnStart.Checked;
		}
		
		/// <summary>
		/// Display a font selection dialog.
		/// </summary>
		private void OnClickFont(object sender, EventArgs e)
		{
			FontDialog dialog = new FontDialog();
			// The dialog starts with the current font, so cancelling leaves it unchanged.
			dialog.Font = _view.Tab.TextFont;
			if (dialog.ShowDialog() == DialogResult.OK) 
			{
				_view.Tab.TextFont = dialog.Font;
				// The text is redrawn only when a new font is accepted.
				_view.Tab.Update();
			}
			dialog.Dispose();
		}
		
		/// <summary>
		/// Display a toolbar config dialog.
		/// </summary>
		private void OnClickToolBar(object sender, EventArgs e)
		{
			_view.ConfigureToolBar();
		}
		
		/// <summary>
		/// Display a forecolor selection dialog.
		/// </summary>
		private void OnClickForeground(object sender, EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			// The dialog starts with the current colour; only OK applies the choice.
			dialog.Color = _view.Tab.TextForeColor;
			if (dialog.ShowDialog() == DialogResult.OK) 
				_view.Tab.TextForeColor = dialog.Color;
			dialog.Dispose();
		}
		
		/// <summary>
		/// Display a backcolor selection dialog.
		/// </summary>
		private void OnClickBackground(object sender, EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.Color = _view.Tab.TextBackColor;
			if (dialog.ShowDialog() == DialogResult.OK) 
				_view.Tab.TextBackColor = dialog.Color;
			dialog.Dispose();
		}
		
		/// <summary>
		/// Display a buffer size selection dialog.
		/// </summary>
		private void OnClickBufferSize(object sender, EventArgs e)
		{
			// The settings dialog is loaded with the current line limits and reused on each call;
			// the view only takes the new values when the user confirms with OK.
			_settingsDialog.Set(_view.MinLines, _view.MaxLines);
			if (_settingsDialog.ShowDialog() == DialogResult.OK) 
			{
				_view.MinLines = _settingsDialog.MinLines;
				_view.MaxLines = _settingsDialog.MaxLines;
			}
		}
		
		/// <summary>
		/// Toggle the state to add log errors.
		/// </summary>
		private void OnClickToggleLogErrors(object sender, EventArgs e)
		{
			itemLogErrors.Checked = !itemLogErrors.Checked;
			// Level toggles call Update because they change which messages are shown.
			_view.Tab.Update();
		}

		/// <summary>
		/// Toggle the state to add log warnings.
		/// </summary>
		private void OnClickToggleLogWarnings(object sender, EventArgs e)
		{
			itemLogWarnings.Checked = !itemLogWarnings.Checked;
			_view.Tab.Update();
		}

		/// <summary>
		/// Toggle the state to add log info messages.
		/// </summary>
		private void OnClickToggleLogInfo(object sender, EventArgs e)
		{
			itemLogInfo.Checked = !itemLogInfo.Checked;
			_view.Tab.Update();
		}

		/// <summary>
		/// Toggle the state to add log debug messages.
		/// </summary>
		private void OnClickToggleLogDebug(object sender, EventArgs e)
		{
			itemLogDebug.Checked = !itemLogDebug.Checked;
			_view.Tab.Update();
		}

		/// <summary>
		/// Toggle the state to add log stacktraces.
		/// </summary>
		private void OnClickToggleStackTrace(object sender, EventArgs e)
		{
			itemLogStackTrace.Checked = !itemLogStackTrace.Checked;
			// Detail toggles only change what each line contains, so they call UpdateSize instead
			// of Update.
			_view.Tab.UpdateSize();
		}
		
		/// <summary>
		/// Toggle the state to add log timestamps.
		/// </summary>
		private void OnClickToggleTimeStamp(object sender, EventArgs e)
		{
			itemLogTimeStamp.Checked = !itemLogTimeStamp.Checked;
			_view.Tab.UpdateSize();
		}
		
		/// <summary>
		/// Toggle the state to add log context.
		/// </summary>
		private void OnClickToggleLogContext(object sender, EventArgs e)
		{
			itemLogContext.Checked = !itemLogContext.Checked;
			_view.Tab.UpdateSize();
		}
		
		/// <summary>
		/// Toggle the state to add log assembly.
		/// </summary>
		private void OnClickToggleLogAssembly(object sender, EventArgs e)
		{
			itemLogAssembly.Checked = !itemLogAssembly.Checked;
			_view.Tab.UpdateSize();
		}
		
		/// <summary>
		/// Toggle the state to add log namespace.
		/// </summary>
		private void OnClickToggleLogNamespace(object sender, EventArgs e)
		{
			itemLogNamespace.Checked = !itemLogNamespace.Checked;
			_view.Tab.UpdateSize();
		}
		
		/// <summary>
		/// Toggle the state to log into file.
		/// </summary>
		private void OnClickFileLogging(object sender, EventArgs e)
		{
			// The check mark shows what SetFileLogging returns rather than the requested state, so
			// a request the view turns down leaves the item showing the actual state.
			itemLogToFile.Checked = _view.SetFileLogging(!itemLogToFile.Checked, true); 
		}
		
		/// <summary>
		/// Toggle the state to log into console.
		/// </summary>
		private void OnClickConsoleLogging(object sender, EventArgs e)
		{
			// Console logging only flips the check mark; the view reads it through LogToConsole
			// and is not called here.
			itemLogToConsole.Checked = !itemLogToConsole.Checked;     
		}

		/// <summary>
		/// Clear the list view messages.
		/// </summary>
		internal void OnClickClearView(object sender, EventArgs e)
		{
			//clear messages
			_view.Tab.Clear();
		}
		
		/// <summary>
		/// Add a list page or change log target to view.
		/// </summary>
		internal void OnClickOpenView(object sender, EventArgs e)
		{
			// The name entry is cleared on every open so an earlier name is not offered again.
			_nameDialog.Entry = "";
			// The name dialog is reused across opens, so its fields are reset before each
			// ShowDialog.
			_nameDialog.ViewSelectable = !_view.Tab.LogToView;
			if (_nameDialog.ShowDialog() ==	DialogResult.OK)
			{
				// ViewSelectable is only true when the tab is not yet logging to the view. In that
				// case, leaving the list view unchecked turns view logging on instead of adding a
				// named online page.
				if (_nameDialog.ViewSelectable && !_nameDialog.ListViewChecked)	
				{
					_view.Tab.LogToView = true;
				}
				else
				{
					_view.Tab.AddOnlineView(_nameDialog.Entry);
				}
			}
		}
		
		/// <summary>
		/// Remove the current list page.
		/// </summary>
		internal void OnClickCloseView(object sender, EventArgs e)
		{
			_view.Tab.RemovePage();
		}
		
		/// <summary>
		/// Display filter edit dialog.
		/// </summary>
		internal void OnClickEdit(object sender, EventArgs e)
		{
			LogListPage item = _view.Tab.ListPage;
			// Without a current list page there are no filters to edit, so nothing is shown.
			if (item != null)
			{
				// The filter dialog gets the page messages before the edit dialog opens.
				_filterDialog.LogMessages = item.LogMessages;
				_editFilterDialog.Filters = item.Filters;
				_editFilterDialog.FilterBackColor = _view.Tab.TextBackColor;
				// The filters and the status bar filter status change only when the edit is
				// confirmed.
				if (_editFilterDialog.ShowDialog() == DialogResult.OK)
				{
					item.Filters = _editFilterDialog.Filters;
					bool state;
					string message;
					item.GetFilterStatus(out state,	out message);
					_view.StatusBar.SetFilterStatus(state, message);
				}
			}
		}

		/// <summary>
		/// Display a dialog to enter a new log file name. If the log file does not exist this
		/// file is stored at next time. An exisiting file is extended.
		/// </summary>
		private void OnClickSetLogFile(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = _msgBoxes[0].Caption;
			dlg.Filter = _msgBoxes[0].Text;
			dlg.FilterIndex = 1;
			// The dialog opens on the current log file's folder with its name preselected.
			string filePath = _view.LogFile;
			dlg.FileName = Path.GetFileName(filePath);
			dlg.InitialDirectory = Path.GetDirectoryName(filePath);
			// The file need not exist, so a new log file name can be chosen; it is created when
			// logging next writes to it.
			dlg.CheckFileExists = false; 
			dlg.AddExtension = true;
			// A name typed without an extension gets ".log" appended.
			dlg.DefaultExt = "log";
			dlg.Multiselect = false;
			DialogResult ret = dlg.ShowDialog();
			if (ret == DialogResult.OK) 
			{
				_view.LogFile = dlg.FileName;
			}
			dlg.Dispose();
		}
		
		/// <summary>
		/// Display a dialog to enter a Xml export file name.
		/// </summary>
		private void OnClickExport(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.InitialDirectory = _view.LogDirectory;
			dlg.Title = _msgBoxes[1].Caption;
			dlg.Filter = _msgBoxes[1].Text;
			dlg.FilterIndex = 1;
			dlg.CheckFileExists = false; 
			dlg.AddExtension = true;
			dlg.DefaultExt = "xml";
			if (dlg.ShowDialog() == DialogResult.OK) 
			{
				try
				{	
					// All messages held by the view are written to the chosen file.
					XmlFacade.Format(_view.LogMessages, dlg.FileName);
				}
				catch (Exception exc)
				{
					System.Windows.Forms.MessageBox.Show(exc.Message, _msgBoxes[1].Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			dlg.Dispose();
		}
		
		/// <summary>
		/// Display a dialog to enter a Xml import file name.
		/// </summary>
		private void OnClickImport(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.InitialDirectory = _view.LogDirectory;
			dlg.Title = _msgBoxes[2].Caption;
			dlg.Filter = _msgBoxes[2].Text;
			dlg.FilterIndex = 1;
			dlg.CheckFileExists = false; 
			dlg.AddExtension = true;
			dlg.DefaultExt = "xml";
			dlg.Multiselect = false;
			if (dlg.ShowDialog() == DialogResult.OK) 
			{
				// An imported file opens as an offline view beside the live pages.
				_view.Tab.AddOfflineView(dlg.FileName);
			}
			dlg.Dispose();
		}
		
		/// <summary>
		/// Toggle the log status between running and paused.
		/// </summary>
		internal void OnClickStatus(object sender, EventArgs e)
		{
			LStatus state;
			// Any state other than Paused, including Offline, switches to Paused; only Paused goes
			// back to Running.
			if (_view.Tab.LogStatus == LStatus.Paused)
				state = LStatus.Running;
			else // Running or Offline
				state = LStatus.Paused;
			// The tab and the status bar get the same value, so the status bar always matches the
			// tab state set here.
			_view.StatusBar.LogStatus = _view.Tab.LogStatus = state;
		}
		
		/// <summary>
		/// Display search modeless dialog.
		/// </summary>
		internal void OnClickSearch(object sender, EventArgs e)
		{
			// The search dialog is modeless, so logging and the menu stay usable while it is open.
			_searchDialog.Show();
		}
		#endregion
				
		#region Private data		
		/// <summary>
		/// The order is fixed by the icon indexes used in the constructor (0 = Import.ico through
		/// 14 = BufferSize.ico); inserting or reordering entries shifts the icons of every later
		/// menu item.
		/// </summary>
		private static readonly string[] ICONS = { "Import.ico", "Export.ico", "ClearLogfile.ico", 
												   "ClearBuffer.ico", "Clear.ico", "Open.ico", "Close.ico", 
												   "Edit.ico", "Find.ico", "Logfile.ico", "Configure.ico", 
												   "Font.ico", "Foreground.ico", "Background.ico", "BufferSize.ico" };
		/// <summary>
		/// Status images are static, so all instances share them and they are loaded once with the
		/// type.
		/// </summary>
		private static Image greenDot = IconLoader.LoadImage("GreenDot.ico");
		private static Image redDot = IconLoader.LoadImage("RedDot.ico");
		private static Image grayDot = IconLoader.LoadImage("GrayDot.ico");
		private IconMenuItem itemClearOnStart;
		private IconMenuItem itemLogToFile;
		private IconMenuItem itemLogToConsole;
		private IconMenuItem itemClearView;
		private IconMenuItem itemCloseView;
		private IconMenuItem itemEdit;
		private IconMenuItem itemSearch;
		private IconMenuItem itemStatus;
		private IconMenuItem itemLogErrors;
		private IconMenuItem itemLogWarnings;
		private IconMenuItem itemLogInfo;
		private IconMenuItem itemLogDebug;
		private IconMenuItem itemLogStackTrace;
		private IconMenuItem itemLogTimeStamp;
		private IconMenuItem itemLogContext;
		private IconMenuItem itemLogAssembly;
		private IconMenuItem itemLogNamespace;
		private LogView _view;
		private ContextMenu _pageMenu;
		private ContextMenu _openMenu;
		private ContextMenu _toolBarMenu;
		private FilterDialog _filterDialog;
		private EditFilterDialog _editFilterDialog;
		private SettingsDialog _settingsDialog;
		private NameDialog _nameDialog;
		private SearchDialog _searchDialog;
		private MessageBoxInfo[] _msgBoxes;
		#endregion
	}
}
