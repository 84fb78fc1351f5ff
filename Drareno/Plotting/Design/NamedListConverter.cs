/*
 * Shows a named list in a property grid as a single expandable "Item" row. GetProperties reads the
 * list through the context's own property descriptor and wraps it in one NamedEntryDescriptor,
 * whose converter then handles choosing, adding or removing names.
 */
using System;
using System.ComponentModel;
using Drareno.Collections;

namespace Drareno.Plotting.Design
{
	public class NamedListConverter : CollectionConverter
	{

		public NamedListConverter() : base() { }

		/// <summary>forwarding to proxy</summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>generate properties from table element</summary>
		/// <summary>context of table element</summary>
		/// <summary>actual instance</summary>
		/// <summary>attributes to querry</summary>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object val, Attribute[] attributes)
		{
			PropertyDescriptor[] pd = null;
			// The list comes from the context's instance, not from val, so this needs a context
			// that carries a property descriptor.
			NamedListBase list = context.PropertyDescriptor.GetValue(context.Instance) as NamedListBase;
			if (list != null)
			{
				pd = new PropertyDescriptor[1] { new NamedEntryDescriptor(list) };
			}
			else
			{
				// Any value that is not a NamedListBase gets an empty collection, so nothing
				// expands.
				pd = new PropertyDescriptor[0];
			}
			return new PropertyDescriptorCollection(pd);
		}
	}
}
