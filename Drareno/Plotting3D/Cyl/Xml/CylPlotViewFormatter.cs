/*
 * Converts the cylinder plot's views to XML and back through a chain of formatters that follows
 * the view class hierarchy. Each Format calls its base first, then treats node.LastChild as the
 * element the base just created and appends its own fields there, so one element ends up holding
 * the fields of every level. Each Parse lets the base build and fill the object, then scans the
 * same element for its own child names and ignores the rest. CylPlotViewsFormatter sits on top: it
 * writes its own element and stores each contained view and setting through XmlFormatter.Append
 * and Extract.
 */
using System.Drawing;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;
using Drareno.Drawing3D;
using Drareno.Plotting;
using Drareno.Drawing.Xml;
using Drareno.Util;

namespace Drareno.Plotting3D.Cyl.Xml
{
    /// <summary>
    /// Adds the axis pen, text color, text style and font that all cylinder views share on top of
    /// the PlotView3D fields.
    /// </summary>
    public class CylPlotViewFormatter : Drareno.Plotting3D.Xml.PlotView3DFormatter
    {
        public CylPlotViewFormatter()
        {
            // Derived formatter constructors run this one first and then call SetType again with
            // their own view type.
            SetType(typeof(CylPlotView));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);
            // The element for this object is the one base.Format has just appended, so it must be
            // read right after the base call and before anything else is added to node.
            XmlElement child = (XmlElement)node.LastChild;
            CylPlotView pv = (CylPlotView)obj;
            PenBrushFormatter.FormatPen(doc, child, "AxisPen", pv.AxisPen);
            XmlFormatter.Append(doc, child, "TextColor", pv.TextColor);
            // TextStyle None and a null Font are not written, so Parse keeps the values base.Parse
            // produced for them.
            if (pv.TextStyle != Drareno.Drawing.TextStyle.None)
                 XmlFormatter.Append(doc, child, "TextStyle", pv.TextStyle);
            if (pv.Font != null)
                 XmlFormatter.Append(doc, child, "Font", pv.Font);
        }

        public override object Parse(XmlElement elt)
        {
            CylPlotView pv = (CylPlotView)base.Parse(elt);
            
            // The foreach casts every child node to XmlElement, so it expects only element
            // children. Names not listed here belong to the base or a subclass and are passed
            // over.
            foreach (XmlElement child in elt.ChildNodes)
            {
                switch(child.Name)
                {
                    case "AxisPen":
                        // The parsed pen is handed to PenContainer.Instance.Get, and the view
                        // keeps the pen that call returns. An AxisPenRef element is the other
                        // accepted form.
                        Pen ap = (Pen)XmlFormatter.Extract(child, typeof(Pen));
                        pv.AxisPen = Drareno.Drawing.PenContainer.Instance.Get(ap);
                        break;
                    case "AxisPenRef":
                        pv.AxisPen = PenBrushFormatter.ExtractPenRef(child);
                        break;
                    case "Font":
                        pv.Font = (Font)XmlFormatter.Extract(child, typeof(Font));
                        break;
                    case "TextColor":
                        pv.TextColor = (Color)XmlFormatter.Extract(child, typeof(Color));
                        break;
                    case "TextStyle":
                        pv.TextStyle = (Drareno.Drawing.TextStyle)XmlFormatter.Extract(child, typeof(Drareno.Drawing.TextStyle));
                        break;
                }
            }

            return pv;
        }
    }

    /// <summary>
    /// Adds number formatting and bar and label layout for vertical cylinder views.
    /// </summary>
    public class VertCylPlotViewFormatter : CylPlotViewFormatter
    {
        public VertCylPlotViewFormatter()
        {
            SetType(typeof(VertCylPlotView));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);
            XmlElement child = (XmlElement)node.LastChild;
            VertCylPlotView pv = (VertCylPlotView)obj;
            // FractDigits is written as it is, including a negative value, so Parse reads it back
            // unchanged when no TrailingZeroes element is present.
            XmlFormatter.Append(doc, child, "FractDigits", pv.FractDigits);
            XmlFormatter.Append(doc, child, "BarAlign", pv.BarAlign);
            XmlFormatter.Append(doc, child, "LabelAlign", pv.LabelAlign);
            XmlFormatter.Append(doc, child, "LabelOffset", pv.LabelOffset);
            // An empty Unit is not written, so Parse keeps the base value.
            if (!pv.Unit.IsEmpty)
                XmlFormatter.Append(doc, child, "Unit", pv.Unit);
        }

        public override object Parse(XmlElement elt)
        {
            VertCylPlotView pv = (VertCylPlotView)base.Parse(elt);
            
            foreach (XmlElement child in elt.ChildNodes)
            {
                switch(child.Name)
                {
                    case "FractDigits":
                        pv.FractDigits = (int)XmlFormatter.Extract(child, typeof(int));
                        break;
                    case "BarAlign":
                        pv.BarAlign = (Drareno.Drawing.HorAlign)XmlFormatter.Extract(child, typeof(Drareno.Drawing.HorAlign));
                        break;
                    case "LabelAlign":
                        pv.LabelAlign = (Drareno.Drawing.HorAlign)XmlFormatter.Extract(child, typeof(Drareno.Drawing.HorAlign));
                        break;
                    case "LabelOffset":
                        pv.LabelOffset = (float)XmlFormatter.Extract(child, typeof(float));
                        break;
                    case "Unit":
                        pv.Unit = (UnitAttrib)XmlFormatter.Extract(child, typeof(UnitAttrib));
                        break;
                }
            }

            // An optional TrailingZeroes flag is folded into FractDigits by negating it. For
            // example, FractDigits 2 with TrailingZeroes true becomes -2, and -2 would become 2.
            // This runs after the loop, so it sees the final FractDigits whatever the element
            // order. Format never writes this element.
            XmlElement tze = (XmlElement)elt["TrailingZeroes"];
            if (tze != null)
            {
                bool trailing = (bool)XmlFormatter.Extract(tze, typeof(bool));
                if (trailing)
                    pv.FractDigits = -pv.FractDigits;
            }

            return pv;
        }
    }

    /// <summary>
    /// Adds the deviation pen, draw styles, dot size and an optional bar to the vertical view
    /// fields.
    /// </summary>
    public class ExcenterViewFormatter : VertCylPlotViewFormatter
    {
        public ExcenterViewFormatter()
        {
            SetType(typeof(ExcenterView));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);
            XmlElement child = (XmlElement)node.LastChild;
            ExcenterView pv = (ExcenterView)obj;
            // Parse accepts this pen either inline as DevPen, resolved through PenContainer, or as
            // a DevPenRef element.
            PenBrushFormatter.FormatPen(doc, child, "DevPen", pv.DevPen);
            XmlFormatter.Append(doc, child, "DrawStyles", pv.DrawStyles);
            XmlFormatter.Append(doc, child, "DotSize", pv.DotSize);
            // An empty Bar is not written, so Parse keeps the base value.
            if (!pv.Bar.IsEmpty)
                XmlFormatter.Append(doc, child, "Bar", pv.Bar);
        }

        public override object Parse(XmlElement elt)
        {
            ExcenterView pv = (ExcenterView)base.Parse(elt);
            
            foreach (XmlElement child in elt.ChildNodes)
            {
                switch(child.Name)
                {
                    case "DevPen":
                        Pen ap = (Pen)XmlFormatter.Extract(child, typeof(Pen));
                        pv.DevPen = Drareno.Drawing.PenContainer.Instance.Get(ap);
                        break;
                    case "DevPenRef":
                        pv.DevPen = PenBrushFormatter.ExtractPenRef(child);
                        break;
                    case "DrawStyles":
                        pv.DrawStyles = (ExcDrawStyles)XmlFormatter.Extract(child, typeof(ExcDrawStyles));
                        break;
                    case "DotSize":
                        pv.DotSize = (float)XmlFormatter.Extract(child, typeof(float));
                        break;
                    case "Bar":
                        pv.Bar = (BarAttrib)XmlFormatter.Extract(child, typeof(BarAttrib));
                        break;
                }
            }

            return pv;
        }
    }

    /// <summary>
    /// Adds only the tick length to the vertical view fields.
    /// </summary>
    public class MainAxisViewFormatter : VertCylPlotViewFormatter
    {
        public MainAxisViewFormatter()
        {
            SetType(typeof(MainAxisView));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);
            XmlElement child = (XmlElement)node.LastChild;
            MainAxisView pv = (MainAxisView)obj;
            XmlFormatter.Append(doc, child, "TickLength", pv.TickLength);
        }

        public override object Parse(XmlElement elt)
        {
            MainAxisView pv = (MainAxisView)base.Parse(elt);

            // The indexer returns the first child element with this name. A missing TickLength
            // leaves the base value, and any repeated ones are ignored.
            XmlElement tle = (XmlElement)elt["TickLength"];
            if (tle != null)
                 pv.TickLength = (float)XmlFormatter.Extract(tle, typeof(float));
            
            return pv;
        }
    }
    
    /// <summary>
    /// Adds the axis set and arrow length for horizontal cylinder views.
    /// </summary>
    public class HorCylPlotViewFormatter : CylPlotViewFormatter
    {
        public HorCylPlotViewFormatter()
        {
            SetType(typeof(HorCylPlotView));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);
            XmlElement child = (XmlElement)node.LastChild;
            HorCylPlotView pv = (HorCylPlotView)obj;
            XmlFormatter.Append(doc, child, "Axes", pv.Axes);
            XmlFormatter.Append(doc, child, "ArrowLength", pv.ArrowLength);
        }

        public override object Parse(XmlElement elt)
        {
            HorCylPlotView pv = (HorCylPlotView)base.Parse(elt);

            // Both values are looked up by name, so only the first element of each name counts,
            // and a missing one leaves the base value.
            XmlElement axes = (XmlElement)elt["Axes"];
            if (axes != null)
                pv.Axes = (AxisSet3D)XmlFormatter.Extract(axes, typeof(AxisSet3D));

            XmlElement alen = (XmlElement)elt["ArrowLength"];
            if (alen != null)
                pv.ArrowLength = (float)XmlFormatter.Extract(alen, typeof(float));
            
            return pv;
        }
    }

    /// <summary>
    /// Reads and writes the same fields as HorCylPlotViewFormatter; only the registered type
    /// differs.
    /// </summary>
    public class BasisViewFormatter : HorCylPlotViewFormatter
    {
        public BasisViewFormatter()
        {
            SetType(typeof(BasisView));
        }
    }

    /// <summary>
    /// Extends the horizontal view fields with the arrow grid, axes position and lengths, curve and
    /// fill styles, and an optional bar and unit.
    /// </summary>
    public class ProjectViewFormatter : HorCylPlotViewFormatter
    {
        public ProjectViewFormatter()
        {
            SetType(typeof(ProjectView));
        }

        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            base.Format(doc, node, obj);
            XmlElement child = (XmlElement)node.LastChild;
            ProjectView pv = (ProjectView)obj;
            XmlFormatter.Append(doc, child, "ArrowGrid", pv.ArrowGrid);
            XmlFormatter.Append(doc, child, "AxesPosition", pv.AxesPosition);
            XmlFormatter.Append(doc, child, "AxesLength", pv.AxesLength);
            XmlFormatter.Append(doc, child, "OriginLength", pv.OriginLength);
            XmlFormatter.Append(doc, child, "CurveStyle", pv.CurveStyle);
            XmlFormatter.Append(doc, child, "FillStyle", pv.FillStyle);
            // Bar and Unit are written only when not empty; the other fields above are always
            // written.
            if (!pv.Bar.IsEmpty)
                XmlFormatter.Append(doc, child, "Bar", pv.Bar);
            if (!pv.Unit.IsEmpty)
                XmlFormatter.Append(doc, child, "Unit", pv.Unit);
        }

        public override object Parse(XmlElement elt)
        {
            ProjectView pv = (ProjectView)base.Parse(elt);
            
            foreach (XmlElement child in elt.ChildNodes)
            {
                switch(child.Name)
                {
                    case "ArrowGrid":
                        pv.ArrowGrid = (int)XmlFormatter.Extract(child, typeof(int));
                        break;
                    case "AxesPosition":
                        pv.AxesPosition = (Point3D)XmlFormatter.Extract(child, typeof(Point3D));
                        break;
                    case "AxesLength":
                        pv.AxesLength = (float)XmlFormatter.Extract(child, typeof(float));
                        break;
                    case "OriginLength":
                        pv.OriginLength = (float)XmlFormatter.Extract(child, typeof(float));
                        break;
                    case "CurveStyle":
                        pv.CurveStyle = (CurveStyle3D)XmlFormatter.Extract(child, typeof(CurveStyle3D));
                        break;
                    case "FillStyle":
                        pv.FillStyle = (FillStyle3D)XmlFormatter.Extract(child, typeof(FillStyle3D));
                        break;
                    case "Bar":
                        pv.Bar = (BarAttrib)XmlFormatter.Extract(child, typeof(BarAttrib));
                        break;
                    case "Unit":
                        pv.Unit = (UnitAttrib)XmlFormatter.Extract(child, typeof(UnitAttrib));
                        break;
                }
            }

            return pv;
        }
    }

    /// <summary>
    /// Derives from XmlFormatterAbstr rather than from a view formatter, so there is no base
    /// element to extend: Format creates its own element named FormatName and appends it to node.
    /// </summary>
    public class CylPlotViewsFormatter : XmlFormatterAbstr
    {
        public CylPlotViewsFormatter()
        {
            SetType(typeof(CylPlotViews));
        }
        
        public override void Format(XmlDocument doc, XmlElement node, object obj)
        {
            XmlElement child = (XmlElement)doc.CreateElement(FormatName);
            node.AppendChild(child);
            
            CylPlotViews pv = (CylPlotViews)obj;
            XmlFormatter.Append(doc, child, "AutoLayout", pv.AutoLayout);
            XmlFormatter.Append(doc, child, "Attributes", pv.Attributes);
            XmlFormatter.Append(doc, child, "Projection", pv.Projection);
            XmlFormatter.Append(doc, child, "BasisView", pv.BasisView);
            XmlFormatter.Append(doc, child, "ExcenterView", pv.ExcenterView);
            XmlFormatter.Append(doc, child, "MainAxisView", pv.MainAxisView);
            XmlFormatter.Append(doc, child, "ProjectView", pv.ProjectView);
            XmlFormatter.Append(doc, child, "Centered", pv.Centered);
        }

        public override object Parse(XmlElement elt)
        {
            // Parse starts from a new CylPlotViews rather than from a base result. Members absent
            // from the XML keep whatever that constructor gives them.
            CylPlotViews pv = new CylPlotViews();
            
            foreach (XmlElement child in elt.ChildNodes)
            {
                switch(child.Name)
                {
                    case "Attributes":
                        // Attributes are copied with Set into the object pv already exposes, while
                        // the projection and the views below are assigned outright.
                        pv.Attributes.Set((CylPlotDrawAttributes)XmlFormatter.Extract(child, typeof(CylPlotDrawAttributes)));
                        break;
                    case "Projection":
                        pv.Projection = (IParallelProjection)XmlFormatter.Extract(child, typeof(IParallelProjection));
                        break;
                    case "BasisView":
                        pv.BasisView = (BasisView)XmlFormatter.Extract(child, typeof(BasisView));
                        break;
                    case "ExcenterView":
                        pv.ExcenterView = (ExcenterView)XmlFormatter.Extract(child, typeof(ExcenterView));
                        break;
                    case "MainAxisView":
                        pv.MainAxisView = (MainAxisView)XmlFormatter.Extract(child, typeof(MainAxisView));
                        break;
                    case "ProjectView":
                        pv.ProjectView = (ProjectView)XmlFormatter.Extract(child, typeof(ProjectView));
                        break;
                    case "Centered":
                        pv.Centered = (bool)XmlFormatter.Extract(child, typeof(bool));
                        break;
                }
            }

            // AutoLayout has no case in the switch. It is read here by name, from the first such
            // element, and copied with Set into pv's existing AutoLayout.
            var tle = (XmlElement)elt["AutoLayout"];
            if (tle != null)
                 pv.AutoLayout.Set((CylAutoLayout)XmlFormatter.Extract(tle, typeof(CylAutoLayout)));

            return pv;
        }
    }
}
