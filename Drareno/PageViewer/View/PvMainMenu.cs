/*
 * Builds the page viewer's main menu bar and five context menus, and forwards each menu command to
 * the owning PvMainView. The constructor creates the items with icons indexed into one shared
 * image list, wires shortcuts and click handlers, and copies subsets of the items into the context
 * menus exposed by read-only properties. The view pushes its state back through the write-only
 * properties ViewActive, ShowSource and Selected. These enable or check items and call
 * OnStatusChanged, with EnableView and EnableZoom doing the per-group enabling. The Pages submenu
 * is rebuilt from the view's tab pages each time it pops up, and clicking an entry selects that
 * tab.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Drareno.Applic;
using Drareno.Controls;
using Drareno.Drawing;
using Drareno.Icons;
using Drareno.Services;
using Drareno.Services.Pages;
using Drareno.Util;

namespace Drareno.PageViewer.View {

   /// <summary>
   /// Fields hold the items whose enabled or checked state changes after construction; items
   /// configured once stay locals in the constructor.
   /// </summary>
   internal class PvMainMenu : MruMainMenu, IconMenu {
      /// <summary>
      /// Step for relative zooming: zoom in passes −√2 (about −1.414) and zoom out −1/√2 (about
      /// −0.707) to the view, unlike the positive factors of the fixed zoom levels.
      /// </summary>
      private static readonly double SQRT2 = System.Math.Sqrt(2.0);

      /// <summary>
      /// Image files loaded into the shared image list. The numbers passed to IconMenuItem are
      /// positions in this array, so 0 is Open.ico, 26 is OpenContainer.ico and 33 is Photo.ico.
      /// Inserting or reordering entries shifts every later index and gives items the wrong icon.
      /// </summary>
      private readonly static string[] ICONS = { 
         "Open.ico", "Copy.ico", "Save.ico", "SaveAll.ico",  "Close.ico", 
         "CloseAll.ico", "Print.ico", "PrintAll.ico", "Preview.ico", "PreviewAll.ico", 
         "Properties.ico", "Export.ico", "Exit.ico", "RotateLeft.ico", "RotateRight.ico",
         "Xml.ico", "ZoomIn.ico", "ZoomOut.ico", "BestFit.ico", "FitToWidth.ico", 
         "FitToHeight.ico", "Settings.ico", "Printer.ico", "Find.ico", "Style.ico",
         "Context.ico", "OpenContainer.ico", "Configure.ico", "SendTo.ico", "DblOn.ico",
         "AutoScale.ico", "Commands.ico", "ExportAll.ico", "Photo.ico"
      };

      private IconMenuItem itemSave;
      private IconMenuItem itemSaveAll;
      private IconMenuItem itemCopy;
      private IconMenuItem itemClose;
      private IconMenuItem itemCloseAll;
      private IconMenuItem itemProperties;
      private IconMenuItem itemAlias;
      private IconMenuItem itemExport;
      private IconMenuItem itemExportAll;
      private IconMenuItem itemSnapshot;
      private IconMenuItem itemPrint;
      private IconMenuItem itemPrintAll;
      private IconMenuItem itemPreview;
      private IconMenuItem itemPreviewAll;
      private IconMenuItem itemPages;
      private IconMenuItem itemSource;
      private IconMenuItem itemSearch;
      private IconMenuItem itemView;
      private IconMenuItem itemAutoScale;
      private IconMenuItem itemDblBuffer;
      private IconMenuItem itemRotateLeft;
      private IconMenuItem itemZoom;
      private IconMenuItem itemZoom25;
      private IconMenuItem itemZoom50;
      private IconMenuItem itemZoom100;
      private IconMenuItem itemZoom200;
      private IconMenuItem itemZoom400;
      private IconMenuItem itemZoomCustom;
      private IconMenuItem itemSendTo;

      private System.Drawing.Size _minSize;
      /// <summary>
      /// Number of entries per column in the Pages submenu; 25 from the constructor, changeable
      /// through MenuLength.
      /// </summary>
      private int _menuLength;
      private PvMainView _view;
      /// <summary>
      /// Context menus handed out through the properties below; each gets the main menu's image
      /// list so copied items keep valid icon indices.
      /// </summary>
      private IconContextMenu _openMenu;
      private IconContextMenu _tabMenu;
      private IconContextMenu _pageMenu;
      private IconContextMenu _sourceMenu;
      private IconContextMenu _toolBarMenu;

      // **************************************************
      // Constructors
      // **************************************************      

      public PvMainMenu(PvMainView form, IPageService model) {
         _view = form;
         _minSize = _view.MinimumSize;
         _menuLength = 25;

         // One image list serves the main menu and every context menu, which keeps an icon index
         // meaning the same image everywhere.
         var imgList = IconLoader.LoadImages(ICONS);
         this.ImageList = imgList;
         _openMenu = new IconContextMenu();
         _openMenu.ImageList = imgList;
         _tabMenu = new IconContextMenu();
         _tabMenu.ImageList = imgList;
         _pageMenu = new IconContextMenu();
         _pageMenu.ImageList = imgList;
         _sourceMenu = new IconContextMenu();
         _sourceMenu.ImageList = imgList;
         _toolBarMenu = new IconContextMenu();
         _toolBarMenu.ImageList = imgList;

         // Local Instances (convenient references)
         var subFile = new IconMenuItem("File");
         var itemOpen = new IconMenuItem("Open...", 0);
         var itemOpenIn = new IconMenuItem("Open in Container...", 26);
         itemCopy = new IconMenuItem("Copy", 1);
         itemSave = new IconMenuItem("Save...", 2);
         itemSaveAll = new IconMenuItem("Save All...", 3);
         itemClose = new IconMenuItem("Close...", 4);
         itemCloseAll = new IconMenuItem("Close All...", 5);
         itemPrint = new IconMenuItem("Print", 6);
         itemPrintAll = new IconMenuItem("Print All", 7);
         itemPreview = new IconMenuItem("Preview...", 8);
         itemPreviewAll = new IconMenuItem("Preview All...", 9);
         itemExport = new IconMenuItem("Export...", 11);
         itemExportAll = new IconMenuItem("Export All...", 32);
         itemSnapshot = new IconMenuItem("Export Snapshot...", 33);
         // Only the Send To item receives the page service passed to the constructor.
         itemSendTo = new SendToItem("Send To...", 28, model);
         var itemFileExit = new IconMenuItem("Exit", 12);
         itemView = new IconMenuItem("View");
         itemAutoScale = new IconMenuItem("Autoscale", 30);
         itemDblBuffer = new IconMenuItem("Double Buffering", 29);
         itemRotateLeft = new IconMenuItem("Rotate Left", 13);
         var itemRotateRight = new IconMenuItem("Rotate Right", 14);
         itemSource = new IconMenuItem("Xml Listing", 15);
         itemSearch = new IconMenuItem("Search...", 23);
         itemProperties = new IconMenuItem("Properties...", 10);
         itemAlias = new IconMenuItem("Edit Aliases...", 25);
         itemZoom = new IconMenuItem("Zoom");
         var itemZoomIn = new IconMenuItem("Zoom In", 16);
         var itemZoomOut = new IconMenuItem("Zoom Out", 17);
         itemZoom25 = new IconMenuItem("25%");
         itemZoom50 = new IconMenuItem("50%");
         itemZoom100 = new IconMenuItem("100%");
         itemZoom200 = new IconMenuItem("200%");
         itemZoom400 = new IconMenuItem("400%");
         itemZoomCustom = new IconMenuItem("Custom...");
         var itemZoomBest = new IconMenuItem("Best Fit", 18);
         var itemZoomWidth = new IconMenuItem("Fit to Width", 19);
         var itemZoomHeight = new IconMenuItem("Fit to Height", 20);
         itemPages = new IconMenuItem("Pages");
         var subTools = new IconMenuItem("Tools");
         var itemSettings = new IconMenuItem("Settings...", 21);
         var itemToolBar = new IconMenuItem("Toolbar...", 27);
         var itemPrinter = new IconMenuItem("Printer...", 22);
         var itemLayout = new IconMenuItem("Xml Layout Style...", 24);
         var itemSaveProps = new IconMenuItem("Save Profile...");
         var itemResetProps = new IconMenuItem("Load Profile...");
         var subHelp = new IconMenuItem("Help");
         // The Help contents, language and About items come ready-made from the form rather than
         // being created here.
         var itemContents = form.ContentsItem;
         var itemCommands = new IconMenuItem("Plot Commands", 31);
         itemCommands.Click += OnClickCommands;
         // Checked once at construction: if the help file is absent then, the item stays disabled
         // for the life of the menu.
         itemCommands.Enabled = File.Exists(PlotCommands);
         // The on-top item comes from the view; this menu only adds a handler that reports a
         // status change.
         var itemOnTop = _view.GetOnTopItem(imgList);
         itemOnTop.Click += OnClickOnTop;
         var itemSeparatorLang = new IconMenuItem("-");

         // Construct Menu structure
         MenuItems.AddRange(new[] { subFile, itemView, itemZoom, itemPages, subTools, subHelp });
         // RecentFilesItem comes from the MruMainMenu base class, and clicks on its entries arrive
         // in OnClickMRU.
         subFile.MenuItems.AddRange(new[] {
            itemOpen, itemOpenIn, itemCopy, itemSave, itemSaveAll, itemClose, itemCloseAll,
            new IconMenuItem("-"), itemPrint, itemPrintAll, itemPreview, itemPreviewAll, 
            itemExport, itemExportAll, itemSnapshot, new IconMenuItem("-"), itemSendTo, 
            new IconMenuItem("-"), RecentFilesItem, new IconMenuItem("-"), itemFileExit 
         });
         itemOpen.Shortcut = Shortcut.CtrlO;
         itemOpen.Click += OnClickOpen;
         itemOpenIn.Shortcut = Shortcut.CtrlShiftO;
         itemOpenIn.Click += OnClickOpenContainer;
         itemCopy.Shortcut = Shortcut.CtrlT;
         itemCopy.Click += OnClickCopy;      
         itemSave.Shortcut = Shortcut.CtrlS;
         itemSave.Click += OnClickSave;
         itemSaveAll.Shortcut = Shortcut.CtrlShiftS;
         itemSaveAll.Click += OnClickSaveAll;
         itemClose.Shortcut = Shortcut.CtrlQ;
         itemClose.Click += OnClickClose;
         itemCloseAll.Shortcut = Shortcut.CtrlShiftQ;
         itemCloseAll.Click += OnClickCloseAll;
         itemExport.Shortcut = Shortcut.CtrlE;
         itemExport.Click += OnClickExport;
         itemExportAll.Shortcut = Shortcut.CtrlShiftE;
         itemExportAll.Click += OnClickExportAll;
         itemSnapshot.Shortcut = Shortcut.CtrlIns;
         itemSnapshot.Click +=OnClickSnapshot;
         itemPrint.Shortcut = Shortcut.CtrlP;
         itemPrint.Click += OnPrint;
         itemPrintAll.Shortcut = Shortcut.CtrlShiftP;
         itemPrintAll.Click += OnPrintAll;
         itemPreview.Shortcut = Shortcut.CtrlV;
         itemPreview.Click += OnPreview;
         itemPreviewAll.Shortcut = Shortcut.CtrlShiftV;
         itemPreviewAll.Click += OnPreviewAll;
         itemFileExit.Click += OnClickExit;
         itemFileExit.ShowInToolBar = false;
         itemView.MenuItems.AddRange(new IconMenuItem[] { 
            itemAutoScale, itemDblBuffer, new IconMenuItem("-"), 
            itemRotateLeft, itemRotateRight, new IconMenuItem("-"), 
            itemSource, itemSearch, new IconMenuItem("-"), itemProperties, itemAlias
         });
         itemAutoScale.Shortcut = Shortcut.CtrlA;
         // Autoscale and double buffering start checked; Selected later overwrites both with the
         // selected panel's settings.
         itemAutoScale.Checked = true;
         itemAutoScale.CheckBox = true;
         itemAutoScale.Click += OnClickAutoScale;
         itemDblBuffer.Shortcut = Shortcut.CtrlD;
         itemDblBuffer.Checked = true;
         itemDblBuffer.CheckBox = true;
         itemDblBuffer.Click += OnClickDoubleBuffer;
         itemRotateLeft.Shortcut = Shortcut.F3;
         itemRotateLeft.Click += OnClickRotate;
         itemRotateRight.Shortcut = Shortcut.F4;
         itemRotateRight.Click += OnClickRotate;
         itemSource.Shortcut = Shortcut.CtrlL;
         itemSource.Checked = false;
         itemSource.Click += OnClickSource;
         itemSearch.Shortcut = Shortcut.CtrlF;
         // Search starts disabled because EnableView skips it, so only ShowSource turns it on,
         // while the XML listing is shown.
         itemSearch.Enabled = false;
         itemSearch.Click += OnClickSearch;
         itemProperties.Shortcut = Shortcut.CtrlI;
         itemProperties.Click += OnClickProperties;
         itemAlias.Shortcut = Shortcut.CtrlM;
         itemAlias.Click += OnClickAlias;
         // itemView is enabled by default, so this call passes the change check and disables every
         // View child except Search until a page is selected.
         this.EnableView = false;
         itemZoom.MenuItems.AddRange(new IconMenuItem[] {
            itemZoomIn, itemZoomOut, new IconMenuItem("-"), 
            itemZoom25, itemZoom50, itemZoom100, itemZoom200, itemZoom400, itemZoomCustom, 
            new IconMenuItem("-"), itemZoomBest, itemZoomWidth, itemZoomHeight
         });
         itemZoomIn.Shortcut = Shortcut.F5;
         itemZoomIn.Click += OnClickZoomIn;
         itemZoomOut.Shortcut = Shortcut.F6;
         itemZoomOut.Click += OnClickZoomOut;
         itemZoom25.Shortcut = Shortcut.F7;
         // The fixed zoom levels and Custom form one radio group; the CheckZoomItem overloads keep
         // at most one checked, with 100% checked at start.
         itemZoom25.RadioCheck = true;
         itemZoom25.Click += OnClickZoomAbs;
         itemZoom50.Shortcut = Shortcut.F8;
         itemZoom50.RadioCheck = true;
         itemZoom50.Click += OnClickZoomAbs;
         itemZoom100.Shortcut = Shortcut.F9;
         itemZoom100.RadioCheck = true;
         itemZoom100.Checked = true;
         itemZoom100.Click += OnClickZoomAbs;
         itemZoom200.Shortcut = Shortcut.F10;
         itemZoom200.RadioCheck = true;
         itemZoom200.Click += OnClickZoomAbs;
         itemZoom400.Shortcut = Shortcut.F11;
         itemZoom400.RadioCheck = true;
         itemZoom400.Click += OnClickZoomAbs;
         itemZoomCustom.Shortcut = Shortcut.F12;
         itemZoomCustom.RadioCheck = true;
         itemZoomCustom.Click += OnClickZoomCustom;
         itemZoomBest.Shortcut = Shortcut.CtrlB;
         itemZoomBest.Click += OnClickBestFit;
         itemZoomWidth.Shortcut = Shortcut.CtrlW;
         itemZoomWidth.Click += OnClickFitWidth;
         itemZoomHeight.Shortcut = Shortcut.CtrlH;
         itemZoomHeight.Click += OnClickFitHeight;
         // Zoom starts disabled like View; ViewActive and Selected enable it only when autoscale
         // is off.
         this.EnableZoom = false;
         itemPages.Select += OnSelectPages;
         itemPages.Popup += OnPopupPages;
         // Stub to create subitem arrow.  This will be replaced on popup.
         itemPages.MenuItems.Add(new MenuItem());
         itemSettings.Shortcut = Shortcut.CtrlShiftK;
         itemSettings.Click += OnClickSettings;
         itemToolBar.Shortcut = Shortcut.CtrlShiftT;
         itemToolBar.Click += OnSelectToolBar;
         itemToolBar.ShowInToolBar = false;
         itemPrinter.Shortcut = Shortcut.CtrlShiftP;
         itemPrinter.Click += OnSelectPrinter;
         itemLayout.Shortcut = Shortcut.CtrlShiftL;
         itemLayout.Click += OnClickLayout;
         itemSaveProps.Click += OnClickSaveProps;
         itemResetProps.Click += OnClickLoadProps;
         subTools.MenuItems.AddRange(new[] { 
            _view.LanguageItem, itemSeparatorLang, itemOnTop, new IconMenuItem("-"),
            itemPrinter, itemSettings, itemToolBar,
            itemLayout, new IconMenuItem("-"), itemSaveProps, itemResetProps 
         });
         subHelp.MenuItems.AddRange(new [] { itemContents, itemCommands, _view.AboutItem });

         // Views
         _tabMenu.MenuItems.AddRange(
            new [] {
              new IconMenuItem(itemCopy), 
              new IconMenuItem(itemSave),
              new IconMenuItem(itemClose),
              new IconMenuItem(itemPrint),
              new IconMenuItem(itemExport),
              new IconMenuItem(itemExportAll),
              new IconMenuItem(itemSnapshot),
              new IconMenuItem("-"), 
              new IconMenuItem(itemSource),
              new IconMenuItem(itemProperties),
           }
         );
         _openMenu.MenuItems.Add(new IconMenuItem(itemOpen));
         _openMenu.MenuItems.Add(new IconMenuItem(itemOpenIn));
         _pageMenu.MenuItems.AddRange(new MenuItem[] {
            new IconMenuItem(itemAutoScale), new IconMenuItem(itemDblBuffer),
            new IconMenuItem("-"), new IconMenuItem(itemRotateLeft), 
            new IconMenuItem(itemRotateRight), new IconMenuItem("-"), 
         });
         // MergeMenu adds the Zoom submenu's items after the rotate entries and trailing separator
         // of the page context menu.
         _pageMenu.MergeMenu(itemZoom);
         _sourceMenu.MenuItems.Add(new IconMenuItem(itemSearch));
         _sourceMenu.MenuItems.Add(new IconMenuItem(itemLayout));
         _toolBarMenu.MenuItems.Add(new IconMenuItem(itemToolBar));
      }

      /// <summary>
      /// Read on each Pages popup, so a new value takes effect the next time the submenu opens.
      /// </summary>
      internal int MenuLength {
         get { return _menuLength; }
         set { _menuLength = value; }
      }

      internal ContextMenu OpenMenu { get { return _openMenu; } }
      internal ContextMenu TabMenu { get { return _tabMenu; } }
      internal ContextMenu PageMenu { get { return _pageMenu; } }
      internal ContextMenu SourceMenu { get { return _sourceMenu; } }
      internal ContextMenu ToolBarMenu { get { return _toolBarMenu; } }

      // **************************************************
      // Properties
      // **************************************************      

      internal bool ViewActive {
         // The chained assignment gives every per-page File command and the View group the same
         // enabled state. Zoom also needs autoscale off: with an active view and Autoscale
         // checked, zoom stays disabled.
         set {
            itemSave.Enabled = itemSaveAll.Enabled = 
            itemCopy.Enabled = itemClose.Enabled = itemCloseAll.Enabled = 
            itemProperties.Enabled = itemExport.Enabled = itemExportAll.Enabled = 
            itemSnapshot.Enabled = itemPrint.Enabled = itemPrintAll.Enabled = 
            itemPreview.Enabled = itemPreviewAll.Enabled = itemSendTo.Enabled = 
            this.EnableView = value;
            this.EnableZoom = value && !itemAutoScale.Checked;
            OnStatusChanged();
         }
      }

      internal bool ShowSource {
         set { 
            // Acts only on a change, so a repeated value neither notifies the view nor raises a
            // status change. Search is enabled exactly while the listing is shown.
            if (itemSource.Checked != value) {
               itemSource.Checked = itemSearch.Enabled = value;
               OnStatusChanged();
               _view.ShowSource(value);
            }
         }
      }

      internal PvImagePanel Selected {
         set {
            // A non-null panel drives the menu to match it: zoom is enabled only when the panel
            // does not autoscale, and the radio item is chosen from its ScaleFactor, e.g. 0.5
            // checks 50% and 0.75 checks Custom. Null disables both groups.
            if (value != null) {
               this.EnableView = true;
               this.EnableZoom = !value.AutoScale;
               itemAutoScale.Checked = value.AutoScale;
               itemDblBuffer.Checked = value.DoubleBuffer;
               CheckZoomItem(value.ScaleFactor);
            } else {
               this.EnableView = false;
               this.EnableZoom = false;
            }
            OnStatusChanged();
         }
      }

      private bool EnableZoom {
         set {
            // The change check keeps OnStatusChanged from firing when the state is already as
            // requested; children follow the submenu's state.
            if (itemZoom.Enabled != value) {
               itemZoom.Enabled = value;
               foreach (MenuItem item in itemZoom.MenuItems) {
                  item.Enabled = value;
               }
               OnStatusChanged();
            }
         }
      }

      private bool EnableView {
         set {
            // Same change check as EnableZoom; every child except itemSearch follows the group
            // state.
            if (itemView.Enabled != value) {
               itemView.Enabled = value;
               foreach (MenuItem item in itemView.MenuItems) {
                  if (item != itemSearch) {
                     item.Enabled = value;
                  }
               }
               OnStatusChanged();
            }
         }
      }

      private string PlotCommands {
         // Help file expected in the application's startup folder, built as that folder, a
         // separator and PlotCommands.chm.
         get { return Application.StartupPath + Path.DirectorySeparatorChar + "PlotCommands.chm"; }
      }

      // **************************************************
      // Event Handlers
      // **************************************************      
      private void OnClickExit(object sender, EventArgs e) {
         _view.Close();
      }

      private void OnClickOpen(object sender, EventArgs e) {
         _view.Open();
      }

      private void OnClickOpenContainer(object sender, EventArgs e) {
         _view.OpenContainer();
      }

      private void OnClickSave(object sender, EventArgs e) {
         _view.Save();
      }

      private void OnClickSaveAll(object sender, EventArgs e) {
         _view.SaveAll();
      }

      private void OnClickClose(object sender, EventArgs e) {
         _view.ClosePage();
      }

      private void OnClickCloseAll(object sender, EventArgs e) {
         _view.CloseAll();
      }

      private void OnClickCopy(object sender, EventArgs e) {
         _view.Copy();
      }

      private void OnClickProperties(object sender, EventArgs e) {
         _view.ShowProperties();
      }

      private void OnClickAlias(object sender, EventArgs e) {
         _view.EditAliases();
      }

      private void OnClickExport(object sender, EventArgs e) {
         _view.Export();
      }

      private void OnClickExportAll(object sender, EventArgs e) {
         _view.ExportAll();
      }

      private void OnClickSnapshot(object sender, EventArgs e) {
         _view.ExportSnapshot();
      }

      private void OnPrint(object source, EventArgs args) {
         _view.PrintPage();
      }

      private void OnPrintAll(object source, EventArgs args) {
         _view.PrintAll();
      }

      private void OnPreview(object source, EventArgs args) {
         _view.PreviewPage();
      }

      private void OnPreviewAll(object source, EventArgs args) {
         _view.PreviewAll();
      }

      private void OnClickAutoScale(object sender, EventArgs args) {
         // Toggles the check itself, then enables zoom only when autoscale is now off and passes
         // the new state to the view. EnableZoom reports a status change when zoom actually
         // toggles.
         bool flag = itemAutoScale.Checked = !itemAutoScale.Checked;
         this.EnableZoom = !itemAutoScale.Checked;
         _view.SetAutoScale(flag);
      }

      private void OnClickDoubleBuffer(object sender, EventArgs args) {
         // Toggles and passes the new state on; OnStatusChanged is called here because no Enable
         // setter runs.
         bool flag = itemDblBuffer.Checked = !itemDblBuffer.Checked;
         _view.SetDoubleBuffer(flag);
         OnStatusChanged();
      }

      private void OnClickRotate(object sender, EventArgs e) {
         // Shared by both rotate items: true for Rotate Left, false for Rotate Right.
         _view.SetRotate(sender == itemRotateLeft);
      }

      private void OnClickSource(object sender, EventArgs e) {
         this.ShowSource = !itemSource.Checked;
      }

      private void OnClickSearch(object sender, EventArgs e) {
         _view.SearchSource();
      }

      private void OnClickLayout(object sender, EventArgs e) {
         _view.ConfigureLayout();
      }

      private void OnClickZoomIn(object sender, EventArgs e) {
         // Zoom In is not in the radio group, so this unchecks all of 25% through Custom, since
         // the new scale need not match a fixed level.
         this.CheckZoomItem(sender);
         _view.SetScale(-SQRT2);
      }

      private void OnClickZoomOut(object sender, EventArgs e) {
         // Same as zoom in: every radio item is cleared before the relative step.
         this.CheckZoomItem(sender);
         _view.SetScale(-1.0/SQRT2);
      }

      private void OnClickZoomAbs(object sender, EventArgs e) {
         this.CheckZoomItem(sender);
         // Defaults to 1.0, which covers the 100% item; each other fixed item maps to its own
         // factor, e.g. 200% gives 2.0.
         double factor = 1.0;
         if (sender == itemZoom25) {
            factor = 0.25;
         } else if (sender == itemZoom50) {
            factor = 0.5;
         } else if (sender == itemZoom200) {
            factor = 2.0;
         } else if (sender == itemZoom400) {
            factor = 4.0;
         }
         _view.SetScale(factor);
      }

      private void OnClickZoomCustom(object sender, EventArgs e) {
         // The view returns the chosen factor, and checking by value rather than by sender means
         // entering 2 checks 200% instead of Custom.
         double factor = _view.CustomizeScale();
         this.CheckZoomItem(factor);
      }

      private void OnClickBestFit(object sender, EventArgs e) {
         // Fit modes as passed to the view: 0 for best fit, 1 for width, 2 for height.
         _view.ScaleToFit(0);
      }

      private void OnClickFitWidth(object sender, EventArgs e) {
         _view.ScaleToFit(1);
      }

      private void OnClickFitHeight(object sender, EventArgs e) {
         _view.ScaleToFit(2);
      }

      private void CheckZoomItem(object sender) {
         // Radio update by identity: exactly one item is checked when sender is one of these six,
         // and none when it is any other item, such as Zoom In.
         itemZoom25.Checked = sender == itemZoom25;
         itemZoom50.Checked = sender == itemZoom50;
         itemZoom100.Checked = sender == itemZoom100;
         itemZoom200.Checked = sender == itemZoom200;
         itemZoom400.Checked = sender == itemZoom400;
         itemZoomCustom.Checked = sender == itemZoomCustom;
      }

      private void CheckZoomItem(double factor) {
         // Comparison uses the tolerance of Util.Math.EqualsEps so a computed factor near a fixed
         // level still selects it; a factor matching no level, such as 1.5, leaves all five false
         // and checks Custom.
         bool flag25 = Util.Math.EqualsEps(factor, 0.25);
         bool flag50 = Util.Math.EqualsEps(factor, 0.5);
         bool flag100 = Util.Math.EqualsEps(factor, 1.0);
         bool flag200 = Util.Math.EqualsEps(factor, 2.0);
         bool flag400 = Util.Math.EqualsEps(factor, 4.0);
         itemZoom25.Checked = flag25;
         itemZoom50.Checked = flag50;
         itemZoom100.Checked = flag100;
         itemZoom200.Checked = flag200;
         itemZoom400.Checked = flag400;
         itemZoomCustom.Checked = !(flag25 | flag50 | flag100 | flag200 | flag400);
      }

      private void OnClickSettings(object sender, EventArgs e) {
         _view.ShowSettings();
      }

      private void OnSelectPrinter(object sender, EventArgs e) {
         _view.SelectPrinter();
      }

      private void OnSelectToolBar(object sender, EventArgs e) {
         _view.ConfigureToolBar();
      }

      private void OnClickSaveProps(object sender, EventArgs e) {
         _view.StoreProperties(true);
      }

      private void OnClickLoadProps(object sender, EventArgs e) {
         _view.RestoreProperties(true);
      }

      protected override void OnClickMRU(object sender, EventArgs e) {
         // The clicked recent-files entry's text is passed to Open as the file to load.
         _view.Open(((MenuItem)sender).Text);
      }

      private void OnClickCommands(object sender, EventArgs e) {
         // A missing or unreadable help file is logged instead of propagating out of the click
         // handler.
         try {
            Help.ShowHelp(_view, this.PlotCommands);
         } catch (Exception ex) {
            Logger.LogError(this, "OnClickCommand", "Unable to load file '"+PlotCommands+"'", ex);
         }
      }

      private void OnSelectPages(object sender, EventArgs e) {
         // Fills the submenu on selection when it has no entries, as happens after a popup found
         // no tab pages.
         if (itemPages.MenuItems.Count < 1) {
            OnPopupPages(sender, e);
         }
      }

      private void OnPopupPages(object sender, EventArgs e) {
         // Rebuilds the list on every popup, discarding the placeholder and earlier entries, so it
         // always matches the current tabs and selection.
         PvTabPage selected = _view.Selected;
         itemPages.MenuItems.Clear();
         int i = 0;
         int menuLen = _menuLength;
         foreach (PvTabPage pvpage in _view.Tab.TabPages) {
            IPage page = pvpage.Page;
            // Entry text is the page number and the file name without folder, e.g. page 3 saved as
            // plot.xml shows "3: plot.xml".
            String itemText = page.PageNumber + ": " + Path.GetFileName(page.DefaultFileName);
            IconMenuItem item = new IconMenuItem(itemText);
            item.CheckBox = true;
            item.RadioCheck = true;
            // Starts a new column every menuLen entries: with 25, entries 0, 25 and 50 begin
            // columns. A MenuLength of 0 makes this modulo throw.
            item.BarBreak = ((i % menuLen) == 0);
            // The tab page rides in Tag so the click handler can select it without searching the
            // tabs.
            item.Tag = pvpage;
            item.Checked = pvpage == selected;
            item.Click += OnClickPageItem;
            itemPages.MenuItems.Add(item);
            i++;
         }
      }

      private void OnClickPageItem(object sender, EventArgs e) {
         IconMenuItem item = (IconMenuItem)sender;
         // The tab is read back from Tag and assigned to the view's Selected; the next popup
         // rebuilds the checks from that selection.
         item.Checked = true;
         PvTabPage tab = (PvTabPage)item.Tag;
         _view.Selected = tab;
      }

      /// <summary>
      /// Only raises a status change; the on-top item and its state come from the view.
      /// </summary>
      internal void OnClickOnTop(object sender, EventArgs e) {
         OnStatusChanged();
      }
   }
}
