/*
 * Shows a page's aliases in a tree so the user can set each alias's key, and keeps a flat array of
 * alias entries on a second tab that can be created, imported, exported and merged back into the
 * page. Setting Page builds the tree through AliasNode.CreateAliasTree and InitTreeView and drops
 * any entries held for an earlier page. Selecting a node fills the id box, key box and value grid
 * through ChangeSelection. Leaving the key box runs OnValidateKeyBox, which settles duplicate keys
 * and refreshes node icons. On the edit tab, UpdateEditGrid keeps the grid and the enabled state
 * of the buttons in step with _entries and _page.
 */
using System;
using System.Drawing;
using System.IO;
using Drareno.Alias;
using Drareno.Drawing;
using Drareno.Icons;
using Drareno.Services;
using Drareno.Xml;
using System.Windows.Forms;
using SysImageList = System.Windows.Forms.ImageList;

namespace Drareno.Controls
{
	public class AliasEditorDialog : Form
	{
		#region Controls

		private TabControl tab;

		private TreeView treeView;
		private TextBox idBox, keyBox;
		private PropertyGrid dataGrid;

		private PropertyGrid editGrid;
		private Button ok, create, export, import, merge;

		#endregion

		#region Fields

		/// <summary>
		/// Page whose aliases are browsed and edited; null until the Page setter is given one.
		/// </summary>
		private IPage _page;
		/// <summary>
		/// Root of the alias tree built with the true flag; its nodes carry the IAlias objects that
		/// the key edits change.
		/// </summary>
		private AliasNode _pageRoot;

		/// <summary>
		/// Entry array shown on the edit tab; null until Create or Import fills it, and reset when
		/// a new Page is set; non-null enables Export and Merge.
		/// </summary>
		private AliasEntry[] _entries;

		/// <summary>
		/// Fallback start folder for the file dialogs, used only when the page's own directory does
		/// not exist.
		/// </summary>
		private string _defaultDir;

		#endregion

		#region Constructors
		/// <summary>
		/// Builds all controls in code; the tree stays empty and most buttons stay disabled until
		/// Page is assigned.
		/// </summary>
		public AliasEditorDialog(Form owner)
		{
			this.Owner = owner;

			_defaultDir = "";

			//
			// Required for Windows Form Designer support
			//
			this.tab = new TabControl();
			TabPage browserPage = new TabPage();
			TabPage editorPage = new TabPage();
			Panel browsePanel = new Panel();
			Panel rightPanel = new Panel();
			Panel leftPanel = new Panel();
			Panel buttonPanel = new Panel();
			Splitter split = new Splitter();
			Label keyLabel = new Label(), entryLabel = new BLabel();
			Label idLabel = new Label(), valueLabel = new Label();

			this.treeView = new TreeView();
			this.idBox = new TextBox();
			this.keyBox = new TextBox();
			this.dataGrid = new PropertyGrid();

			this.ok = new Button();

			this.editGrid = new Drareno.Xml.Design.XmlPropertyGrid();
			this.create = new Button();
			this.export = new Button();
			this.import = new Button();
			this.merge = new Button();

			Panel editPanel = new Panel();

			// Order matters: a node's image index is (field ? 1 : 0) + (no key ? 2 : 0), so a
			// keyless field gets 1 + 2 = 3, the gray field icon.
			string[] icons = new string[] { 
											  "Container.ico",
											  "Field.ico",
											  "GrayContainer.ico",
											  "GrayField.ico",
											  
											   };
			SysImageList images = IconLoader.LoadImages(icons);

			// Layout is suspended for every container while sizes and docking are set, and resumed
			// without a forced layout pass at the end of the constructor.
			this.tab.SuspendLayout();
			editorPage.SuspendLayout();
			browserPage.SuspendLayout();
			browsePanel.SuspendLayout();
			buttonPanel.SuspendLayout();
			leftPanel.SuspendLayout();
			rightPanel.SuspendLayout();
			editPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tab.Controls.AddRange(new Control[] {
														  browserPage,
														  editorPage
													  });
			this.tab.Anchor = ((AnchorStyles.Top
				| AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right;
			this.tab.Dock = DockStyle.Fill;
			this.tab.Location = new System.Drawing.Point(8, 8);
			this.tab.Padding = new Point(12, 3);
			this.tab.Size = new System.Drawing.Size(504, 368);
			this.tab.SelectedIndex = 0;
			this.tab.Name = "tabControl";
			this.tab.SelectedIndexChanged += new EventHandler(OnSelectedTabPageChanged);
			// 
			// browserPage
			// 
			browserPage.Controls.Add(browsePanel);
			browserPage.Location = new System.Drawing.Point(4, 25);
			browserPage.Size = new System.Drawing.Size(496, 339);
			browserPage.Name = "browser";
			browserPage.Text = "Browse";
			// 
			// browsePanel
			// 
			browsePanel.Controls.AddRange(new Control[] {
															rightPanel,
															split,
															leftPanel});
			browsePanel.Dock = DockStyle.Fill;
			browsePanel.DockPadding.All = 8;
			browsePanel.Location = new System.Drawing.Point(0, 0);
			browsePanel.Size = new System.Drawing.Size(552, 408);
			browsePanel.Name = "browsePanel";
			// 
			// leftPanel
			// 
			leftPanel.Controls.AddRange(new Control[] {
														  treeView,
														  entryLabel});
			leftPanel.Dock = DockStyle.Left;
			leftPanel.Location = new System.Drawing.Point(8, 8);
			leftPanel.Size = new System.Drawing.Size(200, 392);
			leftPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			leftPanel.Name = "leftPanel";
			leftPanel.TabIndex = 0;
			// 
			// entryLabel
			// 
			entryLabel.Dock = DockStyle.Top;
			entryLabel.Location = new System.Drawing.Point(0, 0);
			entryLabel.Size = new System.Drawing.Size(200, 24);
			entryLabel.Name = "entryLabel";
			entryLabel.Text = "Entries:";
			entryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// treeView
			// 
			this.treeView.Dock = DockStyle.Fill;
			this.treeView.ImageIndex = -1;
			this.treeView.SelectedImageIndex = -1;
			this.treeView.ImageList = images;
			this.treeView.Location = new System.Drawing.Point(0, 24);
			this.treeView.Size = new System.Drawing.Size(200, 368);
			this.treeView.LabelEdit = false;
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			this.treeView.TabIndex = 1;
			// 
			// split
			// 
			split.Location = new System.Drawing.Point(208, 8);
			// A Splitter docks left by default, so dragging it resizes leftPanel against
			// rightPanel.
			split.Size = new System.Drawing.Size(4, 392);
			split.TabStop = false;
			// 
			// rightPanel
			// 
			rightPanel.Controls.AddRange(new Control[] {
														   this.dataGrid,
														   valueLabel,
														   this.keyBox,
														   keyLabel,
														   this.idBox,
														   idLabel});
			rightPanel.Dock = DockStyle.Fill;
			rightPanel.Location = new System.Drawing.Point(216, 8);
			rightPanel.Size = new System.Drawing.Size(328, 392);
			rightPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			rightPanel.Name = "rightPanel";
			rightPanel.TabIndex = 2;
			// 
			// idLabel
			// 
			idLabel.Dock = DockStyle.Top;
			idLabel.Location = new System.Drawing.Point(0, 0);
			idLabel.Size = new System.Drawing.Size(328, 23);
			idLabel.Name = "idLabel";
			idLabel.Text = "Alias Id:";
			idLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// idBox
			// 
			this.idBox.ForeColor = SystemColors.GrayText;
			this.idBox.BackColor = SystemColors.Window;
			this.idBox.Dock = DockStyle.Top;
			this.idBox.Location = new System.Drawing.Point(0, 0);
			this.idBox.Size = new System.Drawing.Size(328, 23);
			this.idBox.Text = "";
			this.idBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.idBox.TabIndex = 3;
			this.idBox.Validated += new EventHandler(OnValidateKeyBox);
			this.idBox.Enter += new EventHandler(OnEnterKeyBox);
			this.idBox.Enabled = false;
			// 
			// keyLabel
			// 
			keyLabel.Dock = DockStyle.Top;
			keyLabel.Location = new System.Drawing.Point(0, 0);
			keyLabel.Size = new System.Drawing.Size(328, 23);
			keyLabel.Name = "keyLabel";
			keyLabel.Text = "Alias Key:";
			keyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// keyBox
			// 
			this.keyBox.ForeColor = SystemColors.GrayText;
			this.keyBox.BackColor = SystemColors.Window;
			this.keyBox.Dock = DockStyle.Top;
			this.keyBox.Location = new System.Drawing.Point(0, 0);
			this.keyBox.Size = new System.Drawing.Size(328, 23);
			this.keyBox.Text = "";
			this.keyBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.keyBox.TabIndex = 3;
			// Validated fires after focus leaves the box, which commits the typed key; Enter
			// disables OK first so the dialog cannot be closed while a key edit is still pending.
			this.keyBox.Validated += new EventHandler(OnValidateKeyBox);
			this.keyBox.Enter += new EventHandler(OnEnterKeyBox);
			this.keyBox.Enabled = false;
			// 
			// valueLabel
			// 
			valueLabel.Dock = DockStyle.Top;
			valueLabel.Location = new System.Drawing.Point(0, 0);
			valueLabel.Size = new System.Drawing.Size(328, 23);
			valueLabel.Name = "valueLabel";
			valueLabel.Text = "Alias Value:";
			valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dataGrid
			// 
			this.dataGrid.CommandsVisibleIfAvailable = true;
			this.dataGrid.Dock = DockStyle.Fill;
			this.dataGrid.LargeButtons = false;
			this.dataGrid.LineColor = SystemColors.ScrollBar;
			this.dataGrid.Location = new System.Drawing.Point(0, 24);
			this.dataGrid.Size = new System.Drawing.Size(328, 368);
			this.dataGrid.ToolbarVisible = false;
			this.dataGrid.ViewBackColor = SystemColors.Window;
			this.dataGrid.ViewForeColor = SystemColors.WindowText;
			this.dataGrid.TabIndex = 4;
			// 
			// editorPage
			// 
			editorPage.Controls.AddRange(new Control[] {
														   this.editGrid,
														   editPanel});
			editorPage.Name = "editor";
			editorPage.Text = "Edit";
			editorPage.DockPadding.All = 8;
			editorPage.Location = new System.Drawing.Point(4, 25);
			editorPage.Size = new System.Drawing.Size(496, 339);
			// 
			// create
			// 
			this.create.Anchor = AnchorStyles.Left;
			this.create.Location = new System.Drawing.Point(0, 8);
			this.create.Size = new System.Drawing.Size(80, 24);
			this.create.TabIndex = 5;
			this.create.Name = "createButton";
			this.create.Text = "Create...";
			this.create.Click += new EventHandler(OnClickCreate);
			// 
			// import
			// 
			this.import.Anchor = AnchorStyles.Left;
			this.import.Location = new System.Drawing.Point(96, 8);
			this.import.Size = new System.Drawing.Size(80, 24);
			this.import.TabIndex = 6;
			this.import.Name = "importButton";
			this.import.Text = "Import...";
			this.import.Click += new EventHandler(OnClickImport);
			// 
			// export
			// 
			this.export.Anchor = AnchorStyles.Left;
			this.export.Location = new System.Drawing.Point(192, 8);
			this.export.Size = new System.Drawing.Size(80, 24);
			this.export.TabIndex = 7;
			this.export.Name = "exportButton";
			this.export.Text = "Export...";
			this.export.Click += new EventHandler(OnClickExport);
			this.export.Enabled = false;
			// 
			// merge
			// 
			this.merge.Anchor = AnchorStyles.Left;
			this.merge.Location = new System.Drawing.Point(288, 8);
			this.merge.Size = new System.Drawing.Size(80, 24);
			this.merge.TabIndex = 8;
			this.merge.Name = "merge";
			this.merge.Text = "Merge";
			this.merge.Enabled = false;
			this.merge.Click += new EventHandler(OnClickMerge);
			// 
			// editGrid
			// 
			this.editGrid.CommandsVisibleIfAvailable = true;
			this.editGrid.Dock = DockStyle.Fill;
			this.editGrid.HelpVisible = false;
			this.editGrid.LargeButtons = false;
			this.editGrid.LineColor = SystemColors.ScrollBar;
			this.editGrid.Location = new System.Drawing.Point(8, 52);
			this.editGrid.Size = new System.Drawing.Size(480, 279);
			this.editGrid.ToolbarVisible = false;
			this.editGrid.ViewBackColor = SystemColors.Window;
			this.editGrid.ViewForeColor = SystemColors.WindowText;
			this.editGrid.TabIndex = 9;
			// 
			// editPanel
			// 
			editPanel.Controls.AddRange(new Control[] {
														  this.create,
														  this.import,
														  this.export,
														  this.merge});
			editPanel.Dock = DockStyle.Top;
			editPanel.DockPadding.All = 8;
			editPanel.Location = new System.Drawing.Point(8, 8);
			editPanel.Size = new System.Drawing.Size(480, 40);
			editPanel.Name = "editPanel";
			// 
			// buttonPanel
			// 
			buttonPanel.Controls.AddRange(new Control[] {
															this.ok});
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Location = new System.Drawing.Point(0, 408);
			buttonPanel.Size = new System.Drawing.Size(552, 36);
			buttonPanel.Name = "buttonPanel";
			// 
			// ok
			// 
			this.ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ok.DialogResult = DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(424, 8);
			this.ok.Size = new System.Drawing.Size(96, 28);
			this.ok.Name = "okButton";
			this.ok.Text = "OK";
			this.ok.TabIndex = 9;
			// 
			// AliasEditorDialog
			// 
			this.Controls.AddRange(new Control[] {
													 this.tab,
													 buttonPanel});
			this.AcceptButton = this.ok;
			// OK serves as both accept and cancel button, so Enter and Escape both close the
			// dialog with DialogResult.OK.
			this.CancelButton = this.ok;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 452);
			this.MinimumSize = new System.Drawing.Size(416, 320);
			this.DockPadding.All = 8;
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "AliasEditorDialog";
			this.Text = "Edit Aliases...";

			this.tab.ResumeLayout(false);
			browserPage.ResumeLayout(false);
			editorPage.ResumeLayout(false);
			browsePanel.ResumeLayout(false);
			buttonPanel.ResumeLayout(false);
			leftPanel.ResumeLayout(false);
			rightPanel.ResumeLayout(false);
			editPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Class BLabel

		/// <summary>
		/// A label with an etched rule along its bottom edge. The border rectangle starts at Height
		/// - 1, so only its top line falls inside the label and shows as a single line under the
		/// text.
		/// </summary>
		private class BLabel : Label
		{
			protected override void OnPaintBackground(PaintEventArgs pe)
			{
				base.OnPaintBackground(pe);

				ControlPaint.DrawBorder3D(pe.Graphics,
					0, (this.Height - 1), this.Width, (this.Height - 1),
					Border3DStyle.Etched);
			}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Replaces the whole view: clears the tree, rebuilds it from the new page when one is
		/// given, and drops entries left from a previous page. A null value leaves the tree empty
		/// and disables Import.
		/// </summary>
		public IPage Page
		{
			set
			{
				this.treeView.SuspendLayout();
				this.treeView.Nodes.Clear();
				this._page = value;
				if (this._page != null)
				{
					this._pageRoot =
						AliasNode.CreateAliasTree(this._page, true);
					if (this._pageRoot != null)
					{
						TreeNode root = InitTreeView(this._pageRoot);
						this.treeView.Nodes.Add(root);
					}
				}
				this._entries = null;
				this.UpdateEditGrid();
				this.treeView.ResumeLayout(false);
			}
		}

		/// <summary>
		/// Only used by Import and Export when the page's directory is missing.
		/// </summary>
		public string DefaultDir
		{
			set { _defaultDir = value; }
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Each time the dialog becomes visible, the current tab is reset, clearing any earlier
		/// tree selection on the Browse tab.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (this.Visible)
				UpdateTabPage();
			base.OnVisibleChanged(e);
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// The node's Tag holds the IAlias set by InitTreeView; a failed cast passes null, which
		/// clears the fields.
		/// </summary>
		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			ChangeSelection(e.Node.Tag as IAlias);
		}
		private void OnSelectedTabPageChanged(object sender, EventArgs e)
		{
			UpdateTabPage();
		}
		/// <summary>
		/// Shared by idBox and keyBox.
		/// </summary>
		private void OnEnterKeyBox(object sender, EventArgs e)
		{
			this.ok.Enabled = false;
		}
		/// <summary>
		/// Commits the key typed for the selected alias. If another alias already owns that key,
		/// the user either keeps the old owner (No: focus returns to the box and OK stays disabled)
		/// or strips the key from it (Yes). Example: typing "home" for B while A holds "home" and
		/// choosing Yes sets A's key to null, regrays A's node, then gives "home" to B.
		/// </summary>
		private void OnValidateKeyBox(object sender, EventArgs e)
		{
			TreeNode node = this.treeView.SelectedNode;
			IAlias alias = node.Tag as IAlias;
			IAliasLeaf leafAlias = alias as IAliasLeaf;
			if (alias != null)
			{
				string key = this.keyBox.Text;
				IAlias keyAlias = AliasUtil.LookupKey(this._page, key);
				// Re-entering the alias's own current key is not treated as a conflict.
				if (keyAlias != null && keyAlias != alias)
				{
					DialogResult dr = MessageBox.Show(this,
						"Alias Key \"" + key + "\" already exists in Item \"" +
						keyAlias.AliasId + "\"" +
						"\nPress 'Yes' to remove the existing key, or 'No' to cancel.",
						"Ambiguous Alias Key!",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);
					if (dr == DialogResult.No)
					{
						this.keyBox.Focus();
						return;
					}
					// Clears the key on the other alias itself, then searches the tree from the
					// single root so that alias's node switches to its gray icon.
					keyAlias.AliasKey = null;
					if (this.treeView.Nodes.Count > 0)
						LookupTreeNode(this.treeView.Nodes[0], keyAlias);
				}
				// An empty box is stored as null, so an empty key and a missing key mean the same
				// thing everywhere.
				alias.AliasKey = (key.Length > 0 ? key : null);

				// Same icon rule as InitTreeView: +1 for a field, +2 when the key is now missing.
				int imageIndex =
					(leafAlias == null ? 0 : 1) +
					((alias.AliasKey != null && alias.AliasKey.Length > 0) ? 0 : 2);
				node.ImageIndex = node.SelectedImageIndex = imageIndex;
			}
			// OK is enabled again on every path except the declined-conflict return above.
			this.ok.Enabled = true;
		}

		/// <summary>
		/// Depth-first search by reference on Tag; on the first match it recomputes that node's
		/// icon from the alias's current key and returns true, which stops the remaining search.
		/// </summary>
		private bool LookupTreeNode(TreeNode node, IAlias alias)
		{
			if (node.Tag == alias)
			{
				IAliasLeaf leafAlias = alias as IAliasLeaf;
				int imageIndex =
					(leafAlias == null ? 0 : 1) +
					((alias.AliasKey != null && alias.AliasKey.Length > 0) ? 0 : 2);
				node.ImageIndex = node.SelectedImageIndex = imageIndex;
				return true;
			}
			foreach (TreeNode child in node.Nodes)
			{
				if (LookupTreeNode(child, alias))
					return true;
			}
			return false;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Recursively mirrors the AliasNode tree as TreeNodes, labelling each with its alias id
		/// and storing the alias in Tag for the selection and key handlers.
		/// </summary>
		private TreeNode InitTreeView(AliasNode aNode)
		{
			IAlias aAlias = aNode.Alias;
			IAliasLeaf leafAlias = aAlias as IAliasLeaf;
			TreeNode tNode = new TreeNode();
			tNode.Text = aNode.Alias.AliasId;
			// Example: a container with key "menu" gets 0 + 0 = 0; a field whose key is "" gets 1
			// + 2 = 3.
			int img = ((leafAlias == null) ? 0 : 1) +
				(((aAlias.AliasKey == null) || (aAlias.AliasKey.Length == 0)) ? 2 : 0);
			tNode.ImageIndex = tNode.SelectedImageIndex = img;
			tNode.Tag = aAlias;
			foreach (AliasNode node in aNode.Nodes)
			{
				TreeNode childNode = InitTreeView(node);
				tNode.Nodes.Add(childNode);
			}
			return tNode;
		}
		/// <summary>
		/// Single place that syncs the edit tab with state: Export and Merge need entries, Import
		/// needs a page.
		/// </summary>
		private void UpdateEditGrid()
		{
			this.editGrid.SelectedObject = this._entries;
			this.export.Enabled = this.merge.Enabled =
				(this._entries != null);
			this.import.Enabled = (this._page != null);
		}
		/// <summary>
		/// Fills the Browse tab fields from one alias; null clears them and disables the key box.
		/// The value grid shows data only for field aliases, and a container leaves it empty.
		/// </summary>
		private void ChangeSelection(IAlias alias)
		{
			IAliasLeaf leafAlias = alias as IAliasLeaf;
			this.dataGrid.SelectedObject = (leafAlias == null ? null : leafAlias.AliasValue);
			this.idBox.Text = (alias == null ? "" : alias.AliasId);
			this.keyBox.Text = (alias == null ? "" :
				(alias.AliasKey == null ? "" : alias.AliasKey));
			this.keyBox.Enabled = (alias != null);
			this.keyBox.ForeColor = (alias == null ?
				SystemColors.GrayText : SystemColors.WindowText);
		}

		/// <summary>
		/// Switching to Browse (index 0) clears the selection so the key box starts disabled; any
		/// other tab refreshes the entry grid from _entries.
		/// </summary>
		private void UpdateTabPage()
		{
			if (this.tab.SelectedIndex != 0)
			{
				UpdateEditGrid();
			}
			else
			{
				ChangeSelection(null);
				this.treeView.SelectedNode = null;
			}
		}
		#endregion

		#region Private EventHandlers

		/// <summary>
		/// Builds a fresh tree with the false flag, unlike the Browse tree, flattens it into
		/// entries, and replaces whatever entries were loaded before.
		/// </summary>
		private void OnClickCreate(object sender, EventArgs e)
		{
			AliasNode aNode = AliasNode.CreateAliasTree(this._page, false);
			this._entries = AliasUtil.ConvertNodeToEntries(aNode);
			UpdateEditGrid();
		}

		/// <summary>
		/// Loads entries from a file chosen by the user. Parse or cast failures are logged and
		/// leave the current entries unchanged; cancelling the dialog does nothing.
		/// </summary>
		private void OnClickImport(object sender, EventArgs e)
		{
			FileDialog dialog = new OpenFileDialog();
			dialog.DefaultExt = "alias";
			dialog.AddExtension = true;
			dialog.RestoreDirectory = true;
			dialog.CheckFileExists = true;
			// Starts in the page's directory, or in DefaultDir when that folder does not exist;
			// with neither, the dialog picks its own start folder.
			string dir = this._page.PageInfo.Directory;
			if (Directory.Exists(dir))
				dialog.InitialDirectory = dir;
			else if (Directory.Exists(this._defaultDir))
				dialog.InitialDirectory = this._defaultDir;
			// Suggests the page's file name without extension; AddExtension adds .alias when the
			// user types no extension.
			dialog.FileName = Path.GetFileNameWithoutExtension(this._page.File);
			dialog.Filter = "Aliases (*.alias)|*.alias|All Files (*.*)|*.*";
			dialog.Title = "Import...";
			if (DialogResult.OK == dialog.ShowDialog(this))
			{
				try
				{
					// The parsed object must be an AliasEntry array, otherwise the cast throws and
					// the catch below logs it.
					this._entries = (AliasEntry[])XmlFacade.Parse(dialog.FileName);
					UpdateEditGrid();
				}
				catch (Exception ex)
				{
					Logger.LogError(this, "OnClickImport",
						"Can't parse file '" + dialog.FileName + "'", ex);
				}
			}
			dialog.Dispose();
		}

		/// <summary>
		/// Writes the current entries to a chosen file; the null check guards against a click
		/// arriving while the button should be disabled. Write errors are logged and no message box
		/// is shown.
		/// </summary>
		private void OnClickExport(object sender, EventArgs e)
		{
			if (this._entries != null)
			{
				FileDialog dialog = new SaveFileDialog();
				dialog.DefaultExt = "alias";
				dialog.AddExtension = true;
				dialog.RestoreDirectory = true;
				string dir = this._page.PageInfo.Directory;
				if (Directory.Exists(dir))
					dialog.InitialDirectory = dir;
				else if (Directory.Exists(this._defaultDir))
					dialog.InitialDirectory = this._defaultDir;
				dialog.FileName = Path.GetFileNameWithoutExtension(this._page.File);
				dialog.Filter = "Aliases (*.alias)|*.alias|All Files (*.*)|*.*";
				dialog.Title = "Export...";
				if (DialogResult.OK == dialog.ShowDialog(this))
				{
					try
					{
						XmlFacade.Format(this._entries, dialog.FileName);
					}
					catch (Exception ex)
					{
						Logger.LogError(this, "OnClickExport",
							"Can't format to file '" + dialog.FileName + "'", ex);
					}
				}
				dialog.Dispose();
			}
		}

		/// <summary>
		/// Applies the current entries to the page, then calls Sync on the page; with no entries
		/// nothing happens.
		/// </summary>
		private void OnClickMerge(object sender, EventArgs e)
		{
			if (this._entries != null)
			{
				AliasUtil.MergeAliasEntries(this._page, (AliasEntry[])this._entries);
				this._page.Sync();
			}
		}
		#endregion
	}
}
