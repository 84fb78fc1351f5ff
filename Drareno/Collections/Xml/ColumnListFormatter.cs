/*
 * Registers ColumnList as the type this list formatter handles; all other behaviour is inherited
 * from the base.
 */
using Drareno;
using Drareno.Alias;
using Drareno.Collections;
using Drareno.Collections.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter.Collections;

namespace Drareno.Collections.Xml
{
  public class ColumnListFormatter : IListFormatter
  {
    public ColumnListFormatter() : base()
    {
      SetType (typeof (ColumnList));
    }
  }
}
