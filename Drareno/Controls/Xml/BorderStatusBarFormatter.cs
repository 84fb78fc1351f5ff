/*
 * Extends the status bar XML format with BorderStatusBar's border style. It writes the style under
 * the element the base formatter created and reads it back when present.
 */
using Drareno.Xml;
using Drareno.Xml.Formatter.Controls;
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Controls.Xml
{
  /// <summary>
  /// Summary description for BorderStatusBarFormatter.
  /// </summary>
  public class BorderStatusBarFormatter : StatusBarFormatter
  {
    public BorderStatusBarFormatter()
    {
      // Binds this formatter to BorderStatusBar.
      this.SetType(typeof(BorderStatusBar));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj)
    {
      base.Format (doc, node, obj);
      // The element produced by base.Format is taken to be the last child of node, and the style
      // is appended under it.
      XmlElement elt = (XmlElement)node.LastChild;
      BorderStatusBar bar = (BorderStatusBar)obj;
      XmlFormatter.Append (doc, elt, "BorderStyle", bar.BorderStyle);
    }

    public override object Parse(XmlElement elt)
    {
      BorderStatusBar bar = (BorderStatusBar)base.Parse (elt);
      XmlElement style = elt["BorderStyle"];
      // When the element is absent, the bar keeps its constructor default of Flat.
      if (style != null)
        bar.BorderStyle = (Border3DStyle)XmlFormatter.Extract (style, typeof(Border3DStyle));
      return bar;
    }
  }
}
