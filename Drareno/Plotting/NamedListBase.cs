/*
 * Provides a sorted, name-keyed list for plot collections, with a current selection and change
 * notification. Constructing it with a plot wires the plot's OnCollectionChanged handler to the
 * Changed event, so Remove and the subclasses' add and clear operations reach the plot. The
 * explicit IDictionary members and Set write the list directly and raise no event.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.Text; 

using Drareno.Collections;
using Drareno.Util;
using Drareno.Drawing;

namespace Drareno.Plotting 
{
	#region class NamedListBase
	public abstract class NamedListBase: SortedListBase, IDictionary {
    private Plot _plot;
    private string _current; // if null grab first curve
    #region construction
    public NamedListBase() {}
    public NamedListBase(Plot plot) {
      _plot = plot;
      Changed += new CollectionEvent(_plot.OnCollectionChanged);
    }
    public NamedListBase(IComparer c): base(c) {
    }
    #endregion

    protected Plot Plot {
      get { return _plot; }
    }

    /// <summary>
    /// A current key whose entry has gone is dropped, and the first key in sorted order becomes
    /// current; the result is null only when the list is empty.
    /// </summary>
    internal string Name {
      get {
        if (_current!=null && _list[_current]==null) {
          _current = null;
        }
        if (_current==null) {
          if (_list.Count>0) {
            _current = _list.GetKey(0) as string;
          }
        }
        return _current;
      }
      set {
        _current = value;
      }
    }
    internal object Value {
      get {
        string name=Name;
        if (name==null) {
          return null;
        }
        return _list[name];
      }
      // Selects the key that holds this value; a value not in the list leaves the selection
      // unchanged.
      set {
        int i=_list.IndexOfValue(value);
        if (i>=0) {
          Name = ((string) _list.GetKey(i));
        }
      }
    }

    public bool Contains(string name) {
      if (name==null) {
        return false;
      }
      return _list.Contains(name);
    }
    /// <summary>
    /// Raises the Remove event with the removed object only when the name was present.
    /// </summary>
    public bool Remove(string name) {
      object previous=_list[name];
      if (previous!=null) {
        _list.Remove(name);
        FireChangedEvent(CollectionOpCode.Remove, previous);
        return true;
      }
      return false;
    }
    /// <summary>
    /// Replaces all entries with those of copy under the same keys, raising no change event.
    /// </summary>
    internal void Set(NamedListBase copy) {
      _list.Clear();
      // set map
      foreach (string name in copy._list.Keys) {
        _list.Add(name, copy._list[name]);
      }
    }
    public override string ToString() {
      StringBuilder sb=new StringBuilder();
      sb.Append("{ ");
      bool first=true;
      foreach (string name in _list.Keys) {
        if (!first) {
          sb.Append(", ");
        }
        sb.Append(name);
        first = false;
      }
      sb.Append(" }");
      return sb.ToString();
    }
    #region IDictionary
    object IDictionary.this[object key] {
      get {
        return _list[key];
      }
      set {
        _list[key] = value;
      }
    }
    void IDictionary.Remove(object key) {
      _list.Remove(key);
    }
    bool IDictionary.Contains(object key) {
      return _list.Contains(key);
    }
    void IDictionary.Add(object key, object val) {
      _list.Add(key, val);
    }
    IDictionaryEnumerator IDictionary.GetEnumerator() {
      return _list.GetEnumerator();
    }
    ICollection IDictionary.Keys {
      get {
        return Keys;
      }
    }
    ICollection IDictionary.Values {
      get {
        return Values;
      }
    }
    #endregion

    public abstract object  Add(string name);
  }

	#endregion
}
