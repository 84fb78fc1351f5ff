/*
 * Gives an object a read-only id and a settable key; collection aliases add their elements, and
 * leaf aliases add a settable value.
 */
using System.Collections;

namespace Drareno.Alias
{
	public interface IAlias
	{
		string AliasId   { get; }
		string AliasKey  { get; set; }
	}

	public interface IAliasCollection: IAlias
	{
		ICollection AliasElements { get; }
	}

	public interface IAliasLeaf: IAlias
	{
		object AliasValue  { get; set; }
	}
}
