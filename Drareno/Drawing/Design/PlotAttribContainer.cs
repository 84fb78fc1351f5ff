/*
 * Turns integer keys of a ContainerBase into readable "key: description" strings for property
 * grids, and parses such strings back to keys. The base converter looks each key up in the
 * container and leaves the wording to FormatEntry. Subclasses pick the container and whether only
 * positive or only negative keys are offered.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Text;

using Drareno.Collections;
using Drareno.Drawing.Design;
using Drareno.Services;
using Drareno.Services.Drawing;
using Drareno.Services.Serial;
using Drareno.Util;
using Drareno.Xml;


namespace Drareno.Drawing.Design {
	public abstract class IntContainerConverter : Int32Converter {
		private ContainerBase _container;
		private FilterMode _filter;

		public IntContainerConverter(Services.Drawing.IEnvService c) : this(c,FilterMode.None) {}
		public IntContainerConverter(Services.Drawing.IEnvService c, FilterMode f) {
			_container = c as ContainerBase;
			_filter = f;
		}
		/// <summary>
		/// A string such as "16: TrArrow; w=10" is parsed back to 16. Any other value type goes to
		/// Int32Converter.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo info,object val) {
			object ret;
			string s = val as string;
			if (s != null) ret = ParseShape(s);
			else ret = base.ConvertFrom(context,info,val);
			return ret;
		}

		public override object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo info,
			object val, Type destType) {
			object ret = null;
			// A null value shows as an empty string. An int bound for a string is looked up in the
			// container and formatted with its entry.
			if (val==null) ret = "";
			else if (val is int && destType == typeof(string)) {
				int id = (int) val;
				object o = _container.GetValue(id);
				ret = FormatEntry(id,o);
			} else ret = base.ConvertTo(context, info, val, destType);
			return ret;
		}

		// strip off the preceding int
		private int ParseShape(string s) {
			// Text without a colon is parsed whole. Non-numeric text before the colon makes
			// int.Parse throw FormatException.
			int idx = s.IndexOf(':');
			return int.Parse(idx < 0 ? s : s.Substring(0,idx));
		}


		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true;}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			ArrayList al = new ArrayList();
			// Key 0 always comes first as undefined, and the loop skips key 0 so it is not listed
			// twice. With keys -2, 0 and 3 and the Positive filter, the list is "0: undefined"
			// followed by the entry for 3.
			al.Add("0: undefined");
			foreach (int i in _container.GetKeyList()) {
				if (i != 0) {
					if (_filter == FilterMode.Negative && i > 0) continue;
					if (_filter == FilterMode.Positive && i < 0) continue;
					al.Add(FormatEntry(i,_container.GetValue(i)));
				}
			}
			return new TypeConverter.StandardValuesCollection(al);
		}
		protected abstract string FormatEntry(int index, object elt);
	} // END class IntContainerConverter


	public class MarkerConverter : IntContainerConverter {
		public MarkerConverter() : base(MarkerContainer.Instance) {}
		/// <summary>
		/// Writes the key and a colon, then the marker id, width, height and pen name (or null),
		/// separated by semicolons. "; filled" is appended for filled markers, and any element that
		/// is not a DMarkerShape is written as "N: undefined".
		/// </summary>
		protected override string FormatEntry(int index, object elt) {
			StringBuilder sb = new StringBuilder();
			sb.Append(index);
			sb.Append(": ");
			DMarkerShape m = elt as DMarkerShape;
			if (m != null) {
				sb.Append(m.MarkerId); sb.Append("; w=");
				sb.Append(Drareno.Util.Strings.Format(m.Width)); sb.Append("; h=");
				sb.Append(Drareno.Util.Strings.Format(m.Height)); sb.Append("; pen=");
				if (m.Pen != null) sb.Append(PenContainer.Instance.ToName(m.Pen));
				else sb.Append("null");
				if (m.Filled) sb.Append("; filled");
			} else sb.Append("undefined");

			return sb.ToString();
		}
	} // END class MarkerConverter

	public abstract class PlotAttribConverterBase : IntContainerConverter {
		public PlotAttribConverterBase(FilterMode f) : base(PlotAttribContainer.Instance,f) {}

		protected override string FormatEntry(int index, object elt) {
			StringBuilder sb = new StringBuilder();
			sb.Append(index);
			sb.Append(": ");
			PlotAttrib a = elt as PlotAttrib;
			if (a != null) {
				sb.Append("id="); sb.Append(a.Id);
				sb.Append("; peak="); sb.Append(a.Peak);
				sb.Append("; pen="); 
				if (a.Pen != null) sb.Append(PenContainer.Instance.ToName(a.Pen));
				else sb.Append("null");
			} else sb.Append("undefined");

			return sb.ToString();
		}

	} // END abstract class PlotAttribConverterBase
	/// <summary>
	/// Offers only positive keys, while BadPlotAttribConverter below offers only negative ones;
	/// both also list the 0 entry.
	/// </summary>
	public class PlotAttribConverter : PlotAttribConverterBase {
		public PlotAttribConverter() : base(FilterMode.Positive) {}
	} // END class PlotAttribConverter
	public class BadPlotAttribConverter : PlotAttribConverterBase {
		public BadPlotAttribConverter() : base(FilterMode.Negative) {}
	}

} // END namespace
