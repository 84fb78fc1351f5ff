/*
 * Property-grid converter for image references held as strings. Strings pass through unchanged in
 * both directions, and the expandable view shows only the image container's search path. The
 * dropdown lists cached image keys followed by search-path entries not yet cached.
 * SearchPathDescriptor is a read-only pseudo-property that reads
 * ImageContainer.Instance.SearchPath whatever component it is given.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Drareno.Services;
using Drareno.Services.Drawing;
using Drareno.Util;

namespace Drareno.Drawing.Design
{
	/// <summary>
	/// Summary description for ImageConverter.
	/// </summary>
	public class ImageConverter : ExpandableObjectConverter
	{
		private IImageService _container;


		public ImageConverter() : base()
		{
			_container = ImageContainer.Instance;
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object val, Attribute[] attributes)
		{
			// The value being converted is ignored; the one property shown is the search path, so
			// expanding an image entry displays search path settings rather than image details.
			PropertyDescriptorCollection collection = new PropertyDescriptorCollection(
				new PropertyDescriptor[] { new SearchPathDescriptor() }
				);
			return collection;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return (sourceType == typeof(string) || base.CanConvertFrom(context, sourceType));
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo info, object val)
		{
			object result;
			if(val is string)
			{
				result = val;
			}
			else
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
				retval = "";
			}
			else if(destType == typeof(string) && val is string)
			{
				retval = val;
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
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ArrayList list = new ArrayList();
			// Each source sits in its own try block, so a failure reading the cache is logged and
			// the search-path entries are still offered, and vice versa.
			try
			{
				// Values
				foreach(string k in _container.GetKeyList())
				{
					list.Add(k);
				}
			}
			catch(Exception e) { Logger.LogError(this, "GetStandardValues", "(1)", e); }

			try
			{
				// Search path entries
				foreach(string s in _container.SearchPath.GetFullList())
				{
					// Entries for which Get returns an image are skipped, which keeps a cached
					// image from appearing twice in the list.
					if(_container.Get(s) == null)
					{ // only not cached images, cached images are included in (1) 
						list.Add(s);
					}
				}
			}
			catch(Exception e) { Logger.LogError(this, "GetStandardValues", "(2)", e); }
			return new StandardValuesCollection( list );
		} 
  	}

	class SearchPathDescriptor : PropertyDescriptor
	{
		public SearchPathDescriptor() : base("SearchPath", null)
		{
		}

		public override bool IsReadOnly
		{
			get { return true; }
		}

		public override Type ComponentType
		{
			get { return typeof(ImageContainer); }
		}

		public override Type PropertyType
		{
			get { return typeof(SearchPath); }
		}

		public override TypeConverter Converter
		{
			get { return new ExpandableObjectConverter(); }
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override void ResetValue(object component)
		{
		}

		public override object GetValue(object component)
		{
			return ImageContainer.Instance.SearchPath;
		}

		/// <summary>
		/// Ignores writes, consistent with IsReadOnly returning true.
		/// </summary>
		public override void SetValue(object c, object v)
		{
		}
	}
}
