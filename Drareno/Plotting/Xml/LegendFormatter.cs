/*
 * Writes a Legend to XML and reads it back. Format lets the base formatter create the element,
 * then fills it with the alias key, position, frame name, AtDev flag, end marker, pen and offset
 * points. Parse lets the base create the Legend, then walks the child elements by name and ignores
 * any it does not know.
 */
using System;
using System.Runtime;
using System.Drawing;
using System.Xml;
using Drareno.Xml;
using Drareno.Drawing;
using Drareno.Drawing.Xml;
using Drareno.Util;
using Drareno.Collections;

namespace Drareno.Plotting.Xml
{
	public class LegendFormatter: PenBrushFormatter {
    public LegendFormatter() {
      SetType(typeof(Legend));
    }
    public override void Format(XmlDocument doc, XmlElement node, object obj) {
      base.Format(doc, node, obj);
      // Relies on base.Format having just appended this object's element as the last child of
      // node.
      XmlElement me=(XmlElement) node.LastChild;
      Legend legend = (Legend) obj;
      if (legend.AliasKey!=null && legend.AliasKey.Length>0) { 
        me.SetAttribute("AliasKey", legend.AliasKey);
      }
      XmlFormatter.Append(doc, me, "Position", legend.Position);
      XmlFormatter.Append(doc, me, "FrameName", legend.FrameName);
      XmlFormatter.Append(doc, me, "AtDev", legend.AtDev);
      // An end marker with Id 0 is not written at all, and its Align and Mode attributes are
      // omitted when zero, so Parse leaves those values as they were.
      if (legend.EndMarker.Id!=0) {
        XmlElement mark=doc.CreateElement("EndMarker"); me.AppendChild(mark);
        if (legend.EndMarker.Align!=0) {
          mark.SetAttribute("Align", legend.EndMarker.Align.ToString());
        }
        if (legend.EndMarker.Mode!=0) {
          mark.SetAttribute("Mode", XmlUtil.FromInt(legend.EndMarker.Mode));
        }
        XmlFormatter.Append(doc, mark, "Proxy", legend.EndMarker.Proxy);
      }
      FormatPen(doc, me, "Pen", legend.Pen);
      if (legend.Points.Count>0) {
        XmlFormatter.Append(doc, me, "Points", legend.Points);
      }
    }
    public override object Parse(XmlElement elt) {
      Legend legend=(Legend) base.Parse(elt);
      // GetAttribute yields an empty string for a missing attribute, so the length check keeps
      // AliasKey unset in that case.
      string id=elt.GetAttribute("AliasKey");
      if (id!=null && id.Length>0) { 
        legend.AliasKey = id;
      }
      foreach (XmlElement node in  elt.ChildNodes) {
        string name=node.Name;
        switch(name) {
          case "Position": {
                             legend.Position = (float) XmlFormatter.Extract(node, typeof(float));
                             break;
                           }
          case "FrameName": {
                              legend.FrameName = (string) XmlFormatter.Extract(node, typeof(string));
                              break;
                            }
          case "AtDev": {
                          legend.AtDev = (bool) XmlFormatter.Extract(node, typeof(bool));
                          break;
                        }
          case "EndMarker": {
                              // Missing Align or Mode attributes come back as empty strings and
                              // leave those values untouched. Align text must match an Align
                              // member name, since Format writes it with ToString.
                              string align=node.GetAttribute("Align");
                              if (align.Length>0) {
                                legend.EndMarker.Align = (Align) Enum.Parse(typeof(Align), align);
                              }
                              string mode=node.GetAttribute("Mode");
                              if (mode.Length>0) {
                                legend.EndMarker.Mode = XmlUtil.ToInt(mode);
                              }
                              XmlElement proxy=node["Proxy"];
                              legend.EndMarker.Proxy = (MarkerProxy)XmlFormatter.Extract(proxy, typeof(MarkerProxy));
                              break;
                            }
          case "Pen": {
                        legend.Pen = (Pen)XmlFormatter.Extract(node, typeof(Pen));
                        // The parsed pen is replaced by the pen PenContainer.Instance.Get returns
                        // for it.
                        legend.Pen = PenContainer.Instance.Get(legend.Pen);
                        break;
                      }
          case "PenRef": {
                           legend.Pen = ExtractPenRef(node);
                           break;
                         }
          case "Points": {
                           // Parsed points are appended to the legend's existing points instead of
                           // replacing them.
                           LegendPoints points=(LegendPoints) XmlFormatter.Extract(node, typeof(LegendPoints));
                           foreach(PointF pt in points) {
                             legend.Points.Add(pt);
                           }
                           break;
                         }
        }
      }
      return legend;
    }
	}
}
