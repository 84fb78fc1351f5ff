using System;
using System.Collections;

using Drareno.Collections;
using Drareno.Util;
using Math = Drareno.Util.Math;

namespace Drareno.Plotting
{
    /// <summary>
    /// Collection of legends within a plot window.
    /// </summary>
    public class LegendCollection : ListBase, IList
    {
        /// <summary>
        /// Create a new collection of legend children.
        /// </summary>
        public LegendCollection()
        {
        }

        #region properties

        /// <summary>
        /// Item access by index.
        /// </summary>
        public Legend this[int index]
        {
            get
            {
                return _list[index] as Legend;
            }
            set
            {
                // The replacement is stored without a null or duplicate check, unlike Add and
                // Insert.
                _list[index] = value;
                FireChangedEvent(CollectionOpCode.Replace, index);
            }
        }

        /// <summary>
        /// Item access by logical key.
        /// </summary>
        /// <remarks>
        /// The logical key of a legend is its Y-position within the plot window.
        /// It is not identical with the index within the window's list.
        /// </remarks>
        public Legend this[float key]
        {
            get
            {
                // The key is compared with a tolerance, so a position that differs only by
                // rounding still finds its legend; the first match in list order wins.
                int indx = IndexOf(key);
                if (indx < 0)
                    return null;
                else
                    return _list[indx] as Legend;
            }
        }

        #endregion properties

        #region public methods

        /// <summary>
        /// Add the legend to the tail of the list.
        /// </summary>
        /// <param name="child">The new legend.</param>
        /// <returns>The new legend's index.</returns>
        public int Add(Legend child)
        {
            // Null and duplicates are rejected with -1 and raise no change event, so a legend
            // appears at most once through this path.
            if (child != null && !_list.Contains(child))
            {
                int indx = _list.Add(child);
                FireChangedEvent(CollectionOpCode.Insert, child);
                return indx;
            }
            return -1;
        }

        /// <summary>
        /// Returns whether listing contains the legend.
        /// </summary>
        /// <param name="child">The searched legend.</param>
        /// <returns>True if legend is found in list, false otherwise.</returns>
        public bool Contains(Legend child)
        {
            if (child == null)
                return false;
            else
                return _list.Contains(child);
        }

        /// <summary>
        /// Returns whether listing contains a legend for the y-position.
        /// </summary>
        /// <param name="pos">The searched legend's Y-position.</param>
        /// <returns>True if the Y-position can be found, false otherwise.</returns>
        public bool Contains(float pos)
        {
            // A position with no legend yields null from the indexer, and Contains(null) is false.
            return Contains(this[pos]);
        }

        /// <summary>
        /// Insert legend at specified index.
        /// </summary>
        /// <param name="index">The location of the new legend.</param>
        /// <param name="child">The new legend.</param>
        public void Insert(int index, Legend child)
        {
            // Insert skips only null; it does not check for duplicates the way Add does.
            if (child != null)
            {
                _list.Insert(index, child);
                FireChangedEvent(CollectionOpCode.Insert, child);
            }
        }

        /// <summary>
        /// Remove legend from the list.
        /// </summary>
        /// <param name="child">The legend to be removed.</param>
        public void Remove(Legend child)
        {
            // The event fires only when the legend was actually present and removed.
            if (child != null && _list.Contains(child))
            {
                _list.Remove(child);
                FireChangedEvent(CollectionOpCode.Remove, child);
            }
        }

        /// <summary>
        ///  Remove legend from the collection by its y-position.
        /// </summary>
        /// <param name="key">The legend's y-position.</param>
        public void Remove(float key)
        {
            // An unknown position resolves to null, which makes this call do nothing.
            Remove(this[key]);
        }

        /// <summary>
        /// Find legend's index in list.
        /// </summary>
        /// <param name="child">The searched legend.</param>
        /// <returns>The index specifying the position of the legend in the window's list.</returns>
        public int IndexOf(Legend child)
        {
            if (child == null)
                return -1;
            return _list.IndexOf(child);
        }

        /// <summary>
        /// Find legend's index in list by its y-position.
        /// </summary>
        /// <param name="key">The legend's Y-position.</param>
        /// <returns>The index specifying the position of the legend in the window's list.</returns>
        public int IndexOf(float key)
        {
            // Linear scan in list order; every element is expected to be a Legend, because a
            // non-legend entry would be null here and fail on Position.
            for (int indx = 0; indx < _list.Count; indx++)
            {
                Legend leg = _list[indx] as Legend;
                if (Math.EqualsEps(leg.Position, key))
                {
                    return indx;
                }
            }
            return -1;
        }

        #endregion public methods


        #region IList implementation

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // A value that is not a Legend is stored as null, since the typed setter does not
                // reject null.
                this[index] = value as Legend;
            }
        }

        int IList.Add(object obj)
        {
            // Non-legend objects become null and are rejected, so the interface returns -1 for
            // them.
            return Add(obj as Legend);
        }

        bool IList.Contains(object obj)
        {
            return Contains(obj as Legend);
        }

        int IList.IndexOf(object obj)
        {
            return IndexOf(obj as Legend);
        }

        void IList.Insert(int index, object obj)
        {
            Insert(index, obj as Legend);
        }

        void IList.Remove(object obj)
        {
            Remove(obj as Legend);
        }

        #endregion IList implementation
    }
}
