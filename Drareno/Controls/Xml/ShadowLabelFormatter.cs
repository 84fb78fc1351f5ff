/*
 * Adds ShadowLabel's shadow color and offset to the label XML format, written after the base label
 * data and read back by element name.
 */
using Drareno.Xml;
using Drareno.Xml.Formatter.Controls;
using System.Drawing;
using System.Xml;

namespace Drareno.Controls.Xml
{
  /// <summary>
  /// Summary description for ShadowLabelFormatter.
  /// </summary>
  public class ShadowLabelFormatter : LabelFormatter
  {
    public ShadowLabelFormatter()
    {
      this.SetType(typeof(ShadowLabel));
    }

    public override void Format(XmlDocument doc, XmlElement node, object obj)
    {
      base.Format (doc, node, obj);
      // The shadow elements go under the element base.Format appended last to node.
      XmlElement elt = (XmlElement)node.LastChild;
      ShadowLabel lb = (ShadowLabel)obj;
      XmlFormatter.Append (doc, elt, "ShadowColor", lb.ShadowColor);
      XmlFormatter.Append (doc, elt, "ShadowOffset", lb.ShadowOffset);
    }

    public override object Parse(XmlElement elt)
    {
      ShadowLabel lb = (ShadowLabel)base.Parse (elt);
      // Every child of elt must be an element, because foreach casts each node to XmlElement.
      // Unrecognized names are skipped, a missing entry keeps the current value, and a repeated
      // entry overwrites the earlier one.
      foreach (XmlElement node in elt.ChildNodes)
      {
        switch (node.Name)
        {
          case "ShadowColor":
            lb.ShadowColor = (Color)XmlFormatter.Extract (node, typeof(Color));
            break;

          case "ShadowOffset":
            lb.ShadowOffset = (int)XmlFormatter.Extract (node, typeof(int));
            break;
        }
      }
      return lb;
    }
  }
}
