/*
 * Wraps a Dictionary and raises onAdd after Add, and onRemove after Remove and for each key that
 * Clear drops. Handlers get the dictionary and the affected key. The indexer setter and ClearQuiet
 * change the contents without raising any event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class TrackableDictionary<K, V> : IEnumerable<KeyValuePair<K, V>>, IEnumerable
{
	private Dictionary<K, V> dictionary = new Dictionary<K, V>();

	public delegate void AddRemoveHandler(TrackableDictionary<K, V> dictionary, K key);

	/// <summary>
	/// Private backing events behind public accessors, so only this class can raise them.
	/// </summary>
	private event AddRemoveHandler m_onAddInvoker;
	private event AddRemoveHandler m_onRemoveInvoker;

	public event AddRemoveHandler onAdd {
		add {
			m_onAddInvoker += value;
		}
		remove {
			m_onAddInvoker -= value;
		}
	}

	public event AddRemoveHandler onRemove {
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
			return dictionary.Count;
		}
	}

	public void Add(K k, V v)
	{
		// A duplicate key throws here, before any event fires.
		dictionary.Add(k, v);
		if (m_onAddInvoker != null)
		{
			m_onAddInvoker(this, k);
		}
	}

	public void Remove(K k)
	{
		// A missing key is ignored and raises no event.
		if (dictionary.ContainsKey(k))
		{
			dictionary.Remove(k);
			if (m_onRemoveInvoker != null)
			{
				m_onRemoveInvoker(this, k);
			}
		}
	}

	public void Clear()
	{
		if (m_onRemoveInvoker != null)
		{
			// Keys are copied first because dictionary.Keys is a live view that Clear empties.
			// Handlers run after the clear, so ContainsKey is already false for every reported
			// key.
			List<K> keys = new List<K>(dictionary.Count);
			foreach (K key in dictionary.Keys)
			{
				keys.Add(key);
			}
			dictionary.Clear();
			foreach (K key in keys)
			{
				m_onRemoveInvoker(this, key);
			}
		}
		else
		{
			dictionary.Clear();
		}
	}

	// ClearQuiet bypasses event invocation
	public void ClearQuiet()
	{
		dictionary.Clear();
	}

	public bool ContainsKey(K k)
	{
		return dictionary.ContainsKey(k);
	}

	public bool ContainsValue(V v)
	{
		return dictionary.ContainsValue(v);
	}

	public Dictionary<K, V>.KeyCollection Keys {
		get {
			return dictionary.Keys;
		}
	}

	public Dictionary<K, V>.ValueCollection Values {
		get {
			return dictionary.Values;
		}
	}

	public KeyValuePair<K, V>[] ToArray()
	{
		return dictionary.ToArray();
	}

	public bool TryGetValue(K k, out V vout)
	{
		return dictionary.TryGetValue(k, out vout);
	}

	public V this[K k] {
		get {
			return dictionary[k];
		}
		set {
			// Setting a new key adds it without raising onAdd.
			dictionary[k] = value;
		}
	}

	public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
	{
		// Enumerates the inner dictionary directly, so changing it during a foreach throws.
		return ((IEnumerable<KeyValuePair<K, V>>)dictionary).GetEnumerator();
	}
}
