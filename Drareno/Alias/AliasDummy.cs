/*
 * A minimal IAlias implementation holding an identifier and a key as plain strings, settable
 * through the constructors or the properties; ToString renders them as "name: <key>", for example
 * "Pen: <k1>".
 */
using System.ComponentModel;

namespace Drareno.Alias
{
	/// <summary>
	/// Summary description for AliasDummy.
	/// </summary>
	public class AliasDummy : IAlias
	{
		protected string	_name;
		protected string	_key;

		public AliasDummy()
		{
		}

		public AliasDummy(string name)
		{
			_name = name;
		}

		public AliasDummy(string name, string key)
		{
			_name = name;
			_key = key;
		}

		[ReadOnly(true)]
		public string AliasId
		{
			get 
			{ 
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		[ReadOnly(true)]
		public string AliasKey
		{
			get 
			{ 
				return _key;
			}
			set
			{
				_key = value;
			}
		}

		public override string ToString()
		{
			return _name + ": <" + _key + ">";
		}
	}
}
