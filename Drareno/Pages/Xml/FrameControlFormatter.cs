/*
 * XML formatters for design controls that host a Frame. The control itself goes through the base
 * ControlFormatter, and its Frame is stored as a nested Frame element. The page and table frame
 * formatters reuse the same logic and set only a different type.
 */
using System.Xml;

using Drareno.Drawing;
using Drareno.Xml.Formatter.Controls;

namespace Drareno.Pages.Xml
{
	/// <summary>
	/// Converts a FrameControl object to/from XML
	/// </summary>
	public class FrameControlFormatter : ControlFormatter
	{
		public FrameControlFormatter()
		{
			SetType(typeof(Design.FrameControl));
		}

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			base.Format (doc, node, obj);

			// The base Format is relied on to append the control's element last, and the Frame
			// element is added inside that element.
			XmlElement elt = (XmlElement) node.LastChild;
			Design.FrameControl frameCtrl = (Design.FrameControl) obj;
			Drareno.Xml.XmlFormatter.Append(doc, elt, "Frame", frameCtrl.Frame);
		}

		public override object Parse(XmlElement elt)
		{
			Design.FrameControl frameCtrl = (Design.FrameControl) base.Parse(elt);

			XmlElement frameElt = elt["Frame"];
			// When there is no Frame element, the parsed control keeps whatever Frame it already
			// has.
			if (frameElt != null)    
				frameCtrl.Frame = (Frame) Drareno.Xml.XmlFormatter.Extract(frameElt, typeof(Frame));

			return frameCtrl;
		}
	}

	/// <summary>
	/// Converts a PageControl object to/from XML
	/// </summary>
	public class PageControlFormatter : FrameControlFormatter
	{
		public PageControlFormatter()
		{
			SetType(typeof(Design.PageControl));
		}
	}

	/// <summary>
	/// Converts a TableFrameControl object to/from XML
	/// </summary>
	public class TableFrameControlFormatter : FrameControlFormatter
	{
		public TableFrameControlFormatter()
		{
			SetType(typeof(Design.TableFrameControl));
		}
	}
}
