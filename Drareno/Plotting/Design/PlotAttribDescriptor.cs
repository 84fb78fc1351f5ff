using System;
using System.ComponentModel;
using System.Drawing.Design;
using Drareno.Xml;
using Drareno.Drawing;

namespace Drareno.Plotting.Design
{
	/// <summary>
	/// One read-only grid row per plot attribute in a PlotAttribProxy, named by its integer key.
	/// </summary>
	internal class PlotAttribDescriptor : PropertyDescriptor
	{
		/// <summary>proxy obtaining this instance</summary>
		private PlotAttribProxy _proxy;
		/// <summary>property key</summary>
		private int _key;
		/// <summary>plot attribute reference</summary>
		private PlotAttrib _val;
		/// <summary>
		/// The key is part of the display name, so rows are distinguished as "PlotAttrib #n".
		/// </summary>
		public PlotAttribDescriptor(PlotAttribProxy proxy, int key, PlotAttrib val) : base("PlotAttrib #" + key, null)
		{
			_proxy = proxy;
			_key = key;
			_val = val;
		}

		/// <summary>property presentation mode</summary>
		public override bool IsReadOnly { get { return true; } }

		/// <summary>type of object associated with this descriptor</summary>
		public override Type ComponentType { get { return typeof(PlotAttribProxy); } }

		/// <summary>type descriptor of associated entry</summary>
		public override Type PropertyType { get { return typeof(PlotAttrib); } }

		/// <summary>provide type converter associated with this named item</summary>
		public override TypeConverter Converter { get { return new ExpandableObjectConverter(); } }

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
		public override object GetValue(object c)
		{
			return _val;
		}

		/// <summary>store the object value</summary>
		/// <summary>component to be inspected</summary>
		/// <summary>new value</summary>
		public override void SetValue(Object c, Object v)
		{
			// Copies into the existing attribute instead of replacing it, so other references to
			// it see the change.
			_val.Set(v as PlotAttrib);
		}
	}
}
