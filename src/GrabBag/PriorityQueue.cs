/*
 * Keeps values in a linked list sorted by ascending integer priority, so Peek and Dequeue always
 * take a lowest-priority entry from the head. Enqueue walks from the head to find its slot, which
 * makes insertion linear in the queue length, while removal is constant time.
 */
using System.Linq;
using System.Collections.Generic;

namespace GrabBag
{
	internal class PriorityQueue<T>
	{
		public class Node
		{
			public T Value;
			public int Priority;

			public Node(T value, int priority)
			{
				Value = value;
				Priority = priority;
			}
		}

		private LinkedList<Node> _contents = new LinkedList<Node>();

		public void Enqueue(T value, int priority)
		{
			var node = new Node(value, priority);
			if (_contents.Count <= 0)
			{
				_contents.AddLast(node);
			}
			else
			{
				LinkedListNode<Node> spot = _contents.First;
				// Advances spot while the next node's priority is strictly lower. Spot then ends
				// on the last such node, or stays on the head.
				while (spot.Next != null)
				{
					if (spot.Next.Value.Priority < node.Priority)
					{
						spot = spot.Next;
					}
					else
					{
						break;
					}
				}
				// Adding before spot only happens when the new priority is below the head's. For
				// example, inserting 3 into [1,3] stops at 1 and gives [1, new 3, old 3].
				if (spot.Value.Priority > node.Priority)
				{
					_contents.AddBefore(spot, node);
				}
				else
				{
					_contents.AddAfter(spot, node);
				}
			}
		}

		public T Peek()
		{
			if (_contents.Count > 0)
			{
				return _contents.First.Value.Value;
			}
			else
			{
				// An empty queue returns default(T), which can't be told apart from a stored
				// default value; the same holds for Dequeue.
				return default (T);
			}
		}

		public T Dequeue()
		{
			if (_contents.Count > 0)
			{
				T value = _contents.First.Value.Value;
				_contents.RemoveFirst();
				return value;
			}
			else
			{
				return default (T);
			}
		}

		public T[] Values
		{
			get {
				List<T> items = new List<T>();
				foreach (Node node in _contents)
				{
					items.Add(node.Value);
				}
				return items.ToArray();
			}
		}

		public Node[] Nodes
		{
			get {
				// The array holds the same Node objects, so editing a Priority through it does not
				// re-sort the list.
				return _contents.ToArray();
			}
		}

		public void Clear()
		{
			_contents.Clear();
		}
	}
}
