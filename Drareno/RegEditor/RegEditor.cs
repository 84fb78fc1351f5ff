using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;      
using System.Collections;
using System.Xml.Serialization;  
using Drareno.Controls;
using Drareno.Icons;
using Drareno.Logging;
using Drareno.Applic;
using Drareno.Services;
using Drareno.Serial;

/// <summary>
/// The namespace for visualization tools.
/// </summary>
namespace Drareno.RegEditor 
{
/// <summary>
/// Implements the interactive registry view and service management UI.
/// Beside the generic service properties this implements
/// a category scanning view and a registry list view.
/// </summary>
internal class RegEditor : ServiceView, IMessageBoxContainer 
{
    /************************************************************************
     * @section internal member variables
     ************************************************************************/
    /// <summary>
    /// First static attribute is the service registry object itself
    /// as initialized by Quindos Registry application.
    /// </summary>
    static ServiceRegistry             _registry;
    /// <summary>
    /// The shared instance of the class RegEditor. As there
    /// should only one registry exist, there should also b only
    /// one instance of this object.
    /// </summary>
    static RegEditor                   _instance;
    /// <summary>
    /// Save start error flag
    /// </summary>
    static bool                        _error;
    /// <summary>
    /// Control containing the main view (TabControl).
    /// </summary>
    TabControl                         tab;
    /// <summary>
    /// View object containing the service registry list (ListView).
    /// </summary>
    RegistryView                       regView;
    /// <summary>
    /// View object displaying the service properties (PropertyGrid).
    /// </summary>
    PropertyView                       propView;
    /// <summary>
    /// The view object containing the service scanner UI's.
    /// </summary>
    ScanView                           scanView;
    /// <summary>
    /// Status bar panel for the next free service ID.
    /// </summary>
    System.Windows.Forms.StatusBarPanel nextServIdPanel;
    /// <summary>
    /// Status bar panel for the actual registry state.
    /// </summary>
    System.Windows.Forms.StatusBarPanel regStatusPanel;
    /// <summary>
    /// Registered services list. I.e. private copy of service list
    /// from service registry object.
    /// </summary>
    ArrayList _types;
    /// <summary>
    /// Registered service object list. I.e. private copy of service list
    /// from service registry object.
    /// </summary>
    ArrayList _services;
    /// <summary>
    /// Save base caption texts...
    /// </summary>
    string _nextServIdText;
    /// <summary>
    /// Save base caption texts...
    /// </summary>
    string _regStatusText;
    /// <summary>
    /// Message boxes used by this service UI.
    /// </summary>
    MessageBoxInfo[]                   _msgBoxes;
    /// <summary>
    /// The shutdown confirmation dialog.
    /// </summary>
    ShutdownBox                        _shutdownBox;
    /// <summary>
    /// As modal dialogs must be handled in a separate thread
    /// to avoid UI freeze...
    /// </summary>
    Thread                             _thread;
    /************************************************************************
     * Everything below deals with service construction and destruction
     ************************************************************************/
    /// <summary>
    /// The service initialization method. This should be called
    /// by the service host itself.
    /// </summary>
    /// <param name="r">Reference to the service registry object.</param>
    internal static void Init(ServiceRegistry r, bool error)
    {
        // The error flag is kept until the constructor, which then runs the automatic scanner
        // setup once.
        _error = error;
        _registry = r;
        // All three registry events go to one handler, which rebuilds the whole list rather than
        // applying the single change.
        RegistryEvents.RegistryStateChanged += new ServiceEvent(OnRegistryChanged);
        RegistryEvents.ServiceAdded += new ServiceEvent(OnRegistryChanged);
        RegistryEvents.ServiceRemoved += new ServiceEvent(OnRegistryChanged);
        ApplicationStarter app = new ApplicationStarter("RegEditor", new ApplicationInit(StartApp), false);
    }
    private static void StartApp()   {   new RegEditor();   }
    /// <summary>
    /// Events may come from a non-UI thread, so updates are marshalled with BeginInvoke. On
    /// termination the handler unsubscribes, stops the view and clears the shared references.
    /// </summary>
    private static void OnRegistryChanged(Object source, ServiceEventArgs args) {
        if (_instance != null) {
            if (args.Tag == ServiceEventArgs.OpCode.RegistryTerminating) {
                // Removing a freshly created delegate works because delegates of the same static
                // method compare equal.
                RegistryEvents.RegistryStateChanged -= new ServiceEvent(OnRegistryChanged);
                RegistryEvents.ServiceAdded -= new ServiceEvent(OnRegistryChanged);
                RegistryEvents.ServiceRemoved -= new ServiceEvent(OnRegistryChanged);
                _registry = null;
                _instance.Stop();
                _instance = null;
            }
            else {
                // BeginInvoke does not wait, so the registry thread is not blocked waiting for the
                // UI.
                _instance.BeginInvoke(new EmptyDelegate(_instance.UpdateContents));
            }
        }
    }
    /// <summary>
    /// Standard constructor. Initialization of the visual
    /// components and output colours and fonts.
    /// </summary>
    RegEditor()
    {
        //
        // Current instance
        //
        _instance = this;
        //
        // Create list of registered services.
        //
        _types = new ArrayList();
        // Kept parallel: index i in _types, _services, the list view rows and the combo box always
        // refers to the same service.
        _services = new ArrayList();
        //
        // Create message boxes on demand.
        //
        _msgBoxes = new MessageBoxInfo[1];
        // The shared message box text is extended per call in Unregister and restored afterwards.
        _msgBoxes[0] = new MessageBoxInfo(this, 
                                          "UnregisterService",
                                          "Really unregister Service", 
                                          "Unregister a Service...",
                                          MessageBoxButtons.YesNo, 
                                          MessageBoxIcon.Warning);

        _shutdownBox = new ShutdownBox();
        //
        // initialize component tree
        //
        tab = new TabControl();
        propView = new PropertyView(this);
        regView = new RegistryView(this);
        scanView = new ScanView(this);
        StatusBar status = new BorderStatusBar();
        status.Location = new System.Drawing.Point(0, 432);
        status.Name = "statusBar";
        status.ShowPanels = true;
        status.SizingGrip = false;
        System.Windows.Forms.StatusBarPanel copyright = new EmptyStatusBarPanel();
        nextServIdPanel = new EmptyStatusBarPanel();
        regStatusPanel = new EmptyStatusBarPanel();
        ((System.ComponentModel.ISupportInitialize)(copyright)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(nextServIdPanel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(regStatusPanel)).BeginInit();
        this.SuspendLayout();
        //
        // dummy item to show of smart accelerators.
        //
        MenuItem dummy = new MenuItem("Dummy");
        dummy.Visible = false;
        // The hidden item exists only so its Shift+Insert shortcut works from the context menu.
        dummy.Shortcut = System.Windows.Forms.Shortcut.ShiftIns;
        dummy.Click += new System.EventHandler(OnClickDummy);

        tab.TabPages.Add(regView);
        tab.TabPages.Add(propView);
        tab.TabPages.Add(scanView);
        tab.Name = "tab";
        tab.Dock = DockStyle.Fill;
        tab.Padding = new System.Drawing.Point(8, 3);
        tab.SelectedIndex = 0;
        tab.SelectedIndexChanged += new System.EventHandler(OnSelectedTabPageChanged);
        tab.ContextMenu = new ContextMenu(new MenuItem[] {LanguageItem, AboutItem, dummy});

        this.Controls.Add(tab);
        this.Controls.Add(status);

        copyright.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
        copyright.Text = " Example Instruments";
        status.Panels.Add(copyright);

        regStatusPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
        regStatusPanel.Text = "Registry State: ";
        status.Panels.Add(regStatusPanel);

        nextServIdPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
        nextServIdPanel.Text = "Next Service ID: ";
        status.Panels.Add(nextServIdPanel);

        System.Windows.Forms.StatusBarPanel rw = new EmptyStatusBarPanel();
        rw.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        rw.Icon = IconLoader.LoadIcon("ReadWrite.ico");
        rw.Text = "Read/Write";
        status.Panels.Add(rw);
        System.Windows.Forms.StatusBarPanel ro = new EmptyStatusBarPanel();
        ro.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        ro.Icon = IconLoader.LoadIcon("ReadOnly.ico");
        ro.Text = "Read Only";
        status.Panels.Add(ro);
        System.Windows.Forms.StatusBarPanel wo = new EmptyStatusBarPanel();
        wo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
        wo.Icon = IconLoader.LoadIcon("WriteOnly.ico");
        wo.Text = "Write Only";
        status.Panels.Add(wo);

        this.AutoScale = false;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.Icon = IconLoader.LoadIcon("RegEdit.ico");
        this.Text = "Quindos Service Explorer";
        this.Name = "RegEditor";
        this.DockPadding.Top = 4;
        ((System.ComponentModel.ISupportInitialize)(regStatusPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(nextServIdPanel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(copyright)).EndInit();
        this.ResumeLayout(false);
        //
        // Now restore all from properties
        //
        this.CreateHandle();
        this.RestoreProperties();
        //
        // More dynamic later...
        //
        MenuItem shutdownItem = new IconMenuItem("Shutdown", "Exit.ico");
        shutdownItem.Click += new EventHandler(OnNotifyShutdown); 
        RegisterInBar(new IconMenuItem("-"), shutdownItem);
        //
        // Copy base captions
        //
        _nextServIdText = nextServIdPanel.Text;
        _regStatusText = regStatusPanel.Text;
        //
        // update component states
        //
        UpdateContents();
        // The scanner setup runs only on the first construction after a start that reported an
        // error.
        if (_error) {
            scanView.AutoSetup();
            _error = false;
        }
    }
    /* ------------------------------------------------------------------------
     * ServiceView interface implementation (overwritten methods)
     * ------------------------------------------------------------------------
     */
    /// <summary>
    /// Interpret the serializable properties and initialize 
    /// the user interface.
    /// </summary>
    protected override ViewProperties ViewProperties {
        get {
            // The base returns an object built by CreateViewProperties, so the cast here expects a
            // RegEditorProperties.
            RegEditorProperties p = base.ViewProperties as RegEditorProperties;
            // Math.Max keeps -1, meaning no tab is selected, from being stored as the page index.
            p.SelectedPage = Math.Max(0, tab.SelectedIndex);
            p.Registrators = scanView.Registrators;
            p.ViewStatus = regView.ViewStatus;
            return p;
        }
        set {
            RegEditorProperties p = value as RegEditorProperties;
            if (p != null) {
                tab.SelectedIndex = p.SelectedPage;
                scanView.Registrators = p.Registrators;
                regView.ViewStatus = p.ViewStatus;
            }
            // The page-specific values are applied before the base handles the common properties.
            base.ViewProperties = value;
        }
    }
    /// <summary>
    /// Overridden from ServiceView base class to return all
    /// package local forms we want to store in the presets.
    /// </summary>
    protected override ArrayList FormsList {
        get {
            ArrayList list = base.FormsList;
            list.Add(_shutdownBox);
            return list;
        }
    }
    /// <summary>
    /// Overridden from ServiceView base class to return all
    /// package local message boxes we want to store
    /// in the presets.
    /// </summary>
    protected override ArrayList MessageBoxList {
        get {
            ArrayList list = base.MessageBoxList;
            list.AddRange(_msgBoxes);
            return list;
        }
    }
    /// <summary>
    /// Called after unsubscription of this view from its service registry.
    /// Now kill allocated resources here!
    /// </summary>
    protected override void Stop() {
        base.Stop();
        if (_shutdownBox != null) {
            _shutdownBox.Dispose();
            _shutdownBox = null;
        }
    }
    /// <summary>
    /// Overridden from ServiceView base class - factory method for
    /// creating a new set of serializable service view properties.
    /// </summary>
    /// @return Newly created view properties object.
    protected override ViewProperties CreateViewProperties() {
        return new RegEditorProperties();
    }
    /// <summary>
    /// The size is restored when the form becomes visible; resize events while it is hidden are not
    /// stored.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs args)
    {
        if (Visible) {   // Must do it here...
            RestoreClientSize();
            UpdateSize();
        }
        base.OnVisibleChanged(args);
    }
    protected override void OnSizeChanged(EventArgs args)
    {
        if (ViewVisible) {   // Must do it here...
            StoreClientSize();
            UpdateSize();
        }
        base.OnSizeChanged(args);
    }
    void UpdateSize()
    {   
        regView.OnResize();
        scanView.OnResize();
    }
    /* ------------------------------------------------------------------------
     * Notify icon callbacks
     * ------------------------------------------------------------------------
     */
    void OnNotifyShutdown(Object source, EventArgs args)  {
        // The modal dialog runs on its own thread so the notify icon and UI thread keep responding
        // while it is open.
        _thread = new Thread(new ThreadStart(ShowBox));
        _thread.Start();
    }
    void ShowBox()   {
        DialogResult result = _shutdownBox.ShowDialog();
        if (result == System.Windows.Forms.DialogResult.OK) {
            // Confirming the dialog exits the whole registry host, which in turn raises
            // RegistryTerminating for this view.
            ServiceRegistry.Exit();
        }
        _thread = null;
    }
    /* ------------------------------------------------------------------------
     * UI management
     * ------------------------------------------------------------------------
     */
    /// <summary>
    /// Event handler for tab page selection: In case we switch
    /// to the service property sheet, switch also to the
    /// corresponding service property view.
    /// </summary>
    private void OnSelectedTabPageChanged(object sender, System.EventArgs e)
    {
        if (tab.SelectedTab == propView) {
            // The property page follows the list only when exactly one row is selected; the index
            // is checked against the combo because both come from the same rebuild.
            if (regView.ServiceView.SelectedIndices.Count == 1) {
                int index = regView.ServiceView.SelectedIndices[0];
                if (index >= 0 && index < propView.ServiceCombo.Items.Count) {
                    propView.ServiceCombo.SelectedIndex = index;            
                }
            }
        }
        else if (tab.SelectedTab == scanView) {  // Needed due to .NET-BUG
            scanView.OnResize();
        }
        else if (tab.SelectedTab == regView) {  // Needed due to .NET-BUG
            regView.OnResize();
        }
    }
    void UpdateContents()
    {
        // The values are appended to the base captions, e.g. "Next Service ID: " + 17 gives "Next
        // Service ID: 17".
        nextServIdPanel.Text = _nextServIdText + _registry.NextServiceId;
        regStatusPanel.Text = _regStatusText + _registry.RegistryState;
        // The list, both arrays and the combo are cleared together so their indices stay aligned.
        ListView svw = regView.ServiceView;
        svw.Items.Clear();
        _types.Clear();
        _services.Clear();
        foreach (DictionaryEntry entry in _registry.ServiceEntries) {
            ServiceRegistry.ServiceEntry se = entry.Value as ServiceRegistry.ServiceEntry;
            String[] val = new String[5];
            val[0] = "";
            val[1] = se.Id.ToString();
            val[2] = se.Type.FullName;
            val[3] = se.Service.GetType().FullName;
            val[4] = se.Service.GetType().Assembly.FullName;
            ListViewItem item = new ListViewItem(val);
            IApplication app = se.Service as IApplication;
            if (app != null) {
                // Image indices: 0 plain service, 1 registrator, 2 application with no view state,
                // 3 application set to start.
                item.ImageIndex = (app.ViewState == Drareno.Services.ViewState.None) ? 2 : 3;
             }
            else {
                item.ImageIndex = (se.Service is IServiceRegistrator) ? 1 : 0;
            }
            if (regView.ViewStatus == View.Details) {
                item.Text = "";
            }
            else {
                String type = item.SubItems[3].Text;
                // In non-detail views the row shows the short class name, e.g. "A.B.Service"
                // becomes "Service"; LastIndexOf returning -1 keeps the full name.
                item.Text = type.Substring(type.LastIndexOf('.') + 1);
            }
            svw.Items.Add(item);
            _types.Add(se.Type);
            _services.Add(se.Service);
        }
        ComboBox combo = propView.ServiceCombo;
        combo.Items.Clear();
        foreach (Object item in _services) {
            combo.Items.Add(item.GetType().FullName);
        }

        // The first selected row is reselected in the combo, otherwise the first entry; an empty
        // registry leaves the combo without a selection.
        int index = 0;
        if (svw.SelectedIndices.Count > 0) {
            index = svw.SelectedIndices[0];
        }
        if (combo.Items.Count > 0) {
            // Setting the index raises the combo change handler, which refreshes the property
            // page.
            combo.SelectedIndex = index;            
        }
        scanView.UpdateRegistrators();
        UpdateSize();
    }
  /* ------------------------------------------------------------------------
     * Service register/unregister/start/stop handling
     * ------------------------------------------------------------------------
     */
    internal void Unregister(System.Type type) {
        // Matches the runtime class of the service object, not the registered type, and stops at
        // the first match.
        for (int i = 0; i < _types.Count; ++i) {
            IService serv = (IService)_services[i];
            if (serv.GetType() == type) {
                Unregister(i);
                return;
            }
        }      
    }
    /// <summary>
    /// Unsubscribe service object from registry (with dialog confirmation)
    /// </summary>
    internal void Unregister(int index) {
        Type type = (Type)_types[index];
        IService serv = (IService)_services[index];
        string caption = _msgBoxes[0].Text;
        // The service name is appended only for this dialog; the caption is restored right after,
        // even when the answer is No.
        _msgBoxes[0].Text += "\n'" + serv.GetType().FullName + "'?";
        DialogResult result = _msgBoxes[0].Show();
        _msgBoxes[0].Text = caption;
        if (result == DialogResult.Yes) {
            // A negative result means the registry refused; the list is refreshed through the
            // ServiceRemoved event only on success.
            if (_registry.UnregisterService(type, serv) < 0) {
                LogService.LogWarning(this, "Unregister",
                  "Unable to unregister Service '" + type.FullName + ".");
            }
        }
    }
    /// <summary>
    /// Register a new service object.
    /// </summary>
    /// <param name="result">The service object to register.</param>
    /// <returns>Status code: = 0 if success.</returns>
    internal int Register(IService result) {
        // Subscribe new service
        return _registry.RegisterService(typeof(IServiceRegistrator), result);
    }
    /* ------------------------------------------------------------------------
     * Service property  management
     * ------------------------------------------------------------------------
     */
    internal void UpdateComboBox(int index) {
        // The index must be valid for the parallel lists built in UpdateContents.
        Type st = (Type)_types[index];
        Object so = _services[index];
        propView.Update(st, so);
    }
    internal void ToggleVisibility(int index) {
        IApplication app = _services[index] as IApplication;
        if (app != null && app.View != null) {
            app.View.Visible = !app.View.Visible;
        }
    }
    internal void ToggleViewState(int index) {
        IApplication app = _services[index] as IApplication;
        if (app != null) {
            // Toggles between None and Start; any other state also becomes None. The row icon is
            // updated directly without a full rebuild.
            app.ViewState = (app.ViewState != ViewState.None) ? ViewState.None : ViewState.Start;
            regView.ServiceView.Items[index].ImageIndex = (app.ViewState == ViewState.None) ? 2 : 3;
        }
    }
    internal bool GetVisibility(int index) {
        IApplication app = _services[index] as IApplication;
        return app != null && app.View != null && app.View.Visible;
    }
    internal bool GetViewState(int index) {
        IApplication app = _services[index] as IApplication;
        return app != null && app.ViewState == ViewState.Start;
    }
    /* ------------------------------------------------------------------------
     * Menu items and dummy applications to test the UI:
     * ------------------------------------------------------------------------
     */
    void OnClickDummy(System.Object sender, System.EventArgs e) {
        // Registers a test application whose view is this editor itself, to try the UI without a
        // real plug-in.
        _registry.RegisterService(typeof(IService), new RegEditorApplic());
    }
    
    internal class RegEditorApplic : ApplicationBase {
        protected override ServiceView CreateView() {
            return _instance;
        }

        protected override void Stop() {
        }
    }
}
class RegEditorProperties : ViewProperties
{
    /// <summary>
    /// Defaults used when no stored presets exist: first tab, no registrators, details view.
    /// </summary>
    public int     SelectedPage = 0;
    public ArrayList Registrators = new ArrayList();
    public View    ViewStatus = View.Details;
    public RegEditorProperties()   {
        TextResourceFile = "RegEditor.Text.xml";
    }
}
}
