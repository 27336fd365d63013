/*
 * Two-way lookup made of a forward and a reverse dictionary. Add fills both, and Forward and
 * Reverse expose each side through an Indexer.
 */
using System.Collections.Generic;

public class SimpleMap<T1, T2>
{
	public class Indexer<T3, T4>
	{
		private Dictionary<T3, T4> _dictionary;
		public Indexer(Dictionary<T3, T4> dictionary)
		{
			_dictionary = dictionary;
		}
		
		public T4 this[T3 index]
		{
			get {
				return _dictionary[index];
			}
			set {
				// Assigning through an indexer changes only that direction's dictionary; the other
				// side is not updated.
				_dictionary[index] = value;
			}
		}
	}

	private Dictionary<T1, T2> _forward = new Dictionary<T1, T2>();
	private Dictionary<T2, T1> _reverse = new Dictionary<T2, T1>();

	public SimpleMap()
	{
		Forward = new Indexer<T1, T2>(_forward);
		Reverse = new Indexer<T2, T1>(_reverse);
	}

	public void Add(T1 t1, T2 t2)
	{
		// Keys and values must each be unique, because each dictionary's Add throws
		// ArgumentException on a duplicate key.
		_forward.Add(t1, t2);
		_reverse.Add(t2, t1);
	}
	
	public Indexer<T1, T2> Forward { get; private set; }
	public Indexer<T2, T1> Reverse { get; private set; }
}
