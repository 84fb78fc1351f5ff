/*
 * Exposes the entries of a DrawContext as property-grid rows and nests dotted keys into expandable
 * groups. GetProperties walks dc.Elements and passes each key to LookupRec, which splits it at the
 * first dot. A key without a dot becomes a DcEntryDescriptor that reads and writes that entry.
 * Otherwise the prefix finds or creates a DcCollDescriptor and the rest of the key recurses into
 * its Children. When the grid expands a group, the shared DcCollConverter returns those children.
 * For example, "Line.Pen" and "Line.Width" produce one "Line" group with two rows.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace Drareno.Drawing.Design {
	/// <summary>
	/// Converter for ExpandableDrawContext
	/// </summary>
	public class DrawContextConverter : ExpandableObjectConverter {
		/// <summary>
		/// CTor.
		/// </summary>
		public DrawContextConverter(){
		}

		public override bool GetPropertiesSupported(
		ITypeDescriptorContext context) {
			return true;
		}
		public override PropertyDescriptorCollection GetProperties(
		ITypeDescriptorContext context,
		object val,
		Attribute[] attributes) {
			// val must be a DrawContext, because Elements is read without a check.
			DrawContext dc = val as DrawContext;

			ArrayList pds = new ArrayList();
			foreach (DictionaryEntry d in dc.Elements) {
				LookupRec(pds, d.Key as string, d, dc);
			}
			{
				PropertyDescriptor[] arr = new PropertyDescriptor[pds.Count];
				pds.CopyTo(arr, 0);
				return new PropertyDescriptorCollection(arr);
			}
		}

		//
		// Return property descriptors for dotted key.
		//
		private void LookupRec(ArrayList list,
			string key, 
			DictionaryEntry entry, 
			DrawContext dc) {
				// For "A.B.C", i is 1, so group A is found or created and "B.C" recurses into
				// A.Children. That creates group B and finally a leaf named "C". The leaf keeps
				// the whole entry, so it still writes back under the full key.
				int i = key.IndexOf('.');
				if (i < 0) {
					list.Add(new DcEntryDescriptor(key, entry, dc));
				} else {
					string entryKey = key.Substring(0, i);
					string deeper = key.Substring(i + 1);
					DcCollDescriptor dp = Lookup(list, entryKey);
					LookupRec(dp.Children, deeper, entry, dc);
				}
		}
		/// <summary>
		/// A linear search that matches groups only. A leaf with the same name is not reused, so a
		/// leaf and a group can share a name side by side.
		/// </summary>
		private DcCollDescriptor Lookup(ArrayList list, string key) {
			foreach (PropertyDescriptor pdc in list) {
				DcCollDescriptor x = pdc as DcCollDescriptor;
				if (x != null && x.Key == key) {
					return x;
				}
			}
			DcCollDescriptor dp = new DcCollDescriptor(key);
			list.Add(dp);
			return dp;
		}
	}

	//
	// Describe Entry in DrawContext.Elements
	//
	internal class DcEntryDescriptor : PropertyDescriptor {
		// state
		string              key;
		/// <summary>
		/// DictionaryEntry is a struct, so this is a private copy. SetValue and ResetValue update
		/// both the DrawContext, through its indexer, and this copy, which GetValue reads.
		/// </summary>
		DictionaryEntry		entry;
		DrawContext			context;
		bool				readOnly;
		/// <summary>
		/// The value at construction time, which ResetValue restores.
		/// </summary>
		object              oldValue;

		public DcEntryDescriptor(string k, DictionaryEntry e, DrawContext dc) 
			: base(k, null) {
				key = k;
				entry = e;
				oldValue = entry.Value;
				context = dc;
				// Read-only status is taken once, when the descriptor is built.
				readOnly = dc.IsReadOnly(entry.Key as string);
		}

		//
		// Changing external pen
		//
		public override bool IsReadOnly {
			get {
				return readOnly;
			}
		}
		//
		// instance the value comes from
		//
		public override Type ComponentType {
			get {
				return typeof(DrawContext);
			}
		}
		public override Type PropertyType {
			get {
				// The row's type is the runtime type of the current value.
				return entry.Value.GetType();
			}
		}

		public override TypeConverter Converter {
			get {
				object val = entry.Value;
				// The converter is chosen from the value's runtime type, and any other type falls
				// back to the base converter.
				if (val is System.Drawing.Color) {
					return new ColorConverter();
				} else if (val is System.Drawing.Brush) {
					return new BrushConverterStd();
				} else if (val is System.Drawing.Pen) {
					return new PenConverterStd();
				} else if (val is PointF) {
					return new ExpandableObjectConverter();
				} else {
					return base.Converter;
				}
			}
		}

		//
		// defaults
		//
		public override bool ShouldSerializeValue(object component) {
			// nothing here is persisted
			return false;
		}
		public override bool CanResetValue(object component) {
			return true;
		}
		public override void ResetValue(object component) {
			// Restores the captured value in both the context and the local copy.
			entry.Value = context[entry.Key as string] = oldValue;
		}

		public override object GetValue(object component) {
			if (entry.Value is DrawContext.Evaluator) {
				// An Evaluator is called, and its result is shown instead of the delegate itself.
				return ((DrawContext.Evaluator)entry.Value)();
			} else {
				return entry.Value;
			}
		}
		public override void SetValue( object component, object val ) {
			entry.Value = context[entry.Key as string] = val;
		}
	}

	/// <summary>
	/// A group row for one dotted-key prefix. It is read-only and shows "" as its value, and its
	/// children are reached only through DcCollConverter.
	/// </summary>
	internal class DcCollDescriptor : PropertyDescriptor {
		// public
		internal string	Key;
		internal	ArrayList		Children = new ArrayList();

		public DcCollDescriptor(string k) : base(k, null)
		{
			Key = k;
		}

		#region PropertyDescriptor overrides
		public override bool IsReadOnly {
			get {
				return true;
			}
		}
		//
		// instance the value comes from
		//
		public override Type ComponentType {
			get {
				return typeof(DrawContext);
			}
		}
		public override Type PropertyType {
			get {
				return typeof(object);
			}
		}
		public override TypeConverter Converter {
			get {
				return DcCollConverter.Instance;
			}
		}

		//
		// defaults
		//
		public override bool ShouldSerializeValue(object component) {
			// nothing here is persisted
			return false;
		}
		public override bool CanResetValue(object component) {
			return true;
		}
		public override void ResetValue(object component) {
		}

		public override object GetValue(object component) {
			return "";
		}
		public override void SetValue( object component, object v ) {
		}
		#endregion
	}

	internal class DcCollConverter : ExpandableObjectConverter {
		private DcCollConverter(){
		}

		#region TypeConverter overrides
		public override bool GetPropertiesSupported(
		ITypeDescriptorContext context) {
			return true;
		}
		public override PropertyDescriptorCollection GetProperties(
		ITypeDescriptorContext context,
		object val,
		Attribute[] attributes) {
			// context.PropertyDescriptor is the group row being expanded, and its Children are the
			// rows beneath it.
			DcCollDescriptor pd =
				context.PropertyDescriptor as DcCollDescriptor;
			if (pd != null) {
				PropertyDescriptor[] arr = 
					new PropertyDescriptor[pd.Children.Count];
				pd.Children.CopyTo(arr, 0);
				return new PropertyDescriptorCollection(arr);
			} else {
				// Not my job, confusion?
				return base.GetProperties(context, val, attributes);
			}
		}
		#endregion
		/// <summary>
		/// One shared instance, since the private constructor blocks others and the converter holds
		/// no state.
		/// </summary>
		internal static DcCollConverter Instance = new DcCollConverter();
	}

}
