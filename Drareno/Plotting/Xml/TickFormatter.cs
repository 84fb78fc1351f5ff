/*
 * Writes a Tick to XML and reads it back. Format fills the element appended by the base formatter
 * with a Label element carrying five attributes, followed by the raster, length, alignment, text,
 * font and pen settings. Parse maps each child element name through a keyword table to a case
 * number, so older element names reach the same setter as current ones.
 */
using System.Runtime;
using System.Drawing;
using System.Xml;
using System.Collections;

using Drareno.Xml;
using Drareno.Drawing;
using Drareno.Drawing.Xml;
using Drareno.Util;
using Drareno.Collections;

namespace Drareno.Plotting.Xml
{
	public class TickFormatter: PenBrushFormatter
  {
    public TickFormatter() {
      SetType(typeof(Tick));
    }
    public override void Format(XmlDocument doc, XmlElement node, object obj) {
      base.Format(doc, node, obj);
      XmlElement me=(XmlElement) node.LastChild;
      Tick tick = (Tick) obj;
      if (tick.AliasKey!=null && tick.AliasKey.Length>0) {
        me.SetAttribute("AliasKey", tick.AliasKey);
      }
      // Format always writes all five label attributes, and Parse depends on that: a missing
      // Zeroes attribute would reach bool.Parse as an empty string and throw.
      XmlElement label=doc.CreateElement("Label"); me.AppendChild(label);
      label.SetAttribute("Dir", XmlUtil.FromFloat(tick.LabelDirection));
      label.SetAttribute("Each", XmlUtil.FromInt(tick.LabelEach));
      label.SetAttribute("Offset", XmlUtil.FromFloat(tick.LabelOffset));
      label.SetAttribute("Zeroes", tick.TrailingZeroes.ToString());
      label.SetAttribute("Digits", XmlUtil.FromInt(tick.FractDigits));

      XmlFormatter.Append(doc, me, "AutoRaster", tick.AutoRaster);
      XmlFormatter.Append(doc, me, "Raster", tick.Raster);
      XmlFormatter.Append(doc, me, "Length", tick.Length);
      // Align and TextStyle are skipped when zero, and TextStyle is written under the element name
      // TextMode.
      if (tick.Align != 0) {
        XmlFormatter.Append(doc, me, "Align", tick.Align);
      }
      if (tick.TextStyle != 0) {
        XmlFormatter.Append(doc, me, "TextMode", tick.TextStyle);
      }
      // An empty text colour and a null font are left out, so parsing keeps the Tick's own values
      // for them.
      if (!ColorContainer.IsEmpty(tick.TextColor)) {
        XmlFormatter.Append(doc, me, "TextColor", tick.TextColor);
      }
      if (tick.Font!=null) {
        XmlFormatter.Append(doc, me, "Font", tick.Font);
      }
      FormatPen(doc, me, "Pen", tick.Pen);
		}
    static private System.Collections.Hashtable _keywords;
    /// <summary>
    /// Built once on first use and cached in the static field. Several names map to one case:
    /// TextStyle and TextMode both give 5, and Color gives 6 like TextColor.
    /// </summary>
    static private System.Collections.Hashtable GetKeywords() {
      if (_keywords==null) {
        System.Collections.Hashtable hash = new System.Collections.Hashtable(22, 0.5f);
        hash.Add("Label",0);
        hash.Add("AutoRaster",1); hash.Add("AutoRasterMode",1); // for backwards compatibility
        hash.Add("Raster",2); 
        hash.Add("Length",3);
        hash.Add("Align",4);
        hash.Add("TextStyle",5); hash.Add("TextMode",5);
        hash.Add("TextColor",6); hash.Add("Color",6); // for backwards compatibility
        hash.Add("Font",8);
        hash.Add("Pen",9); 
        hash.Add("PenRef",10); 
        _keywords = hash;
      }
      return _keywords;
    }
    public override object Parse(XmlElement elt) {
      Tick tick=(Tick) base.Parse(elt);
      string id=elt.GetAttribute("AliasKey");
      if (id!=null && id.Length>0) {
        tick.AliasKey = id;
      }
      foreach (XmlElement node in elt.ChildNodes) {
        string name=node.Name;
        // Names missing from the table return null from the Hashtable indexer and are skipped.
        object key=GetKeywords()[name];
        if (key==null) {
          continue;
        }
        switch((int)key) {
          case 0: {
                    tick.LabelDirection = XmlUtil.ToFloat(node.GetAttribute("Dir"));
                    tick.LabelEach = XmlUtil.ToInt(node.GetAttribute("Each"));
                    tick.LabelOffset = XmlUtil.ToFloat(node.GetAttribute("Offset"));
                    // bool.Parse accepts the True or False text that bool.ToString produced in
                    // Format.
                    tick.TrailingZeroes = bool.Parse(node.GetAttribute("Zeroes"));
                    tick.FractDigits = XmlUtil.ToInt(node.GetAttribute("Digits"));
                    break;
                  }
          case 1: {
                    tick.AutoRaster =  (int) XmlFormatter.Extract(node, typeof(int));
                    break;
                  }
          case 2: {
                    tick.Raster = (float)XmlFormatter.Extract(node, typeof(float));
                    break;
                  }
          case 3: {
                    tick.Length = (float)XmlFormatter.Extract(node, typeof(float));
                    break;
                  }
          case 4: {
                    tick.Align = (Align)XmlFormatter.Extract(node, typeof(Align));
                    break;
                  }
          case 5: {
                    tick.TextStyle = (TextStyle) XmlFormatter.Extract(node, typeof(TextStyle));
                    break;
                  }
          case 6: case 7: {
                    tick.TextColor = (Color)XmlFormatter.Extract(node, typeof(Color));
                    break;
                  }
          case 8: {
                    tick.Font = (Font)XmlFormatter.Extract(node, typeof(Font));
                    break;
                  }
          case 9: {
                    tick.Pen = (Pen)XmlFormatter.Extract(node, typeof(Pen));
                    // The parsed pen is replaced by the pen PenContainer.Instance.Get returns for
                    // it.
                    tick.Pen = PenContainer.Instance.Get(tick.Pen);
                    break;
                  }
          case 10: {
                     tick.Pen = ExtractPenRef(node);
                     break;
                   }
        }
      }
      return tick;
    }

  }


}
