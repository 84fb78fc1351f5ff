/*
 * Makes a TabControl's pages enumerable; each GetEnumerator call returns a fresh PageEnumerator
 * over it.
 */
using System.Windows.Forms;
using System.Collections;
using Drareno.PageViewer.View;

namespace Drareno.PageViewer.View
{
  class PageEnumerable : IEnumerable
  {
    private TabControl _tab;

    internal PageEnumerable(TabControl tab)
    {
      _tab = tab;
    }

    public IEnumerator GetEnumerator()
    {
      return new PageEnumerator(_tab);
    }
  }
}
