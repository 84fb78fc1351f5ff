/*
 * Same shape as the column collection, but its indexer yields Row items, read-only.
 */
using System.Collections;

namespace Drareno.Collections 
{

	public interface IRowCollection : ICollection
	{
		Row this[int i] { get; }
	}
}
