// Stand-in for DockingManagerExtender (a free WinForms docking extender built on the "Magic"
// controls; no registry serves it): a small working replacement with the members the main window
// calls. Each control handed to it keeps its settings; a docking-enabled control is docked on the
// container with its style, and ShowAllContents/HideAllContents show and hide those controls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Common
{
    public enum VisualStyle { IDE, Plain }
}

namespace DockingManagerExtender
{
    public class DockingManager
    {
        internal readonly List<Control> contents = new List<Control>();

        public void ShowAllContents()
        {
            foreach (Control c in contents) c.Show();
        }

        public void HideAllContents()
        {
            foreach (Control c in contents) c.Hide();
        }
    }

    public class DockingManagerExtender : Component
    {
        class Settings
        {
            public bool Enabled, CloseButton, CloseOnHide, TabbedMode;
            public DockStyle Style;
            public string Title, FullTitle;
            public Icon Icon;
        }

        private readonly Dictionary<Control, Settings> settings = new Dictionary<Control, Settings>();

        public DockingManagerExtender(IContainer container)
        {
            container.Add(this);
        }

        public DockingManager DockingManager { get; } = new DockingManager();
        public bool AutomaticStatePersistence { get; set; }
        public ContainerControl ContainerControl { get; set; }
        public Control InnerControl { get; set; }
        public Control OuterControl { get; set; }
        public bool PlainTabBorder { get; set; }
        public Crownwood.Magic.Common.VisualStyle VisualStyle { get; set; }

        private Settings Of(Control c)
        {
            Settings s;
            if (!settings.TryGetValue(c, out s)) settings[c] = s = new Settings();
            return s;
        }

        public void SetADockingEnable(Control c, bool value)
        {
            Of(c).Enabled = value;
            if (value && !DockingManager.contents.Contains(c)) DockingManager.contents.Add(c);
            if (!value) DockingManager.contents.Remove(c);
            Apply(c);
        }

        public void SetDockingStyle(Control c, DockStyle style)
        {
            Of(c).Style = style;
            Apply(c);
        }

        private void Apply(Control c)
        {
            Settings s = Of(c);
            if (s.Enabled) c.Dock = s.Style;
        }

        public void SetCloseButton(Control c, bool value) { Of(c).CloseButton = value; }
        public void SetCloseOnHide(Control c, bool value) { Of(c).CloseOnHide = value; }
        public void SetTabbedMode(Control c, bool value) { Of(c).TabbedMode = value; }
        public void SetTitle(Control c, string value) { Of(c).Title = value; }
        public void SetFullTitle(Control c, string value) { Of(c).FullTitle = value; }
        public void SetIcon(Control c, Icon value) { Of(c).Icon = value; }
    }
}
