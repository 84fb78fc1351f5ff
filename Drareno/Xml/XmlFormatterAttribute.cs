using System;

namespace Drareno.Xml
{
	/// <summary>
	/// Names the formatter class that writes and reads the marked class as XML.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class XmlFormatterAttribute : Attribute
	{
		private Type _formatterType;

		public XmlFormatterAttribute(Type formatterType)
		{
			_formatterType = formatterType;
		}

		public Type FormatterType
		{
			get { return _formatterType; }
		}
	}
}
