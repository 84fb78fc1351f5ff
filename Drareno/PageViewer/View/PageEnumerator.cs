/*
 * Walks a tab control's tabs in order, yielding each tab's page, and serves as its own enumerable.
 */
using System.Collections;
using System.Windows.Forms;

namespace Drareno.PageViewer.View
{
	internal class PageEnumerator : IEnumerator
	{
		private TabControl _tab;
		private int _current;

		internal PageEnumerator(TabControl tab) { _tab = tab; Reset(); }
		/// <summary>
		/// Yields null for a tab that is not a PvTabPage.
		/// </summary>
		public object Current { get { PvTabPage p = _tab.TabPages[_current] as PvTabPage; return p == null ? null : p.Page; } }
		public IEnumerator GetEnumerator() { return this; }
		/// <summary>
		/// Index -1 sits before the first tab, so the first MoveNext lands on tab 0.
		/// </summary>
		public void Reset() { _current = -1; }
		public bool MoveNext() { return (++_current) < _tab.TabPages.Count; }
	}
}
