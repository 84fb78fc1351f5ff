using Drareno.PageViewer.View;
using Drareno.Applic.Xml;
using Drareno.Xml.Ssx;

namespace Drareno.PageViewer.Xml
{
  /// <summary>
  /// Formatter bound to PageViewerProperties.
  /// </summary>
  public class PvPropsFormatter : ViewPropsFormatter
  {
    public PvPropsFormatter()
    {
      SetType(typeof(PageViewerProperties));
    }
  }
}
