/*
 * Provides an abstract main window for a service application that remembers its own client size,
 * location and visibility separately from the live form state. It feeds those remembered values
 * into ViewProperties and restores them from it. A context menu with Show, Hide and an optional
 * Stop item is registered with ApplicBar. Closing the window only hides it. Teardown happens
 * through Stop, which runs on the registry shutdown event or from DisposeView and does its cleanup
 * only once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Controls;
using Drareno.Serial;
using Drareno.Services;

namespace Drareno.Applic
{
    /// <summary>
    ///   A main window of a service application <see cref="Drareno.Applic.ServiceView"/>.
    ///   <para>Management of window places, sizes and visibilities</para>
    ///   <para>Notification bar</para>
    /// </summary>
    /// <seealso cref="Drareno.Applic.ServiceViewBase"/>
    /// <seealso cref="Drareno.Applic.ApplicBar"/>
    /// <seealso cref="Drareno.Serial.IFormContainer"/>
    /// <seealso cref="Drareno.Serial.IMessageBoxContainer"/>
    public abstract class ServiceView :
    ServiceViewBase, // Drareno.Applic
    IFormContainer, // Drareno.Serial
    IMessageBoxContainer // Drareno.Serial
    {
        #region Fields

        // View State
        private bool _visible;

        /// <summary>
        /// Remembered geometry, applied to the form only while it is visible and kept unchanged
        /// while it is hidden.
        /// </summary>
        private Size _viewSize;
        private Point _viewLocation;

        // Notification bar items
        private IconMenuItem _notifyOpen;

        /// <summary>
        /// Created in RegisterInBar and toggled by OnNotifyPopup so that only the applicable one of
        /// Show and Hide is enabled.
        /// </summary>
        private IconMenuItem _notifyHide;
        private IconMenuItem _aboutItem;

        // Child forms
        private AboutDialog _aboutInfo;

        // Back pointer to the application model
        private IApplication _model;

        // Synchronization
        private bool _exiting;

        #endregion Fields

        public ServiceView()
            : this(null)
        {
        }

        /// <summary>
        /// The model may be null, as the parameterless constructor passes; then the bar menu gets
        /// no Stop item and OnNotifyClose only hides the window.
        /// </summary>
        public ServiceView(IApplication model)
        {
            _model  = model;
            _exiting = false;

            // Visibility is set false first, so the size and location setters below only store
            // their values and do not move the form.
            ViewVisible  = false;
            ViewSize     = DefaultWindowSize;
            MinimumSize  = DefaultMinWindowSize;
            // ViewLocation ignores negative coordinates, so a DefaultLocation with a negative X or
            // Y leaves _viewLocation at Point.Empty.
            ViewLocation = DefaultLocation;

            _aboutItem          = new IconMenuItem("About...", "drareno.ico");
            _aboutItem.Shortcut = Shortcut.F2;
            _aboutItem.Click   += OnClickAbout;

            _aboutInfo = new AboutDialog(this);

            RegistryEvents.Shutdown += OnShutdown;
        }

        private void OnShutdown(
            Object source,
            EventArgs args)
        {
            // Unsubscribing first makes this handler run at most once per instance.
            RegistryEvents.Shutdown -= OnShutdown;

            Stop();
        }

        #region Properties

        public bool Exiting
        { get { return _exiting; } }

        protected IApplication Model
        { get { return _model; } }

        public Form[] Forms
        { get { return FormsList.ToArray(typeof(Form)) as Form[]; } }

        /// <summary>
        /// Subclasses override this to add their own child forms to the list that Forms copies into
        /// a typed array.
        /// </summary>
        protected virtual System.Collections.ArrayList FormsList
        {
            get
            {
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                list.Add(_aboutInfo);
                return list;
            }
        }

        public MessageBoxInfo[] MessageBoxes
        { get { return MessageBoxList.ToArray(typeof(MessageBoxInfo)) as MessageBoxInfo[]; } }

        protected virtual System.Collections.ArrayList MessageBoxList
        {
            get
            {
                System.Collections.ArrayList list  = new System.Collections.ArrayList();
                list.AddRange(StaticBoxes);
                return list;
            }
        }

        #endregion Properties

        #region Overridable Property

        protected override ViewProperties ViewProperties
        {
            get
            {
                // Overwrites the base values with the remembered geometry, so saved properties
                // reflect the last visible, normal-state placement rather than a hidden or
                // minimized form.
                ViewProperties pro = base.ViewProperties;

                pro.Location = _viewLocation;
                pro.Visible  = _visible;
                pro.ClientSize  = _viewSize;

                return pro;
            }
            set
            {
                // A null value is ignored and leaves the current state untouched.
                if(value != null)
                {
                    ViewLocation = value.Location;
                    ViewSize     = value.ClientSize;
                    ViewVisible  = value.Visible;

                    // Forces the normal state so that the restored client size and location take
                    // effect as a plain window.
                    WindowState = FormWindowState.Normal;

                    base.ViewProperties = value;
                }
            }
        }

        public bool ViewVisible
        {
            get
            { return _visible; }

            // Assigns both the remembered flag and the form's Visible, which triggers
            // OnVisibleChanged.
            set
            { _visible = Visible = value; }
        }

        /// <summary>
        /// The value is always stored but applied to ClientSize only while visible; a hidden form
        /// picks it up only through RestoreClientSize.
        /// </summary>
        public virtual Size ViewSize
        {
            set
            {
                _viewSize = value;
                if(Visible)
                {
                    ClientSize = value;
                }
            }
        }

        public virtual Point ViewLocation
        {
            set
            {
                // A point with any negative coordinate is dropped entirely; for example (-8, 100)
                // is ignored and (10, 20) is stored.
                if(value.X >= 0 && value.Y >= 0)
                {
                    _viewLocation = value;
                    if(Visible)
                    {
                        Location = value;
                    }
                }
            }
        }

        #endregion Overridable Property

        public MenuItem AboutItem
        { get { return _aboutItem; } }

        public void DisposeView()
        {
            // Marshals to the UI thread synchronously; without a created handle it runs on the
            // calling thread.
            if(InvokeRequired && IsHandleCreated) { Invoke(new MethodInvoker(DisposeView)); return; }
            Stop();

            if(!IsDisposed)
            {
                try { Dispose(true); }
                catch(Exception){}
            }
        }

        protected virtual void Stop()
        {
            // Off the UI thread this queues itself with BeginInvoke and returns before any cleanup
            // has been done.
            if(InvokeRequired && IsHandleCreated) { BeginInvoke(new MethodInvoker(Stop)); return; }
            Visible    = false;

            // A non-null _aboutInfo guards the block, so storing, unregistering and clearing
            // happen only on the first call.
            lock(this) // synchronized
            {
                if(_aboutInfo != null)
                {
                    // Properties are stored before the model and dialog are cleared, while the
                    // geometry and model are still available.
                    StoreProperties();

                    // Unregister in Notification bar
                    UnregisterInBar();

                    _exiting = true;

                    _aboutInfo         = null;

                    _model             = null;
                }
            }
        }

        protected void RegisterInBar()
        {
            RegisterInBar(null);
        }

        protected void RegisterInBar(params MenuItem[] items)
        {
            // The menu order is Show, Hide, then a separator and Stop when a model exists, then
            // the caller's items; for example RegisterInBar(AboutItem) with a model gives Show,
            // Hide, -, Stop, About....
            ContextMenu menu = new ContextMenu();
            menu.Popup += OnNotifyPopup;

            _notifyOpen = new IconMenuItem("Show", "Show.ico");
            _notifyOpen.Click += OnNotifyOpen;
            menu.MenuItems.Add(_notifyOpen);

            _notifyHide = new IconMenuItem("Hide", "Hide.ico");
            _notifyHide.Click += OnNotifyHide;
            menu.MenuItems.Add( _notifyHide );

            if(_model != null)
            {
                menu.MenuItems.Add(new IconMenuItem("-"));

                IconMenuItem item = new IconMenuItem("Stop", "RedDot.ico");
                item.Click += OnNotifyClose;
                menu.MenuItems.Add(item);
            }

            if(items != null)
            {
                menu.MenuItems.AddRange( items);
            }

            ApplicBar.Instance.Add(this, menu);
        }

        protected void UnregisterInBar()
        {
            ApplicBar.Instance.Remove(this);
        }

        #region Client Size

        protected void StoreClientSize()
        {
            // Only a non-empty size in the Normal state is kept, so minimized or maximized sizes
            // never overwrite the remembered one.
            if(!ClientSize.IsEmpty && WindowState == FormWindowState.Normal)
            {
                _viewSize = ClientSize;
            }
        }

        protected void RestoreClientSize()
        {
            ClientSize = _viewSize;
        }

        #endregion Client Size

        #region Event Handlers

        private void OnClickAbout(Object sender, EventArgs args)
        {
            _aboutInfo.Text  = AboutItem.Text;
            _aboutInfo.Title = this.Text;
            _aboutInfo.Show();

            // Positioning happens after Show, so the dialog's actual size is used; on a 1920x1080
            // primary monitor a 400x300 dialog goes to (760, 390).
            Size primary = SystemInformation.PrimaryMonitorSize;
            int  left    = ( primary.Width  - _aboutInfo.Width  ) / 2;
            int  top     = ( primary.Height - _aboutInfo.Height ) / 2;
            _aboutInfo.Location = new Point(left, top);
        }

        private void OnNotifyOpen(Object source, EventArgs args)
        {
            ViewVisible = true;
        }

        private void OnNotifyHide(Object source, EventArgs args)
        {
            ViewVisible = false;
        }

        private void OnNotifyClick(Object source, EventArgs args)
        {
            // Toggles based on the remembered flag rather than the form's Visible.
            ViewVisible = !_visible;
        }

        private void OnNotifyClose(Object source, EventArgs args)
        {
            // The window is hidden first; the model, if any, is then asked to stop through its
            // ViewState.
            ViewVisible = false;

            if(_model != null)
            { _model.ViewState = ViewState.Stop; }
        }

        private void OnNotifyPopup( Object sender, EventArgs args )
        {
            _notifyOpen.Enabled = !Visible;
            _notifyHide.Enabled = Visible;
        }

        #endregion Event Handlers

        #region Overridable Event handlers

        /// <summary>
        /// An uncancelled close is turned into a hide, so the user's close never destroys the
        /// window; it ends only through Stop or DisposeView.
        /// </summary>
        protected override void OnClosing(CancelEventArgs args)
        {
            if(!args.Cancel)
            {
                ViewVisible = false;
                args.Cancel = true;
            }
            base.OnClosing(args);
        }

        protected override void OnLocationChanged(EventArgs args)
        {
            // Records the location only while visible and only when both coordinates are
            // non-negative, applying the same rule as ViewLocation.
            if(Visible)
            {   // These conditions are ignored on activating the form.
                if(Location.X >= 0)
                {
                    if(Location.Y >= 0)
                    { _viewLocation = Location; }
                }
            }
            base.OnLocationChanged (args);
        }

        protected override void OnVisibleChanged(EventArgs args)
        {
            // Becoming visible restores the remembered location and brings the window to the
            // front.
            if(Visible)
            {
                Location = _viewLocation;
                Activate();
            }
            base.OnVisibleChanged (args);
        }

        #endregion Overridable Event Handlers
    }
}
