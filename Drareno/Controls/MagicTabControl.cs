/*
 * Keeps an inner WinForms TabControl in step with a MagicTabPageCollection. The collection's
 * Inserted, Removed and Cleared events wrap a MagicTabPage in a host TabPage, unwrap it, or drop
 * every host. This keeps a page's index in the collection equal to its tab's index. A page's
 * TitleChanged renames its host tab, and a back colour change is passed to every host. Style,
 * IDEPixelBorder, ShowClose and ShowArrows are only stored, while Appearance and PositionTop
 * change the inner tabs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Drareno.Controls
{
	/// <summary>
	/// Tab control for MagicTabPages (small replacement of the Magic library's control on a
	/// WinForms TabControl): every page sits filled into a tab named after its Title.
	/// </summary>
	public class MagicTabControl : UserControl
	{
		private TabControl _tab;
		private MagicTabPageCollection _pages;
		private VisualStyle _style;
		private VisualAppearance _appearance;
		private bool _idePixelBorder;
		private bool _showClose;
		private bool _showArrows;

		public MagicTabControl()
		{
			_style = VisualStyle.IDE;
			_appearance = VisualAppearance.MagicOffice;
			_showClose = true;
			_showArrows = true;

			_tab = new TabControl();
			_tab.Dock = DockStyle.Fill;
			_tab.Alignment = TabAlignment.Top;
			Controls.Add(_tab);

			// The handlers are attached here, so every change made through TabPages reaches the
			// inner tabs.
			_pages = new MagicTabPageCollection();
			_pages.Inserted += new CollectionChange(OnPageInserted);
			_pages.Removed += new CollectionChange(OnPageRemoved);
			_pages.Cleared += new CollectionClear(OnPagesCleared);
		}

		public MagicTabPageCollection TabPages
		{
			get { return _pages; }
		}

		public VisualStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}

		public VisualAppearance Appearance
		{
			get { return _appearance; }
			set
			{
				_appearance = value;
				_tab.Appearance = (value == VisualAppearance.Flat) ? TabAppearance.FlatButtons : TabAppearance.Normal;
			}
		}

		public bool IDEPixelBorder
		{
			get { return _idePixelBorder; }
			set { _idePixelBorder = value; }
		}

		/// <summary>
		/// Tabs above (true) or below (false) the pages.
		/// </summary>
		public bool PositionTop
		{
			get { return _tab.Alignment == TabAlignment.Top; }
			set { _tab.Alignment = value ? TabAlignment.Top : TabAlignment.Bottom; }
		}

		/// <summary>
		/// Kept for the callers; the WinForms tabs have no close button.
		/// </summary>
		public bool ShowClose
		{
			get { return _showClose; }
			set { _showClose = value; }
		}

		/// <summary>
		/// Kept for the callers; the WinForms tabs show their scroll arrows when needed.
		/// </summary>
		public bool ShowArrows
		{
			get { return _showArrows; }
			set { _showArrows = value; }
		}

		public MagicTabPage SelectedTab
		{
			get
			{
				int i = _tab.SelectedIndex;
				// The inner control reports -1 when no tab is selected, which gives null here
				// instead of an index error.
				return (i >= 0 && i < _pages.Count) ? _pages[i] : null;
			}
			set
			{
				// A page that is not in the collection gives -1, and the selection then stays as
				// it is.
				int i = _pages.IndexOf(value);
				if (i >= 0)
					_tab.SelectedIndex = i;
			}
		}

		public int SelectedIndex
		{
			get { return _tab.SelectedIndex; }
			set { _tab.SelectedIndex = value; }
		}

		private void OnPageInserted(int index, object value)
		{
			MagicTabPage page = (MagicTabPage)value;
			TabPage host = new TabPage(page.Title);
			host.BackColor = BackColor;
			page.Dock = DockStyle.Fill;
			host.Controls.Add(page);
			page.TitleChanged += new EventHandler(OnPageTitleChanged);
			// Inserting at the collection's index keeps the two lists aligned, e.g. a page
			// inserted at 1 gets the second tab.
			_tab.TabPages.Insert(index, host);
		}

		private void OnPageRemoved(int index, object value)
		{
			MagicTabPage page = (MagicTabPage)value;
			// A new delegate for the same method and target compares equal, so this removes the
			// handler added on insert.
			page.TitleChanged -= new EventHandler(OnPageTitleChanged);
			// The host is found by index, which relies on the alignment kept by OnPageInserted.
			TabPage host = _tab.TabPages[index];
			host.Controls.Remove(page);
			_tab.TabPages.RemoveAt(index);
		}

		private void OnPagesCleared()
		{
			// The collection is already empty when Cleared fires, so the pages are found through
			// the hosts' controls.
			foreach (TabPage host in _tab.TabPages)
			{
				foreach (Control c in host.Controls)
				{
					MagicTabPage page = c as MagicTabPage;
					if (page != null)
						page.TitleChanged -= new EventHandler(OnPageTitleChanged);
				}
				host.Controls.Clear();
			}
			_tab.TabPages.Clear();
		}

		private void OnPageTitleChanged(object sender, EventArgs e)
		{
			MagicTabPage page = (MagicTabPage)sender;
			// Only a page that is still inside a host tab passes its title on.
			if (page.Parent is TabPage)
				page.Parent.Text = page.Title;
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			foreach (TabPage host in _tab.TabPages)
				host.BackColor = BackColor;
			base.OnBackColorChanged(e);
		}
	}
}
