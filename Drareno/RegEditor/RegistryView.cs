/*
 * Builds a list view of the registered services with matching small and large image lists and
 * attaches a context menu whose items act on the one selected row. Each action hands the row index
 * straight to the RegEditor given at construction, which does the work and keeps the contents of
 * the list. OnMenuPopup reads the visibility and started state of the selected service from
 * RegEditor each time the menu opens, so the check marks come from RegEditor rather than from
 * stored flags. Switching the view mode calls OnResize, which only changes column widths in
 * Details view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Icons;
using Drareno.Controls;

namespace Drareno.RegEditor
{
    /// <summary>
    /// Tab page of the service explorer listing the registered services (filled by
    /// RegEditor.UpdateContents). Its context menu unregisters a service, shows or hides the
    /// window of an application service and starts or stops it, and switches the list view.
    /// </summary>
    internal class RegistryView : TabPage
    {
        /// <summary>
        /// Images of the rows, in the order of the indices RegEditor.UpdateContents sets: plain
        /// service, registrator, application without view state, started application.
        /// </summary>
        private static readonly string[] ICONS = {
            "Service.ico", "Registrator.ico", "Application.ico", "ApplicationStarted.ico"
        };

        /// <summary>
        /// Owner of the services shown; every handler passes it the list row index unchanged, so a
        /// row's position must be the index RegEditor uses for that service.
        /// </summary>
        RegEditor _regEdit;
        ListView _list;
        ImageList _smallImages;
        ImageList _largeImages;
        MenuItem _unregister;
        MenuItem _visible;
        MenuItem _started;
        MenuItem _details;
        MenuItem _listMode;
        MenuItem _smallIcons;
        MenuItem _largeIcons;

        internal RegistryView(RegEditor regEdit)
        {
            _regEdit = regEdit;

            _smallImages = IconLoader.LoadImages(ICONS);
            _smallImages.ImageSize = new Size(16, 16);
            _largeImages = new ImageList();
            _largeImages.ImageSize = new Size(32, 32);
            // The large list is filled name by name from the same ICONS array, so an item's image
            // index picks the same picture in both sizes when the view mode changes.
            foreach (string name in ICONS)
                IconLoader.LoadImage(name, _largeImages);

            _list = new ListView();
            _list.Name = "serviceView";
            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.MultiSelect = false;
            _list.HideSelection = false;
            _list.SmallImageList = _smallImages;
            _list.LargeImageList = _largeImages;
            // OnResize reads these columns by position: the widths of 0 to 2 stay as set here, and
            // 3 and 4 share what is left.
            _list.Columns.Add("", 24, HorizontalAlignment.Left);
            _list.Columns.Add("Id", 40, HorizontalAlignment.Right);
            _list.Columns.Add("Type", 200, HorizontalAlignment.Left);
            _list.Columns.Add("Class", 200, HorizontalAlignment.Left);
            _list.Columns.Add("Assembly", 200, HorizontalAlignment.Left);
            _list.DoubleClick += new EventHandler(OnDoubleClick);

            _unregister = new IconMenuItem("Unregister", "Delete.ico");
            _unregister.Click += new EventHandler(OnClickUnregister);
            _visible = new IconMenuItem("Visible");
            _visible.Click += new EventHandler(OnClickVisible);
            _started = new IconMenuItem("Started");
            _started.Click += new EventHandler(OnClickStarted);
            _details = new IconMenuItem("Details");
            _details.RadioCheck = true;
            _details.Click += new EventHandler(OnClickView);
            _listMode = new IconMenuItem("List");
            _listMode.RadioCheck = true;
            _listMode.Click += new EventHandler(OnClickView);
            _smallIcons = new IconMenuItem("Small Icons");
            _smallIcons.RadioCheck = true;
            _smallIcons.Click += new EventHandler(OnClickView);
            _largeIcons = new IconMenuItem("Large Icons");
            _largeIcons.RadioCheck = true;
            _largeIcons.Click += new EventHandler(OnClickView);

            // The "-" entry separates the three service actions from the four radio-checked view
            // modes.
            ContextMenu menu = new ContextMenu(new MenuItem[] {
                _unregister, _visible, _started, new IconMenuItem("-"),
                _details, _listMode, _smallIcons, _largeIcons });
            // Enabled and checked states are set just before the menu opens, so they match the
            // current selection and view.
            menu.Popup += new EventHandler(OnMenuPopup);
            _list.ContextMenu = menu;

            this.Controls.Add(_list);
            this.Name = "registryView";
            this.Text = "Registry";
        }

        /// <summary>
        /// The list of the registered services.
        /// </summary>
        internal ListView ServiceView
        {
            get { return _list; }
        }

        /// <summary>
        /// The view mode of the list (stored with the explorer's properties).
        /// </summary>
        internal View ViewStatus
        {
            get { return _list.View; }
            set { _list.View = value; }
        }

        internal void OnResize()
        {
            // the class and assembly columns share the room the first three leave
            if (_list.View != View.Details || _list.Columns.Count < 5)
                return;

            // Example: client width 700 minus 24, 40 and 200 leaves 436, so Class and Assembly get
            // 218 each; with 437 they get 218 and 219, so no pixel is lost. At 100 or less the
            // widths are left unchanged.
            int width = _list.ClientSize.Width - _list.Columns[0].Width - _list.Columns[1].Width - _list.Columns[2].Width;
            if (width > 100)
            {
                _list.Columns[3].Width = width / 2;
                _list.Columns[4].Width = width - width / 2;
            }
        }

        private int SelectedIndex
        {
            // MultiSelect is off, so at most one row is selected; -1 stands for no selection and
            // every handler checks for it.
            get { return (_list.SelectedIndices.Count == 1) ? _list.SelectedIndices[0] : -1; }
        }

        private void OnMenuPopup(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            // Only the service actions depend on a selection; the view mode items stay enabled.
            _unregister.Enabled = _visible.Enabled = _started.Enabled = (index >= 0);
            // The && stops RegEditor from being asked about index -1 when nothing is selected.
            _visible.Checked = (index >= 0) && _regEdit.GetVisibility(index);
            _started.Checked = (index >= 0) && _regEdit.GetViewState(index);
            _details.Checked = (_list.View == View.Details);
            _listMode.Checked = (_list.View == View.List);
            _smallIcons.Checked = (_list.View == View.SmallIcon);
            _largeIcons.Checked = (_list.View == View.LargeIcon);
        }

        private void OnClickUnregister(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            if (index >= 0)
                _regEdit.Unregister(index);
        }

        private void OnClickVisible(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            if (index >= 0)
                _regEdit.ToggleVisibility(index);
        }

        private void OnClickStarted(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            if (index >= 0)
                _regEdit.ToggleViewState(index);
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            // A double click does the same as the Visible menu item.
            int index = SelectedIndex;
            if (index >= 0)
                _regEdit.ToggleVisibility(index);
        }

        private void OnClickView(object sender, EventArgs e)
        {
            // The clicked item is found by reference; any other sender leaves the view unchanged
            // but still refits the columns.
            if (sender == _details)
                ViewStatus = View.Details;
            else if (sender == _listMode)
                ViewStatus = View.List;
            else if (sender == _smallIcons)
                ViewStatus = View.SmallIcon;
            else if (sender == _largeIcons)
                ViewStatus = View.LargeIcon;
            // Refitting after the switch sizes the columns when the list returns to Details view;
            // in the other modes OnResize returns at once.
            OnResize();
        }
    }
}
