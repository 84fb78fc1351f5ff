/*
 * Base for every table tab. It holds the edited table, a left panel for subclass controls and a
 * right TableEntryPanel for formatting. Assigning Table stores it and calls UpdateTable, and
 * subclasses raise TableSizeChanged after adding rows or columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Collections;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
    internal abstract class TableTabBase : TabPageBase
    {
        /// <summary>
        /// Null until Table is set; every subclass method checks for null before use.
        /// </summary>
        protected Table					_table;
        protected System.Windows.Forms.Panel              leftPanel;
        protected TableEntryPanel              rightPanel;

        public abstract void UpdateTable();

        public TableTabBase(ColorTableDialog dialog)
        {
            this.leftPanel							= new Panel();
            this.rightPanel                         = new TableEntryPanel(dialog);
            // 
            // leftPanel
            // 
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(4, 4);
            this.leftPanel.Size = new System.Drawing.Size(136, 387);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.TabIndex = 1;
            // 
            // rightPanel
            // 
            this.rightPanel.TabIndex = 2;

            // Validity changes in the entry panel are reported as changes to the tab, whose
            // ContentValid is the panel's by default.
            rightPanel.ContentValidChanged   += new EventHandler(OnContentValidChanged);

            this.Controls.Add(rightPanel);
            this.Controls.Add(leftPanel);
            DockPadding.All = 4;
        }

        public event EventHandler TableSizeChanged;

        public override bool ContentValid
        {
            get
            {
                return rightPanel.ContentValid;
            }
        }

        /// <summary>
        /// UpdateTable runs on every assignment, so each assignment refills the tab from the new
        /// table.
        /// </summary>
        public Table Table { set { _table = value; UpdateTable(); } }

        protected virtual void OnTableSizeChanged(EventArgs args)
        {
            if (TableSizeChanged != null)
                TableSizeChanged(this, args);
        }

        protected override void Dispose(bool disposing)
        {
            rightPanel.ContentValidChanged -= new EventHandler(OnContentValidChanged);
            base.Dispose(disposing);
        }
    }
}
