using System;
using System.ComponentModel;
using System.Globalization;

namespace Drareno.Plotting.Design
{
	/// <summary>
	/// converts ticks into expanodable objects
	/// </summary>
	public class TickConverter : ExpandableObjectConverter
	{
		public TickConverter() : base() { }

		/// <summary>Type conversion fromservice named list</summary>
		/// <summary>special type descriptor</summary>
		/// <summary>conversion source</summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>convert an object into tick</summary>
		/// <summary>special type descriptor</summary>
		/// <summary>cultur info</summary>
		/// <summary>(string) name of item </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object val)
		{
			object result = null;
			if (val is string)
			{
				// Any non-empty text creates a new default Tick; the text itself is not parsed,
				// and empty text gives null.
				if (((string)val).Length > 0)
				{
					result = new Tick();
				}
			}
			else
			{
				result = base.ConvertFrom(context, info, val);
			}
			return result;
		}
	}
}
