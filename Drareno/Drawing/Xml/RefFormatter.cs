/*
 * Registers formatters for the data ref types. The first four only change the type passed to
 * SetType. Each constructor runs after its base constructor, so the most derived SetType call
 * comes last; NumberRefFormatter, for example, sets IDataRef, then StringRef, then NumberRef.
 * ImageRefFormatter writes a wrapper element holding the image through ImageAttribFormatter's
 * helpers.
 */
using System.Drawing;
using System.Xml;
using Drareno.Xml;
using Drareno.Xml.Formatter;

namespace Drareno.Drawing.Xml
{
public class DataRefFormatter : XmlGenericFormatterAbstr
{
	public DataRefFormatter()
	{
		SetType(typeof(IDataRef));
	}
}

public class StringRefFormatter : DataRefFormatter
{
	public StringRefFormatter()
	{
		SetType(typeof(StringRef));
	}
}

public class FloatRefFormatter : DataRefFormatter
{
	public FloatRefFormatter()
	{
		SetType(typeof(FloatRef));
	}
}

public class NumberRefFormatter : StringRefFormatter
{
	public NumberRefFormatter()
	{
		SetType(typeof(NumberRef));
	}
}

public class ImageRefFormatter : XmlFormatterAbstr
{
	public ImageRefFormatter()
	{
		SetType(typeof(ImageRef));
	}

	public override void Format(XmlDocument doc, XmlElement node, object obj)
	{
		XmlElement elt = doc.CreateElement(FormatName);
		node.AppendChild(elt);
		
		ImageRef ir = (ImageRef) obj;
		// A null image leaves the element empty, which Parse reads back as an ImageRef with no
		// image.
		if (ir.Image != null)
			ImageAttribFormatter.FormatImage(doc, elt, ir.Image);
	} 

	public override object Parse(System.Xml.XmlElement elt)
	{
		ImageRef imgRef = new ImageRef();
		imgRef.Image = ImageAttribFormatter.ExtractImageRef(elt);
		
		return imgRef;
	}
}
}
