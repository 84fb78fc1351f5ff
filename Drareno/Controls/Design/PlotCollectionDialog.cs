/*
 * Modal dialog for editing a PlotCollection, with a list of its plots on the left and an editor
 * panel on the right. Setting PlotCollection picks a type-specific editor from
 * PlotEditorBase.CreateEditor and fills the list, so it must be set before the dialog is used. A
 * GenericPlotEditor always stays in the panel, and the "Show all Properties" box switches between
 * it and the specific editor. When the selection changes, the dialog first applies pending edits
 * to the plot on screen and then loads the new plot into both editors. If the editor reports
 * invalid content, OK and the list are disabled, so the user cannot move away from or accept bad
 * input.
 */
namespace Drareno.Controls.Design {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	public class PlotCollectionDialog : System.Windows.Forms.Form {
		private Drareno.Plotting.PlotCollection _collect;

		private ListBox list;
		private Panel panel;
		/// <summary>
		/// Type-specific editor for the current collection; null when CreateEditor returns none, in
		/// which case only genEditor is used.
		/// </summary>
		private PlotEditorBase _editor;

		private GenericPlotEditor genEditor;
		private System.Windows.Forms.CheckBox genCheck;
		private Button remove;
		private Button ok;

		public PlotCollectionDialog() {
			list = new ListBox();
			panel = new Panel();
			Button add = new Button();
			remove = new Button();
			genCheck = new BorderCheckBox();
			ok = new Button();
			Button abort = new Button();
			genEditor = new GenericPlotEditor();
			SuspendLayout();
			// 
			// list
			// 
			list.BorderStyle = BorderStyle.FixedSingle;
			list.ItemHeight = 16;
			list.Location = new Point(8, 8);
			list.Size = new Size(200, 384);
			list.Name = "list";
			list.SelectedIndexChanged += new EventHandler(OnSelectedPlotChanged);
			// 
			// genEditor
			// 
			genEditor.Dock = DockStyle.Fill;
			// 
			// panel
			// 
			panel.BorderStyle = BorderStyle.FixedSingle;
			panel.Location = new Point(224, 8);
			panel.Size = new Size(378, 504);
			panel.Name = "panel";
			panel.Controls.Add(genEditor);
			// 
			// add
			// 
			add.Location = new Point(16, 392);
			add.Size = new Size(80, 24);
			add.Name = "add";
			add.Text = "Add";
			add.Click += new EventHandler(OnClickAdd);
			// 
			// remove
			// 
			remove.Location = new Point(120, 392);
			remove.Size = new Size(80, 24);
			remove.Name = "remove";
			remove.Text = "Remove";
			remove.Click += new EventHandler(OnClickRemove);
			// 
			// genCheck
			// 
			genCheck.Location = new Point(16, 432);
			genCheck.Size = new Size(184, 24);
			genCheck.Name = "genCheck";
			genCheck.Text = "Show all Properties";
			// Enabled only by UpdateEditor, and only when a type-specific editor exists to switch
			// away from.
			genCheck.Enabled = false;
      genCheck.AutoCheck = true;
			genCheck.CheckedChanged += new EventHandler(OnGenCheckedChanged);
			// 
			// ok
			// 
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(64, 480);
			ok.Size = new Size(88, 28);
			ok.Name = "ok";
			ok.Text = "OK";
			ok.Click += new EventHandler(OnClickOk);
			// 
			// abort
			// 
			abort.Location = new Point(-50, -50);
			abort.Size = new Size(10, 10);
			abort.DialogResult = DialogResult.Cancel;
			abort.TabStop = false;
			// 
			// PlotCollectionDialog
			// 
			Controls.Add(list);
			Controls.Add(add);
			Controls.Add(remove);
			Controls.Add(genCheck);
			Controls.Add(ok);
			Controls.Add(abort);
			Controls.Add(panel);
			AcceptButton = ok;
			CancelButton = abort;
			MaximizeBox=false;
			MinimizeBox=false;
			ShowInTaskbar=false;
			AutoScale=false;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(618, 524);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			Name = "PlotCollectionDialog";
			Text="Plot Collection Editor...";
			ResumeLayout(false);
		}

		public Drareno.Plotting.PlotCollection PlotCollection {
			set {
				_collect = value;

				// Unhooks and removes the old editor, so it can no longer switch OK and the list
				// on or off.
				if (_editor != null) {
					_editor.ContentValidChanged -= new EventHandler(OnContentValidChanged);
					panel.Controls.Remove(_editor);
				}

				_editor = PlotEditorBase.CreateEditor(_collect);

				if (_editor != null) {
					_editor.ContentValidChanged += new EventHandler(OnContentValidChanged);
					panel.Controls.Add(_editor);
				}

				// UpdateList selects the first plot, which raises SelectedIndexChanged and loads
				// that plot into the editors.
				UpdateEditor();
				UpdateList();
			}
		}

		/// <summary>
		/// Null when nothing is selected, for example when the collection is empty.
		/// </summary>
		private Drareno.Plotting.Plot SelectedPlot {
			get { return (Drareno.Plotting.Plot) list.SelectedItem; }
			set { list.SelectedItem = value; }
		}
		
		/// <summary>
		/// Returns the specific editor whenever one exists, even while genCheck is showing the
		/// generic one.
		/// </summary>
		private PlotEditorBase Editor {
			get { return _editor == null ? genEditor : _editor; }
		}

		/// <summary>
		/// Both editors get the same plot, so toggling genCheck shows the current plot in either
		/// view.
		/// </summary>
		private Drareno.Plotting.Plot Plot {
			set {
				if (_editor != null)
					_editor.Plot = value;
				genEditor.Plot = value;
			}
		}

		/// <summary>
		/// After a rebuild the selection always returns to the first plot, so after a removal the
		/// editor shows item 0 rather than a neighbour.
		/// </summary>
		private void UpdateList() {
			list.Items.Clear();
			foreach (Drareno.Plotting.Plot p in _collect)
				list.Items.Add(p);
			remove.Enabled = _collect.Count > 0;
			if (_collect.Count > 0) 
				list.SelectedIndex = 0;
		}

		private void OnContentValidChanged(object sender, EventArgs e) {
			// The chained assignment switches OK and the list together.
			ok.Enabled = list.Enabled = Editor.ContentValid;
		}

		/// <summary>
		/// Applying before switching saves the edits to the previously loaded plot, which the
		/// editors still hold at this point.
		/// </summary>
		private void OnSelectedPlotChanged(object sender, EventArgs e) {
			Editor.Apply();
			Plot = SelectedPlot;
		}

		private void OnClickOk(object sender, EventArgs e) {
			Editor.Apply();
		}

		/// <summary>
		/// UpdateList selects item 0 first, and the new plot is selected afterwards so editing
		/// continues on it.
		/// </summary>
		private void OnClickAdd(object sender, EventArgs e) {
			Drareno.Plotting.Plot p = PlotEditorBase.CreatePlot(_collect);
			_collect.Add(p);
			UpdateList();
			SelectedPlot = p;
		}

		private void OnClickRemove(object sender, EventArgs e) {
			_collect.Remove(SelectedPlot);
			UpdateList();
		}

		private void OnGenCheckedChanged(object sender, EventArgs e) {
			UpdateEditor();
		}

		/// <summary>
		/// Pending edits are applied before visibility changes so the editor being hidden doesn't
		/// lose them. With no specific editor, the generic one stays the only view.
		/// </summary>
		private void UpdateEditor() {
			Editor.Apply();

			bool hasEditor = _editor != null;
			genCheck.Enabled = hasEditor; 
			if (hasEditor) {
				_editor.Visible = !genCheck.Checked;
				genEditor.Visible = genCheck.Checked;
			}
			Plot = SelectedPlot;
		}
	}
}
