/*
 * Writes a HatchBrush as an element whose children hold its background color, foreground color and
 * hatch style, each formatted by XmlFormatter, and rebuilds the brush from those children by name.
 */
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Drareno.Xml.Formatter.Drawing
{
	public class HatchBrushFormatter : XmlFormatterAbstr
	{
		
		#region Construction

		public HatchBrushFormatter() : base()
		{
			SetType( typeof(HatchBrush));
		}
	
		#endregion

		#region XmlFormatterAbstr Overrides

		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			XmlElement brushElt = doc.CreateElement(this.FormatName);
			node.AppendChild(brushElt);

			HatchBrush brush = (HatchBrush)obj;

			XmlFormatter.Append(doc, brushElt, "BackgroundColor", brush.BackgroundColor);
			XmlFormatter.Append(doc, brushElt, "ForegroundColor", 
				brush.ForegroundColor);
			XmlFormatter.Append(doc, brushElt, "HatchStyle", 
				brush.HatchStyle);
		}

		public override object Parse(XmlElement elt)
		{
			Color bgColor		= Color.Black;
			Color fgColor		= Color.White;
			HatchStyle style	= HatchStyle.BackwardDiagonal;

			foreach(XmlElement child in elt.ChildNodes)
			{
				switch (child.Name)
				{
					case "BackgroundColor": 
						fgColor = (Color)XmlFormatter.Extract(
							child, typeof (Color) );
						break;

					case "ForegroundColor": 
						bgColor = (Color) XmlFormatter.Extract(
							child, typeof (Color) );
						break;
					
					case "HatchStyle": 
						style = (HatchStyle)XmlFormatter.Extract(
							child, typeof (HatchStyle) );
						break;

				}
			}
				
			// HatchBrush takes the fore color before the back color, so the ForegroundColor
			// element, read into bgColor, becomes the fore color and BackgroundColor the back
			// color; with neither element present the brush is black on white.
			HatchBrush createdBrush = 
				new HatchBrush( style, bgColor, fgColor);

			return createdBrush;
		}

		#endregion
	} // class

} // namespace
