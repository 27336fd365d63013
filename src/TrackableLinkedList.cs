/*
 * Wraps a LinkedList and raises onAdd for every node that an Add method inserts, and onRemove
 * after each removal. Add handlers get the new node. Remove handlers get only the value, since the
 * node is already detached. ClearQuiet skips events. Nodes returned by First, Last, Find or the
 * Add methods still expose their LinkedList, and editing through it bypasses the events.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class TrackableLinkedList<T> : IEnumerable<T>, IEnumerable
{
	private LinkedList<T> list = new LinkedList<T>();

	public delegate void AddHandler(TrackableLinkedList<T> list, LinkedListNode<T> added);

	public delegate void RemoveHandler(TrackableLinkedList<T> list, T removed);

	private event AddHandler m_onAddInvoker;
	private event RemoveHandler m_onRemoveInvoker;

	public event AddHandler onAdd {
		add {
			m_onAddInvoker += value;
		}
		remove {
			m_onAddInvoker -= value;
		}
	}

	public event RemoveHandler onRemove {
		add {
			m_onRemoveInvoker += value;
		}
		remove {
			m_onRemoveInvoker -= value;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public int Count {
		get {
			return list.Count;
		}
	}

	public LinkedListNode<T> AddFirst(T data)
	{
		LinkedListNode<T> node = list.AddFirst(data);

		if (node != null && m_onAddInvoker != null)
		{
			m_onAddInvoker(this, node);
		}

		return node;
	}

	public LinkedListNode<T> AddLast(T data)
	{
		LinkedListNode<T> node = list.AddLast(data);

		if (node != null && m_onAddInvoker != null)
		{
			m_onAddInvoker(this, node);
		}

		return node;
	}

	public LinkedListNode<T> AddAfter(LinkedListNode<T> n, T data)
	{
		// n must belong to this list, or LinkedList throws; the same holds for AddBefore.
		LinkedListNode<T> node = list.AddAfter(n, data);

		if (node != null && m_onAddInvoker != null)
		{
			m_onAddInvoker(this, node);
		}

		return node;
	}

	public LinkedListNode<T> AddBefore(LinkedListNode<T> n, T data)
	{
		LinkedListNode<T> node = list.AddBefore(n, data);

		if (node != null && m_onAddInvoker != null)
		{
			m_onAddInvoker(this, node);
		}

		return node;
	}

	public void Remove(T data)
	{
		// Only the first matching node is removed, and one event fires.
		LinkedListNode<T> node = list.Find(data);
		if (node != null)
		{
			list.Remove(node);
			if (m_onRemoveInvoker != null)
			{
				m_onRemoveInvoker(this, data);
			}
		}
	}

	public void Remove(LinkedListNode<T> node)
	{
		if (node != null)
		{
			// A node from another list makes LinkedList throw before any event fires.
			list.Remove(node);
			if (m_onRemoveInvoker != null)
			{
				// Value stays readable on a detached node, so it can still be reported.
				m_onRemoveInvoker(this, node.Value);
			}
		}
	}

	public void RemoveFirst()
	{
		// An empty list is left alone and raises no event.
		if (list.Count > 0)
		{
			T data = list.First.Value;
			list.RemoveFirst();
			if (m_onRemoveInvoker != null)
			{
				m_onRemoveInvoker(this, data);
			}
		}
	}

	public void RemoveLast()
	{
		if (list.Count > 0)
		{
			T data = list.Last.Value;
			list.RemoveLast();
			if (m_onRemoveInvoker != null)
			{
				m_onRemoveInvoker(this, data);
			}
		}
	}

	public void Clear()
	{
		// Values are snapshotted before clearing. Handlers then run once per element, front to
		// back, and find the list already empty.
		T[] data = list.ToArray();
		list.Clear();
		if (m_onRemoveInvoker != null)
		{
			foreach (T o in data)
			{
				m_onRemoveInvoker(this, o);
			}
		}
	}

	// ClearQuiet bypasses event invocation
	public void ClearQuiet()
	{
		list.Clear();
	}

	public LinkedListNode<T> First
    {
        get {
            return list.First;
        }
    }

	public LinkedListNode<T> Last
    {
        get {
            return list.Last;
        }
    }

	public bool Contains(T data)
	{
		return list.Contains(data);
	}

	public LinkedListNode<T> Find(T data)
	{
		return list.Find(data);
	}

	public LinkedListNode<T> FindLast(T data)
	{
		return list.FindLast(data);
	}

	public T[] ToArray()
	{
		return list.ToArray();
	}

	public IEnumerator<T> GetEnumerator()
	{
		return ((IEnumerable<T>)list).GetEnumerator();
	}
}
