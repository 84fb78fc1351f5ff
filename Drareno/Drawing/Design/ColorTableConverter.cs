/*
 * Lets a property grid show a ColorTable property as an expandable row. A non-empty string
 * converts to the property's current table, or to a new empty ColorTable when there is none. Null,
 * empty or non-string input gives null. Converting to text gives "" for null and ToString
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Drareno.Drawing.Design {
	/// <summary>
	/// ColorTable conversions
	/// </summary>
	public class ColorTableConverter : ExpandableObjectConverter {
		public ColorTableConverter() {
		}

		public override bool CanConvertFrom(
		ITypeDescriptorContext context, Type sourceType) {
			return (sourceType == typeof(string)) || base.CanConvertFrom(context, sourceType);
		}
		public override object ConvertFrom(
		ITypeDescriptorContext context,
		CultureInfo info,
		object val) {
			object res = null;
			// The context and its PropertyDescriptor are dereferenced without a check, so this
			// needs a grid-supplied context.
			ColorTable src = context.PropertyDescriptor.GetValue(context.Instance) as ColorTable;
			string valStr = val as string;
			if (valStr != null && valStr.Length > 0) {
				if (src == null) {
					// odd use of converter, return empty table. Caller will
					// finish job by adding this to object.
					res = new ColorTable();
				} else {
					res = src;
				}
			}
			return res;
		}
		public override object ConvertTo(
		ITypeDescriptorContext context,
		CultureInfo info,
		object val,
		Type destType) {
			object res = null;
			if (val == null) {
				res = "";
			} else {
				res = val.ToString();
			}
			return res;
		}
	}
}
