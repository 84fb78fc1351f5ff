/*
 * Configures the base formatter with PageViewerProperties as its type.
 */
using Drareno.PageViewer.View;
using Drareno.Applic.Xml;

namespace Drareno.PageViewer.Xml
{
  public class PvPropsFormatter : ViewPropsFormatter
  {
    public PvPropsFormatter()
    {
      SetType(typeof(PageViewerProperties));
    }
  }
}
