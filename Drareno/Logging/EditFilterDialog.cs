/*
 * Lets the user edit an ordered list of Filter objects for a LogView in a modal form. The
 * constructor builds the list view, side buttons and context menu, and connects them all to a
 * shared set of handlers. Each handler changes the ArrayList that was last assigned to Filters,
 * then calls UpdateFilters, which rebuilds the rows from that list and refreshes the menu state.
 * Creating and editing a filter go through one shared FilterDialog, Cut, Copy and Paste use a
 * private list, and Apply sends the current list to the view's tab without closing.
 */
namespace Drareno.Logging
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using Drareno.Controls;
	using Drareno.Icons;
	internal class EditFilterDialog : Form
	{
		LogView	_view;
		ArrayList _filters;
		/// <summary>
		/// Holds filters for Paste. It lives only in this dialog and is separate from the system
		/// clipboard.
		/// </summary>
		ArrayList _clipBoard;
		/// <summary>
		/// A single instance is reused for both Create and Edit, so its filter is reset or loaded
		/// before each ShowDialog.
		/// </summary>
		FilterDialog _filterDialog;
		ListView _listView;
		ColumnHeader _header;
		Button cancelButton;
		IconMenuItem itemEdit;
		IconMenuItem itemCut;
		IconMenuItem itemCopy;
		IconMenuItem itemPaste;
		IconMenuItem itemDelete;
		IconMenuItem itemMoveUp;
		IconMenuItem itemMoveDown;
		internal EditFilterDialog(LogView view,FilterDialog fd)
		{
			_view = view;
			// With the log view as owner, the dialog stays above it and CenterParent centres on
			// it.
			this.Owner=view;
			_filters = new ArrayList();
			_clipBoard = new ArrayList();
			_filterDialog = fd;
			Color back = Color.FromArgb(192,192,192);
			Button applyButton = new Button();
			cancelButton = new Button();
			Button okButton = new Button();
			Button upButton = new Button();
			Button newButton = new Button();
			Button delButton = new Button();
			Button downButton = new Button();
			_listView = new ListView();
			// 
			// listView
			// 
			_listView.Location = new System.Drawing.Point(8, 8);
			_listView.MultiSelect = true;
			_listView.Name = "listView";
			_listView.HeaderStyle = ColumnHeaderStyle.None;
			_listView.Size = new System.Drawing.Size(312, 200);
			_listView.View = View.Details;
			_listView.Activation = ItemActivation.OneClick;
			_listView.Scrollable = true;
			_listView.DoubleClick+=new EventHandler(OnClickEdit);
			_listView.SelectedIndexChanged+=new EventHandler(OnSelectedIndexChanged);
			_header = new ColumnHeader();
			_header.Text = "Filter";
			// A width of -2 sizes the only column to fill the list width. UpdateFilters applies it
			// again after the rows change.
			_header.Width = -2;
			_listView.Columns.Add(_header);
			// 
			// applyButton
			// 
			applyButton.Location = new System.Drawing.Point(16, 224);
			applyButton.Name = "applyButton";
			applyButton.Size = new System.Drawing.Size(72, 24);
			applyButton.Text = "Apply...";
			applyButton.Click+=new EventHandler(OnClickApply);
			// 
			// cancelButton
			// 
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(238, 224);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(84, 30);
			cancelButton.Text = "cancel";
			// 
			// okButton
			// 
			okButton.DialogResult=DialogResult.OK;
			okButton.Location = new System.Drawing.Point(130, 224);
			okButton.Name="okButton";
			okButton.Size = new System.Drawing.Size(84, 30);
			okButton.Text = "OK";
			// 
			// upButton
			// 
			upButton.BackColor = back;
			upButton.Location = new System.Drawing.Point(328, 8);
			upButton.Name = "upButton";
			upButton.Size = new System.Drawing.Size(32, 32);
			upButton.Image = IconLoader.LoadImage("ArrowUp.ico");
			upButton.Click+=new EventHandler(OnClickUp);
			// 
			// newButton
			// 
			newButton.BackColor = back;
			newButton.Location = new System.Drawing.Point(328, 64);
			newButton.Name = "newButton";
			newButton.Size = new System.Drawing.Size(32, 32);
			newButton.Image = IconLoader.LoadImage("New.ico");
			newButton.Click+=new EventHandler(OnClickNew);
			// 
			// delButton
			// 
			delButton.BackColor = back;
			delButton.Location = new System.Drawing.Point(328, 120);
			delButton.Name = "delButton";
			delButton.Size = new System.Drawing.Size(32, 32);
			delButton.Image = IconLoader.LoadImage("Exit.ico");
			delButton.Click+=new EventHandler(OnClickDelete);
			// 
			// downButton
			// 
			downButton.BackColor = back;
			downButton.Location = new System.Drawing.Point(328, 176);
			downButton.Name = "downButton";
			downButton.Size = new System.Drawing.Size(32, 32);
			downButton.Image = IconLoader.LoadImage("ArrowDown.ico");
			downButton.Click+=new EventHandler(OnClickDown);
			ContextMenu cm = new ContextMenu();
			itemEdit = new IconMenuItem("Edit...","Edit2.ico");
			MenuItem itemNew = new IconMenuItem("Create...","New.ico");
			itemCut = new IconMenuItem("Cut","Cut.ico");
			itemCopy = new IconMenuItem("Copy","Copy.ico");
			itemPaste = new IconMenuItem("Paste","Paste.ico");
			itemDelete = new IconMenuItem("Delete","Exit.ico");
			MenuItem itemSelectAll = new Drareno.Controls.IconMenuItem("Select All");
			itemMoveUp = new Drareno.Controls.IconMenuItem("Move up","ArrUp.ico");
			itemMoveDown = new Drareno.Controls.IconMenuItem("Move down","ArrDown.ico");
			itemNew.Click+=new EventHandler(OnClickNew);
			itemEdit.Click+=new EventHandler(OnClickEdit);
			itemCut.Click+=new EventHandler(OnClickCut);
			itemCopy.Click+=new EventHandler(OnClickCopy);
			itemPaste.Click+=new EventHandler(OnClickPaste);
			itemDelete.Click+=new EventHandler(OnClickDelete);
			itemSelectAll.Click+=new EventHandler(OnSelectAll);
			itemMoveUp.Click+=new EventHandler(OnClickUp);
			itemMoveDown.Click+=new EventHandler(OnClickDown);
			itemNew.Shortcut = Shortcut.CtrlN;
			itemEdit.Shortcut = Shortcut.CtrlE;
			itemCut.Shortcut = Shortcut.CtrlX;
			itemCut.Shortcut = Shortcut.CtrlX;
			itemCopy.Shortcut = Shortcut.CtrlC;
			itemPaste.Shortcut = Shortcut.CtrlV;
			itemDelete.Shortcut = Shortcut.CtrlD;
			itemSelectAll.Shortcut = Shortcut.CtrlA;
			itemMoveUp.Shortcut = Shortcut.CtrlU;
			itemMoveDown.Shortcut = Shortcut.CtrlO;
			itemSelectAll.Visible=false;
			// Stays disabled until Cut or Copy fills _clipBoard and UpdatePaste runs.
			itemPaste.Enabled = false;

			cm.MenuItems.AddRange(new MenuItem[] {itemEdit,itemNew,new IconMenuItem("-"),
												 itemCut, itemCopy, itemPaste, itemDelete,itemSelectAll,
												 new IconMenuItem("-"),itemMoveUp,itemMoveDown });
			_listView.ContextMenu=cm;
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AutoScale=false;
			this.AutoScaleBaseSize=new System.Drawing.Size(5,13);
			this.ClientSize = new System.Drawing.Size(368,264);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "EditFilterDialog";
			this.Text = "Edit Filters...";
			this.Controls.AddRange(new Control[] { 
													 _listView,
													 upButton,
													 newButton,
													 delButton,
													 downButton,
													 applyButton,
													 okButton,
													 cancelButton});
			this.ResumeLayout(false);
		}
		/// <summary>
		/// The setter keeps the given list itself rather than a copy, so every later edit in the
		/// dialog changes the caller's ArrayList, even if the dialog is then cancelled.
		/// </summary>
		internal ArrayList Filters
		{
			get
			{
				return _filters;
			}
			set
			{
				_filters = value;
				UpdateFilters();
			}
		}
		internal Color FilterBackColor
		{
			set
			{
				_listView.BackColor = value;
			}
		}
		/// <summary>
		/// Clearing and re-adding the rows drops any selection. The direct call to
		/// OnSelectedIndexChanged then turns off the selection-dependent menu items to match.
		/// </summary>
		void UpdateFilters()
		{
			_listView.Items.Clear();
			ListViewItem vi;
			foreach(Filter f in _filters)
			{
				vi = new ListViewItem(f.ToString());
				vi.ForeColor = f.Color;
				_listView.Items.Add(vi);
			}
			_header.Width = -2;
			OnSelectedIndexChanged(null,null);
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			if(this.Visible)
			{
				// Starts the search after Cancel and wraps around the tab order, so focus goes to
				// the first control rather than staying on a button.
				this.SelectNextControl(this.cancelButton,true,true,false,true);
			}
			base.OnVisibleChanged (e);
		}
		#region EventHandler
		void OnClickNew(object sender,EventArgs e)
		{
			_filterDialog.ResetFilter();
			_filterDialog.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// The list changes only on OK, and the new filter is added at the end.
			if(_filterDialog.ShowDialog() == DialogResult.OK)
			{
				_filters.Add(_filterDialog.Filter);
				UpdateFilters();
			}
			
		}
		void OnClickEdit(object sender,EventArgs e)
		{
			if(_listView.SelectedIndices.Count == 1)
			{
				// Editing is allowed only for a single selection, and the edited result replaces
				// the filter at the same index.
				_filterDialog.Filter = _filters[_listView.SelectedIndices[0]] as Filter;
				_filterDialog.FormBorderStyle = FormBorderStyle.FixedToolWindow;
				if(_filterDialog.ShowDialog() == DialogResult.OK)
				{
					_filters[_listView.SelectedIndices[0]] = _filterDialog.Filter;
					UpdateFilters();
				}
			}
		}
		void OnClickDelete(object sender,EventArgs e)
		{
			// SelectedIndices is in ascending order, so removing from the highest index down keeps
			// the lower indices valid. With rows 1 and 3 selected, row 3 is removed first and then
			// row 1. Going upward would remove row 1 first and then hit the former row 4.
			for(int i=_listView.SelectedIndices.Count-1;i>=0;i--)
			{
				int j = _listView.SelectedIndices[i];
				_filters.RemoveAt(j);
			}
			UpdateFilters();
		}
		void OnClickUp(object sender,EventArgs e)
		{
			if(_listView.SelectedIndices.Count == 1)
			{
				int index = _listView.SelectedIndices[0];
				// The index is clamped at the top. At index 0, newIndex is 0 and the filter is put
				// back where it was, because the Up button, unlike the menu item, is never
				// disabled.
				int newIndex = Math.Max(0,index-1);
				Filter f = _filters[index] as Filter;
				_filters.RemoveAt(index);
				_filters.Insert(newIndex,f);
				UpdateFilters();
				// UpdateFilters has cleared the selection, so the moved row is selected again and
				// the list gets focus, which lets repeated moves continue.
				_listView.Items[newIndex].Selected=true;
				_listView.Select();
			}
		}
		void OnClickDown(object sender,EventArgs e)
		{
			if(_listView.SelectedIndices.Count == 1)
			{
				int index = _listView.SelectedIndices[0];
				// The index is clamped at the bottom. With 5 filters and index 4, Min(4, 5) gives
				// 4, so the last filter stays in place.
				int newIndex = Math.Min(_filters.Count - 1,index + 1);
				Filter f = _filters[index] as Filter;
				_filters.RemoveAt(index);
				_filters.Insert(newIndex,f);
				UpdateFilters();
				_listView.Items[newIndex].Selected=true;
				_listView.Select();
			}
		}
		void OnClickApply(object sender,EventArgs e)
		{
			// Pushes the current list to the view's tab while the dialog stays open.
			_view.Tab.Update(_filters);
		}
		void OnSelectedIndexChanged(object sender,EventArgs e)
		{
			int c = _listView.SelectedIndices.Count;
			itemEdit.Enabled = c == 1;
			// Moving up needs exactly one selected row that is not the first. Moving down needs
			// one that is not the last.
			itemMoveUp.Enabled = c == 1 && _listView.SelectedIndices[0] > 0;
			itemMoveDown.Enabled = c == 1 && _listView.SelectedIndices[0] < _listView.Items.Count - 1;
			itemCut.Enabled=itemCopy.Enabled=itemDelete.Enabled=c > 0;
		}
		void UpdatePaste()
		{
			itemPaste.Enabled = _clipBoard.Count > 0;
		}
		void OnClickCut(object sender,EventArgs e)
		{
			_clipBoard.Clear();
			Filter f;
			// The selected filters are gathered first and removed afterwards, because removing
			// them during this loop would shift the indices still to be read.
			foreach(int index in _listView.SelectedIndices)
			{
				f = _filters[index] as Filter;
				_clipBoard.Add(f);
			}
			foreach(Filter fx in _clipBoard)
				_filters.Remove(fx);
			UpdateFilters();
			UpdatePaste();
		}
		void OnClickCopy(object sender,EventArgs e)
		{
			_clipBoard.Clear();
			Filter f;
			foreach(int index in _listView.SelectedIndices)
			{
				f = _filters[index] as Filter;
				// Copies are stored so that later edits to the filters in the list do not change
				// what will be pasted.
				_clipBoard.Add(f.Copy());
			}
			UpdatePaste();
		}
		void OnClickPaste(object sender,EventArgs e)
		{
			// Each paste adds fresh copies at the end, so the same clipboard can be pasted several
			// times without one object appearing twice in the list.
			foreach(Filter f in _clipBoard)
				_filters.Add(f.Copy());
			UpdateFilters();
		}
		void OnSelectAll(object sender,EventArgs e)
		{
			// Selecting each row raises SelectedIndexChanged, so the menu state follows along.
			// Focusing the list makes the selection visible.
			foreach(ListViewItem vi in _listView.Items)
				vi.Selected=true;
			_listView.Select();
		}
		#endregion
	}
}
