/*
 * Backs CollectionBase with an ArrayList, supplying its storage, enumerator and clearing, and adds
 * index-based removal that raises ItemRemoved with the removed object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Drareno.Collections
{
	/// <summary>
	/// Abstract class ListBase, useful for maintaining arrays.
	/// </summary>
	public abstract class ListBase : CollectionBase
	{
		protected ArrayList _list;

		public ListBase() : base()
		{
			_list = new ArrayList(); 
		}

		public ListBase(int capacity) : base()
		{
			_list = new ArrayList(capacity); 
		}

		public ListBase(object[] val) : base()
		{
			_list = new ArrayList(val.Length); 
			_list.AddRange(val);
		}

		public virtual bool IsFixedSize
		{
			get{ return false; }
		}

		public virtual bool IsReadOnly
		{
			get{ return false; }
		}

		protected override ICollection List
		{
			get { return _list; }
		}

		public override IEnumerator GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		protected override void ClearList()
		{
			_list.Clear();
		}

		public virtual void RemoveAt(int index)
		{
			// An index outside 0..Count-1 is ignored without throwing.
			if(index >= 0 && index < _list.Count)
			{
				object old;
				// Locks the same object used as SyncRoot, so the read, the removal and the event
				// happen as one step for code that also locks it.
				lock(this)
				{
					old = _list[index];
					_list.RemoveAt(index);
					FireChangedEvent(CollectionOpCode.ItemRemoved, old);
				}
			}
		}
	}
}
