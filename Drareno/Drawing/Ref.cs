/*
 * Small mutable value holders implementing IDataRef: a text, a number with a label text, an image,
 * and a float. Each Set overload copies the field values from another holder of its own type and
 * does nothing when given null.
 */
using System.Drawing;
using System.ComponentModel;
using Drareno.Util;
using Drareno.Drawing.Design;

namespace Drareno.Drawing
{
public class StringRef : IDataRef
{
	private string _text;
	
	public StringRef() : this("")
	{
	}
	
	public StringRef(string t)
	{
		_text = t;
	}
	
	public string Text
	{
		get { return _text; }
		set { _text = value; }
	}

	public virtual void Set(StringRef val)
	{
		if (val != null)
			Text = val.Text;
	}

	public override string ToString()
	{
		return _text;
	}
}

public class NumberRef : StringRef
{
	private double _value;
	
	public NumberRef() : this("", 0.0)
	{
	}
	
	public NumberRef(string n) : this(n, 0.0)
	{
	}
	
	public NumberRef(double v) : this("", v)
	{
	}

	public NumberRef(string n, double v) : base(n)
	{
		_value = v;
	}
	
	public double Value
	{
		get { return _value; }
		set { _value = value; }
	}

	/// <summary>
	/// This does not override StringRef.Set, because the parameter type differs; a call with a
	/// StringRef-typed argument copies only Text.
	/// </summary>
	public virtual void Set(NumberRef val)
	{
		if (val != null)
		{
			base.Set(val);
			Value = val.Value;
		}
	}

	public override string ToString()
	{
		// The formatted value is followed directly by the text, with no separator.
		return Strings.Format(_value) + base.ToString();
	}
}

public class ImageRef : IDataRef
{
	private Image _image;
	
	public ImageRef() : this(null)
	{
	}

	public ImageRef(Image image)
	{
		_image = image;
	}
	
	public Image Image
	{
		get { return _image; }
		set { _image = value; }
	}
	
	/// <summary>
	/// Edits the image by name. The getter asks ImageContainer.Instance for the image's name, and
	/// the setter looks the image up by name and replaces _image with the result.
	/// </summary>
	[TypeConverter(typeof(Drareno.Drawing.Design.ImageConverter))]
	public string ImageName
	{
		get { return ImageContainer.Instance.ToName(_image); }
		set { _image = ImageContainer.Instance.Get(value); }
	}

	public virtual void Set(ImageRef val)
	{
		if (val != null)
			Image = val.Image;
	}

	public override string ToString()
	{
		return ImageName;
	}
}

public class FloatRef : IDataRef
{
	private float _value;
	
	public FloatRef() : this(0f)
	{
	}
	
	public FloatRef(float v)
	{
		_value = v;
	}
	
	public float Value
	{
		get { return _value; }
		set { _value = value; }
	}

	public virtual void Set(FloatRef val)
	{
		if (val != null)
			Value = val.Value;
	}

	public override string ToString()
	{
		return Strings.Format(_value);
	}
}
}
