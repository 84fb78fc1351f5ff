/*
 * Uses the view properties formatter for SourceLayoutProperties objects without adding any fields
 * of its own.
 */
using Drareno.Applic.Xml;
using System.Xml;
using System.Xml.Serialization;


namespace Drareno.Controls.Xml
{
  /// <summary>
  /// Summary description for SourceLayoutPropsFormatter.
  /// </summary>
  public class SourceLayoutPropsFormatter : ViewPropsFormatter
  {
    public SourceLayoutPropsFormatter()
    {
      this.SetType(typeof(SourceLayoutProperties));
    }
  }
}
