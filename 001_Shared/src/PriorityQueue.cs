/*
 * Keeps items with a float priority in an unsorted list: Enqueue appends, and Dequeue scans every
 * item for the smallest priority.
 */
using System;
using System.Collections.Generic;

namespace Shared
{
	public class PriorityQueue<T>
	{
		private List<Tuple<T, float>> elements = new List<Tuple<T, float>>();

		public PriorityQueue ()
		{
		}

		public int Count
		{ 
			get { return elements.Count; }
		}

		public void Enqueue(T item, float priority)
		{	
			elements.Add(Tuple.Create(item, priority));
		}

		public T Dequeue()
		{
			int bestIndex = 0;

			for (int i = 0; i < elements.Count; i++)
			{
				// Strict < keeps the earliest-queued of equal priorities: after a:5, b:2, c:2,
				// Dequeue returns b. On an empty queue, elements[0] throws.
				if (elements[i].Item2 < elements[bestIndex].Item2)
				{
					bestIndex = i;
				}
			}

			T bestItem = elements[bestIndex].Item1;
			elements.RemoveAt(bestIndex);
			return bestItem;
		}
	}	
}
