/*
 * Writes and reads images for image attributes, either as a reference into ImageContainer.Instance
 * or embedded inline. FormatImage and ExtractImageRef are also used by ImageRefFormatter.
 * ImageAttribFormatter builds on the aligned alias element its base writes and adds the image
 * alignment, the scale and the image.
 */
using System;
using System.Drawing;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml
{
public class ImageAttribFormatter : AlignedAliasFormatter
{
	public static void FormatImage(XmlDocument doc, XmlElement node, Image image)
	{
		// The IncludeImages option is read from the root element of the document, so it applies to
		// the whole file.
		string options = XmlFormatterAbstr.GetRootAttribute(doc, XmlFormatUtil.OPTIONS);
		bool includeImages = XmlFormatUtil.Contains(options, XmlFormatOptions.IncludeImages);

		if (image != null && !includeImages)
		{
			string name = ImageContainer.Instance.ToName(image);
			string path = ImageContainer.Instance.ToFullName(image);
			
			XmlElement imgref = doc.CreateElement("ImageRef");
			node.AppendChild(imgref);
			
			// When the container has no name for the image, the ImageRef element stays empty and
			// the image is also written inline under Image.
			if (name != null)
			{
				imgref.SetAttribute("Value", name);
			
				if (path != null)
					imgref.SetAttribute("Path", path);
				return;
			}
		}

		XmlFormatter.Append(doc, node, "Image", image);
	}

	/// <summary>
	/// Lookup order is an inline Image child first, then the name in ImageRef's Value, then its
	/// Path. Returns null when none of them resolves.
	/// </summary>
	public static Image ExtractImageRef(XmlElement elt)
	{
		Image img = null;
		
		XmlElement inimg = elt["Image"];
		if (inimg != null)
			img = (Image) XmlFormatter.Extract(inimg, typeof(Image));

		if (img == null)
		{
			XmlElement imgref = elt["ImageRef"];
			if (imgref != null)
			{
				string name = imgref.GetAttribute("Value");
				img = ImageContainer.Instance.Get(name);
			}
			if (img == null && imgref != null)
			{
				string path = imgref.GetAttribute("Path");
				img = ImageContainer.Instance.Get(path);
			}
		}
		return img;
	}

	public ImageAttribFormatter()
	{
		SetType(typeof(ImageAttrib));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		base.Format(doc, node, obj);
		
		ImageAttrib image = (ImageAttrib) obj;
		XmlElement elt = (XmlElement) node.LastChild;
		if (image.ImageAlign != ImageAlign.None)
			elt.SetAttribute("ImageAlign", image.ImageAlign.ToString());
		// NaN marks an unset scale and is not written.
		if (!Single.IsNaN(image.ImageScale))
			elt.SetAttribute("ImageScale", XmlUtil.FromFloat(image.ImageScale));
		
		if (image.Image != null)
			FormatImage(doc, elt, image.Image);
	}

	public override object Parse(System.Xml.XmlElement elt)
	{
		ImageAttrib image = new ImageAttrib();
		// The base parse result carries only the alignment part, and it is copied into the new
		// ImageAttrib.
		image.Set((AlignedAttrib)base.Parse(elt));
		
		string align = elt.GetAttribute("ImageAlign");
		if (align.Length > 0)
			image.ImageAlign = (ImageAlign) Enum.Parse(typeof(ImageAlign), align);
		string scale = elt.GetAttribute("ImageScale");
		if (scale != null && scale.Length > 0)
			image.ImageScale = XmlUtil.ToFloat(scale);

		image.Image = ImageAttribFormatter.ExtractImageRef(elt);
			
		return image;
	}
}
}
