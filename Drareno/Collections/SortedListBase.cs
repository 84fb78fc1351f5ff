/*
 * Backs CollectionBase with a SortedList store, kept in key order by the default comparer or a
 * supplied one. Enumerating the collection yields only values, because SortedListEnumerator
 * unwraps each DictionaryEntry. Keys, Values and ToString(sep) expose the keys as well.
 */
using System.Collections;

namespace Drareno.Collections
{
	/// <summary>
	/// Summary description for SortedListBase.
	/// </summary>
	public abstract class SortedListBase : CollectionBase
	{
		protected SortedList _list;

		public SortedListBase() : base()
		{
			_list = new SortedList();
		}

		public SortedListBase(int capacity) : base()
		{
			_list = new SortedList(capacity);
		}

		public SortedListBase(IDictionary d) : base()
		{
			_list = new SortedList(d);
		}

		public SortedListBase(IComparer c) : base()
		{
			_list = new SortedList(c);
		}

		protected override ICollection List
		{
			get { return _list; }
		}

		public ICollection Keys
		{
			get { return _list.Keys; }
		}

		public ICollection Values
		{
			get { return _list.Values; }
		}

		public virtual bool IsFixedSize
		{
			get{ return false; }
		}

		public virtual bool IsReadOnly
		{
			get{ return false; }
		}

		protected override void ClearList()
		{
			_list.Clear();
		}

		public override IEnumerator GetEnumerator()
		{
			return new SortedListEnumerator(_list.GetEnumerator());
		}

		public void RemoveAt(int index)
		{
			// The index is a position in key order, and SortedList throws for an index out of
			// range.
			_list.RemoveAt(index);
		}

		public override string ToString(char sep)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			bool first = true;
			// Iterates the SortedList directly rather than this collection's enumerator in order
			// to reach the keys: entries a with 1 and b with 2 give "a: 1, b: 2".
			foreach(DictionaryEntry child in _list)
			{
				if(!first)
				{
					builder.Append(",");
					builder.Append(sep);
				}
				first = false;
				builder.Append(child.Key);
				builder.Append(": ");
				builder.Append(child.Value);
			}
			return builder.ToString();
		}
	}

	/// <summary>
	/// Read-only values enumerator.
	/// </summary>
	public class SortedListEnumerator : IEnumerator
	{
		private IEnumerator _en;

		public SortedListEnumerator(IEnumerator en)
		{
			_en = en;
		}

		public object Current
		{
			// Current casts to DictionaryEntry, so the wrapped enumerator must come from a
			// dictionary.
			get { return ((DictionaryEntry) _en.Current).Value; }
		}

		public bool MoveNext()
		{
			return _en.MoveNext();
		}

		public void Reset()
		{
			_en.Reset();
		}
	}
}
