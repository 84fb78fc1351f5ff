/*
 * Lets the property grid expand an XmlNodeWrapper into sub-properties: one per attribute, followed
 * by one per child node that is not text. Each child is wrapped and described in turn, so the grid
 * can descend the tree level by level. Values convert to and from plain strings, with the
 * wrapper's ToString supplying the displayed text.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Xml;
using Drareno;
using Drareno.Logging;

namespace Drareno.Xml.Design
{
	public class XmlNodeWrapperConverter : TypeConverter
	{
		public XmlNodeWrapperConverter()
		{
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, 
			object val, Attribute[] attributes)
		{
			XmlNodeWrapper wrapper = val as XmlNodeWrapper;
			XmlNode node = wrapper.Node;
			ArrayList list = GetProps(node);
			if (list.Count > 0)
			{
				PropertyDescriptor[] descs = new PropertyDescriptor[list.Count];
				list.CopyTo(descs);
				return new PropertyDescriptorCollection(descs);
			}
			// With no attributes and no non-text children, no sub-properties are offered.
			return null;
		}

		private ArrayList GetProps(XmlNode node)
		{
			ArrayList list = new ArrayList();
			try
			{
				if (node.Attributes != null && node.Attributes.Count > 0)
				{
					foreach (XmlAttribute att in node.Attributes)
					{
						list.Add(new AttributeDescriptor(att));
					}
				}
				if (node.ChildNodes != null && node.ChildNodes.Count > 0)
				{
					foreach (XmlNode n in node.ChildNodes)
					{
						if (n is XmlText)
						{
							continue;
						}
						XmlNodeDescriptor d = new XmlNodeDescriptor(new XmlNodeWrapper(n));
						list.Add(d);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged, and the entries gathered so far are still returned.
				LogService.LogError(this, "GetProps", "", ex);
			}
			return list;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type src)
		{
			return src == typeof(string) || base.CanConvertFrom(context, src);
		}

		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value)
		{
			return value is string ? value : base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value, Type dest)
		{
			// A non-leaf element gives an empty string here, so only leaves and other nodes show
			// text.
			return dest == typeof(string) ? value.ToString() : base.ConvertTo(context, culture, value, dest);
		}
	}
}
