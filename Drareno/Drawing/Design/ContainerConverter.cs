/*
 * Property-grid type converters that map between a display string and a value held in a shared
 * container. Strings are resolved through the container's GetValue, values are turned back into
 * their key with GetKey, and the container's value list can be offered as a dropdown. The four
 * subclasses only bind the pen or brush container instance and choose whether that dropdown is
 * shown.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Drareno.Services.Drawing;

namespace Drareno.Drawing.Design
{
	/// <summary>
	/// Summary description for ContainerConverter.
	/// </summary>
	public abstract class ContainerConverter : ExpandableObjectConverter
	{
		private ContainerBase _container;
		private bool  _stdValues;

		public ContainerConverter(IEnvService container, bool stdValues) : base()
		{
			_container = container as ContainerBase;
			_stdValues = stdValues;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return (sourceType == typeof(string) || base.CanConvertFrom(context, sourceType));
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object val)
		{
			object result = null;
			string sval = val as string;
			// A non-empty string is looked up in the container, an empty or null string yields
			// null, and non-string input falls back to the base converter.
			if(ContainerBase.StringNotEmpty(sval) )
			{
				result = _container.GetValue( sval );
			}
			else if(sval == null && val != null)
			{
				result = base.ConvertFrom(context, info, val);
			}
			return result;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object val, Type destType)
		{
			object retval;
			if( val == null )
			{
				// A null value displays as an empty string, matching ConvertFrom's mapping of
				// empty text back to null.
				retval = "";
			}
			else if( destType == typeof(string) )
			{
				retval = _container.GetKey(val);
			}
			else
			{
				retval = base.ConvertTo(context, info, val, destType);
			}
			return retval;
		}


		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			//true means show a combobox
			return _stdValues;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection( (ICollection) _container.GetValueList() );
		} 
  	}

	public class PenConverterStd : ContainerConverter
	{
		public PenConverterStd() : base(PenContainer.Instance, true)
		{
		}
  	}

	public class PenConverterNoStd : ContainerConverter
	{
		public PenConverterNoStd() : base(PenContainer.Instance, false)
		{
		}
	}


	public class BrushConverterStd : ContainerConverter
	{
		public BrushConverterStd() : base(BrushContainer.Instance, true)
		{
		}
	}

	public class BrushConverter : ContainerConverter
	{
		public BrushConverter() : base(BrushContainer.Instance, false)
		{
		}
	}
}
