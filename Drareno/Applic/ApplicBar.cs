/*
 * Runs a docked or floating toolbar window with one drop-down button per service view, a matching
 * tray-icon menu entry, and a configuration dialog. Views arrive and leave through Add and Remove,
 * which queue AddInvoke or RemoveInvoke onto the window's thread. Those methods keep the _tbar
 * buttons, _notifyMenu items and _entries records in step, then recompute button size, window
 * width and height. ApplicationBase wraps a ServiceView behind the application interface, creating
 * it on Start and disposing it on Stop. ApplicBarProperties carries the layout settings that the
 * ViewProperties property copies in and out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Drareno.Icons;
using Drareno.Serial;
using Drareno.Services;
using Drareno.Controls;

namespace Drareno.Applic
{
	internal class ApplicBar
		: DesktopToolbar
		, IFormContainer
	{
		// singleton

		private static ApplicBar _instance = null;

		/// <summary>
		/// The lock makes the null check and the start a single step across threads. _instance is
		/// stored by the constructor, which is reached through StartApp.
		/// </summary>
		internal static ApplicBar Instance
		{
			get
			{
				lock (typeof(ApplicBar))
				{
					if (_instance == null)
					{
						new ApplicationStarter("ApplicationBar", new ApplicationInit(StartApp));
					}

					return _instance;
				}
			}
		}

		private static void StartApp()
		{
			new ApplicBar();
		}

		// ctor

		private ApplicBar()
		{
			_instance = this;
			_entries = new ArrayList();
			_style = LayoutStyle.ImageLeft;
			_horizontal = true;

			// create handle to be able to delete it in the right manner
			CreateHandle();

			// calculate button border
			Graphics graphics = CreateGraphics();
			// Extra width added per button that scales with screen DPI: 96 DPI gives 16 - 3 = 13
			// pixels, and 120 DPI gives 20 - 3 = 17.
			_buttonBorder = ((int)graphics.DpiX) / 6 - 3;
			graphics.Dispose();

			// create a view
			_tbar = new ToolBar();
			_images = new ImageList();
			_images.ImageSize = new Size(16, 16);

			_defaultIcon = IconLoader.LoadIcon("ServiceSmall.ico");

			// 
			// ApplicBar
			// 
			this.SuspendLayout();

			//
			// toolbar
			//
			this._tbar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// Placeholder size only; UpdateButtonSize replaces it as soon as buttons are laid out.
			this._tbar.ButtonSize = new System.Drawing.Size(132, 28);
			this._tbar.Cursor = System.Windows.Forms.Cursors.Default;
			this._tbar.Divider = false;
			this._tbar.DropDownArrows = true;
			this._tbar.ShowToolTips = true;
			this._tbar.Location = new System.Drawing.Point(0, 0);
			this._tbar.Size = new System.Drawing.Size(272, 56);
			this._tbar.ImageList = _images;
			this._tbar.Name = "toolbar";
			this._tbar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;

			// events
			this._tbar.SizeChanged += new System.EventHandler(OnTBarSizeChanged);
			this._tbar.ButtonClick += new ToolBarButtonClickEventHandler(OnTBarButtonClick);

			//
			// form
			//
			this.Controls.Add(this._tbar);
			this.DockPadding.Top = 1;
			this.MaximizeBox = false;
			this.MinimizeBox = true;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(64, 64);
			this.MinimumSize = new System.Drawing.Size(0, 0);
			this.Icon = IconLoader.LoadIcon("Toolbar.ico");
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
			this.Name = "ApplicBar";
			this.Text = "Quindos Service Bar";

			this.ResumeLayout(false);

			_notifyMenu = new ContextMenu();
			_notifyMenu.Popup += new EventHandler(OnNotifyMenuPopup);

			_notifyIcon = new NotifyIcon();
			_notifyIcon.Icon = IconLoader.LoadIcon("Toolbar.ico");
			_notifyIcon.Text = this.Text;
			_notifyIcon.Visible = true;
			_notifyIcon.ContextMenu = _notifyMenu;
			_notifyIcon.DoubleClick += new EventHandler(OnClickNotify);

			ContextMenu cmenu = new ContextMenu();

			MenuItem config = new IconMenuItem("Configure...", "Configure.ico");
			config.Click += new EventHandler(OnClickConfig);
			// The form and the toolbar share this menu, so the Ctrl+C shortcut and right-click
			// work over either surface.
			config.Shortcut = Shortcut.CtrlC;

			// Hidden item whose click handler registers an ApplicBarApplic wrapping this bar as a
			// service.
			MenuItem dummy = new MenuItem("Dummy");
			dummy.Visible = false;
			dummy.Shortcut = Shortcut.ShiftIns;
			dummy.Click += new EventHandler(OnClickDummy);

			cmenu.MenuItems.Add(config);
			cmenu.MenuItems.Add(new IconMenuItem("-"));
			cmenu.MenuItems.Add(this.LanguageItem);
			cmenu.MenuItems.Add(this.AboutItem);
			cmenu.MenuItems.Add(dummy);

			this.ContextMenu = _tbar.ContextMenu = cmenu;

			// create config dialog
			_configDialog = new ConfigDialog(this);

			// Comes after _tbar, the menus and the config dialog exist, so anything it applies can
			// reach them.
			RestoreProperties();
		}

		protected override ArrayList FormsList
		{
			get
			{
				// Appends the config dialog to the list the base class builds.
				ArrayList list = base.FormsList;
				list.Add(_configDialog);
				return list;
			}
		}

		protected override ViewProperties ViewProperties
		{
			get
			{
				// Copies the live layout state into the base-supplied object before handing it
				// out.
				ApplicBarProperties prop = base.ViewProperties as ApplicBarProperties;
				prop.Style = _style;
				prop.Horizontal = _horizontal;
				prop.OnTop = AlwaysOnTop;
				prop.Edge = Edge;
				return prop;
			}
			set
			{
				// Applies the stored settings, then relayouts so button size and width match the
				// restored style.
				ApplicBarProperties prop = value as ApplicBarProperties;
				this._style = prop.Style;
				this._horizontal = prop.Horizontal;
				AlwaysOnTop = prop.OnTop;
				Edge = prop.Edge;
				base.ViewProperties = value;
				UpdateLayout();
			}
		}

		private int ToolbarBorder
		{
			get 
			{
				// Horizontal allowance for the window frame: 10 pixels with a border, 4 without.
				if (FormBorderStyle != FormBorderStyle.None)
				{
					return 10;
				}

				return 4;
			}
		}

		protected override ViewProperties CreateViewProperties()
		{
			return new ApplicBarProperties();
		}

		protected override void TriggerResize()
		{
			ResizeForm();
		}

		private void UpdateLayout()
		{
			// Sizes every button to fit the widest caption, measured in the toolbar font.
			Graphics gr = CreateGraphics();

			// calculate max button size
			int maxw = 0;
			SizeF size;
			foreach (ToolBarButton b in _tbar.Buttons)
			{
				size = gr.MeasureString(b.Text, _tbar.Font);
				maxw = Math.Max(maxw, (int)size.Width);
			}

			gr.Dispose();

			UpdateButtonSize(maxw);
		}

		private void UpdateButtonSize(int width)
		{
			// Starts from the text width and adds image and padding per style. ImageLeft with
			// 60-pixel text gives 60 + 16 + 8 = 84 wide and 16 + 8 + 4 = 28 high. ImageOnly
			// ignores the text and gives 16 + 12 + 8 = 36 by 24.
			Size bsize = new Size(width, 0);
			// set new size and text align
			switch (_style)
			{
				case LayoutStyle.ImageLeft:
					_tbar.TextAlign = ToolBarTextAlign.Right;
					bsize.Width += _tbar.ImageSize.Width;
					bsize.Height = _tbar.ImageSize.Height + 8;
					break;

				case LayoutStyle.ImageTop:
					_tbar.TextAlign = ToolBarTextAlign.Underneath;
					bsize.Height = _tbar.Font.Height + _tbar.ImageSize.Height + 4;
					break;

				case LayoutStyle.ImageOnly:
					_tbar.TextAlign = ToolBarTextAlign.Underneath;
					bsize.Width = _tbar.ImageSize.Width + 12;
					bsize.Height = _tbar.ImageSize.Height + 4;
					break;
			}

			bsize.Width += 8;
			bsize.Height += 4;

			_tbar.ButtonSize = bsize;

			Size csize = ClientSize;
			UpdateWidth(csize.Width);
		}

		private void UpdateWidth(int width)
		{
			// The window width fits every button in a row when horizontal, or just one when
			// vertical. For 3 buttons of width 84 with a border of 13 on a borderless form: 4 + 3
			// * 97 = 295.
			int bwidth = _tbar.ButtonSize.Width + _buttonBorder;

			int bcount = _horizontal ? _tbar.Buttons.Count : 1;
			Width = ToolbarBorder + bcount * bwidth;
		}

		private void CheckWidth(int width)
		{
			int bwidth = _tbar.ButtonSize.Width + _buttonBorder;
			int bcount = _horizontal ? _tbar.Buttons.Count : 1;
			int nwidth = width;
			int border = ToolbarBorder;

			// Clamps the requested width to at most all buttons in a row and at least one button.
			// The change is applied as a delta on Width so the frame size is preserved.
			if (nwidth > border + bcount * bwidth)
			{
				nwidth = border + bcount * bwidth;
			}

			if (nwidth < border + bwidth)
			{
				nwidth = border + bwidth;
			}

			int cwidth = ClientSize.Width;
			if (cwidth != nwidth)
			{
				// correct size
				this.Width += (nwidth - cwidth);
			}
		}

		// internal layout

		delegate void AddDelegate(ServiceView view, Menu menu);

		internal void Add(ServiceView view, Menu menu)
		{
			// No-op while exiting or before the handle exists, since BeginInvoke needs a handle.
			// BeginInvoke queues AddInvoke on the window's thread and returns at once; any
			// exception while queuing is ignored.
			if (Exiting)
				return;

			if (!IsHandleCreated)
				return;

			try
			{
				AddDelegate add = new AddDelegate(AddInvoke);
				BeginInvoke(add, new object[] { view, menu });
			}
			catch (Exception)
			{
			}
		}

		private void AddInvoke(ServiceView view, Menu menu)
		{
			// suspend layout
			SuspendLayout();
			_tbar.SuspendLayout();
			// While set, OnTBarSizeChanged skips its own resize, so the height is fixed once by
			// the ResizeForm at the end.
			_changeSize = true;

			// name 
			string text = view.Text;
			// When the title starts with the fixed prefix word, everything up to the first space
			// is dropped from the button caption. The tooltip keeps the full title.
			if (text.StartsWith("Quindos "))
			{
				// remove first word
				text = text.Substring(text.IndexOf(' ') + 1);
			}

			// create button
			ToolBarButton button = new ToolBarButton(text);

			// image
			if (view.Icon != null)
			{
				_images.Images.Add(view.Icon);
			}
			else
			{
				_images.Images.Add(_defaultIcon);
			}
			// Each add appends exactly one image and points at it. Images are never removed here,
			// so the indices held by existing buttons stay valid after removals.
			button.ImageIndex = _images.Images.Count - 1;

			// tag to view
			button.Tag = view;

			// tool tip
			button.ToolTipText = view.Text;

			// dropdown menu
			button.DropDownMenu = menu;

			// style
			button.Style = ToolBarButtonStyle.DropDownButton;

			// add button
			_tbar.Buttons.Add(button);

			// hack move register to the end if already in bar (exchange if neccessary)
			int prev = _tbar.Buttons.Count - 1;
			// Keeps a button tagged with a RegEditor last by swapping it with the new button. For
			// example, [A, Reg, B] plus C becomes [A, C, B, Reg]; the other buttons' order can
			// change.
			for (int i = 0; i < prev; ++i)
			{
				if (_tbar.Buttons[i].Tag is Drareno.RegEditor.RegEditor)
				{
					ToolBarButton temp = _tbar.Buttons[i];
					_tbar.Buttons[i] = _tbar.Buttons[prev];
					_tbar.Buttons[prev] = temp;
					break;
				}
			}

			// notify menu item
			MenuItem notifyMenuItem = new MenuItem(button.Text);
			notifyMenuItem.RadioCheck = true;
			notifyMenuItem.Click += new EventHandler(OnClickNotifyMenu);
			_notifyMenu.MenuItems.Add(notifyMenuItem);

			// view entry
			ApplicBarEntry entry = new ApplicBarEntry(view, button, notifyMenuItem);
			// The entry is the only link tying a view to its button and tray menu item; the remove
			// and menu handlers search by it.
			_entries.Add(entry);

			_changeSize = false;
			// reinitialize layout
			UpdateLayout();
			// resume layout
			_tbar.ResumeLayout(false);
			ResumeLayout(true);
			ResizeForm();
		}

		delegate void RemoveDelegate(ServiceView view);

		internal void Remove(ServiceView view)
		{
			if (Exiting)
				return;

			if (!IsHandleCreated)
				return;

			// Same pattern as Add: returns early when exiting or handle-less, and marshals
			// RemoveInvoke onto the window's thread.
			try
			{
				RemoveDelegate remove = new RemoveDelegate(RemoveInvoke);
				BeginInvoke(remove, new object[] { view });
			}
			catch (Exception)
			{
			}
		}

		private void RemoveInvoke(ServiceView view)
		{
			// suspend layout
			SuspendLayout();
			_tbar.SuspendLayout();
			_changeSize = true;

			// remove button and notify menu item
			foreach (ApplicBarEntry entry in _entries)
			{
				// Removing from _entries inside the foreach is followed at once by break, so the
				// enumeration never continues. Clear drops the button's Tag, so a late click finds
				// no view.
				if (entry.View == view)
				{
					_tbar.Buttons.Remove(entry.Button);
					_notifyMenu.MenuItems.Remove(entry.MenuItem);
					_entries.Remove(entry);
					entry.Clear();
					break;
				}
			}

			_changeSize = false;
			// reinitialize layout
			UpdateLayout();
			// resume layout
			_tbar.ResumeLayout(false);
			ResumeLayout(true);
			ResizeForm();
		}

		// Stop

		protected override void Stop()
		{
			// Hides the window and unregisters it from the desktop edge, then removes the tray
			// icon and disposes the config dialog before base.Stop.
			Visible = false;

			AppbarRemove();
			if (_notifyIcon != null)
			{
				_notifyIcon.DoubleClick -= new EventHandler(OnClickNotify);
				_notifyIcon.ContextMenu = null;
				_notifyIcon.Visible = false;
				_notifyIcon = null;
			}

			if (_configDialog != null)
			{
				_configDialog.Dispose();
				_configDialog = null;
			}

			_entries.Clear();
			base.Stop();
		}

		// events

		private void OnTBarSizeChanged(object source, EventArgs e)
		{
			// The flag blocks re-entry, because ResizeForm changes Height, which can raise this
			// event again.
			if (!_changeSize)
			{
				_changeSize = true;
				ResizeForm();
				_changeSize = false;
			}
		}

		private void ResizeForm()
		{
			// Toolbar height plus the frame's non-client height plus 2. A 60-pixel window with a
			// 34-pixel client and a 28-pixel toolbar gives 28 + 26 + 2 = 56.
			int nheight = _tbar.Height + Height - ClientSize.Height + 2;
			if (nheight != Height)
			{
				// correct size
				Height = nheight;
			}
		}

		private void OnTBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Toggles the view linked to the button; buttons whose Tag was cleared do nothing.
			ServiceView view = e.Button.Tag as ServiceView;
			if (view != null)
			{
				view.ViewVisible = !(view.ViewVisible);
				Activate();
			}
		}

		private void OnClickConfig(object sender, EventArgs e)
		{
			// Preloads the modeless dialog with the current settings. CloseConfig reads them back
			// only when apply is true.
			_configDialog.ButtonStyle = _style;
			_configDialog.Horizontal = _horizontal;
			_configDialog.OnTop = AlwaysOnTop;
			_configDialog.Edge = Edge;

			_configDialog.Show();
		}

		internal void CloseConfig(bool apply)
		{
			_configDialog.Hide();

			if (apply)
			{
				_style = _configDialog.ButtonStyle;
				_horizontal = _configDialog.Horizontal;
				AlwaysOnTop = _configDialog.OnTop;
				Edge = _configDialog.Edge;

				// Relayout is required because style and orientation change the button size and
				// the window width.
				UpdateLayout();
			}
		}

		private void OnClickNotify(object sender, EventArgs e)
		{
			ViewVisible = !ViewVisible;
		}

		private void OnClickNotifyMenu(object sender, EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;

			// search view
			foreach (ApplicBarEntry cur in _entries)
			{
				// Finds the entry by menu item identity and toggles its view, skipping entries
				// already cleared.
				if (cur.MenuItem == menuItem)
				{
					if (cur.View == null)
						break;

					cur.View.ViewVisible = !(cur.View.ViewVisible);
					Activate();
					break;
				}
			}
		}

		private void OnNotifyMenuPopup(object sender, EventArgs e)
		{
			foreach (ApplicBarEntry cur in _entries)
			{
				// Refreshes the check marks each time the tray menu opens, so they reflect views
				// shown or hidden by any route.
				cur.MenuItem.Checked = (cur.View != null && cur.View.ViewVisible);
			}
		}

		internal class ApplicBarApplic
			: ApplicationBase
		{
			/// <summary>
			/// Wraps the existing singleton rather than building a view. The empty Stop override
			/// means disposing this wrapper leaves the bar alive.
			/// </summary>
			protected override ServiceView CreateView()
			{
				return _instance;
			}

			protected override void Stop()
			{
			}
		}

		private void OnClickDummy(object sender, EventArgs e)
		{
			Drareno.Services.ServiceRegistry.GetInstance().RegisterService(typeof(Drareno.Services.IService), new ApplicBarApplic());
		}

		// member

		private class ApplicBarEntry
		{
			public ServiceView View;
			public ToolBarButton Button;
			public MenuItem MenuItem;

			public ApplicBarEntry(ServiceView v, ToolBarButton b, MenuItem i)
			{
				this.View = v;
				this.Button = b;
				this.MenuItem = i;
			}

			public void Clear()
			{
				if (Button != null)
				{
					Button.Tag = null;
				}
				this.Button = null;
				this.MenuItem = null;
				this.View = null;
			}
		}

		private ToolBar _tbar;
		private ImageList _images;
		private Icon _defaultIcon;
		private NotifyIcon _notifyIcon;
		private ContextMenu _notifyMenu;
		private ConfigDialog _configDialog;

		private LayoutStyle _style;
		private bool _horizontal;
		private int _buttonBorder;

		// view <-> ToolBarButton mappings
		private ArrayList _entries;

		// resize protection
		private bool _changeSize;
	}

	public abstract class ApplicationBase
		: ILocalizedApplication
	{
		// ctor

		public ApplicationBase()
		{
			_view = null;
			_disposed = false;
			// Start runs from the constructor and calls the virtual CreateView, so derived
			// overrides run before their own constructors have finished.
			Start();
		}

		// IApplication

		public string Name
		{
			get
			{
				// Without a view, the name falls back to the runtime type name.
				if (_view == null)
				{
					return this.GetType().Name;
				}
				else
				{
					return _view.Text;
				}
			}
		}

		public Image Image
		{
			get
			{
				// Converted from the view's icon once, with pixels of one fixed color made
				// transparent. The result stays cached after the view stops.
				if (_image == null && _view != null && _view.Icon != null)
				{
					Bitmap bitmap = _view.Icon.ToBitmap();
					bitmap.MakeTransparent(System.Drawing.Color.FromArgb(9, 15, 8));
					_image = bitmap;
				}

				return _image;
			}
		}

		public string TextResourceFileName
		{
			get
			{
				if (_view == null)
				{
					return null;
				}

				return _view.TextResourceFileName;
			}
		}

		public System.Windows.Forms.Form View
		{
			get
			{
				return _view;
			}
		}

		public ViewState ViewState
		{
			get
			{
				if (_view == null)
				{
					return ViewState.Stop;
				}

				return ViewState.Start;
			}

			set
			{
				// Values other than Start and Stop are ignored.
				if (value == ViewState.Start)
				{
					Start();
				}
				else if (value == ViewState.Stop)
				{
					Stop();
				}
			}
		}

		public string[] SupportedLanguages
		{
			get
			{
				if (_view == null)
				{
					return null;
				}

				return _view.SupportedLanguages;
			}
		}

		// ILocalizedApplication

		public bool Disposed
		{
			get
			{
				return _disposed;
			}
		}

		public void Dispose()
		{
			// Safe to call more than once: only the first call stops the view. Afterwards Start
			// refuses to create a new one.
			lock (this)
			{
				if (!_disposed)
				{
					_disposed = true;
					Stop();
				}
			}
		}

		protected abstract ServiceView CreateView();

		protected virtual void Start()
		{
			if (_disposed)
				return;

			lock (this)
			{
				if (_view == null)
				{
					_view = CreateView();
					// Reading Handle forces the window handle to be created now, on the thread
					// calling Start.
					IntPtr hndl = _view.Handle;
				}
			}
		}

		protected virtual void Stop()
		{
			lock (this)
			{
				if (_view != null)
				{
					// The view is disposed and dropped under the same lock Start uses, so a start
					// and a stop cannot interleave.
					_view.DisposeView();
					_view = null;
				}
			}
		}

		public void StoreTextResource (System.Xml.XmlDocument res)
		{
			// The text-resource members forward to the view when one exists. Without a view they
			// do nothing or return null.
			if (_view != null)
			{
				_view.StoreTextResource(res);
			}
		}

		public void RestoreTextResource()
		{
			if (_view != null)
			{
				_view.RestoreTextResource();
			}
		}

		public System.Xml.XmlDocument CreateTextResource()
		{
			if (_view != null)
			{
				return _view.CreateTextResource();
			}
			return null;
		}

		public void MergeTextResources(System.Xml.XmlDocument res, System.Xml.XmlDocument ins)
		{
			if (_view != null)
			{
				_view.MergeTextResources(res, ins);
			}
		}

		public void ImportTextResource(System.Xml.XmlDocument res)
		{
			if (_view != null)
			{
				_view.ImportTextResource(res);
			}
		}

		public System.Xml.XmlDocument ExportTextResource()
		{
			if (_view != null)
			{
				return _view.ExportTextResource();
			}
			return null;
		}

		private System.Drawing.Image _image;
		private ServiceView			 _view;
		private bool				 _disposed;
	}

	internal class ApplicBarProperties
		: ViewProperties
	{
		/// <summary>
		/// These defaults match the values the ApplicBar constructor sets before restoring saved
		/// properties.
		/// </summary>
		public LayoutStyle Style = LayoutStyle.ImageLeft;
		public AppBarEdges Edge = AppBarEdges.Float;
		public bool Horizontal = true;
		public bool OnTop = false;

		public ApplicBarProperties()
		{
			// text
			this.TextResourceFile = "ApplicBar.Text.xml";
		}
	}
}
