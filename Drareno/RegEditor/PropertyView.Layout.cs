using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Icons;

namespace Drareno.RegEditor 
{
    internal partial class PropertyView
    {
        /// <summary>
        /// Images of the tree nodes, in the order of the Icons enumeration.
        /// </summary>
        static readonly string[] ICON_NAMES = {
            "Class.ico", "Interface.ico", "Method.ico", "Event.ico", "Indexer.ico",
            "ReadOnly.ico", "ReadWrite.ico", "WriteOnly.ico", "Attribute.ico", "Error.ico"
        };

        /// <summary>
        /// Builds the page: the service chooser and type name on top, the member tree on the left
        /// and the property grid of the service on the right. The tree's context menu chooses
        /// which kinds of members it lists.
        /// </summary>
        internal PropertyView(RegEditor regEdit)
        {
            _regEdit = regEdit;

            images = IconLoader.LoadImages(ICON_NAMES);
            images.ImageSize = new Size(16, 16);

            combo = new ComboBox();
            combo.Name = "serviceCombo";
            combo.Dock = DockStyle.Top;
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);

            label = new Label();
            label.Name = "typeLabel";
            label.Dock = DockStyle.Top;
            label.Height = 20;
            label.TextAlign = ContentAlignment.MiddleLeft;

            showProps = new Controls.IconMenuItem("Properties");
            showProps.Checked = true;
            showFields = new Controls.IconMenuItem("Fields");
            showFields.Checked = true;
            showEvents = new Controls.IconMenuItem("Events");
            showMethods = new Controls.IconMenuItem("Methods");
            showAttrib = new Controls.IconMenuItem("Attributes");
            foreach (MenuItem item in new MenuItem[] {showProps, showFields, showEvents, showMethods, showAttrib}) {
                item.Click += new EventHandler(OnClickMenu);
            }

            treeView = new TreeView();
            treeView.Name = "memberTree";
            treeView.Dock = DockStyle.Left;
            treeView.Width = 280;
            treeView.ImageList = images;
            treeView.HideSelection = false;
            treeView.ContextMenu = new ContextMenu(new MenuItem[] {showProps, showFields, showEvents, showMethods, showAttrib});
            treeView.BeforeExpand += new TreeViewCancelEventHandler(OnExpandNode);
            treeView.AfterCollapse += new TreeViewEventHandler(OnCollapseNode);

            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Left;

            grid = new PropertyGrid();
            grid.Name = "propertyGrid";
            grid.Dock = DockStyle.Fill;
            grid.BrowsableAttributes = BROWSE_ALL;
            grid.ToolbarVisible = false;

            // Fill first, then the left-docked pair, then the top-docked pair.
            this.Controls.Add(grid);
            this.Controls.Add(splitter);
            this.Controls.Add(treeView);
            this.Controls.Add(label);
            this.Controls.Add(combo);
            this.Name = "propertyView";
            this.Text = "Properties";
        }
    }
}
