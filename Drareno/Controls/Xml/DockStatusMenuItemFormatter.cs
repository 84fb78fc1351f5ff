/*
 * Extends the menu item XML format with a DockStatus value, written under the item's element and
 * read back on parsing.
 */
using Drareno.Xml;
using Drareno.Xml.Formatter.Controls;
using System.Xml;

namespace Drareno.Controls.Xml
{
  /// <summary>
  /// Summary description for DockStatusMenuItemFormatter.
  /// </summary>
  public class DockStatusMenuItemFormatter : MenuItemFormatter
  {
    public DockStatusMenuItemFormatter()
    {
      // Binds this formatter to DockStatusMenuItem.
      this.SetType(typeof(DockStatusMenuItem));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj)
    {
      base.Format (doc, node, obj);
      // base.Format must leave the item's element as the last child of node for the value to land
      // in the right place.
      XmlElement elt = (XmlElement)node.LastChild;
      DockStatusMenuItem item = (DockStatusMenuItem)obj;
      XmlFormatter.Append (doc, elt, "DockStatus", item.DockStatus);
    }

    public override object Parse(XmlElement elt)
    {
      DockStatusMenuItem item = (DockStatusMenuItem)base.Parse (elt);
      XmlElement status = elt["DockStatus"];
      // Unlike the border style formatters, this reads the DockStatus element without checking
      // that it exists.
      item.DockStatus = (DockStatus)XmlFormatter.Extract (status, typeof(DockStatus));
      return item;
    }
  }
}
