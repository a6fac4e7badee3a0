/*
 * Keeps items of one reference type in a non-generic ArrayList and exposes them through a typed
 * indexer and Add, while the ICollection members pass straight to that list. Derived classes reach
 * the list through InnerList.
 */
using System;
using System.Collections;
using System.Globalization;

namespace RenleLia
{
    public abstract class Collection<T> : Serializer, ICollection where T : class
    {
        /// <summary>
        /// One instance is shared by every collection; each constructor run sets its date separator
        /// to "/", which affects all code reading this field.
        /// </summary>
        public static CultureInfo Culture = new CultureInfo("en-US");

        private readonly ArrayList _list;

        protected Collection()
        {
            _list = new ArrayList();
            Culture.DateTimeFormat.DateSeparator = "/";
        }

        void ICollection.CopyTo(Array array, int index)
        {
            _list.CopyTo(array, index);
        }

        protected ArrayList InnerList
        {
            get
            {
                return _list;
            }
        }

        bool ICollection.IsSynchronized
        {
            get
            {
                return _list.IsSynchronized;
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return _list.SyncRoot;
            }
        }

        public T this[int index]
        {
            get
            {
                // Items are cast back to T on read, so an object of another type added via
                // InnerList throws InvalidCastException here.
                return (T)_list[index];
            }
            set
            {
                _list[index] = value;
            }
        }

        public int Add(T item)
        {
            // Returns the position the item took, for example 0 for the first add.
            return _list.Add(item);
        }

        public int Count
        {
            get
            {
                if (_list != null)
                {
                    return _list.Count;
                }
                return 0;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        public void Clear()
        {
            _list.Clear();
        }
    }
}
