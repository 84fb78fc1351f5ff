/*
 * Collection of TableItem values whose indexer, unlike the row and column ones, can also set.
 */
using System.Collections;

namespace Drareno.Collections 
{
	public interface ITableItemCollection : ICollection
	{
		TableItem this[int i] { get; set; }
	}
}
