/*
 * Edits a search path in a settings tab: an ordered list of folders, a display-only list of
 * extensions, and named file shortcuts. Assigning SearchPath copies the path into the controls and
 * into a private sorted table that maps each name to its file. Edits then stay in the controls and
 * that table until Apply writes the folders and shortcuts back into the same SearchPath object.
 * The name combo box and the file text box coordinate through _actFile, the shortcut being edited.
 * The _init and _changeKey flags stop their change handlers from reacting while the code itself
 * fills or renames items. Double-clicking a folder row shows a small floating button panel, and
 * the arrow buttons move the selected row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Drareno.Icons;
using Drareno.Serial;
using Drareno.Util;

namespace Drareno.Controls.Tab
{
	public class SearchPathTab: TabPage, IMessageBoxContainer
	{
		private ListBox folderBox = null;
		private ListBox extBox = null;

		private ComboBox keyBox = null;
		private TextBox valueBox = null;

		private Button addFile = null;
		private Button delFile = null;
		private Button selectFile = null;

		private Button upButton = null;
		private Button downButton = null;
		private Panel buttonPanel = null;

		private Button selectFolder = null;
		private Button addFolder = null;
		private Button delFolder = null;
		
		private SearchPath _path = null;
		/// <summary>
		/// Working copy of the shortcuts, mapping each name to its file text. The non-generic
		/// indexer returns null for a missing name, which the add and rename code relies on to test
		/// whether a name is free.
		/// </summary>
		private SortedList _files = null;
		/// <summary>
		/// Name of the shortcut shown in the file box, or null when there is none. While it is
		/// null, edits to the file box are not stored.
		/// </summary>
		private String _actFile = null;
		/// <summary>
		/// True only while Init refills the controls, so the selection and text handlers ignore the
		/// events that filling raises.
		/// </summary>
		private bool _init = false;
		/// <summary>
		/// True while code, not the user, changes the name box, so OnKeyTextChanged does not
		/// re-enter and OnSelectedKeyChanged does not reload the file box.
		/// </summary>
		private bool _changeKey = false;

		/// <summary>
		/// Index of the folder row the folder buttons act on; -1 means no row is selected.
		/// </summary>
		private int _actFolder = -1;

		/// <summary>
		/// OnClickSelector reads this entry's Caption and Text as the file dialog's title and
		/// filter. MessageBoxes exposes it to the container.
		/// </summary>
		private MessageBoxInfo[] _boxes = new MessageBoxInfo[1]
				{ new MessageBoxInfo("OpenFileDialog", "All Files (*.*)|*.*", "Select a File...",
				  MessageBoxButtons.OK, MessageBoxIcon.None) };

		private ISettingsDialog _parent = null;

		/// <summary>
		/// Only builds and lays out the controls; no data is shown until SearchPath is assigned.
		/// </summary>
		public SearchPathTab( ISettingsDialog parent )
		{
			_parent = parent;
			_files = new SortedList();
			_actFile = null;
			_actFolder = -1;

			// Icons
			Image delIcon = IconLoader.LoadImage("Exit.ico");
			Image addIcon = IconLoader.LoadImage("New.ico");
			Image selIcon = IconLoader.LoadImage("Dots.ico");
			Image upIcon = IconLoader.LoadImage("ArrowUp.ico");
			Image downIcon = IconLoader.LoadImage("ArrowDown.ico");

			// Components
			Label folderLabel = new System.Windows.Forms.Label();
			this.upButton = new System.Windows.Forms.Button();
			this.downButton = new System.Windows.Forms.Button();
			this.folderBox = new System.Windows.Forms.ListBox();

			Label extLabel = new System.Windows.Forms.Label();
			this.extBox = new System.Windows.Forms.ListBox();

			GroupBox shortcutGroup = new System.Windows.Forms.GroupBox();
			Label keyLabel = new System.Windows.Forms.Label();
			this.keyBox = new System.Windows.Forms.ComboBox();
			Label valueLabel = new System.Windows.Forms.Label();
			this.valueBox = new System.Windows.Forms.TextBox();
			
			this.selectFile = new System.Windows.Forms.Button();
			this.addFile = new System.Windows.Forms.Button();
			this.delFile = new System.Windows.Forms.Button();

			this.buttonPanel = new System.Windows.Forms.Panel();
			this.selectFolder = new System.Windows.Forms.Button();
			this.addFolder = new System.Windows.Forms.Button();
			this.delFolder = new System.Windows.Forms.Button();

			shortcutGroup.SuspendLayout();
			this.SuspendLayout();

			// 'this'
			this.Name = "SearchPathTab";
			this.Text = "Search Path";
			this.Size = new System.Drawing.Size(400, 253);

			// 'delFile'
			this.delFile.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.delFile.Location = new System.Drawing.Point(354, 24);
			this.delFile.Size = new System.Drawing.Size(22, 22);
			this.delFile.Image = delIcon;
			this.delFile.ImageAlign = ContentAlignment.BottomRight;
			this.delFile.Click += new System.EventHandler(this.OnClickDelete);

			// 'addFile'
			this.addFile.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.addFile.Location = new System.Drawing.Point(328, 24);
			this.addFile.Size = new System.Drawing.Size(22, 22);
			this.addFile.Image = addIcon;
			this.addFile.ImageAlign = ContentAlignment.BottomRight;
			this.addFile.Click += new System.EventHandler(this.OnClickAdd );

			// 'selectFile'
			this.selectFile.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.selectFile.Location = new System.Drawing.Point(328, 64);
			this.selectFile.Size = new System.Drawing.Size(48, 22);
			this.selectFile.Image = selIcon;
			this.selectFile.ImageAlign = ContentAlignment.MiddleCenter;
			this.selectFile.Click += new System.EventHandler(this.OnClickSelector);

			// 'upButton'
			this.upButton.BackColor = System.Drawing.SystemColors.Control;
			this.upButton.Enabled = false;
			this.upButton.Location = new System.Drawing.Point(236, 10);
			this.upButton.Size = new System.Drawing.Size(20, 20);
			this.upButton.Image = upIcon;
			this.upButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.upButton.Click += new System.EventHandler(this.OnClickUp);

			// 'downButton'
			this.downButton.BackColor = System.Drawing.SystemColors.Control;
			this.downButton.Enabled = false;
			this.downButton.Location = new System.Drawing.Point(260, 10);
			this.downButton.Size = new System.Drawing.Size(20, 20);
			this.downButton.Image = downIcon;
			this.downButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.downButton.Click += new System.EventHandler(this.OnClickDown);

			// 'folderLabel'
			folderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			folderLabel.Location = new System.Drawing.Point(8, 8);
			folderLabel.Size = new System.Drawing.Size(224, 24);
			folderLabel.Name = "folderLabel";
			folderLabel.Text = "Searched Folders:";
			folderLabel.TextAlign = ContentAlignment.MiddleLeft;

			// 'folderBox'
			this.folderBox.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.folderBox.Location = new System.Drawing.Point(8, 32);
			this.folderBox.Size = new System.Drawing.Size(272, 100);
			this.folderBox.SelectionMode = SelectionMode.One;
			this.folderBox.DoubleClick += new System.EventHandler(this.OnClickFolder);
			this.folderBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedFolderChanged);

			// The button panel is a child of the folder list, so its Location is relative to the
			// list and it can sit over a row.
			folderBox.Controls.Add(buttonPanel);

			// 'selectFolder'
			this.selectFolder.BackColor = System.Drawing.SystemColors.Control;
			this.selectFolder.Location = new System.Drawing.Point(0, 0);
			this.selectFolder.Size = new System.Drawing.Size(20, 18);
			this.selectFolder.Image = selIcon;
			this.selectFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.selectFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.selectFolder.Click += new System.EventHandler(this.OnClickSelectFolder);

			// 'addFolder'
			this.addFolder.BackColor = System.Drawing.SystemColors.Control;
			this.addFolder.Location = new System.Drawing.Point(22, 0);
			this.addFolder.Size = new System.Drawing.Size(20, 18);
			this.addFolder.Image = addIcon;
			this.addFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.addFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.addFolder.Click += new System.EventHandler(this.OnClickAddFolder);

			// 'delFolder'
			this.delFolder.BackColor = System.Drawing.SystemColors.Control;
			this.delFolder.Location = new System.Drawing.Point(44, 0);
			this.delFolder.Size = new System.Drawing.Size(20, 18);
			this.delFolder.Image = delIcon;
			this.delFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.delFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.delFolder.Click += new System.EventHandler(this.OnClickDeleteFolder);

			// 'buttonPanel'
			this.buttonPanel.Location = new System.Drawing.Point(204, 0);
			this.buttonPanel.Size = new System.Drawing.Size(64, 18);
			// OnClickFolder shows the panel after a double-click, and selection changes or moves
			// hide it again.
			this.buttonPanel.Visible = false;

			// 'buttonPanel'.Children
			this.buttonPanel.Controls.Add(selectFolder);
			this.buttonPanel.Controls.Add(addFolder);
			this.buttonPanel.Controls.Add(delFolder);

			// 'extLabel'
			extLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			extLabel.Location = new System.Drawing.Point(296, 8);
			extLabel.Size = new System.Drawing.Size(96, 24);
			extLabel.Name = "extensionLabel";
			extLabel.Text = "Extensions:";
			extLabel.TextAlign = ContentAlignment.MiddleLeft;

			// 'extBox'
			this.extBox.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			this.extBox.Location = new System.Drawing.Point(296, 32);
			this.extBox.Size = new System.Drawing.Size(96, 100);
			this.extBox.ItemHeight = 16;
			// With SelectionMode.None the extensions can only be viewed. Apply does not write them
			// back.
			this.extBox.SelectionMode = SelectionMode.None;

			// 'keyLabel'
			keyLabel.Location = new System.Drawing.Point(8, 24);
			keyLabel.Size = new System.Drawing.Size(64, 20);
			keyLabel.Name = "keyLabel";
			keyLabel.Text = "Name:";
			keyLabel.TextAlign = ContentAlignment.MiddleLeft;

			// 'keyBox'
			this.keyBox.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.keyBox.Location = new System.Drawing.Point(72, 24);
			this.keyBox.Size = new System.Drawing.Size(244, 20);
			this.keyBox.ItemHeight = 16;
			this.keyBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedKeyChanged);
			this.keyBox.TextChanged += new System.EventHandler(this.OnKeyTextChanged);

			// 'valueLabel'
			valueLabel.Location = new System.Drawing.Point(8, 64);
			valueLabel.Size = new System.Drawing.Size(64, 20);
			valueLabel.Name = "valueLabel";
			valueLabel.Text = "File:";
			valueLabel.TextAlign = ContentAlignment.MiddleLeft;

			// 'valueBox'
			this.valueBox.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.valueBox.Location = new System.Drawing.Point(72, 64);
			this.valueBox.Size = new System.Drawing.Size(244, 20);
			this.valueBox.TextChanged += new System.EventHandler(this.OnValueTextChanged);

			// 'shortcutGroup'
			shortcutGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			shortcutGroup.Location = new System.Drawing.Point(8, 144);
			shortcutGroup.Size = new System.Drawing.Size(384, 96);
			shortcutGroup.TabStop = false;
			shortcutGroup.Name = "shortcutGroup";
			shortcutGroup.Text = "Shortcuts:";

			// 'shortcutGroup'.Children
			shortcutGroup.Controls.Add(keyLabel);
			shortcutGroup.Controls.Add(keyBox);
			shortcutGroup.Controls.Add(addFile);
			shortcutGroup.Controls.Add(delFile);
			shortcutGroup.Controls.Add(valueLabel);
			shortcutGroup.Controls.Add(valueBox);
			shortcutGroup.Controls.Add(selectFile);
			
			// 'this'.Children
			this.Controls.Add(folderLabel);
			this.Controls.Add(upButton);
			this.Controls.Add(downButton);
			this.Controls.Add(folderBox);
			this.Controls.Add(extLabel);
			this.Controls.Add(extBox);
			this.Controls.Add(shortcutGroup);

			shortcutGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region IMessageBoxContainer

		public MessageBoxInfo[] MessageBoxes { get { return _boxes; } }

		#endregion

		public SearchPath SearchPath
		{
			// Write-only. Each assignment reloads every control from the new path and discards any
			// edits that Apply has not yet saved.
			set
			{
				_path = value;
				this.Init();
			}
		}

		private void Init()
		{
			_init = true;
			_changeKey = false;

			// Everything is cleared first, so reloading the same path does not duplicate rows or
			// throw on duplicate keys in _files.
			_files.Clear();
			folderBox.Items.Clear();
			extBox.Items.Clear();
			keyBox.Items.Clear();
			valueBox.Text = "";

			if( _path != null )
			{
				foreach( String folder in _path.Folders )
				{
					folderBox.Items.Add(folder);
				}
			  
				foreach( String ext in _path.Extensions )
				{
					extBox.Items.Add(ext);
				}

				foreach( DictionaryEntry file in _path.Files )
				{
					keyBox.Items.Add(file.Key as String);
					// SortedList.Add throws on a duplicate key, so the loop assumes the path's
					// file names are unique.
					_files.Add(file.Key, file.Value);
				}
			}

			// The flag is dropped before the first item is selected, so the SelectedIndex
			// assignment below runs OnSelectedKeyChanged normally. That handler sets _actFile and
			// the file box to the first shortcut.
			_init = false;

			if( keyBox.Items.Count > 0 )
			{
				_actFile = keyBox.SelectedItem as String;
				keyBox.SelectedIndex = 0;

				valueBox.Enabled = true;
				selectFile.Enabled = true;
				delFile.Enabled = true;
			}
			else
			{
				keyBox.Text = "";
				valueBox.Text = "";
				valueBox.Enabled = false;
				selectFile.Enabled = false;
				delFile.Enabled = false;
				_actFile = null;
			}

			// After a reload no folder row is selected, so both arrows start disabled and the
			// panel starts hidden.
			upButton.Enabled = false;
			downButton.Enabled = false;
			buttonPanel.Visible = false;
		}

		/// <summary>
		/// Copies the folder rows in their displayed order, and the shortcuts in the sorted-name
		/// order of _files, into the path. It does nothing before a path has been assigned.
		/// </summary>
		public void Apply()
		{
			if( _path != null )
			{
				_path.Folders.Clear();

				foreach( String folder in folderBox.Items )
				{
					_path.Folders.Add(folder);
				}

				_path.Files.Clear();

				foreach( DictionaryEntry file in _files )
				{
					_path.Files.Add(file.Key, file.Value);
				}
			}
		}

		/// <summary>
		/// Looks up the value before the guard; while loading or renaming, the selection change
		/// must not overwrite _actFile or the file box. A cleared selection has no value.
		/// </summary>
		private void OnSelectedKeyChanged( object sender, System.EventArgs e )
		{
			String key = keyBox.SelectedItem as String;
			String value = ( key != null ) ? _files[key] as String : null;

			if( !_init && !_changeKey )
			{
				_actFile = key;
				valueBox.Text = value;
			}
		}

		/// <summary>
		/// Each keystroke renames the current shortcut in place. Example: with "a" current and "b"
		/// present, typing "ax" moves a's file to "ax". If the typed text matches another name,
		/// that shortcut becomes current and the old one keeps its last name. For example, deleting
		/// the x from "bx" selects "b" and leaves "bx" in the list. An empty box renames the
		/// current entry to "".
		/// </summary>
		private void OnKeyTextChanged(object sender, System.EventArgs e)
		{
			if( !_init && _actFile != null && !_changeKey )
			{
				// Replacing and reselecting the combo item below raises TextChanged and
				// SelectedIndexChanged again. The flag makes those nested calls do nothing.
				_changeKey = true;
				String newKey = keyBox.Text;

				if( _files[newKey] != null )
				{
					_actFile = newKey;
					valueBox.Text = _files[newKey] as String;
				}
				else
				{
					// The file text moves to the new name, so the mapping survives the rename.
					Object val = _files[_actFile];

					_files.Remove(_actFile);
					_files[newKey] = val;

					int index = keyBox.Items.IndexOf(_actFile);

					if( index >= 0 )
					{
						_actFile = newKey;
						keyBox.Items[index] = newKey;
						keyBox.SelectedItem = newKey;
						// Reselecting replaces the box text, so the caret is put back at the end
						// to let typing continue.
						keyBox.SelectionStart = keyBox.Text.Length;
						keyBox.SelectionLength = 0;
					}
				}
				
				_changeKey = false;
			}
		}

		/// <summary>
		/// Every keystroke is stored at once in _files. The text turns red while no file exists at
		/// that path, which also marks the "&lt;file_n&gt;" placeholders.
		/// </summary>
		private void OnValueTextChanged(object sender, System.EventArgs e)
		{
			if( !_init  && _actFile != null )
			{
				_files[_actFile] = valueBox.Text;
				valueBox.ForeColor = System.IO.File.Exists(valueBox.Text) ? System.Drawing.SystemColors.WindowText : System.Drawing.Color.Red;
			}
		}
		
		private void OnClickSelector(object sender, System.EventArgs e)
		{
			OpenFileDialog fdia = new OpenFileDialog();
			
			fdia.CheckFileExists = true;
			fdia.Multiselect = false;
			fdia.Title = _boxes[0].Caption;
			fdia.Filter = _boxes[0].Text;

			// Owning the dialog by the containing form keeps it modal to the settings window.
			DialogResult res = fdia.ShowDialog(this.FindForm());
			
			if( res == DialogResult.OK )
			{
				// Setting the text runs OnValueTextChanged, which stores the chosen path under
				// _actFile.
				valueBox.Text = fdia.FileName;
			}

			fdia.Dispose();
		}

		/// <summary>
		/// Picks the lowest free number for a new shortcut. Example: with "&lt;name_1&gt;" and
		/// "&lt;name_2&gt;" taken, i ends at 3, giving "&lt;name_3&gt;" mapped to "&lt;file_3&gt;".
		/// Selecting the new item runs OnSelectedKeyChanged, which makes it current and shows its
		/// file text.
		/// </summary>
		private void OnClickAdd(object sender, System.EventArgs e)
		{
			int i = 1;
			String key = "<name_1>";

			while( _files[key] != null )
			{
				i++;
				key = "<name_" + i + ">";
			}

			_files.Add(key, "<file_" + i + ">");
			keyBox.Items.Add(key);
			keyBox.SelectedItem = key;

			valueBox.Enabled = true;
			selectFile.Enabled = true;
			delFile.Enabled = true;
		}

		private void OnClickDelete(object sender, System.EventArgs e)
		{
			if( _actFile != null )
			{
				// The index is saved before removal so the neighbouring item can be selected
				// afterwards.
				int index = keyBox.SelectedIndex;

				_files.Remove(_actFile);

				// Removing the selected item may clear the name box and the selection; that is no
				// rename, so _changeKey keeps OnKeyTextChanged and OnSelectedKeyChanged out.
				_changeKey = true;
				keyBox.Items.Remove(_actFile);
				_changeKey = false;

				if( keyBox.Items.Count > 0 )
				{
					// Clamping keeps the same position unless the last item was removed. Example:
					// with three items, deleting index 2 leaves two, and min(2, 1) selects index
					// 1. That selection runs OnSelectedKeyChanged, which updates _actFile.
					index = System.Math.Min(index, keyBox.Items.Count - 1);
					keyBox.SelectedIndex = index;
				}
				else
				{
					_actFile = null;
					valueBox.Enabled = false;
					selectFile.Enabled = false;
					delFile.Enabled = false;
					
					keyBox.Text = "";
					valueBox.Text = "";
				}
			}
		}

		/// <summary>
		/// The arrows reflect the row's position. Example: with three rows, index 2 enables only
		/// Up, index 0 enables only Down, and -1 disables both.
		/// </summary>
		private void OnSelectedFolderChanged( object sender, EventArgs e )
		{
			_actFolder = folderBox.SelectedIndex;
			buttonPanel.Visible = false;
			downButton.Enabled = _actFolder >= 0 && _actFolder < folderBox.Items.Count - 1;
			upButton.Enabled = _actFolder > 0;
		}

		private void OnClickFolder(object sender, EventArgs e)
		{
			_actFolder = folderBox.SelectedIndex;
			
			if( _actFolder >= 0 )
			{
				// Places the panel on the selected row's top edge, right-aligned, since the panel
				// is 64 wide and 68 leaves a margin. Example: an item height of 13 and index 2
				// give y = 25, while index 0 gives -1, which is clamped to 0.
				int y = System.Math.Max(0, folderBox.ItemHeight * _actFolder - 1);
				buttonPanel.Location = new Point(folderBox.Width - 68, y);
			}
			else
			{
				// A double-click with no selected row adds a new row instead. _actFolder stays -1,
				// so the panel stays hidden.
				this.OnClickAddFolder(sender, e);
			}

			buttonPanel.Visible = (_actFolder >= 0);
		}

		/// <summary>
		/// Inserts the placeholder above the selected row, or appends it when no row is selected.
		/// It then re-reads the selection to refresh _actFolder and the arrows.
		/// </summary>
		private void OnClickAddFolder(object sender, EventArgs e)
		{
			if( _actFolder >= 0 )
			{
				folderBox.Items.Insert(_actFolder, "<new_folder>");
			}
			else
			{
				folderBox.Items.Add("<new_folder>");
			}

			OnSelectedFolderChanged(sender, e);
		}

		private void OnClickDeleteFolder(object sender, EventArgs e)
		{
			if( _actFolder >= 0 )
			{
				// Only the list row is removed. The SearchPath keeps the folder until Apply runs.
				folderBox.Items.RemoveAt(_actFolder);
			}
		}

		private void OnClickSelectFolder(object sender, EventArgs e)
		{
			String folder = folderBox.SelectedItem as String;

			if( folder != null )
			{
				FolderBrowserDialog fold = new FolderBrowserDialog();
				fold.ShowNewFolderButton = true;
				fold.RootFolder = System.Environment.SpecialFolder.MyComputer;
				// The browser opens at the row's current text. The chosen path then replaces the
				// row at _actFolder, which is assumed to match the selection.
				fold.SelectedPath = folder;

				DialogResult res = fold.ShowDialog();

				if( res == DialogResult.OK )
				{
					folderBox.Items[_actFolder] = fold.SelectedPath;
				}

				fold.Dispose();
			}
		}

		private void OnClickUp(object sender, EventArgs e)
		{
			buttonPanel.Visible = false;

			if( _actFolder >= 0 )
			{
				// Moves the row above to just after the selected row, which swaps the two.
				// Example: [A, B, C] with B selected gives [B, A, C]. The handler call then
				// re-reads _actFolder from the list's selection and refreshes the arrows.
				String selected = folderBox.Items[_actFolder - 1] as String;
				folderBox.Items.RemoveAt(_actFolder - 1);
				folderBox.Items.Insert(_actFolder, selected);
				--_actFolder;
				OnSelectedFolderChanged(sender, e);
			}
		}

		private void OnClickDown(object sender, EventArgs e)
		{
			buttonPanel.Visible = false;

			if( _actFolder >= 0 && _actFolder < folderBox.Items.Count - 1 )
			{
				// Moves the row below to the selected row's index, which swaps the two. Example:
				// [A, B, C] with B selected gives [A, C, B]. The handler call then refreshes
				// _actFolder and the arrows from the selection.
				String selected = folderBox.Items[_actFolder + 1] as String;
				folderBox.Items.RemoveAt(_actFolder + 1);
				folderBox.Items.Insert(_actFolder, selected);
				++_actFolder;
				OnSelectedFolderChanged(sender, e);
			}
		}
	}
}
