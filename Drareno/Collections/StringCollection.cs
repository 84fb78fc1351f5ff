/*
 * A list of unique, non-null strings whose membership tests compare exactly or, when IgnoreCase is
 * set, by lower-cased text. Add, Insert and the indexer refuse null and duplicates, and Remove
 * deletes the stored spelling found by Lookup. Each change raises the inherited Changed event. The
 * IList members forward to the string overloads, so non-string arguments become null and are
 * ignored.
 */
using System;
using System.Collections;

namespace Drareno.Collections
{
	/// <summary>
	/// Summary description for StringCollection.
	/// </summary>
	public class StringCollection : ListBase, IList
	{
		public string this[int i]
		{
			get 
			{ 
				return _list[i] as string; 
			}
			set 
			{ 
				// A value already present anywhere, even in slot i itself, leaves the slot
				// unchanged; a successful replacement is reported as ItemAdded.
				if(value != null && !Contains(value))
				{
					_list[i] = value;
					FireChangedEvent(CollectionOpCode.ItemAdded, value);
				}
			}
		}


		public bool IgnoreCase
		{
			get { return _ignoreCase; }
			set { _ignoreCase = value; }
		}
		private bool _ignoreCase;


		public StringCollection() : base()
		{
			_ignoreCase = false;
		}

		public StringCollection(bool ignore) : base()
		{
			_ignoreCase = ignore;
		}

		/// <summary>
		/// The base constructor copies the array entries as given, without the null and duplicate
		/// checks that Add applies.
		/// </summary>
		public StringCollection(string[] val) : base(val)
		{
			_ignoreCase = false;
		}

		public StringCollection(string[] val, bool ignore) : base(val)
		{
			_ignoreCase = ignore;
		}

		public void Prepend(string s)
		{
			if(s != null)
			{
				// Removing first moves an existing string instead of rejecting it: with items a,
				// b, Prepend("b") gives b, a.
				if(Contains(s)) Remove(s);
				Insert(0, s);
			}
		}

		public void Append(string s)
		{
			if(s != null)
			{
				if(Contains(s)) Remove(s);
				Add(s);
			}
		}

		public int Add(string s)
		{
			int index = -1;
			// Returns -1 for null or a duplicate, otherwise the new index.
			if(s != null && !Contains(s))
			{
				index = _list.Add(s);
				FireChangedEvent(CollectionOpCode.ItemAdded, s);
			}
			return index;
		}

		public bool Contains(string s)
		{
			return Contains(s, _ignoreCase);
		}

		public bool ContainsIgnoreCase(string s)
		{
			return Contains(s, true);
		}

		public bool Contains(string s, bool ignore)
		{
			return (s != null && Lookup(s, ignore) != null);
		}

		private string Lookup(string s, bool ignore)
		{
			if(s != null)
			{
				if(ignore)
				{ // compare ignoring case
					// With IgnoreCase on and item "Foo", Lookup("FOO") lowers both sides and
					// returns "Foo", the stored spelling that Remove then deletes.
					s = s.ToLower();
					foreach(string child in this)
					{
						if( child.ToLower() == s )
						{
							return child;
						}
					}
				}
				else
				{
					if( !_list.Contains(s))
					{
						return null;
					}
					return s;
				}
			}
			return null;
		}

		public int IndexOf(string s)
		{
			if(s != null)
			{
				if(_ignoreCase)
				{ // compare ignoring case
					s = s.ToLower();
					int i = 0;
					foreach(string child in this)
					{
						if( child.ToLower() == s )
						{
							return i;
						}
						i++;
					}
				}
				else
				{ 
					return _list.IndexOf(s);
				}
			}
			return -1;
		}

		public void Insert(int index, string s)
		{
			if(s != null && index >= 0 && index <= _list.Count)
			{
				if(!Contains(s))
				{
					_list.Insert(index, s);
					FireChangedEvent(CollectionOpCode.ItemAdded, s);
				}
			}
		}

		public void Remove(string s)
		{
			string child = Lookup(s, _ignoreCase);
			if(child != null)
			{
				_list.Remove(child);
				FireChangedEvent(CollectionOpCode.ItemRemoved, s);
			}
		}

		public override string ToString()
		{
			return "[StringCollection] " +base.ToString();
		}

		object IList.this[int i]
		{
			get { return this[i]; }
			set { this[i] = value as string; }
		}

		int IList.Add(object val)
		{
			return Add(val as string);
		}

		bool IList.Contains(object val)
		{
			return Contains(val as string);
		}

		int IList.IndexOf(object val)
		{
			return IndexOf(val as string);
		}

		void IList.Insert(int index, object val)
		{
			Insert(index, val as string);
		}

		void IList.Remove(object val)
		{
			Remove(val as string);
		}
	}
}
