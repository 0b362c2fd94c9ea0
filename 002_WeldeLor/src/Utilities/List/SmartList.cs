/*
 * Adds shortcuts to List<T> for working at either end. On an empty list, First, Last, RemoveFirst
 * and RemoveLast throw ArgumentOutOfRangeException.
 */
using System.Collections.Generic;

namespace WeldeLor.Utilities.List
{
    public class SmartList<T> : List<T>
    {
        // Constructors
        public SmartList() : base() { }
        public SmartList(int capacity) : base(capacity) { }

        // Methods
        public void InsertFirst(T item)
        {
            Insert(0, item);
        }
        public void InsertLast(T item)
        {
            Insert(Count, item);
        }

        public void RemoveFirst()
        {
            RemoveAt(0);
        }
        public void RemoveLast()
        {
            RemoveAt(Count - 1);
        }

        /// <summary>
        /// As an instance method, this First is chosen over the LINQ First extension for SmartList
        /// variables.
        /// </summary>
        public T First()
        {
            return this[0];
        }
        public T Last()
        {
            return this[Count - 1];
        }
    }
}
