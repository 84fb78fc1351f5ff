using System;
using System.ComponentModel;
using System.Drawing.Design;
using Drareno.Xml;

namespace Drareno.Plotting.Design
{
	/// <summary>
	/// Exposes the current value of a named list as a single "Item" property in the property grid.
	/// </summary>
	internal class NamedEntryDescriptor : PropertyDescriptor
	{
		/// <summary>both name and object of used table element</summary>
		private NamedListBase _list;
		/// <summary>actual value</summary>
		private object _val;
		public NamedEntryDescriptor(NamedListBase list) : base("Item", null)
		{
			_list = list;
			// The value is captured once on creation; later changes to the list are not seen by
			// this descriptor.
			_val = _list.Value;
		}

		/// <summary>property presentation mode</summary>
		public override bool IsReadOnly { get { return false; } }

		/// <summary>type of object associated with this descriptor</summary>
		public override Type ComponentType { get { return _list.GetType(); } }

		/// <summary>type descriptor of associated entry</summary>
		public override Type PropertyType { get { return _val == null ? typeof(object) : _val.GetType(); } }

		/// <summary>provide type converter associated with this named item</summary>
		public override TypeConverter Converter { get { return new NamedEntryConverter(_list); } }

		/// <summary>serialize a value at all?</summary>
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		/// <summary>are resetable or default values supported at all?</summary>
		public override bool CanResetValue(object component)
		{
			return false;
		}

		/// <summary>reset value to default</summary>
		public override void ResetValue(Object component)
		{
		}

		/// <summary>requested value as object</summary>
		/// <summary>component to be inspected</summary>
		public override object GetValue(object component)
		{
			return _val;
		}

		/// <summary>store the object value</summary>
		/// <summary>component to be inspected</summary>
		/// <summary>new value</summary>
		public override void SetValue(Object c, Object v)
		{
			// Only the local copy changes; the list is updated through NamedEntryConverter, not
			// here.
			_val = v;
		}
	}
}
