/*
 * Runs the page viewer's main window: each loaded page is shown as a tab in a TabControl kept
 * sorted by page number, and every menu command (open, save, export, print, copy, close, zoom,
 * settings) works on the selected tab or on all tabs. Files are loaded asynchronously through
 * PageUtil.LoadAsync with a LoaderInfo subclass. That subclass hands each finished page back to
 * the UI thread with BeginInvoke and clears the status bar's busy flag in Terminate. The commands
 * share several pieces of state. Persistent settings live in _props and travel in and out through
 * the ViewProperties property. Message boxes are reused from _boxes by the Box_ indices.
 * _statusBar.Busy keeps a new open, save or export from starting while a load is running. Most
 * commands lock on the view instance. The dialogs are created once in the constructor, reused by
 * every command and disposed together in Dispose.
 */
namespace Drareno.PageViewer {

	using System;
	using System.IO;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using Drareno.Applic;
	using Drareno.Serial;
	using Drareno.Controls;
	using Drareno.Drawing;
	using Drareno.Pages;
	using Drareno.PageViewer.View;
	using Drareno.Printing;
	using Drareno.Util;

	internal class PvMainView : ServiceView, IFormContainer, IMessageBoxContainer {

		/// <summary>
		/// Extends the base list with every dialog this view owns, including the save dialog's
		/// options dialog, the export dialog's scale dialog and the toolbar's configuration dialog.
		/// </summary>
		protected override ArrayList FormsList {
			get {
				ArrayList list = base.FormsList;
				list.Add (_saveDialog);
				list.Add (_saveDialog.OptionsDialog);
				list.Add (_exportDialog);
				list.Add (_exportDialog.ScaleDialog);
				list.Add (_pgPropsDialog);
				list.Add (_zoomDialog);
				list.Add (_settingsDialog);
				list.Add (_searchDialog);
				list.Add (_layoutDialog);
				list.Add (_archiveBrowser);
				list.Add (_aliasEditor);
				list.Add (_toolBar.ConfigDialog);
				return list;
			}
		}

		/// <summary>
		/// Appends all nine entries of _boxes to the base list of message boxes.
		/// </summary>
		protected override ArrayList MessageBoxList {
			get {
				ArrayList list = base.MessageBoxList;
				list.AddRange (_boxes);
				return list;
			}
		}
		
		/// <summary>
		/// The getter copies the live state into the base class's properties object: settings from
		/// _props, menu lengths and recent files, the properties dialog size, the toolbar state and
		/// the on-top flag. It expects that object to be a PageViewerProperties, the type
		/// CreateViewProperties returns.
		/// </summary>
		protected override ViewProperties ViewProperties {
			get {
				PageViewerProperties tmp = base.ViewProperties as PageViewerProperties;
				tmp.DrawContext   = _props.DrawContext;
				tmp.Options       = _props.Options;
				tmp.Layout        = _props.Layout;
				tmp.ImageSize     = _props.ImageSize;
				tmp.ExportDir     = _props.ExportDir;
				tmp.ExportFilter  = _props.ExportFilter;
				tmp.OpenFilter    = _props.OpenFilter;
				tmp.PageDir       = _props.PageDir;
				tmp.RepaintTimeout = _props.RepaintTimeout;
				tmp.MruLength     = _mainMenu.MruLength;
				tmp.MenuLength    = _mainMenu.MenuLength;
				tmp.RecentFiles   = _mainMenu.RecentFiles;
				tmp.DialogSize    = _pgPropsDialogSize;
				tmp.ToolBarStatus = _toolBar.Status;
				tmp.ToolBarDock   = _toolBar.Dock;
				tmp.AlwaysOnTop   = AlwaysOnTop;
				// RulerInfo is copied into the existing object with Set instead of sharing the
				// reference from _props.
				tmp.RulerInfo.Set (_props.RulerInfo);
				return tmp;
			}
			set {
				// A null value, or one of another type, is replaced by a fresh
				// PageViewerProperties, so every field below still receives a value.
				PageViewerProperties tmp = value as PageViewerProperties;
				if (tmp == null) {
					tmp = new PageViewerProperties ();
				}
				_props.DrawContext   = tmp.DrawContext;
				_props.Options       = tmp.Options;
				_props.Layout        = tmp.Layout;
				_props.ImageSize     = tmp.ImageSize;
				_props.ExportDir     = tmp.ExportDir;
				_props.ExportFilter  = tmp.ExportFilter;
				_props.OpenFilter    = tmp.OpenFilter;
				_props.PageDir       = tmp.PageDir;
				_props.RepaintTimeout = tmp.RepaintTimeout;
				_mainMenu.MruLength  = tmp.MruLength;
				_mainMenu.MenuLength = tmp.MenuLength;
				_mainMenu.RecentFiles = tmp.RecentFiles;
				_pgPropsDialogSize    = tmp.DialogSize;
				_toolBar.Status       = tmp.ToolBarStatus;
				_toolBar.Dock         = tmp.ToolBarDock;
				AlwaysOnTop          = tmp.AlwaysOnTop;
				// Runs after AlwaysOnTop has been assigned, so the menu's on-top handler sees the
				// restored value.
				_mainMenu.OnClickOnTop (null, null);
				_props.RulerInfo.Set (tmp.RulerInfo);
				// The base class receives the original value, after its fields have been spread
				// over _props, the menu and the toolbar.
				base.ViewProperties   = value;
			} // set
		}

		protected override string ServiceName {
			get {
				return "PageViewer";
			}
		}

		internal TabControl Tab {
			get {
				return _tab;
			}
		}

		internal PvMainMenu MainMenu {
			get {
				return _mainMenu;
			}
		}

		/// <summary>
		/// Setting a page that is not in the tab control is left to TabControl to handle.
		/// </summary>
		internal PvTabPage Selected {
			set {
				_tab.SelectedTab = value;
			}
			get {
				// while its last tab is removed, the tab control's selected index is past its pages
				return _tab.SelectedIndex < _tab.TabPages.Count ? _tab.SelectedTab as PvTabPage : null;
			}
		}

		/// <summary>
		/// Null when no tab is selected, for example after the last tab has been closed.
		/// </summary>
		internal IPage SelectedPage {
			get {
				PvTabPage tmp = Selected;
				if (tmp == null) {
					return null;
				}
				return tmp.Page;
			} // get
		}

		/// <summary>
		/// Write-only. The null check allows it to be set before the status bar exists, since the
		/// constructor creates the status bar only after the dialogs.
		/// </summary>
		bool Busy {
			set {
				if (_statusBar != null) {
					_statusBar.Busy = value;
				}
			}
		}

		/// <summary>
		/// An unset or empty directory falls back to the process's current directory. The setter
		/// stores the raw value, so an empty value keeps falling back on every read.
		/// </summary>
		internal string PageDir {
			get {
				string dir = _props.PageDir;
				if (dir == null || dir.Length < 1) {
					dir = Directory.GetCurrentDirectory ();
				}
				return dir;
			}
			set {
				_props.PageDir = value;
			}
		}

		/// <summary>
		/// Same fallback as PageDir: a null or empty export directory reads as the current
		/// directory.
		/// </summary>
		internal string ExportDir {
			get {
				string dir = _props.ExportDir;
				if (dir == null || dir.Length < 1) {
					dir = Directory.GetCurrentDirectory ();
				}
				return dir;
			}
			set {
				_props.ExportDir = value;
			}
		}

		/// <summary>
		/// Builds the settings, the print document, all dialogs and the message boxes first. It
		/// then lays out the tab control, menu, toolbar and status bar, and finally restores the
		/// saved properties. RestoreProperties must run after the menu and toolbar exist, because
		/// the ViewProperties setter writes into both.
		/// </summary>
		internal PvMainView (PageViewer model) : 
			base (model) {
			_props   = new  PageViewerProperties ();
			_printDoc = new PagePrintDocument ();
			_saveDialog  = new PageSaveDialog (this);
			_exportDialog = new ImageSaveDialog (this);
			_pgPropsDialog = new PagePropsDialog (this);
			_zoomDialog   = new ZoomFactorDialog ();
			_settingsDialog = new SettingsDialog (this);
			_searchDialog   = new SearchDialog (this);
			_layoutDialog   = new SourceLayoutDialog (this);
			_archiveBrowser = new ArchiveBrowser (this);
			_aliasEditor    = new AliasEditorDialog (this);
			// The array order must match the Box_ constants 0 to 8. Entry 0 is never shown as a
			// box: its Text holds the file filter and its Caption the title that
			// CreateOpenFileDialog puts on the open dialog.
			_boxes = new MessageBoxInfo[] {
				new MessageBoxInfo (
					this,
					"OpenFileDialog",
					"Xml File (*.xml)|*.xml" +
					"|Archive (*.zip)|*.zip" +
					"|HPGL Files (*.hpgl)|*.hpgl" + 
					"|All Files (*.*)|*.*",
					"Open Page(s)...",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				),
				new MessageBoxInfo (
					this,
					"LoadFromArchive",
					"Choose \"Yes\" to load all contained Pages,\n" +
					"or \"No\" to select Pages from the Archive.",
					"Load all Pages?",
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question
				),
				new MessageBoxInfo (
					this,
					"ClosePageDialog",
					"Really close Page(s) without saving?",
					"Close Page(s)...",
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Question
				),
				new MessageBoxInfo (
					this,
					"SaveToArchiveError",
					"Unable to save Page to Archive",
					"Save Page(s)...",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				),
				new MessageBoxInfo (
					this,
					"SaveToFileError",
					"Unable to save File",
					"Save Page(s)...",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				),
				new MessageBoxInfo (
					this,
					"CreateArchiveError",
					"Unable to create Archive",
					"Save Page(s)...",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				),
				new MessageBoxInfo (
					this,
					"CopyPageError",
					"Unable to copy Page",
					"Copy Page...",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				),
				new MessageBoxInfo (
					this,
					"ExportPageError",
					"Unable to export Page",
					"Export Page...",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				),
				new MessageBoxInfo (
					this,
					"ExportToArchiveError",
					"Unable to export Page to Archive",
					"Export Page(s)...",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error
				)
			};
			// Layout stays suspended on the tab control, the panel and the form until all children
			// are configured, which avoids repeated relayouts.
			_tab         = new TabControl   ();
			_statusBar   = new PlotStatusBar (this, true);
			Panel panel  = new Panel ();
			_tab.SuspendLayout ();
			panel.SuspendLayout ();
			SuspendLayout ();
			//
			// tabControl
			//
			_tab.Size       = new Size (586, 674);
			_tab.Alignment  = TabAlignment.Top;
			_tab.Dock = DockStyle.Fill;
			_tab.Multiline  = false;
			_tab.Appearance = TabAppearance.Normal;
			// All three events route to UpdateSelectedPage. Adding or removing a tab can change
			// which page is shown without a SelectedIndexChanged event, and the menu and status
			// bar must still follow the selection.
			_tab.SelectedIndexChanged += new EventHandler (OnSelectedIndexChanged);
			_tab.ControlAdded   += new ControlEventHandler (OnTabPagesChanged);
			_tab.ControlRemoved += new ControlEventHandler (OnTabPagesChanged);
			//
			// panel
			//
			panel.Dock = DockStyle.Fill;
			// Leaves a 4-pixel margin between the form edges and the tab control.
			panel.DockPadding.All = 4;
			panel.Name = "layoutPanel";
			panel.Size = new Size (592, 681);
			panel.Controls.Add (_tab);
			//
			// mainMenu
			//
			_mainMenu = new PvMainMenu (this, model);
			_mainMenu.ViewActive = false;
			_tab.ContextMenu = _mainMenu.TabMenu;
			//
			// toolBar
			//
			_toolBar = new Drareno.Controls.IconMenuToolBar (_mainMenu);
			_toolBar.ContextMenu = _mainMenu.ToolBarMenu;
			//
			// PvMainView
			//
			AutoScale         = false; 
			AutoScaleBaseSize = new Size (5, 13);
			MinimumSize       = new Size (320, 240);
			Icon              = Drareno.Icons.IconLoader.LoadIcon ("PageViewer.ico");
			Text              = "Lanlalio PageViewer";
			Name              = "PageViewer";
			ContextMenu       = _mainMenu.OpenMenu;
			Menu              = _mainMenu;
			// The fill panel is added first and the docked toolbar and status bar after it.
			// WinForms then reserves the toolbar and status bar edges before the panel takes the
			// remaining space.
			Controls.Add      (panel);
			Controls.Add      (_toolBar);
			Controls.Add      (_statusBar);
			_tab.ResumeLayout   (true);
			panel.ResumeLayout (true);
			ResumeLayout       (true);
			// Runs the size handler once by hand. It stores the client size only if the view is
			// already visible.
			OnSizeChanged (null);
			RestoreProperties ();
			RegisterInBar ();
			// Shows the current printer of the print document in the status bar from the start.
			UpdatePrinter ();
		} // PvMainView ()

		// Page management:

		public void Add (IPage page) {
			// New pages use the default format options from the settings and start out dirty.
			AddPage (page, _props.Options, true);
		} // Add ()

		/// <summary>
		/// Does nothing when the same page object is already shown. A page number of zero or below
		/// is replaced by a generated number. The page's draw context is overwritten with the
		/// current settings. The new tab is placed before the first tab with a larger page number.
		/// For tabs numbered 2, 5 and 9, a page 7 lands at index 2 before 9, while a page 12 or
		/// another page 9 is appended at the end.
		/// </summary>
		public void AddPage (IPageRef pr, XmlFormatOptions options, bool dirty) {
			IPage page = pr.Page;
			if (Lookup (page) < 0) {
				if (page.PageNumber <= 0) {
					page.PageNumber = PageViewer.GeneratePageNumber ();
				}
				page.DrawContext.Set (_props.DrawContext);
				PvTabPage tab = new PvTabPage (this, page, _props);
				tab.Dirty         = dirty;
				tab.FormatOptions = options;
				// keep the tabs sorted by page number:
				ArrayList list = new ArrayList (_tab.TabPages);
				bool inserted = false;
				for (int i = 0; i < list.Count && !inserted; i++) {
					PvTabPage tmp = list[i] as PvTabPage;
					if (page.PageNumber < tmp.Page.PageNumber) {
						list.Insert (i, tab);
						inserted = true;
					}
				}
				if (inserted) {
					_tab.SuspendLayout ();
					// Clearing and re-adding fires ControlRemoved and ControlAdded for each tab,
					// and each event runs UpdateSelectedPage.
					_tab.TabPages.Clear ();
					_tab.TabPages.AddRange ((TabPage[]) list.ToArray (typeof (TabPage)));
					_tab.ResumeLayout (true);
				}
				else {
					_tab.TabPages.Add (tab);
				}
				// The new or inserted tab becomes the selected one, and the menu is enabled as
				// soon as at least one tab exists.
				_tab.SelectedTab = tab;
				_mainMenu.ViewActive = _tab.TabPages.Count > 0;
			}
		} // AddPage ()

		/// <summary>
		/// Removes and disposes the tab that shows this exact page object. An unknown page is
		/// ignored.
		/// </summary>
		public void Remove (IPage page) {
			int index = Lookup (page);
			if (index >= 0) {
				TabPage tab = _tab.TabPages[index];
				_tab.TabPages.RemoveAt (index);
				tab.Dispose ();
				_mainMenu.ViewActive = _tab.TabPages.Count > 0;
			}
		} // Remove ()

		/// <summary>
		/// Walks from the last index down to zero, so removing a tab never shifts the indices still
		/// to be visited. With no tabs, nothing changes and the menu state stays as it was.
		/// </summary>
		public void RemoveAll () {
			if (_tab.TabPages.Count > 0) {
				for (int i = _tab.TabPages.Count - 1; i >= 0; i--) {
					TabPage tab = _tab.TabPages[i];
					_tab.TabPages.RemoveAt (i);
					tab.Dispose ();
				}
				_mainMenu.ViewActive = false;
			}
		} // RemoveAll ()

		public void Select (IPage page) {
			int index = Lookup (page);
			if (index >= 0) {
				_tab.SelectedIndex = index;
			}
		} // Select ()

		/// <summary>
		/// Linear search by reference: == on an interface type compares identity, so two different
		/// page objects with equal content are distinct. Returns -1 when the page is not found.
		/// </summary>
		int Lookup (IPage page) {
			for (int i = 0; i < _tab.TabPages.Count; i++) {
				PvTabPage tab = _tab.TabPages[i] as PvTabPage;
				if (tab.Page == page) {
					return i;
				}
			}
			return -1;
		} // Lookup ()

		// IDrarenoTextResourceContainer member:

		public override void RestoreTextResource () {
			// Refreshes the printer name in the status bar after the base class has restored the
			// text resources.
			base.RestoreTextResource ();
			UpdatePrinter ();
		} // RestoreTextResource ()

		// From Form:

		protected override void Dispose (bool disposing) {
			base.Dispose (disposing);
			// The first call disposes and nulls every dialog. Because _saveDialog is then null, a
			// later call only runs the base Dispose.
			if (_saveDialog != null) {
			//
			// Dispose forms & dialogs too
			//
				_saveDialog.Dispose ();
				_saveDialog = null;
				_exportDialog.Dispose ();
				_exportDialog = null;
				_pgPropsDialog.Dispose ();
				_pgPropsDialog = null;
				_zoomDialog.Dispose ();
				_zoomDialog = null;
				_settingsDialog.Dispose ();
				_settingsDialog = null;
				_searchDialog.Dispose ();
				_searchDialog = null;
				_layoutDialog.Dispose ();
				_layoutDialog = null;
				_archiveBrowser.Dispose ();
				_archiveBrowser = null;
				_aliasEditor.Dispose ();
				_aliasEditor = null;
			}
		} // Dispose ()

		// Message overrides:

		protected override ViewProperties CreateViewProperties () {
			return new PageViewerProperties ();
		} // CreateViewProperties

		protected override void OnLanguageChanged () {
			_toolBar.UpdateText ();
		} // OnLanguageChanged ()

		protected override void OnClosing (CancelEventArgs args) {
			// Closing only hides the window. Cancel is set before the base handler runs, so the
			// form stays alive and can be shown again with its tabs intact.
			ViewVisible = false;
			args.Cancel = true;
			base.OnClosing (args);
		} // OnClosing ()

		protected override void OnVisibleChanged (EventArgs args) {
			// Restores the stored client size each time the window becomes visible.
			if (Visible) {
				RestoreClientSize ();
			}
			base.OnVisibleChanged (args);
		} // OnVisibleChanged

		protected override void OnSizeChanged (EventArgs args) {
			// The size is stored only while the view is visible, so resizes that happen while it
			// is hidden do not overwrite the saved size.
			if (ViewVisible) {
				StoreClientSize ();
			}
			base.OnSizeChanged (args);
		} // OnSizeChanged

		protected override void OnMouseWheel (MouseEventArgs e) {
			// Forwards the wheel to the selected page's image panel, which need not have focus.
			// With no tab, only the base handler runs.
			PvTabPage tmp = Selected;
			if (tmp != null) {
				tmp.ImagePanel.SendMouseWheelEvent (e);
			}
			base.OnMouseWheel (e);
		} // OnMouseWheel ()

		// Private member:

		void OnSelectedIndexChanged (object sender, EventArgs e) {
			UpdateSelectedPage ();
		} // OnSelectedIndexChanged ()

		void OnTabPagesChanged (object sender, ControlEventArgs e) {
			UpdateSelectedPage ();
		} // OnTabPagesChanged ()

		/// <summary>
		/// When the selection moves to another tab, the previous page's source layout is updated
		/// before the new page is taken over. The menu, status bar and search dialog are then
		/// attached to the new page's image panel and source box. With no selection, the menu and
		/// status bar are detached, but the search dialog keeps its last text box.
		/// </summary>
		internal void UpdateSelectedPage () {
			if (_selectedPage != null && _selectedPage != Selected) {
				_selectedPage.UpdateSourceLayout ();
			}
			_selectedPage = Selected;
			if (_selectedPage != null) {
				PvImagePanel panel = _selectedPage.ImagePanel;
				_mainMenu.Selected     = panel;
				_statusBar.Subject     = panel;
				_searchDialog.SearchTextBox  = _selectedPage.SourceBox;
				_selectedPage.UpdateSourceLayout ();
				_mainMenu.ShowSource   = _selectedPage.ShowSource;
			}
			else {
				_mainMenu.Selected = null;
				_statusBar.Subject = null;
			}	
		} // UpdateSelectedPage ()

		internal void UpdatePrinter () {
			_statusBar.PrinterName = _printDoc.PrinterSettings.PrinterName;
		} // UpdatePrinter ()

		internal void UpdateZoom (double zoom) {
			_statusBar.ScaleFactor = zoom;
		} // UpdateZoom ()

		internal void UpdateMousePos (double x, double y, bool blocking) {
			// Positions arrive in millimetres and are shown in inches unless the rulers are
			// metric. For example, 50.8 mm becomes 2.0 in.
			if (!_props.RulerInfo.Metric) {
			// convert from mm to inch:
				x = x / 25.4;
				y = y / 25.4;
			}
			_statusBar.UpdateMousePos (x, y, blocking);
		} // UpdateMousePos ()

		internal void SelectPrinter () {
			// The status bar is refreshed only when the printer selection reports a change.
			if (_printDoc.SelectPrinter ()) {
				lock (this) {
					UpdatePrinter ();
				}
			}
		} // SelectPrinter ()

		/// <summary>
		/// Assigns the page to the shared print document only for this one print and clears it
		/// afterwards. This keeps a later PrintAll or preview from picking up a stale single page.
		/// </summary>
		internal void PrintPage () {
			PvTabPage tmp = Selected;
			if (tmp != null) {
				lock (this) {
					_printDoc.Page = tmp.Page;
					_printDoc.SafePrint ();
					_printDoc.Page = null;
				}
			}
		} // PrintPage ()

		/// <summary>
		/// Prints every open tab, in tab order, through a PageList built over the tab control. The
		/// list is cleared again after printing.
		/// </summary>
		internal void PrintAll () {
			lock (this) {
				_printDoc.PageList = new PageEnumerable (_tab);
				_printDoc.SafePrint ();
				_printDoc.PageList = null;
			}
		} // PrintAll ()

		/// <summary>
		/// Uses a fresh preview dialog for each call, disposes it after it closes, and then
		/// detaches the page from the shared document.
		/// </summary>
		internal void PreviewPage () {
			PvTabPage tmp = Selected;
			if (tmp != null) {
				lock (this) {
					PrintPreviewDialog dlg = new PrintPreviewDialog ();
					dlg.Document = _printDoc;
					_printDoc.Page = tmp.Page;
					ShowDialog (dlg);
					dlg.Dispose ();
					_printDoc.Page = null;
				}
			}
		} // PreviewPage ()

		internal void PreviewAll () {
			lock (this) {
				PrintPreviewDialog dlg = new PrintPreviewDialog ();
				dlg.Document = _printDoc;
				_printDoc.PageList = new PageEnumerable (_tab);
				ShowDialog (dlg);
				dlg.Dispose ();
				_printDoc.PageList = null;		
			}
		} // PreviewAll ()

		/// <summary>
		/// Builds the open dialog from the Box_OpenFile entry's caption and filter. It starts in
		/// PageDir and preselects the filter the user chose last time. Several files may be
		/// selected.
		/// </summary>
		OpenFileDialog CreateOpenFileDialog () {
			OpenFileDialog dlg = new OpenFileDialog ();
			dlg.InitialDirectory = PageDir;
			dlg.DefaultExt       = FileUtil.PAGE_EXT;
			dlg.Multiselect      = true;
			dlg.Title            = _boxes[Box_OpenFile].Caption;
			dlg.Filter           = _boxes[Box_OpenFile].Text;
			dlg.FilterIndex      = _props.OpenFilter;
			dlg.CheckFileExists  = true;
			dlg.RestoreDirectory = false;
			return dlg;
		} // CreateOpenFileDialog ()

		internal void Open () {
			OpenFileDialog dlg = CreateOpenFileDialog ();
			// The chosen filter index is remembered only when the dialog is confirmed.
			if (ShowDialog (dlg) == DialogResult.OK) {
				_props.OpenFilter = dlg.FilterIndex;
				Open (dlg.FileNames);
			}
			dlg.Dispose ();
		} // Open ()

		internal void Open (string file) {
			Open (new string[] {file});
		} // Open ()

		/// <summary>
		/// Ignored while a load is still running. If any file is an archive, the user chooses: Yes
		/// loads everything, No opens the archive browser to pick entries, and Cancel in either
		/// step aborts before anything is loaded. Busy is set before loading starts, and
		/// LoadPageInfo.Terminate clears it. The first file's directory becomes the new PageDir,
		/// and every file is added to the recent list.
		/// </summary>
		internal void Open (string[] files) {
			if (!_statusBar.Busy) {
				lock (this) {
					// Sorted numerically so that the pages load in numeric file order.
					files = FileUtil.SortNumerically (files);
					if (FileUtil.ArchiveIncluded (files)) {
						DialogResult result = _boxes[Box_LoadFromArchive].Show ();
						if (result == DialogResult.Cancel) {
							return;
						}
						if (result == DialogResult.No) {
							_archiveBrowser.Entries = PageUtil.List (files);
							result = ShowDialog (_archiveBrowser);
							if (result == DialogResult.Cancel) {
								return;
							}
							files = _archiveBrowser.SelectedEntries;
						}
					}
					_statusBar.Busy = true;
					PageUtil.LoadAsync (files, new LoadPageInfo (this, _props.Options, _props.DrawContext));
					if (files.Length > 0) {
						PageDir = FileUtil.GetDirectoryName (files[0]);
					}
					foreach (string file in files) {
						_mainMenu.AddRecentFile (file);
					}
				} // lock
			}
		} // Open ()

		/// <summary>
		/// Repeats the open dialog until something is loaded or the dialog itself is cancelled.
		/// Cancelling the archive question, or closing the archive browser without OK, leads back
		/// to the file dialog instead of leaving. Yes loads every entry of the chosen files into a
		/// new container.
		/// </summary>
		internal void OpenContainer () {
			if (!_statusBar.Busy) {
				lock (this) {
					OpenFileDialog dlg = CreateOpenFileDialog ();
					do {
						DialogResult result = ShowDialog (dlg);
						if (result != DialogResult.OK) {
							break;
						}
						_props.OpenFilter = dlg.FilterIndex;
						string[] files    = dlg.FileNames;
						if (FileUtil.ArchiveIncluded (files)) {
							result = _boxes[Box_LoadFromArchive].Show ();
							if (result == DialogResult.Yes) {
								OpenContainedPages (PageUtil.List (files));
								break;
							}
							if (result == DialogResult.No) {
								_archiveBrowser.Entries = PageUtil.List (files);
								result = ShowDialog (_archiveBrowser);
								if (result == DialogResult.OK) {
									OpenContainedPages (_archiveBrowser.SelectedEntries);
									break;
								}
							}
						}
						else {
							OpenContainedPages (files);
							break;
						}
					}
					while (true);
					dlg.Dispose ();
				} // lock
			}
		} // OpenContainer ()

		/// <summary>
		/// Creates a container page with a fresh number and shows it as a new, dirty tab. It then
		/// loads the files asynchronously with LoadContainerInfo, which routes each loaded page
		/// into this container instead of a tab of its own. The first file's directory becomes
		/// PageDir, and every file is added to the recent list.
		/// </summary>
		void OpenContainedPages (string[] fileNames) {
			_currentContainer = new ContainerPage ();
			_currentContainer.PageNumber = PageViewer.GeneratePageNumber ();
			Add (_currentContainer);
			string[] files = FileUtil.SortNumerically (fileNames, ContainerPage.MaxPageCount);
			_statusBar.Busy = true;
			PageUtil.LoadAsync (files, new LoadContainerInfo (this, _props.Options, _props.DrawContext));
			if (fileNames.Length > 0) {
				PageDir = FileUtil.GetDirectoryName (files[0]);
			}
			foreach (string file in files) {
				_mainMenu.AddRecentFile (file);
			}
		} // OpenContainedPages ()

		/// <summary>
		/// Adds the page to the container opened last; pages that arrive when there is no container
		/// are dropped. The options and dirty arguments exist only to match AddPageHandler and are
		/// ignored.
		/// </summary>
		void AddPageToContainer (IPageRef pr, XmlFormatOptions opt, bool dirty) {
			if (_currentContainer != null) {
				_currentContainer.Add (pr.Page);
			}
		} // AddPageToContainer ()

		internal void AddRecentFile (string fileName) {
			_mainMenu.AddRecentFile (fileName);
		} // AddRecentFile ()

		internal DialogResult ShowSaveDialog (SaveDialog dialog) {
			// TopMost is switched off while the save dialog is open and then set back to the
			// AlwaysOnTop setting.
			TopMost = false;
			DialogResult result = dialog.ShowSaveDialog ();
			TopMost = AlwaysOnTop;
			return result;
		} // ShowSaveDialog ()

		/// <summary>
		/// Saves the selected page either as an entry in an archive or as a plain file. The dialog
		/// starts with the tab's last format options, and the options confirmed by the user are
		/// stored back on the tab. On success, the tab is marked clean and the file is added to the
		/// recent list, as "archive@entry" for archives. Failures are reported through a message
		/// box. The window is activated again even when the dialog was cancelled.
		/// </summary>
		internal void Save () {
			PvTabPage tab = Selected;
			if (!_statusBar.Busy && tab != null) {
				lock (this) {
					IPage page = tab.Page;
					_saveDialog.DefaultDir = PageDir;
					_saveDialog.DefaultOptions = _props.Options;
					_saveDialog.Page = page;
					_saveDialog.Options = tab.FormatOptions;
					DialogResult result = ShowSaveDialog (_saveDialog);
					if (result == DialogResult.OK) {
						// remember options used:
						tab.FormatOptions = _saveDialog.Options;
						// no need to check whether user wants a container,
						// but this seems to be more consistent:
						if (_saveDialog.Archive) {
							string archiveName = _saveDialog.ArchiveName;
							string entryName   = PageArchive.ExtractFileName (
								_saveDialog.FileName,
								FileUtil.PAGE_EXT
							);
							PageArchive archive = new PageArchive (archiveName);
							bool success = archive.IsValid;
							if (success) {
								success = archive.Save (page, entryName, tab.FormatOptions);
								if (success) {
									tab.Dirty = false;
									_mainMenu.AddRecentFile (archiveName + "@" + entryName);
								}
							}
							// Close is called first, so the archive is closed even when the save
							// failed; putting success first would skip Close through
							// short-circuiting. Either failure marks the whole operation as
							// failed.
							success = archive.Close () && success;
							if (!success) {
								// The box text gets the target appended only for this one display
								// and is then restored, so the next error starts from the plain
								// text again.
								string tmpText = _boxes[Box_SaveToArchive].Text;
								_boxes[Box_SaveToArchive].Text =
									_boxes[Box_SaveToArchive].Text + ": " +
									archiveName  + "@" +
									entryName;
								_boxes[Box_SaveToArchive].Show ();
								_boxes[Box_SaveToArchive].Text = tmpText;
							}
						}
						else {
							string fileName = _saveDialog.FileName;
							bool success = PageUtil.Save (page, fileName, tab.FormatOptions);
							if (!success) {
								string tmpText = _boxes[Box_SaveToFile].Text;
								_boxes[Box_SaveToFile].Text =
									_boxes[Box_SaveToFile].Text + ": " +
									fileName;
								_boxes[Box_SaveToFile].Show ();
								_boxes[Box_SaveToFile].Text = tmpText;
							}
							else {
								tab.Dirty = false;
								_mainMenu.AddRecentFile (fileName);
							}
						}
						// PageDir follows the chosen file even when saving failed.
						PageDir = FileUtil.GetDirectoryName (_saveDialog.FileName);
						UpdateSelectedPage ();
						tab.InvalidateView ();
					}
					Activate ();
				} // lock
			}
		} // Save ()

		/// <summary>
		/// Saves every tab into one archive or one directory with the dialog's options. Each page's
		/// entry or file name comes from its DefaultFileName. For each page, the overwrite prompt
		/// decides: Yes saves it, No skips it, and Cancel stops at that page, leaving the rest
		/// unsaved. Individual failures get their own box and leave the tab dirty.
		/// </summary>
		internal void SaveAll () {
			if (!_statusBar.Busy && Selected != null) {
				lock (this) {
					_saveDialog.DefaultDir     = PageDir;
					_saveDialog.DefaultOptions = _props.Options;
					_saveDialog.Options        = _props.Options;
					_saveDialog.Tab            = _tab;
					DialogResult result = ShowSaveDialog (_saveDialog);
					if (result == DialogResult.OK) {
			// no longer necessary to check whether user wants an archive,
			// but now this is more consistent with the other save methods:
						if (_saveDialog.Archive) {
							string archiveName = _saveDialog.ArchiveName;
							PageArchive archive = new PageArchive (archiveName);
							bool success = archive.IsValid;
							if (success) {
								foreach (PvTabPage tab in  _tab.TabPages) {
									IPage page = tab.Page;
									string entryName = PageArchive.ExtractFileName (
										page.DefaultFileName,
										FileUtil.PAGE_EXT
									);
									result = _saveDialog.ConfirmOverwrite (
										entryName,
										archive.IsContained (entryName)
									);
									if (result == DialogResult.Yes) {
										success = archive.Save (page, entryName, _saveDialog.Options);
										if (!success) {
											string tmpText = _boxes[Box_SaveToArchive].Text;
											_boxes[Box_SaveToArchive].Text =
												_boxes[Box_SaveToArchive].Text + ": " +
												archiveName  + "@" + entryName;
											_boxes[Box_SaveToArchive].Show ();
											_boxes[Box_SaveToArchive].Text = tmpText;
										}
										else {
											tab.Dirty = false;
											_mainMenu.AddRecentFile (archiveName + "@" + entryName);
										}
									}
									else if (result == DialogResult.Cancel) {
										break;
									}
								}
								// success is overwritten by the result of Close, so the
								// create-archive box below reports only an invalid archive or a
								// failed Close. Failures of single entries were already shown
								// inside the loop.
								success = archive.Close ();
								PageDir = FileUtil.GetDirectoryName (archiveName);
								UpdateSelectedPage ();
							}
							if (!success) {
								string tmpText = _boxes[Box_CreateArchive].Text;
								_boxes[Box_CreateArchive].Text =
									_boxes[Box_CreateArchive].Text + ": " +
									archive;
								_boxes[Box_CreateArchive].Show ();
								_boxes[Box_CreateArchive].Text = tmpText;
							}
							Selected.InvalidateView ();
						} // if (_saveDialog.Archive
						else {
							// In directory mode, the dialog's file name is used as the target
							// directory, and each page file is written as directory, separator and
							// name.
							string directory    = _saveDialog.FileName;
							result = _saveDialog.ConfirmCreate (directory);
							if (result == DialogResult.Yes) {
								foreach (PvTabPage tab in  _tab.TabPages) {
									IPage page       = tab.Page;
									string fileName  = PageArchive.ExtractFileName (page.DefaultFileName, FileUtil.PAGE_EXT);
									fileName = directory + Path.DirectorySeparatorChar + fileName;
									result = _saveDialog.ConfirmOverwrite (fileName, false);
									if (result == DialogResult.Yes) {
										bool success = PageUtil.Save (page, fileName, _saveDialog.Options);
										if (!success) {
											string tmpText = _boxes[Box_SaveToFile].Text;
											_boxes[Box_SaveToFile].Text =
												_boxes[Box_SaveToFile].Text + ": " +
												fileName;
											_boxes[Box_SaveToFile].Show ();
											_boxes[Box_SaveToFile].Text = tmpText;
										}
										else {
											tab.Dirty = false;
											_mainMenu.AddRecentFile (fileName);
										}
									}
									else if (result == DialogResult.Cancel) {
										break;
									}
								}
								PageDir = directory;
								UpdateSelectedPage ();
								Selected.InvalidateView ();
							}
						}
					}
					Activate ();
				} // lock
			}
		} // SaveAll ()

		/// <summary>
		/// Exports the selected page as an image at the resolution chosen in the scale dialog and
		/// in the panel's current rotation. The export goes either into an archive entry or into a
		/// file. Exceptions during the export are logged instead of being passed on, and the export
		/// directory and filter are remembered afterwards either way.
		/// </summary>
		internal void Export () {
			PvTabPage tab = Selected;
			if (!_statusBar.Busy && tab != null) {
				lock (this) {
					IPage page = tab.Page;
					_exportDialog.DefaultDir = ExportDir;
					_exportDialog.Page       = page;
					_exportDialog.FilterIndex = _props.ExportFilter;
					// to control the scale resolution
					_exportDialog.InitImageSize (page, _props.ImageSize);
					DialogResult result = ShowSaveDialog (_exportDialog);
					if (result == DialogResult.OK) {
						Size scale = _exportDialog.ScaleDialog.Resolution;
						// scale values are "normal" => doesn't matter whether landscape or portrait:
						if (page.PaperInfo.Portrait) {
							_props.ImageSize = scale.Width;
						}
						else {
							_props.ImageSize = scale.Height;
						}
						try {
							if (_exportDialog.Archive) {
								string archiveName = _exportDialog.ArchiveName;
								// The entry name is derived with a .gif default and then given the
								// extension of the format picked in the dialog.
								string entryName   = PageArchive.ExtractFileName (
									_exportDialog.FileName, ".gif");
									 // no need to set FileFilter in this case...
								entryName = Path.ChangeExtension (entryName, _exportDialog.FileExtension);
								PageArchive archive = new PageArchive (archiveName);
								bool success = archive.IsValid;
								if (success) {
									success = archive.Export (page, entryName, scale, tab.ImagePanel.Rotation);
								}
								success = archive.Close () && success;
								if (!success) {
									string tmpText = _boxes[Box_ExportToArchive].Text;
									_boxes[Box_ExportToArchive].Text =
										_boxes[Box_ExportToArchive].Text + ": " +
										archiveName  + "@" + entryName;
									_boxes[Box_ExportToArchive].Show ();
									_boxes[Box_ExportToArchive].Text = tmpText;
								}
							}
							else {
								string fileName    = _exportDialog.FileName;
								bool success = PageUtil.Export (page, fileName, scale, tab.ImagePanel.Rotation);
								if (!success) {
									string tmpText = _boxes[Box_ExportPage].Text;
									_boxes[Box_ExportPage].Text =
										_boxes[Box_ExportPage].Text + ": " +
										fileName;
									_boxes[Box_ExportPage].Show ();
									_boxes[Box_ExportPage].Text = tmpText;
								}
							}
						}
						catch (Exception ex) {
							Drareno.Services.Logger.LogError (this, "Export", "", ex);
						}
						ExportDir = FileUtil.GetDirectoryName (_exportDialog.FileName);
						_props.ExportFilter = _exportDialog.FilterIndex;
						UpdateSelectedPage ();
						tab.InvalidateView ();
					} // if (result == DialogResult.OK)
					Activate ();
				} // lock
			}
		} // Export ()

		/// <summary>
		/// Exports every tab with one shared resolution and each tab's own rotation. The resolution
		/// dialog is seeded from the selected page. Yes, No and Cancel on each overwrite prompt
		/// behave as in SaveAll. The directory that ends up in ExportDir is the archive's directory
		/// or the chosen target directory.
		/// </summary>
		internal void ExportAll () {
			if (!_statusBar.Busy && Selected != null) {
				lock (this) {
					_exportDialog.DefaultDir = PageDir;
					_exportDialog.Tab        = _tab;
					// to control the scale resolution
					_exportDialog.InitImageSize (SelectedPage, _props.ImageSize);
					DialogResult result = ShowSaveDialog (_exportDialog);
					if (result == DialogResult.OK) {
						if (_exportDialog.Archive) {
							string archiveName = _exportDialog.ArchiveName;
							PageArchive archive = new PageArchive (archiveName);
							bool success = archive.IsValid;
							if (success) {
	 		// control overwrite manually because all Page scales can be different:
								foreach (PvTabPage tab in _tab.TabPages) {
									IPage   page  = tab.Page;
									string entryName  = PageArchive.ExtractFileName (page.DefaultFileName, ".gif");
 									entryName = Path.ChangeExtension (entryName, _exportDialog.FileExtension);
									result = _exportDialog.ConfirmOverwrite (
										entryName,
										archive.IsContained (entryName)
									);
									if (result == DialogResult.Yes) {
										success = archive.Export (
											page, entryName, 
											_exportDialog.ScaleDialog.Resolution,
											tab.ImagePanel.Rotation
										);
										if (!success) {
											string tmpText = _boxes[Box_SaveToArchive].Text;
											_boxes[Box_SaveToArchive].Text =
												_boxes[Box_SaveToArchive].Text + ": " +
												archiveName  + "@" + entryName;
											_boxes[Box_SaveToArchive].Show ();
											_boxes[Box_SaveToArchive].Text = tmpText;
										}
									}
									else if (result == DialogResult.Cancel) {
										break;
									}
								}
								// As in SaveAll, the result of Close replaces success, so the
								// create-archive box covers only an invalid archive or a failed
								// Close.
								success = archive.Close ();
								ExportDir = FileUtil.GetDirectoryName (archiveName);
								UpdateSelectedPage ();
							}
							if (!success) {
								string tmpText = _boxes[Box_CreateArchive].Text;
								_boxes[Box_CreateArchive].Text =
									_boxes[Box_CreateArchive].Text + ": " +
									archive;
								_boxes[Box_CreateArchive].Show ();
								_boxes[Box_CreateArchive].Text = tmpText;
							}
							Selected.InvalidateView ();
						}
						else {
							string directory    = _exportDialog.FileName;
							result = _exportDialog.ConfirmCreate (directory);
							if (result == DialogResult.Yes) {
								foreach (PvTabPage tab in _tab.TabPages) {
									IPage page = tab.Page;
									string fileName = PageArchive.ExtractFileName (page.DefaultFileName, ".gif");
									fileName = directory + Path.DirectorySeparatorChar + Path.ChangeExtension (fileName, _exportDialog.FileExtension);
									result = _exportDialog.ConfirmOverwrite (fileName, false);
									if (result == DialogResult.Yes) {
										bool success = PageUtil.Export (page, fileName, 
											_exportDialog.ScaleDialog.Resolution, tab.ImagePanel.Rotation);
										if (!success) {
											string tmpText = _boxes[Box_SaveToFile].Text;
											_boxes[Box_SaveToFile].Text =
												_boxes[Box_SaveToFile].Text + ": " +
												fileName;
											_boxes[Box_SaveToFile].Show ();
											_boxes[Box_SaveToFile].Text = tmpText;
										}
									}
									else if (result == DialogResult.Cancel) {
										break;
									}
								}
								ExportDir = directory;
								UpdateSelectedPage ();
								Selected.InvalidateView ();
							}
						}
					}
					Activate ();
				} // lock
			}
		} // ExportAll ()

		/// <summary>
		/// Exports what the image panel currently renders. The resolution is seeded from the
		/// panel's present image size, and the bitmap is produced by the panel itself instead of
		/// being re-rendered from the page. The dialog is shown without the TopMost toggle of
		/// ShowSaveDialog. Directory and filter are stored only when the whole export completes
		/// without an exception.
		/// </summary>
		internal void ExportSnapshot () {
			PvTabPage tab = Selected;
			if (!_statusBar.Busy && tab != null) {
				lock (this) {
					IPage page = tab.Page;
					_exportDialog.DefaultDir = ExportDir;
					_exportDialog.Page       = page;
					_exportDialog.FilterIndex = _props.ExportFilter;
					_exportDialog.ScaleDialog.Resolution = tab.ImagePanel.ImageSize;
					DialogResult result = _exportDialog.ShowSaveDialog ();
					if (result == DialogResult.OK) {
						try {
							Bitmap bm = tab.ImagePanel.Export (_exportDialog.ScaleDialog.Resolution);
							if (_exportDialog.Archive) {
								string archiveName = _exportDialog.ArchiveName;
								string entryName   = PageArchive.ExtractFileName (
										_exportDialog.FileName, ".gif"
								); 
								// extract file name: no need to set FileFilter here
								entryName = Path.ChangeExtension (entryName, _exportDialog.FileExtension);
								PageArchive archive = new PageArchive (archiveName);
								bool success = archive.IsValid;
								if (success) {
									success = archive.Export (bm, entryName);
								}
								success = archive.Close () && success;
								if (!success) {
									string tmpText = _boxes[Box_ExportToArchive].Text;
									_boxes[Box_ExportToArchive].Text =
										_boxes[Box_ExportToArchive].Text + ": " +
										archiveName  + "@" + entryName;
									_boxes[Box_ExportToArchive].Show ();
									_boxes[Box_ExportToArchive].Text = tmpText;
								}
							}
							else {
								string fileName    = _exportDialog.FileName;
								bool success = PageUtil.Export (bm, fileName);
								if (!success) {
									string tmpText = _boxes[Box_ExportPage].Text;
									_boxes[Box_ExportPage].Text =
										_boxes[Box_ExportPage].Text + ": " +
										fileName;
									_boxes[Box_ExportPage].Show ();
									_boxes[Box_ExportPage].Text = tmpText;
								}
							}
							bm.Dispose ();
							ExportDir = FileUtil.GetDirectoryName (_exportDialog.FileName);
							_props.ExportFilter = _exportDialog.FilterIndex;
							UpdateSelectedPage ();
							tab.InvalidateView ();
						}
						catch (Exception e) {
							Drareno.Services.Logger.LogError (this, "ExportSnapshot", "", e);
						}
						Activate ();
					}
				} // lock
			}
		} // ExportSnapshot ()

		/// <summary>
		/// Copies the selected page with the tab's format options and the page's own draw context.
		/// The copy reaches the view through CopyInfo.AddPage, which adds it as a tab on the UI
		/// thread. A failure is reported with the page name appended.
		/// </summary>
		internal void Copy () {
			PvTabPage tab = Selected;
			if (!_statusBar.Busy && tab != null) {
				lock (this) {
					bool success = PageUtil.Copy (tab.Page, new CopyInfo (this, tab.FormatOptions, tab.Page.DrawContext));
					if (!success) {
						string tmpText = _boxes[Box_CopyPage].Text;
						_boxes[Box_CopyPage].Text =
							_boxes[Box_CopyPage].Text + ": " +
							tab.Page.Name;
						_boxes[Box_CopyPage].Show ();
						_boxes[Box_CopyPage].Text = tmpText;
					}
				} // lock
			}
		} // Copy ()

		/// <summary>
		/// True only when the user confirms with OK; Cancel or closing the box keeps the pages.
		/// </summary>
		bool ConfirmClose () {
			return DialogResult.OK == _boxes[Box_ClosePage].Show ();
		} // ConfirmClose ()

		internal void ClosePage () {
			PvTabPage tab = Selected;
			if (!_statusBar.Busy && tab != null) {
				lock (this) {
					// A clean tab closes without a prompt; a dirty one needs confirmation first.
					if (!tab.Dirty || ConfirmClose ()) {
						_tab.TabPages.Remove (tab);
						tab.Dispose ();
						_mainMenu.ViewActive = _tab.TabPages.Count > 0;
					}
				} // lock
			}
		} // ClosePage ()

		/// <summary>
		/// A single confirmation covers all tabs, and it is asked only if at least one tab is
		/// dirty. With no tabs, the clear has no effect and the menu is deactivated.
		/// </summary>
		internal void CloseAll () {
			if (!_statusBar.Busy) {
				lock (this) {
					bool dirty = false;
					foreach (PvTabPage tab in _tab.TabPages) {
						dirty = dirty || tab.Dirty;
					}
					if (!dirty || ConfirmClose ()) {
						_tab.TabPages.Clear ();
						_mainMenu.ViewActive = false;
					}
				} // lock
			}
		} // CloseAll ()

		internal void SetAutoScale (bool flag) {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					tab.ImagePanel.AutoScale = flag;
					UpdateSelectedPage ();
				}
			}
		} // SetAutoScale ()

		internal void SetRotate (bool toLeft) {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					// Rotating left adds 90 degrees and rotating right subtracts 90. The sum is
					// not wrapped here, so two left turns give 180 and a right turn from 0 gives
					// -90.
					int rotate = toLeft ? 90 : -90;
					tab.ImagePanel.Rotation += rotate;
					_statusBar.Rotation = tab.ImagePanel.Rotation;
				}
			}
		} // SetRotate ()

		internal void SetDoubleBuffer (bool flag) {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					tab.ImagePanel.DoubleBuffer = flag;
				}
			}
		} // SetDoubleBuffer ()

		/// <summary>
		/// A negative factor is relative: the current scale is multiplied by its absolute value, so
		/// -2 doubles the zoom and -0.5 halves it. Zero or a positive factor sets the scale
		/// absolutely. The status bar then shows the resulting value.
		/// </summary>
		internal void SetScale (double factor) {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					if (factor < 0) {
						tab.ImagePanel.ScaleFactor *= System.Math.Abs (factor);
					}
					else {
						tab.ImagePanel.ScaleFactor  = factor;
					}
					_statusBar.ScaleFactor = tab.ImagePanel.ScaleFactor;
				}
			}
		} // SetScale ()

		/// <summary>
		/// Returns the panel's scale after the dialog, which is unchanged when the dialog was
		/// cancelled, or 0.0 when no tab is selected.
		/// </summary>
		internal double CustomizeScale () {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					_zoomDialog.ScaleFactor = tab.ImagePanel.ScaleFactor;
					_zoomDialog.StartPosition = FormStartPosition.CenterParent;
					DialogResult result = ShowDialog (_zoomDialog);
					if (result == DialogResult.OK) {
						tab.ImagePanel.ScaleFactor = _zoomDialog.ScaleFactor;
						_statusBar.ScaleFactor     = tab.ImagePanel.ScaleFactor;
					}
					return tab.ImagePanel.ScaleFactor;
				} // lock
			}
			return 0.0;
		} // CustomizeScale ()

		/// <summary>
		/// The style value is passed unchanged to the panel, and the status bar shows the scale
		/// that results.
		/// </summary>
		internal void ScaleToFit (int style) {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					tab.ImagePanel.ScaleToFit (style);
					_statusBar.ScaleFactor = tab.ImagePanel.ScaleFactor;
				}
			}
		} // ScaleToFit ()

		/// <summary>
		/// Fills the settings dialog from the current values. On OK, each value is written back,
		/// and the draw context and ruler info are copied into the existing objects. Open pages
		/// keep the draw context they received in AddPage, while pages added later get the new one.
		/// Rulers on every tab are refreshed only if the ruler settings actually changed.
		/// </summary>
		internal void ShowSettings () {
			lock (this) {
				_settingsDialog.PageDir = PageDir;
				_settingsDialog.ExportDir = ExportDir;
				_settingsDialog.MruLength = _mainMenu.MruLength;
				_settingsDialog.RepaintTimeout = _props.RepaintTimeout;
				_settingsDialog.ImageSize = _props.ImageSize;
				_settingsDialog.DrawContext = _props.DrawContext;
				_settingsDialog.Options = _props.Options;
				_settingsDialog.RulerInfo = _props.RulerInfo;
				_settingsDialog.SearchPath = ImageContainer.Instance.SearchPath;
				if (DialogResult.OK == ShowDialog (_settingsDialog)) {
					PageDir = _settingsDialog.PageDir;
					ExportDir = _settingsDialog.ExportDir;
					_mainMenu.MruLength = _settingsDialog.MruLength;
					_props.RepaintTimeout = _settingsDialog.RepaintTimeout;
					_props.ImageSize     = _settingsDialog.ImageSize;
					_props.Options       = _settingsDialog.Options;
					_props.DrawContext.Set (_settingsDialog.DrawContext);
					if (!_props.RulerInfo.Equals (_settingsDialog.RulerInfo)) {
						_props.RulerInfo.Set (_settingsDialog.RulerInfo);
						foreach (PvTabPage page in _tab.TabPages) {
							page.UpdateRulers ();
						}
					}
					_settingsDialog.ApplySearchPath ();
				}
				PvTabPage tab = Selected;
				if (tab != null) {
					tab.InvalidateView ();
				}
			} // lock
		} // ShowSettings ()

		/// <summary>
		/// Shows the properties dialog for the selected tab at the size it last had. The tab's
		/// dirty flag is replaced in both branches: after OK, any state other than Unchanged marks
		/// it dirty; after Cancel, only Changed does. On OK, the page info and draw context are
		/// also copied, because the change state does not cover them.
		/// </summary>
		internal void ShowProperties () {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					_pgPropsDialog.SelectedPage = tab;
					_pgPropsDialog.DefaultOptions = _props.Options;
					// set dialog size
					_pgPropsDialog.Size = _pgPropsDialogSize;
					DialogResult result = ShowDialog (_pgPropsDialog);
					if (result == DialogResult.OK) {
						tab.Dirty = _pgPropsDialog.ValueChanged != PagePropsChangeState.Unchanged;
						tab.SelectedIndex = _pgPropsDialog.SelectedIndex;
						tab.FormatOptions = _pgPropsDialog.FormatOptions;
						// changes in Page properties not indicated by _pgProps.ValueChanged:
						tab.Page.PageInfo.Set (_pgPropsDialog.PageInfo);
						tab.Page.DrawContext.Set (_pgPropsDialog.DrawContext);
					}
					else {
						tab.Dirty = _pgPropsDialog.ValueChanged == PagePropsChangeState.Changed;
					}
					// store dialog size for next Page 
					_pgPropsDialogSize = _pgPropsDialog.Size;
					tab.InvalidateView ();
				} // lock
			}
		} // ShowProperties ()

		internal void ShowSource (bool flag) {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					tab.ShowSource = flag;
					// Hiding the source also hides the search dialog, which searches in that
					// source box.
					if (!flag && _searchDialog.Visible) {
						_searchDialog.Visible = false;
					}
				} // lock
			}
		} // ShowSource ()

		internal void SearchSource () {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					// Each call toggles the search dialog and binds it to the selected tab's
					// source box first.
					_searchDialog.SearchTextBox = tab.SourceBox;
					_searchDialog.Visible = !_searchDialog.Visible;
				} // lock
			}
		} // SearchSource ()

		internal void ConfigureLayout () {
			lock (this) {
				_layoutDialog.Properties = _props.Layout;
				DialogResult result = ShowDialog (_layoutDialog);
				if (result == DialogResult.OK) {
					// The layout is copied into the existing settings object only when the dialog
					// is confirmed.
					_props.Layout.Set (_layoutDialog.Properties);
				}
			} // lock
		} // ConfigureLayout ()

		internal void ConfigureToolBar () {
			lock (this) {
				_toolBar.Configure ();
			}
		} // ConfigureToolBar ()

		internal void EditAliases () {
			PvTabPage tab = Selected;
			if (tab != null) {
				lock (this) {
					_aliasEditor.Page     = tab.Page;
					// Uses the stored PageDir value directly, without the current-directory
					// fallback of the PageDir property.
					_aliasEditor.DefaultDir = _props.PageDir;
					ShowDialog (_aliasEditor);
					tab.InvalidateView ();
				} // lock
			}
		} // EditAliases ()

	// non-public

		class CopyInfo : LoaderInfo {
			/// <summary>
			/// Callback object for PageUtil loads and copies. AddPage is dispatched with
			/// BeginInvoke, so the loader's thread never touches the tab control; the page is added
			/// to the view later, on the UI thread.
			/// </summary>
			protected PvMainView _view;

			public CopyInfo (PvMainView view, XmlFormatOptions opt, DrawContext dc) : 
				base (opt, dc) {
				_view = view;
			} // ctor

			public override void AddPage (IPageRef p, XmlFormatOptions opt, bool dirty) {
				try {
					// Problem: invalid operation exception may be thrown while closing
					// the application; try to avoid with Control.IsHandleCreated (only
					// stops if main view is closed - if added via another dialog, this
					// doesn't help to avoid that exception:
					if (_view.IsHandleCreated) {
						_view.BeginInvoke (new AddPageHandler (_view.AddPage), new Object[] {p, opt, dirty});
					}
				}
				catch (NullReferenceException e) {
					Drareno.Services.Logger.LogError (this, "AddPage", "", e);
				}
			} // AddPage ()

			/// <summary>
			/// Page numbers come from the same generator that AddPage and OpenContainedPages use.
			/// </summary>
			public override int CreatePageNumber () {
				return PageViewer.GeneratePageNumber ();
			} // CreatePageNumber ()
		} // CopyInfo

		/// <summary>
		/// Used for ordinary loads: on top of CopyInfo's behaviour, it clears the busy flag that
		/// Open set once the loader terminates.
		/// </summary>
		class LoadPageInfo : CopyInfo {
			
			public LoadPageInfo (PvMainView view, XmlFormatOptions opt, DrawContext dc) :
				base (view, opt, dc) {
			} // ctor

			public override void Terminate () {
				_view.Busy = false;
			} // Terminate ()
		} // LoadPageInfo

		/// <summary>
		/// Used for container loads: each page goes to AddPageToContainer instead of becoming its
		/// own tab, and Terminate clears the busy flag set by OpenContainedPages.
		/// </summary>
		class LoadContainerInfo : CopyInfo {
			public LoadContainerInfo (PvMainView view, XmlFormatOptions opt, DrawContext dc) :
				base (view, opt, dc) {
			} // ctor

			public override void AddPage (IPageRef p, XmlFormatOptions opt, bool dirty) {
				try {
					if (_view.IsHandleCreated) {
						_view.BeginInvoke (new AddPageHandler (_view.AddPageToContainer), new Object[] {p, opt, dirty});
					}
				}
				catch (NullReferenceException e) {
					Drareno.Services.Logger.LogError (this, "AddPage", "", e);
				}
			} // AddPage ()
	
			public override void Terminate () {
				_view.Busy = false;
			} // Terminate ()
		} // LoadContainerInfo


		/// <summary>
		/// Signature shared by AddPage and AddPageToContainer, so that either can be queued through
		/// BeginInvoke.
		/// </summary>
		delegate void AddPageHandler (IPageRef p, XmlFormatOptions opt, bool dirty);

		TabControl      _tab;
		PvMainMenu      _mainMenu;
		IconMenuToolBar _toolBar;

		PlotStatusBar   _statusBar;

		// Message boxes
		const int Box_OpenFile = 0;
		const int Box_LoadFromArchive = 1;
		const int Box_ClosePage = 2;
		const int Box_SaveToArchive = 3;
		const int Box_SaveToFile = 4;
		const int Box_CreateArchive = 5;
		const int Box_CopyPage = 6;
		const int Box_ExportPage = 7;
		const int Box_ExportToArchive = 8;
		/// <summary>
		/// Filled in the constructor; the entry at index i belongs to the Box_ constant with value
		/// i.
		/// </summary>
		MessageBoxInfo[] _boxes;

		// dialogs
		PageSaveDialog    _saveDialog;
		ImageSaveDialog   _exportDialog;
		PagePropsDialog   _pgPropsDialog;
        /// <summary>
        /// Size of the page properties dialog, carried from page to page and saved as DialogSize.
        /// </summary>
        Size              _pgPropsDialogSize;
		ZoomFactorDialog  _zoomDialog;
		SettingsDialog    _settingsDialog;
		SearchDialog      _searchDialog;
		SourceLayoutDialog   _layoutDialog;
		ArchiveBrowser       _archiveBrowser;
		AliasEditorDialog    _aliasEditor;

		/// <summary>
		/// Persistent viewer settings. Commands read them, and ViewProperties copies them in and
		/// out.
		/// </summary>
		PageViewerProperties _props;
		/// <summary>
		/// Shared by print and preview. Page or PageList is set only for the duration of one call.
		/// </summary>
		PagePrintDocument    _printDoc;
		/// <summary>
		/// Container filled by the loader callbacks; it is replaced each time OpenContainedPages
		/// runs.
		/// </summary>
		ContainerPage        _currentContainer;
		/// <summary>
		/// The tab that was selected last time, so that UpdateSelectedPage can update its source
		/// layout when the selection leaves it.
		/// </summary>
		PvTabPage            _selectedPage;
	} // class PvMainView

} // namespace
