/*
 * Recycles objects of one type. GetItem hands out a queued free item, or builds a new one with
 * CreateItem when the queue is empty. ReturnItem queues an item for reuse. Items records every
 * object the pool built, whether it is handed out or free.
 */
using System;
using System.Collections.Generic;

namespace WeldeLor.Utilities.Pool
{
    public class Pool<T>
    {
        // Field
        List<T> items;
        Queue<T> freeItems;
        Func<T> createItem;

        // Constructors
        public Pool()
        {
            // With this constructor, CreateItem must be set before PopulateItems runs or before
            // GetItem is called on an empty queue.
            SetUp();
        }
        public Pool(Func<T> createItem)
        {
            this.createItem = createItem;
            SetUp();
        }

        // Properties
        public List<T> Items { get { return items; } }
        public Queue<T> FreeItems { get { return freeItems; } }
        public Func<T> CreateItem { get { return createItem; } set { this.createItem = value; } }

        // Methods
        public T GetItem()
        {
            if (freeItems.Count <= 0)
            {
                T item = createItem();
                items.Add(item);
                return item;
            }
            return freeItems.Dequeue();
        }
        public void ReturnItem(T item)
        {
            // Nothing checks membership or repeats: an item returned twice sits in the queue twice
            // and can be given to two callers.
            freeItems.Enqueue(item);
        }

        public void PopulateItems(int itemCount)
        {
            for (int i = 0; i < itemCount; i++)
            {
                T item = createItem();
                items.Add(item);
                freeItems.Enqueue(item);
            }
        }
        public void ClearItems()
        {
            items.Clear();
            freeItems.Clear();
        }

        void SetUp()
        {
            items = new List<T>();
            freeItems = new Queue<T>();
        }
    }
}
