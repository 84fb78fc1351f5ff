/*
 * Names the four kinds of collection change, with alias spellings that share their values, and the
 * signature of a handler that receives a source and event arguments.
 */
namespace Drareno.Collections
{
	#region CollectionOp

	public enum CollectionOpCode
	{
		ItemAdded = 0,
		ItemRemoved,
		ItemChanged,
		Cleared,
		Add = ItemAdded, Insert = ItemAdded, Remove = ItemRemoved,
		Update = ItemChanged, Replace = ItemChanged, Changed = ItemChanged, Clear = Cleared
	}

	public delegate void CollectionEvent(object source, CollectionEventArgs args);

	#endregion
}
