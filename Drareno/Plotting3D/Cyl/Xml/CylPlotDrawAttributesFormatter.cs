/*
 * Serializes CylPlotDrawAttributes to XML and back, using the pen helpers of PenBrushFormatter.
 * Format writes one element holding the light source, the fill colors and ten named pens. It adds
 * the plot attributes only when the document root's options include FullAttributes. Parse walks
 * the children of such an element and fills a new object. Each pen can come either as a full pen
 * element or as a reference element with the suffix Ref, and both forms are read.
 */
using System;
using System.Drawing;
using System.Xml;
using Drareno.Services.Drawing;
using Drareno.Xml;
using Drareno.Drawing;
using Drareno.Drawing3D;

using Drareno.Plotting3D.Cyl.Xml;
using Drareno.Drawing.Xml;

namespace Drareno.Plotting3D.Cyl.Xml
{
  public class CylPlotDrawAttributesFormatter: PenBrushFormatter
  {
    public CylPlotDrawAttributesFormatter()
    {
      SetType(typeof(CylPlotDrawAttributes));
    }

    public override
    void Format(XmlDocument doc, XmlElement node, Object obj)
    {
      XmlElement pdnode = doc.CreateElement(FormatName);
      node.AppendChild(pdnode);
      CylPlotDrawAttributes pda = (CylPlotDrawAttributes)obj;
      XmlFormatter.Append(doc, pdnode, "LightSource", pda.LightSource);
      XmlFormatter.Append(doc, pdnode, "FillColors", pda.FillColors);
      FormatPen(doc, pdnode, "CurvePen", pda.CurvePen);
      FormatPen(doc, pdnode, "DefaultPen", pda.DefaultPen);
      FormatPen(doc, pdnode, "DeviationPen", pda.DeviationPen);
      FormatPen(doc, pdnode, "EdgePen", pda.EdgePen);
      FormatPen(doc, pdnode, "OriginPen", pda.OriginPen);
      FormatPen(doc, pdnode, "PeakPen", pda.PeakPen);
      FormatPen(doc, pdnode, "TolerancePen", pda.TolerancePen);
      FormatPen(doc, pdnode, "XArrowPen", pda.XArrowPen);
      FormatPen(doc, pdnode, "YArrowPen", pda.YArrowPen);
      FormatPen(doc, pdnode, "ZArrowPen", pda.ZArrowPen);

      // The options come from the root element of the whole document, not from this node. Without
      // FullAttributes the PlotAttribs element is left out, and a parsed object keeps its
      // PlotAttribs as constructed.
      string sOptions = GetRootAttribute(doc, XmlFormatUtil.OPTIONS);
      bool bPlotAttrib = XmlFormatUtil.Contains(sOptions, XmlFormatOptions.FullAttributes);

      if (bPlotAttrib) {
        XmlFormatter.Append(doc, pdnode, "PlotAttribs", pda.PlotAttribs);
      }
    }

    public override object Parse(XmlElement elt)
    {
      CylPlotDrawAttributes da = new CylPlotDrawAttributes();
      Pen p;
      // Full pen elements are not stored as extracted. Each is passed to Get of
      // PenContainer.Instance, and the pen it returns is the one assigned.
      IPenService srvcs = PenContainer.Instance;
      // Children are handled in document order, so if a pen appears both as a full element and as
      // a Ref element, the later one wins. Names not listed in the switch are skipped.
      foreach (XmlElement node in elt.ChildNodes) {
        switch(node.Name) {
          case "LightSource":
            da.LightSource =
              (Direction3D)XmlFormatter.Extract(node, typeof(Direction3D));
            break;
          case "FillColors":
            da.FillColors =
              (ColorRange)XmlFormatter.Extract(node, typeof(ColorRange));
            break;

          // Pens - mit Ref
          // CurvePen
          case "CurvePen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.CurvePen = srvcs.Get(p);
            break;
          // The Ref form is resolved by ExtractPenRef of the base class instead of
          // XmlFormatter.Extract. The same pairing repeats for each of the ten pens below.
          case "CurvePenRef":
            da.CurvePen = ExtractPenRef(node);
            break;
          // DefaultPen
          case "DefaultPen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.DefaultPen = srvcs.Get(p);
            break;
          case "DefaultPenRef":
            da.DefaultPen = ExtractPenRef(node);
            break;
          // DeviationPen
          case "DeviationPen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.DeviationPen = srvcs.Get(p);
            break;
          case "DeviationPenRef":
            da.DeviationPen = ExtractPenRef(node);
            break;
          // EdgePen
          case "EdgePen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.EdgePen = srvcs.Get(p);
            break;
          case "EdgePenRef":
            da.EdgePen = ExtractPenRef(node);
            break;
          // OriginPen
          case "OriginPen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.OriginPen = srvcs.Get(p);
            break;
          case "OriginPenRef":
            da.OriginPen = ExtractPenRef(node);
            break;
          // PeakPen
          case "PeakPen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.PeakPen = srvcs.Get(p);
            break;
          case "PeakPenRef":
            da.PeakPen = ExtractPenRef(node);
            break;
          // TolerancePen
          case "TolerancePen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.TolerancePen = srvcs.Get(p);
            break;
          case "TolerancePenRef":
            da.TolerancePen = ExtractPenRef(node);
            break;
          // XArrowPen
          case "XArrowPen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.XArrowPen = srvcs.Get(p);
            break;
          case "XArrowPenRef":
            da.XArrowPen = ExtractPenRef(node);
            break;
          // YArrowPen
          case "YArrowPen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.YArrowPen = srvcs.Get(p);
            break;
          case "YArrowPenRef":
            da.YArrowPen = ExtractPenRef(node);
            break;
          // ZArrowPen
          case "ZArrowPen":
            p = (Pen)XmlFormatter.Extract(node, typeof(Pen));
            da.ZArrowPen = srvcs.Get(p);
            break;
          case "ZArrowPenRef":
            da.ZArrowPen = ExtractPenRef(node);
            break;

          // PlotAttribs
          case "PlotAttribs":
            // PlotAttribs is read back as a PlotAttribProxy. Its entries are added one by one into
            // the Elements of the new object's PlotAttribs, on top of whatever that collection
            // holds after construction.
            PlotAttribProxy proxy =
              (PlotAttribProxy)XmlFormatter.Extract(node, typeof(PlotAttribProxy));
            foreach (System.Collections.DictionaryEntry entry in proxy.Elements) {
              da.PlotAttribs.Elements.Add(entry.Key, entry.Value);
            }
            break;
        }
      }
      return da;
    }
  }
}
