using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Collections;
using System.Globalization;

namespace Drareno.Plotting.Design
{
	/// <summary>
	/// Presents an entry of a named list as a dropdown of its names; choosing, typing or clearing a
	/// name changes the list itself.
	/// </summary>
	internal class NamedEntryConverter : ExpandableObjectConverter
	{
		/// <summary>the table element the value is a named instance of</summary>
		private NamedListBase _list;
		/// <summary>Construktor</summary>
		/// <summary>target list</summary>
		internal NamedEntryConverter(NamedListBase list) { _list = list; }
		/// <summary>Type conversion fromservice named list</summary>
		/// <summary>special type descriptor</summary>
		/// <summary>conversion source</summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		/// <summary>convert an object into a named item</summary>
		/// <summary>special type descriptor</summary>
		/// <summary>cultur info</summary>
		/// <summary>(string) name of item </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object val)
		{
			object result;
			string name = val as string;
			if (name != null)
			{
				if (name.Length < 1)
				{
					// An empty name removes the currently selected entry and yields null.
					_list.Remove(_list.Name);
					result = null;
				}
				else if (_list.Contains(name))
				{
					// Selecting an existing name makes it current in the list and returns its
					// stored value.
					_list.Name = (string)val;
					result = _list.Value;
				}
				else
				{
					// An unknown name adds a new entry to the list, and that new entry is
					// returned.
					result = _list.Add(name);
				}
			}
			else
			{
				result = base.ConvertFrom(context, info, val);
			}

			return result;
		}

		/// <summary>convert an object into a named item</summary>
		/// <summary>contextual informations</summary>
		/// <summary>culture info</summary>
		/// <summary>value to be converted</summary>
		/// <summary>requested output type</summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo info, object val, Type destType)
		{
			object result = null;
			if (val is string)
			{
				result = val;
			}
			else
			{
				// Converting to text also makes this value current in the list, so the getter has
				// a side effect on _list.
				_list.Value = val;
				result = _list.Name;
			}
			return result;
		}

		/// <summary>support standard values</summary>
		/// <summary>context information for stype</summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>acquire a set of standardised values</summary>
		/// <summary>context information</summary>		
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ArrayList al = new ArrayList();
			foreach (string name in _list.Keys)
			{
				al.Add(name);
			}
			// Standard values are the list's current keys, read anew on every call.
			return new StandardValuesCollection(al);
		}
	}
}
