/*
 * Writes a LinearGradientBrush as child elements for its blend, gamma correction, colors,
 * rectangle, wrap mode and, when not identity, its transform. Parse works in two passes because
 * the rectangle and the two colors are needed to construct the brush, while the remaining settings
 * are assigned to the constructed brush.
 */
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Drareno.Logging;

namespace Drareno.Xml.Formatter.Drawing
{
	public class LinearBrushFormatter : XmlFormatterAbstr
	{

		#region Construction

		public LinearBrushFormatter() 
			: base()
		{
			SetType( typeof(LinearGradientBrush) );
		}

		#endregion

		#region XMLFormatter Overrides

		public override void Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			XmlElement brushElt = doc.CreateElement(this.FormatName);
			node.AppendChild(brushElt);

			LinearGradientBrush brush = (LinearGradientBrush)obj;

			XmlFormatter.Append(doc, brushElt, "Blend",
				brush.Blend);
			XmlFormatter.Append(doc, brushElt, "GammaCorrection",
				brush.GammaCorrection);
			XmlFormatter.Append(doc, brushElt, "LinearColors", 
				brush.LinearColors);
			XmlFormatter.Append(doc, brushElt, "Rectangle", 
				brush.Rectangle);
			XmlFormatter.Append(doc, brushElt, "WrapMode", 
				brush.WrapMode);
			// An identity transform is left out, and Parse then keeps the new brush's default
			// identity transform.
			if (!brush.Transform.IsIdentity)
				XmlFormatter.Append(doc, brushElt, "Transform", 
					brush.Transform);
		}

		public override object Parse(System.Xml.XmlElement elt)
		{
			Color startColor	= Color.Black;
			Color endColor		= Color.White;
			RectangleF rect	= RectangleF.Empty;

			# region Extract start- and endcolor

			foreach(XmlElement child in elt.ChildNodes)
			{
				switch (child.Name)
				{
					case "Rectangle": 
						rect = (RectangleF)XmlFormatter.Extract(
							child, typeof (RectangleF) );
						break;
					
					case "LinearColors": 
						// Only the first two entries of LinearColors are used, as start and end
						// color.
						Color[] colors = (Color[])XmlFormatter.Extract(
							child, typeof (Color[]) );
						startColor	= colors[0];
						endColor	= colors[1];
						break;
				}
			}

			#endregion
				
			// The angle is fixed at 0; any rotation stored in a non-identity Transform is applied
			// in the second pass.
			LinearGradientBrush createdBrush = 
				new LinearGradientBrush( rect, startColor, endColor, 0f);

			// Rectangle and LinearColors are skipped here because the constructor already consumed
			// them; unknown names are ignored in both passes.
			foreach(XmlElement child in elt.ChildNodes)
			{
				switch (child.Name)
				{
					case "Blend": 
						createdBrush.Blend = (Blend)XmlFormatter.Extract(
							child, typeof (Blend) );
						break;

					case "GammaCorrection": 
						createdBrush.GammaCorrection = (bool) XmlFormatter.Extract(
							child, typeof (bool) );
						break;

					case "WrapMode": 
						createdBrush.WrapMode = (WrapMode) XmlFormatter.Extract(
							child, typeof (WrapMode) );
						break;

					case "Transform": 
						createdBrush.Transform = (Matrix) XmlFormatter.Extract(
							child, typeof (Matrix) );
						break;
				}
			}

			return createdBrush;
		}

		#endregion

	} // class

} // namespace
