/*
 * Stores an Icon as its size plus its saved bytes in Base64 chunks, reusing ImageFormatter's Size
 * and Data layout, and restores it by wrapping the icon handle of a Bitmap decoded from those
 * bytes. Failures are logged, not thrown; Parse then returns a red-cross placeholder of the stored
 * size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.IO;

using Drareno.Logging;

namespace Drareno.Xml.Formatter.Drawing
{
	public class IconFormatter : XmlFormatterAbstr
	{
		public IconFormatter() : base()
		{
			SetType( typeof(System.Drawing.Icon));
		}

		public override void Format(System.Xml.XmlDocument doc, System.Xml.XmlElement node, object obj)
		{
			XmlElement root = doc.CreateElement(this.FormatName);
			node.AppendChild(root);

			Icon img = (Icon)obj;
			XmlElement dataElt = ImageFormatter.AppendSizeAndData(root, img.Width, img.Height);

			MemoryStream str = new MemoryStream();

			try
			{
				// Saving happens under a lock on the icon, so it cannot overlap with other code
				// that locks the same instance.
				lock(img)
				{
					img.Save( str);
				}
				XmlBinaryFormatter.FormatToStream(dataElt, str);
			}
			catch( Exception ex)
			{
				LogService.LogError(this, "Format", 
					"Unable to serialize an Icon", ex);
			}
		}

		public override object Parse(XmlElement elt)
		{
			try
			{
				Stream stream = ImageFormatter.ParseData(elt);
				if ( stream != null)
					return Icon.FromHandle( 
						new Bitmap( stream).GetHicon());
			}
			catch (Exception ex)
			{
				LogService.LogError(this, "Parse",
					"Unable to restore an Icon", ex);
			}
			return Icon.FromHandle( 
				ImageFormatter.GetNotFoundImage(elt).GetHicon());
		}
	}
}
