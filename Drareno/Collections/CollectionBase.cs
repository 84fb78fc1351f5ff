/*
 * Shared base for collections that announce changes. Subclasses provide the storage through List,
 * the enumerator and ClearList. The base derives Count, CopyTo and ToString from List and raises
 * Changed with a CollectionEventArgs naming the operation and the affected item. SyncRoot is the
 * collection itself, the same object the synchronized event accessors lock.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.CompilerServices;

namespace Drareno.Collections
{
	public class CollectionEventArgs : EventArgs
	{
		private CollectionOpCode _tag;
		private object _item;

		public CollectionEventArgs(CollectionOpCode tag, object item) : base()
		{
			_tag = tag;
			_item = item;
		}     

		public CollectionOpCode Tag
		{
			get { return _tag; }
		}

		public object Item
		{
			get { return _item; }
		}

		public override string ToString()
		{
			return "[tag=" + _tag + ", item=" + _item + "]";
		}

	} // CollectionEventArgs

	/// <summary>
	/// Summary description for CollectionBase.
	/// </summary>
	public abstract class CollectionBase : ICollection
	{
		/// <summary>
		/// This event is fired after one of the child elements is changed.
		/// </summary>
		public event CollectionEvent Changed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_changed += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_changed -= value;
			}
		}
		private CollectionEvent _changed;

		protected abstract ICollection List { get; }
		public abstract IEnumerator GetEnumerator();
		protected abstract void ClearList();

		public static readonly int DefaultCapacity = 16;

		public CollectionBase() : base()
		{
		}

		public virtual int Count
		{
			get{ return List.Count; }
		}

		public bool IsSynchronized
		{
			get { return List.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return this; }
		}

		public void Clear()
		{
			// Clearing an already empty collection raises no Cleared event.
			if(List.Count > 0)
			{
				ClearList();
				FireChangedEvent(CollectionOpCode.Cleared, null);
			}
		}

		protected void FireChangedEvent(CollectionOpCode tag, object item)
		{
			// Handlers receive this collection as sender; with no subscribers, no event arguments
			// are created.
			if(_changed != null)
				_changed(this, new CollectionEventArgs(tag, item));
		}

		public void CopyTo(Array array, int index)
		{
			List.CopyTo(array, index);
		}

		public override string ToString()
		{
			return ToString(' ');
		}

		public virtual string ToString(char sep)
		{
			StringBuilder builder = new StringBuilder();
			bool first = true;
			foreach(object child in List)
			{
				// A separator goes before every item but the first: items a, b, c with sep ' '
				// give "a, b, c".
				if(!first)
				{
					builder.Append(",");
					builder.Append(sep);
				}
				first = false;
				builder.Append(child);
			}
			return builder.ToString();
		}

	}
}
