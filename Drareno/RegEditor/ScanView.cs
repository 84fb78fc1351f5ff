using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using Drareno.Icons;
using Drareno.Logging;
using Drareno.Services;

namespace Drareno.RegEditor
{
    /// <summary>
    /// Tab page of the service explorer that finds the service registrators (IServiceRegistrator)
    /// in the assemblies beside the library and registers them. A checked registrator is
    /// registered; checking or unchecking one registers or unregisters it.
    /// </summary>
    internal class ScanView : TabPage
    {
        RegEditor _regEdit;
        ListView _list;
        Button _scan;
        Button _setup;
        /// <summary>
        /// Assembly qualified type names of the known registrators, in the order of the list.
        /// </summary>
        ArrayList _registrators;
        /// <summary>
        /// Set while the check marks are being set from the registry, so the check handler does
        /// not register or unregister anything then.
        /// </summary>
        bool _updating;

        internal ScanView(RegEditor regEdit)
        {
            _regEdit = regEdit;
            _registrators = new ArrayList();

            _list = new ListView();
            _list.View = View.Details;
            _list.CheckBoxes = true;
            _list.FullRowSelect = true;
            _list.MultiSelect = false;
            _list.HideSelection = false;
            _list.Dock = DockStyle.Fill;
            _list.Name = "registrators";
            _list.Columns.Add("Registrator", 200, HorizontalAlignment.Left);
            _list.Columns.Add("Assembly", 200, HorizontalAlignment.Left);
            _list.ItemCheck += new ItemCheckEventHandler(OnItemCheck);

            _scan = new Button();
            _scan.Name = "scan";
            _scan.Text = "Scan";
            _scan.Size = new Size(96, 24);
            _scan.Click += new EventHandler(OnClickScan);

            _setup = new Button();
            _setup.Name = "setup";
            _setup.Text = "Auto Setup";
            _setup.Size = new Size(96, 24);
            _setup.Click += new EventHandler(OnClickSetup);

            Panel buttons = new Panel();
            buttons.Name = "buttons";
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            buttons.Controls.Add(_scan);
            buttons.Controls.Add(_setup);

            this.Controls.Add(_list);
            this.Controls.Add(buttons);
            this.Name = "scanView";
            this.Text = "Registrators";
        }

        /// <summary>
        /// The type names of the known registrators (stored with the explorer's properties).
        /// </summary>
        internal ArrayList Registrators
        {
            get { return (ArrayList)_registrators.Clone(); }
            set
            {
                _registrators = new ArrayList();
                if (value != null)
                {
                    foreach (object name in value)
                    {
                        if (name is string && !_registrators.Contains(name))
                            _registrators.Add(name);
                    }
                }
                UpdateRegistrators();
            }
        }

        /// <summary>
        /// Scans the assemblies and registers every registrator found that is not registered yet.
        /// </summary>
        internal void AutoSetup()
        {
            Scan();
            foreach (Type type in FindRegistrators())
            {
                if (FindRegistered(type) == null)
                    Register(type);
            }
            UpdateRegistrators();
        }

        /// <summary>
        /// Sets the check marks from the registrators registered now.
        /// </summary>
        internal void UpdateRegistrators()
        {
            _updating = true;
            try
            {
                _list.BeginUpdate();
                _list.Items.Clear();
                foreach (string name in _registrators)
                {
                    Type type = Type.GetType(name, false);
                    string[] val = new string[2];
                    val[0] = (type != null) ? type.FullName : name;
                    val[1] = (type != null) ? type.Assembly.GetName().Name : "<not found>";
                    ListViewItem item = new ListViewItem(val);
                    item.Tag = type;
                    item.Checked = (type != null && FindRegistered(type) != null);
                    if (type == null)
                        item.ForeColor = SystemColors.GrayText;
                    _list.Items.Add(item);
                }
                _list.EndUpdate();
            }
            finally
            {
                _updating = false;
            }
        }

        internal void OnResize()
        {
            // the last column takes the room the first leaves
            int width = _list.ClientSize.Width;
            if (width > 0 && _list.Columns.Count == 2)
            {
                _list.Columns[0].Width = width / 2;
                _list.Columns[1].Width = width - width / 2;
            }
            _scan.Location = new Point(4, 4);
            _setup.Location = new Point(_scan.Right + 8, 4);
        }

        /// <summary>
        /// Adds the registrators found in the assemblies to the list.
        /// </summary>
        private void Scan()
        {
            foreach (Type type in FindRegistrators())
            {
                string name = type.AssemblyQualifiedName;
                if (!_registrators.Contains(name))
                    _registrators.Add(name);
            }
        }

        /// <summary>
        /// The registrator classes (not abstract, public parameterless constructor) of the
        /// loaded assemblies and of the *.dll and *.exe files in the folder of this library,
        /// the way XmlFormatterRegistry looks for formatters.
        /// </summary>
        private static ArrayList FindRegistrators()
        {
            ArrayList assemblies = new ArrayList();
            foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
                assemblies.Add(ass);

            string dir = null;
            try
            {
                dir = Path.GetDirectoryName(typeof(ScanView).Assembly.Location);
            }
            catch (Exception)
            {
            }

            if (dir != null && Directory.Exists(dir))
            {
                foreach (string ext in new string[] { "*.dll", "*.exe" })
                {
                    foreach (string f in Directory.GetFiles(dir, ext))
                    {
                        try
                        {
                            Assembly ass = Assembly.LoadFrom(f);
                            if (!assemblies.Contains(ass))
                                assemblies.Add(ass);
                        }
                        catch (Exception)
                        {
                            // not an assembly of ours
                        }
                    }
                }
            }

            ArrayList result = new ArrayList();
            foreach (Assembly ass in assemblies)
            {
                Type[] types;
                try
                {
                    types = ass.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (Type type in types)
                {
                    if (type == null || type.IsAbstract || type.IsInterface)
                        continue;
                    if (!typeof(IServiceRegistrator).IsAssignableFrom(type))
                        continue;
                    ConstructorInfo c = type.GetConstructor(Type.EmptyTypes);
                    if (c != null && c.IsPublic && !result.Contains(type))
                        result.Add(type);
                }
            }
            return result;
        }

        private static IServiceRegistrator FindRegistered(Type type)
        {
            IServiceRegistry registry = ServiceRegistry.GetInstance();
            foreach (object service in registry.GetImplementingServices(typeof(IServiceRegistrator)))
            {
                if (service != null && service.GetType() == type)
                    return (IServiceRegistrator)service;
            }
            return null;
        }

        private void Register(Type type)
        {
            try
            {
                IServiceRegistrator reg = (IServiceRegistrator)Activator.CreateInstance(type);
                if (_regEdit.Register(reg) < 0)
                {
                    LogService.LogWarning(this, "Register", "ServiceRegistrator '" + type.FullName + "' not registered");
                }
            }
            catch (Exception e)
            {
                LogService.LogError(this, "Register", "Unable to register the ServiceRegistrator '" + type.FullName + "'", e);
            }
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_updating)
                return;

            Type type = _list.Items[e.Index].Tag as Type;
            if (type == null)
            {
                e.NewValue = CheckState.Unchecked;
                return;
            }

            bool registered = FindRegistered(type) != null;
            if (e.NewValue == CheckState.Checked && !registered)
            {
                Register(type);
            }
            else if (e.NewValue == CheckState.Unchecked && registered)
            {
                _regEdit.Unregister(type);
            }
            // The registry events rebuild the list, so the mark shows what the registry did.
            e.NewValue = (FindRegistered(type) != null) ? CheckState.Checked : CheckState.Unchecked;
        }

        private void OnClickScan(object sender, EventArgs e)
        {
            Scan();
            UpdateRegistrators();
        }

        private void OnClickSetup(object sender, EventArgs e)
        {
            AutoSetup();
        }
    }
}
