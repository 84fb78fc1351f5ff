/*
 * Serializes any Image subclass as an element naming its runtime type, with a Size element and a
 * Data element holding the saved bytes as quoted Base64 chunks, and restores it by reflection
 * through that type's Stream constructor. The static helpers build and read this layout and are
 * shared with IconFormatter. Errors are logged, and Parse falls back to a drawn placeholder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.IO;
using System.Reflection;

using Drareno.Logging;

namespace Drareno.Xml.Formatter.Drawing
{
	public class ImageFormatter : XmlFormatterAbstr
	{
		#region Static Util

		/// <summary>
		/// Draws a red cross framed by a red 2-pixel border at the size recorded in the Size
		/// element; for Width=16, Height=16 the lines run from 0,0 to 16,16 and from 16,0 to 0,16.
		/// </summary>
		internal static Bitmap GetNotFoundImage(XmlElement elt)
		{
			XmlElement sizeElt = elt["Size"];
			int width = XmlUtil.ToInt(sizeElt.GetAttribute("Width"));
			int height = XmlUtil.ToInt(sizeElt.GetAttribute("Height"));

			Bitmap bmp = new Bitmap( width, height);

			Graphics g = Graphics.FromImage(bmp);

			// The shared Pens.Red cannot have its width changed, so a clone is widened instead.
			Pen redPen = (Pen)Pens.Red.Clone();
			redPen.Width = 2;
			
			g.DrawRectangle(redPen, 0,0,width,height);
			g.DrawLine( redPen, 0,0,width, height);
			g.DrawLine( redPen, width,0,0, height);
		
			return bmp;
		}

		/// <summary>
		/// Returns the still-empty Data element so the caller can fill it once the bytes are saved.
		/// </summary>
		internal static XmlElement AppendSizeAndData(XmlElement root, int w, int h)
		{
			XmlDocument doc = root.OwnerDocument;

			XmlElement sizeElt = doc.CreateElement("Size");
			root.AppendChild(sizeElt);
			sizeElt.SetAttribute( "Width", XmlUtil.FromInt(w));
			sizeElt.SetAttribute( "Height", XmlUtil.FromInt(h));

			XmlElement dataElt = doc.CreateElement("Data");
			root.AppendChild(dataElt);

			return dataElt;
		}

		/// <summary>
		/// Yields null when Data has no text, which callers treat as missing image data.
		/// </summary>
		internal static Stream ParseData(XmlElement elt)
		{
			XmlElement dataElt = elt["Data"];
			return XmlBinaryFormatter.ParseToStream(dataElt);
		}

		#endregion

		#region Construction

		public ImageFormatter() : base()
		{
			SetType( typeof(System.Drawing.Image));
		}

		#endregion

		#region Private Code

		private XmlElement CreateImageRoot(XmlDocument doc, 
			XmlElement node, Image image)
		{
			XmlElement root = doc.CreateElement(this.FormatName);
			node.AppendChild(root);

			string typeStr = image.GetType().FullName;
			root.SetAttribute("Type", typeStr);

			// The Assembly attribute is written only when the type name alone resolves neither by
			// Type.GetType nor in the assembly defining Image; a Bitmap, for example, is found
			// there and gets no Assembly attribute.
			if (System.Type.GetType(typeStr) == null && 
				typeof(Image).Assembly.GetType(typeStr) == null)
			{
				root.SetAttribute("Assembly", image.GetType().Assembly.FullName);
			}

			return root;
		}

		/// <summary>
		/// Type lookup tries the assembly defining Image first and the recorded assembly second;
		/// the type must be a concrete Image with a constructor taking a Stream, otherwise the
		/// problem is logged and null returned.
		/// </summary>
		private  Image CreateImage(XmlElement elt, Stream stream)
		{
			string typeStr = elt.GetAttribute("Type");
			string assemblyStr = elt.GetAttribute("Assembly");
			System.Type imgType = null; 

			if (typeStr == null || typeStr.Length < 1)
			{
				LogService.LogError(this, "CreateImage", 
					"Missing Type Information in Node '" + elt.Name + "'",
					null);
				return null;
			}

			imgType = typeof(Image).Assembly.GetType( typeStr);
			if (imgType == null && assemblyStr != null && assemblyStr.Length > 0)
			{
				imgType = Assembly.Load( assemblyStr ).GetType( typeStr );
			}	
			
			if (imgType == null)
			{
				LogService.LogError(this, "CreateImage", 
					"Unable to resolve Type: '" + 
					typeStr + "', Assembly: '" + assemblyStr + "'",
					null);
				return null;
			}

			if (!typeof(Image).IsAssignableFrom(imgType) || imgType.IsAbstract)
			{
				LogService.LogError(this, "CreateImage", 
					"Type is not an Image: '" + 
					typeStr + "', Assembly: '" + assemblyStr + "'",
					null);
				return null;
			}

			ConstructorInfo constructor = imgType.GetConstructor( 
				new Type[]{typeof(Stream)} );
			if (constructor == null)
			{
				LogService.LogError(this, "CreateImage", 
					"Missing default Constructor! (Type: '" + 
					imgType.FullName + 
					"', Assembly: '" + imgType.Assembly.FullName + "')",
					null);
				return null;
			}

			Image img;
			try
			{
				// An exception from the constructor is logged and rethrown; Parse catches it and
				// returns the placeholder.
				img = (Image)constructor.Invoke( 
					new Object[]{stream} );
			}
			catch (Exception ex)
			{
				LogService.LogError(this, "CreateInstance",
					"Object instantiation failed! (Type: '" + 
					imgType.FullName + 
					"', Assembly: '" + imgType.Assembly.FullName + "')",
					ex);
				throw ex;
			}
			
			return img;
		}

		#endregion

		#region XmlFormatter Overrides


		public override void Format(XmlDocument doc, XmlElement node, object obj)
		{
			Image img = (Image)obj;
			XmlElement root = CreateImageRoot(doc, node, img);

			XmlElement dataElt = AppendSizeAndData( root, img.Width, img.Height);
			MemoryStream str = new MemoryStream();

			lock(img)
			{
				try
				{
					try
					{
						// If saving in the image's own RawFormat throws, the bytes are written as
						// GIF instead, while the Type attribute still names the original class.
						img.Save( str, img.RawFormat);
					}
					catch (Exception )
					{
						img.Save( str, System.Drawing.Imaging.ImageFormat.Gif);
					}
					XmlBinaryFormatter.FormatToStream(dataElt, str);
				}
				catch (Exception ex)
				{
					LogService.LogError(this, "Format", 
						"Unable to serialize an Image", ex);
				}
			}
			str.Close();
		}

		public override object Parse(XmlElement elt)
		{
			try
			{
				Stream stream = ParseData(elt);
				// A null from CreateImage is returned unchanged; only an exception or an empty
				// Data element leads to the placeholder.
				if ( stream != null)
					return CreateImage( elt, stream);
			}
			catch (Exception ex)
			{
				LogService.LogError(this, "Parse",
					"Unable to restore an Image", ex);
			}
			return GetNotFoundImage(elt);
		}

		#endregion
	} // class
} // namespace
