using System;
using System.Drawing;
using System.Windows.Forms;
using Drareno.Drawing;
using Drareno.Collections;
using Drareno.Controls;

namespace Drareno.Controls.Design
{
	public class TableDialog : System.Windows.Forms.Form
	{
        private MagicTabControl							tab;
        private TableTabBase					tableTab, rowsTab, colsTab, itemsTab;
        private GridTab							gridTab;
		private System.Windows.Forms.Button ok;

		public TableDialog()
		{
            ColorTableDialog			ctd = new ColorTableDialog();
            TableItemDialog				tid = new TableItemDialog();
            ItemsDialog					icd = new ItemsDialog();
			Button						cancel = new Button();

            tab						= new MagicTabControl();
            tableTab				= new TableTab(ctd);
            rowsTab					= new RowPropsTab(ctd, icd);
            colsTab					= new ColPropsTab(ctd, icd);
            itemsTab				= new TableItemTab(ctd, tid);
            gridTab					= new GridTab();
			ok						= new Button();

            tableTab.ContentValidChanged    += new EventHandler(OnContentValidChanged);
            rowsTab.ContentValidChanged     += new EventHandler(OnContentValidChanged);
            colsTab.ContentValidChanged     += new EventHandler(OnContentValidChanged);
            itemsTab.ContentValidChanged    += new EventHandler(OnContentValidChanged);
            tableTab.TableSizeChanged       += new EventHandler(OnTableSizeChanged);
            rowsTab.TableSizeChanged        += new EventHandler(OnTableSizeChanged);
            colsTab.TableSizeChanged        += new EventHandler(OnTableSizeChanged);
            
            tab.TabPages.Add(tableTab);
            tab.TabPages.Add(rowsTab);
            tab.TabPages.Add(colsTab);
            tab.TabPages.Add(itemsTab);
            tab.TabPages.Add(gridTab);
            // 
            // tab
            // 
            this.tab.BackColor = System.Drawing.Color.Gainsboro;
            this.tab.Name = "tab";
            this.tab.Appearance = VisualAppearance.Flat;
            this.tab.Style = VisualStyle.IDE;
            this.tab.IDEPixelBorder = true;
            this.tab.PositionTop = true;
            this.tab.ShowClose = false;
            this.tab.ShowArrows = false;
            this.tab.Location = new System.Drawing.Point(8, 8);
            this.tab.Size = new System.Drawing.Size(620, 424);
            // 
            // ok
            // 
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Location = new System.Drawing.Point(376, 440);
            this.ok.Size = new System.Drawing.Size(88, 28);
            this.ok.Name = "ok";
            this.ok.Text = "OK";
            // 
            // cancel
            // 
            cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancel.Location = new System.Drawing.Point(512, 440);
            cancel.Size = new System.Drawing.Size(88, 28);
            cancel.Name = "cancel";
            cancel.Text = "cancel";
            // 
            // TableDialog
            // 
            this.Controls.Add(this.ok);
            this.Controls.Add(cancel);
            this.Controls.Add(this.tab);
            this.AcceptButton = this.ok;
            this.CancelButton = cancel;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(642, 478);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "TableDialog";
            this.Text = "Edit Table...";
		}

		public Table Table
		{
			set
			{
                tableTab.Table          = value;
                rowsTab.Table           = value;
                colsTab.Table           = value;
                itemsTab.Table          = value;
                gridTab.Table			= value;
			}
		}

        private bool ContentValid
        {
            get
            {
                return tableTab.ContentValid && rowsTab.ContentValid && 
                    colsTab.ContentValid && itemsTab.ContentValid;
            }
        }

        public void Apply()
        {
            tableTab.Apply();
            rowsTab.Apply();
            colsTab.Apply();
            itemsTab.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            if (tableTab != null)
            {
                tableTab.ContentValidChanged    -= new EventHandler(OnContentValidChanged);
                rowsTab.ContentValidChanged     -= new EventHandler(OnContentValidChanged);
                colsTab.ContentValidChanged     -= new EventHandler(OnContentValidChanged);
                itemsTab.ContentValidChanged    -= new EventHandler(OnContentValidChanged);
                tableTab.TableSizeChanged       -= new EventHandler(OnTableSizeChanged);
                rowsTab.TableSizeChanged        -= new EventHandler(OnTableSizeChanged);
                colsTab.TableSizeChanged        -= new EventHandler(OnTableSizeChanged);

                tableTab                        = null;
                rowsTab                         = null;
                colsTab                         = null;
                itemsTab                        = null;
				gridTab							= null;
            }
            base.Dispose(disposing);
        }

        /////////////////////////
        // Event Handlers

        private void OnContentValidChanged(Object sender, EventArgs e)
        {
            ok.Enabled = ContentValid;
        }

        private void OnTableSizeChanged(Object sender, EventArgs e)
        {
            tableTab.UpdateTable();
            rowsTab.UpdateTable();
            colsTab.UpdateTable();
            itemsTab.UpdateTable();
        }
	}
}
