/*
 * Registers EmptyStatusBarPanel with the status bar panel formatter. Formatting and parsing are
 * inherited unchanged.
 */
using Drareno.Xml.Formatter.Controls;
using System.Xml;

namespace Drareno.Controls.Xml
{
  /// <summary>
  /// Formats the <see cref="Drareno.Controls.EmptyStatusBarPanel"/> instances.
  /// </summary>
  public class EmptyStatusBarPanelFormatter : StatusBarPanelFormatter
  {
    public EmptyStatusBarPanelFormatter()
    {
      this.SetType (typeof(Drareno.Controls.EmptyStatusBarPanel));
    }
  }
}
