/*
 * Extends the plot frame formatter with the data of 2D plot frames: section markers, plot
 * attributes and the y-axis paper and value scales. Section markers and scales are written only
 * when present and not empty. Plot attributes are written only when the root options include
 * AlwaysWriteAttributes. Parse walks the child elements by name and assigns each one it
 * recognizes.
 */
using System;
using System.Xml;

using Drareno.Xml;
using Drareno.Xml.Formatter;

using Drareno.Plotting;
using Drareno.Plotting.Xml;
using Drareno.Drawing;

namespace Drareno.Pages.Xml
{
	public class PlotFrame2DFormatter : PlotFrameFormatter
	{
		public PlotFrame2DFormatter()
		{
			this.SetType(typeof(PlotFrame2D));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			// call version of base class
			base.Format(doc, node, obj);

			// node of object data
			XmlElement yNode = (XmlElement)node.LastChild;
			PlotFrame2D plotFrame = (PlotFrame2D)obj;

			// write section markers
			if (!plotFrame.SectionMarkers.IsEmpty)
				XmlFormatter.Append(doc, yNode, "SectionMarkers", plotFrame.SectionMarkers);

			// write plot attributes into a proxy
			string options = XmlFormatterAbstr.GetRootAttribute(doc, XmlFormatUtil.OPTIONS);
			// Without AlwaysWriteAttributes no PlotAttribs element is written, and Parse then adds
			// no attributes to the frame.
			bool writeGlobals = XmlFormatUtil.Contains(options, XmlFormatOptions.AlwaysWriteAttributes);
			if (writeGlobals)
				XmlFormatter.Append(doc, yNode, "PlotAttribs", plotFrame.PlotAttribs);

			// write paper scale attrib
			PaperScaleAttrib ypScale = plotFrame.YPScale;
			if (ypScale != null && !ypScale.IsEmpty)
				XmlFormatter.Append(doc, yNode, "YPScale", ypScale);

			// write scale attribute
			ScaleAttrib yScale = plotFrame.YScale;
			if (yScale != null && !yScale.IsEmpty)
				XmlFormatter.Append(doc, yNode, "YScale", yScale);
		}

		public override object Parse(XmlElement elt)
		{
			// call version of base class
			PlotFrame2D obj = (PlotFrame2D)base.Parse(elt);

			foreach (XmlElement yNode in elt.ChildNodes)
			{
				switch (string.IsInterned(yNode.Name))
				{
					case "SectionMarkers":
						obj.SectionMarkers = (SectionMarkers)XmlFormatter.Extract(yNode, typeof(SectionMarkers));
						break;

					case "PlotAttribs":
						PlotAttribProxy plotAttribs = (PlotAttribProxy)XmlFormatter.Extract(yNode, typeof(PlotAttribProxy));
						// The stored entries are added one by one into the frame's existing
						// attribute set, not swapped in as a whole.
						foreach (System.Collections.DictionaryEntry entry in plotAttribs.Elements)
							obj.PlotAttribs.Elements.Add(entry.Key, entry.Value);
						break;

					case "YPScale":
						obj.YPScale = (PaperScaleAttrib)XmlFormatter.Extract(yNode, typeof(PaperScaleAttrib));
						break;

					case "YScale":
						obj.YScale = (ScaleAttrib)XmlFormatter.Extract(yNode, typeof(ScaleAttrib));
						break;
				}
			}
			return obj;
		}
	}
}
