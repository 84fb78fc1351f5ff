/*
 * Read-only, index-based access to Column items on top of a non-generic collection.
 */
using System.Collections;

namespace Drareno.Collections 
{

	public interface IColumnCollection : ICollection
	{
		Column this[int i] { get; }
	}
}
