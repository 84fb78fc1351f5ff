/*
 * Adds BorderCheckBox's border style to the XML written and read for check boxes. The base
 * formatter handles every other check box property.
 */
using Drareno.Xml;
using Drareno.Xml.Formatter.Controls;
using System.Xml;
using System.Windows.Forms;

namespace Drareno.Controls.Xml
{
  /// <summary>
  /// Summary description for BorderCheckBoxFormatter.
  /// </summary>
  public class BorderCheckBoxFormatter : CheckBoxFormatter
  {
    public BorderCheckBoxFormatter()
    {
      // Binds this formatter to BorderCheckBox.
      this.SetType(typeof(BorderCheckBox));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj)
    {
      base.Format (doc, node, obj);
      // This depends on base.Format leaving the control's element as the last child of node.
      // BorderStyle is appended under that element.
      XmlElement elt = (XmlElement)node.LastChild;
      BorderCheckBox cb = (BorderCheckBox)obj;
      XmlFormatter.Append (doc, elt, "BorderStyle", cb.BorderStyle);
    }

    public override object Parse(XmlElement elt)
    {
      BorderCheckBox cb = (BorderCheckBox)base.Parse (elt);
      XmlElement style = elt["BorderStyle"];
      // The element is optional. When it is missing, the constructor default of Etched stays.
      if (style != null)
        cb.BorderStyle = (Border3DStyle)XmlFormatter.Extract (style, typeof(Border3DStyle));
      return cb;
    }
  }
}
