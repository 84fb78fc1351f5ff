using System.ComponentModel;

namespace Drareno.Alias
{
	/// <summary>
	/// This class stores keyed configuration entries.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AliasEntry
	{
		private string _key = null;
		private object _value = null;

		public AliasEntry()
		{
		}

		/// <summary>
		/// The key should match an AliasKey in the tree, or merging logs a warning and skips the
		/// entry.
		/// </summary>
		public AliasEntry(string key, object val)
		{
			_key = key;
			_value = val;
		}

		[ReadOnly(true)]
		public string AliasKey
		{
			get { return _key; }
			set { _key = value; }
		}

		/// <summary>
		/// Configuration configurable item.
		/// </summary>
		/// <value> Its value can be any object. 
		/// <para>
		/// NOTE: Property grid supports a limited 
		/// set of value types. See PropertyGrid documentation 
		/// for implicit expanding grid nodes.
		/// </para>
		/// </value>
		[ReadOnly(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public object AliasValue
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Gives &lt;key&gt; := "value"; null parts show as empty text.
		/// </summary>
		public override string ToString()
		{
			return "<" + _key + "> := \"" + _value + "\"";
		}

	}
}
