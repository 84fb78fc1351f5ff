/*
 * Mirrors an IconMainMenu as a toolbar. Init walks the menu tree once and makes a button for each
 * IconMenuItem that has an image and is marked for the toolbar, storing that item in the button's
 * Tag. Clicks are forwarded to the item through PerformClick. The menu's StatusChanged event
 * copies enabled and checked states back onto the buttons. Button visibility is kept in a compact
 * form, Status, which Configure rebuilds after the user edits the toolbar in a ConfigToolBarBox
 * dialog.
 */
using System;
using Drareno.Logging;
using WinForms = System.Windows.Forms;

namespace Drareno.Controls
{
	public class IconMenuToolBar: WinForms.ToolBar
	{
	    private IconMainMenu _menu;
		private ConfigToolBarBox _box;
		/// <summary>
		/// Ascending indexes at which button visibility flips, starting from visible; an empty
		/// array means every button is shown.
		/// </summary>
		private int[] _status;

		public IconMenuToolBar (IconMainMenu menu)
		{
			_menu = menu;
			_menu.StatusChanged += OnStatusChanged;
			_box = new ConfigToolBarBox();
			_status = new int[0];
				
		    SetStyle (WinForms.ControlStyles.ResizeRedraw, true);
			ImageList = menu.ImageList;
			ShowToolTips = true;
			Appearance = WinForms.ToolBarAppearance.Flat;
			Dock = WinForms.DockStyle.Top;
			DropDownArrows = false;
			Divider = false;
			Wrappable = true;
			AutoSize = true;
			Height = 40;
			ButtonClick += OnButtonClick;
			Init (_menu.MenuItems);
		}
		
		public ConfigToolBarBox ConfigDialog {
			get { return _box; }
		}
		
		/// <summary>
		/// Example with seven buttons: {2, 5} shows buttons 0 and 1, hides 2 to 4, and shows 5 and
		/// 6. Entries must not exceed Buttons.Count, or indexing throws.
		/// </summary>
		public int[] Status {
			get { return _status; }
			set {
				_status = value;
				bool visible = true; bool found = false;
				int ii = 0, ip = 0;
				while (ii < value.Length) {
					int nn = value[ii++];
					for (int ic = ip; ic < nn; ic++) {
						Buttons[ic].Visible = visible;
						found |= visible;
					}
					ip = nn; visible = !visible;
				}
				while (ip < Buttons.Count) {
					Buttons[ip++].Visible = visible;
					found |= visible;
				}
				// The whole toolbar is hidden when no button ended up visible.
				Visible = found;
			}
		}

		#region Public methods

	    /// <summary>
	    /// Returns true only when the user confirmed the dialog; cancelling leaves buttons, status
	    /// and docking untouched.
	    /// </summary>
	    public bool Configure ()
	    {
	        _box.Buttons = Buttons;
	        _box.LayoutStyle = Dock;
	        WinForms.DialogResult r = _box.ShowDialog (this);
	        if (r == WinForms.DialogResult.OK) {
	            bool changed = _box.ApplySettings(Buttons);
	            System.Collections.ArrayList s = new System.Collections.ArrayList();
	            // Rebuilds the flip-index encoding that Status reads: last starts true, so the
	            // first hidden button records its index.
	            int ix = 0; bool last = true;
	            foreach (WinForms.ToolBarButton b in Buttons) {
	                if (b.Visible != last) {
	                    last = b.Visible;
	                    s.Add (ix);
	                }
	                ix ++;
	            }
	            _status = (int[]) s.ToArray (typeof (int));
	            
	            // Toolbar visibility follows the result of ApplySettings.
	            Visible = changed;
	            if (Dock != _box.LayoutStyle) {
	                Dock = _box.LayoutStyle;
	                // The parent must redo its layout so sibling controls make room on the new
	                // dock side.
	                if (Parent != null) Parent.PerformLayout();
	            }
	        }
	        return r == WinForms.DialogResult.OK;
	    }

	    /// <summary>
	    /// Call after menu item texts change, because tooltips were copied from them when the
	    /// buttons were built.
	    /// </summary>
	    public void UpdateText ()
	    {
	        foreach (WinForms.ToolBarButton tb in Buttons) {
	            IconMenuItem iitem = tb.Tag as IconMenuItem;
	            if (iitem != null) {
	                tb.ToolTipText = iitem.Text;
	            }
	        }
	    }

	    #endregion

	    #region Protected methods
	    
		/// <summary>
		/// The menu and dialog are released after base disposal, only when disposing and only on
		/// the first call.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			base.Dispose(disposing);

			if (disposing && _menu != null) {
			    // The menu's event holds a reference to this control, so unhooking stops it from
			    // calling into a disposed toolbar.
			    _menu.StatusChanged -= OnStatusChanged;
				_menu = null;
			    _box.Dispose();
				_box = null;
			}
		}
		
		#endregion

		#region Event handlers

		/// <summary>
		/// Recurses into every item's children, including items that became buttons, so buttons
		/// follow depth-first menu order. A separator goes before the next button when a "-" item
		/// was passed, or when a nested collection starts after buttons already exist. Repeated "-"
		/// items yield one separator, and a "-" with no later button yields none.
		/// </summary>
		private void Init (WinForms.Menu.MenuItemCollection items)
		{
			bool addSeparator = Buttons.Count > 0;
			foreach (WinForms.MenuItem item in items) {
				IconMenuItem iitem = item as IconMenuItem;
				if (iitem != null) {
					if (iitem.ImageIndex >= 0 && iitem.ShowInToolBar) {
						if (addSeparator) {
							WinForms.ToolBarButton separator = new WinForms.ToolBarButton();
							separator.Style = WinForms.ToolBarButtonStyle.Separator;
							Buttons.Add (separator); 
							addSeparator = false;
						}
						WinForms.ToolBarButton b = new WinForms.ToolBarButton();
						b.ImageIndex = iitem.ImageIndex;
						b.Tag = iitem;
						b.ToolTipText = iitem.Text;
						b.Enabled = CheckEnabled (iitem);
						b.Style = iitem.CheckBox? WinForms.ToolBarButtonStyle.ToggleButton
							                    : WinForms.ToolBarButtonStyle.PushButton;
						b.Pushed = iitem.Checked;
						Buttons.Add (b); 
					} else if (iitem.Text == "-") {
						addSeparator = true;
					}
				}
				Init (item.MenuItems);
			}
		}

		/// <summary>
		/// An item counts as enabled only if it and every MenuItem above it are enabled; the climb
		/// stops at the first parent that is not a MenuItem, such as the main menu.
		/// </summary>
		private bool CheckEnabled (WinForms.MenuItem item)
		{
			if (! item.Enabled)
				return false;
			WinForms.MenuItem parent = item.Parent as WinForms.MenuItem;
			if (parent == null)
				return item.Enabled;
			return CheckEnabled (parent);
		}

		private void OnButtonClick (object sender, WinForms.ToolBarButtonClickEventArgs e)
		{
			WinForms.MenuItem m = e.Button.Tag as WinForms.MenuItem;
			if (m != null)
			    m.PerformClick();
		}
		
		/// <summary>
		/// The event does not say which item changed, so every button is resynchronized.
		/// </summary>
		private void OnStatusChanged (object sender, EventArgs e)
		{
			foreach (WinForms.ToolBarButton b in Buttons) {
				WinForms.MenuItem item = b.Tag as WinForms.MenuItem;
				if (item != null) {
					b.Enabled = CheckEnabled (item);
					b.Pushed = item.Checked;
				}
			}
		}
		
		#endregion
	}
}
