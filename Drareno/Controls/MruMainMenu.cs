/*
 * Extends the main menu with a "Recent Files..." submenu whose first two children are a Clear
 * command and a separator; every child from index 2 on is a file entry, oldest first.
 * AddRecentFile appends entries and drops the oldest once MruLength is reached. Clicking an entry
 * calls OnClickMRU, which is empty here and virtual for subclasses.
 */
using Drareno.Icons;
using Drareno.Logging;
using System;
using System.Drawing;
using System.IO;
using WinForms = System.Windows.Forms;

namespace Drareno.Controls
{
    public class MruMainMenu : IconMainMenu
    {
        #region Private data
        
        /// <summary>
        /// Loaded once and shared by all instances as the icons of file entries.
        /// </summary>
        private static Image _file = IconLoader.LoadImage("File.ico");
        private static Image _zip = IconLoader.LoadImage("Zip.ico");
        private WinForms.MenuItem _itemRecent;
        private WinForms.MenuItem _itemClearMRU;
        private int _mruLength;

        #endregion

        #region Constructors
        
        public MruMainMenu ()
        {
            _mruLength = 5;

            _itemClearMRU = new IconMenuItem ("Clear", "Clear.ico");
            _itemClearMRU.Click += OnClearRecent;

            _itemRecent = new IconMenuItem ("Recent Files...", "File.ico");
            // Stays disabled until the first file is added, and again after Clear.
            _itemRecent.Enabled = false;
            _itemRecent.MenuItems.Add (_itemClearMRU);
            _itemRecent.MenuItems.Add (new IconMenuItem ("-"));
        }
		public WinForms.MenuItem RecentFilesItem {
			get { return _itemRecent; }
		}

		public String[] RecentFiles {
			get {
				int count = _itemRecent.MenuItems.Count;
				// Fewer than three children means only Clear and the separator exist.
				if (count < 3) return new string[0];
				String[] result = new String[count - 2];
				for (int ix = 2; ix < count; ix++)
					result[ix - 2] = _itemRecent.MenuItems[ix].Text;
				return result;
			}
			set {
				// Setting appends to the current list rather than replacing it; duplicates are
				// skipped by AddRecentFile.
				foreach (String file in value) AddRecentFile (file);
			}
		}

		public int MruLength {
			get { return _mruLength; }
			set {
				// Clamped to at least 1; shrinking removes the oldest entries, at index 2, first.
				_mruLength = Math.Max (value, 1);
				while (_itemRecent.MenuItems.Count > (_mruLength + 2)) {
					_itemRecent.MenuItems.RemoveAt (2);
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// A path already listed is neither added again nor moved. Example with MruLength 5: seven
		/// children (two fixed plus five files) make a new path evict the entry at index 2 before
		/// appending, so the count stays seven.
		/// </summary>
		public void AddRecentFile (string text)
		{
			int count = _itemRecent.MenuItems.Count; bool found = false;
			if (count > 2) {
				for (int ix = 2; ix < count; ix ++) {
					found = _itemRecent.MenuItems[ix].Text == text;
					if (found)
						break;
				}
			}
			if (! found) {
				if (count >= (MruLength + 2)) {
					_itemRecent.MenuItems.RemoveAt (2);
				}
				Image mruIcon = _file;
			    // The extension check ignores case, so ".ZIP" also gets the zip icon.
			    if (Path.HasExtension(text) && Path.GetExtension(text).ToLower()==".zip") {
					mruIcon = _zip;
				}
				WinForms.MenuItem item = new IconMenuItem (text, mruIcon);
				item.Click += OnClickMRU;
				_itemRecent.MenuItems.Add (item);
			}
			_itemRecent.Enabled = true;
		}

		private void OnClearRecent (object sender, EventArgs e)
		{
			while (_itemRecent.MenuItems.Count > 2) {
				_itemRecent.MenuItems.RemoveAt (2);
			}
			_itemRecent.Enabled = false;
		}
		
        protected virtual void OnClickMRU (object sender, EventArgs e)
        {
        }
        #endregion
    }
}
