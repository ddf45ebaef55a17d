/*
 * Keeps a list of areas ordered by start position and notifies listeners through ItemsChanged when
 * items are added, inserted, removed or cleared. The hiding methods take effect only when called
 * through this class or a subclass. Calls made through a List<T> or IList<T> reference reach the
 * base methods, which neither sort nor raise the event. The L parameter lets Clone build a copy of
 * the concrete list type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Specialized list in order to store and sort area objects.
    /// </summary>
    /// <typeparam name="T">Specialized area object.</typeparam>
    /// <typeparam name="L">Specialized list object.</typeparam>
    public class BaseAreaList<T, L> : List<T>, ICloneable
        where T : BaseArea, new()
        where L : BaseAreaList<T, L>, new()
    {
        // Property Fields
        private EventHandler<GenericEventArgs<T>> ItemsChangedE;
        
        /// <summary>
        /// Sorts the whole list after every add, using T's CompareTo, so items stay ordered by
        /// Start.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            base.Sort();
            this.RaiseItemsChanged(item);
        }

        /// <summary>
        /// Keeps the item at the given index without sorting.
        /// </summary>
        public new void Insert(int index, T item)
        {
            base.Insert(index, item);
            this.RaiseItemsChanged(item);
        }

        public new void Clear()
        {
            base.Clear();
            this.RaiseItemsChanged();
        }

        public new void RemoveAt(int index)
        {
            T area = this[index];

            base.RemoveAt(index);
            this.RaiseItemsChanged(area);
        }

        /// <summary>
        /// Raises ItemsChanged even when the item was not in the list, because the result of
        /// base.Remove is not checked.
        /// </summary>
        public new void Remove(T item)
        {
            base.Remove(item);
            this.RaiseItemsChanged(item);
        }

        public void RaiseItemsChanged()
        {
            if (this.ItemsChangedE != null)
                ItemsChangedE(this, new GenericEventArgs<T>());
        }

        public void RaiseItemsChanged(T item)
        {
            if (this.ItemsChangedE != null)
                ItemsChangedE(this, new GenericEventArgs<T>(item));
        }

        public event EventHandler<GenericEventArgs<T>> ItemsChanged
        {
            add { this.ItemsChangedE = (EventHandler<GenericEventArgs<T>>)Delegate.Combine(this.ItemsChangedE, value); }
            remove { this.ItemsChangedE = (EventHandler<GenericEventArgs<T>>)Delegate.Remove(this.ItemsChangedE, value); }
        }

        public object Clone()
        {
            // The copy starts with no ItemsChanged subscribers, and each element in it is a clone.
            L list = new L();

            foreach(T element in this)
            {
                list.Add((T)element.Clone());
            }
            return list;
        }

        public void RemoveEmptyAreas()
        {
            // Walks backward so that a removal does not shift items not yet visited. Each removal
            // goes through RemoveAt and raises ItemsChanged once.
            for(int i = this.Count -1; i >= 0;i--)
            {
                T area = this[i];
                if (area.StartTime == area.EndTime)
                {
                    this.RemoveAt(i);
                }
            }
        }

        public List<object> GetObjectList()
        {
            List<object> result = new List<object>();
            foreach (T item in this)
            {
                result.Add(item);
            }
            return result;
        }
    }
}
