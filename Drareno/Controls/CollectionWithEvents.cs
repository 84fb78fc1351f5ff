using System;
using System.Collections;

namespace Drareno.Controls
{
	/// <summary>
	/// Handler of a change of a CollectionWithEvents at an index.
	/// </summary>
	public delegate void CollectionChange(int index, object value);

	/// <summary>
	/// Handler of the clearing of a CollectionWithEvents.
	/// </summary>
	public delegate void CollectionClear();

	/// <summary>
	/// A collection that tells its owner of every item put in or taken out (replacement of the
	/// Magic library's collection base).
	/// </summary>
	public class CollectionWithEvents : CollectionBase
	{
		public event CollectionClear Cleared;
		public event CollectionChange Inserted;
		public event CollectionChange Removed;

		protected override void OnClearComplete()
		{
			if (Cleared != null)
				Cleared();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (Inserted != null)
				Inserted(index, value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (Removed != null)
				Removed(index, value);
		}
	}
}
