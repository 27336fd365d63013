using System.Collections.Generic;

public class Observable
{
	private List<LazyObserver> _observers = new List<LazyObserver>();

	public void RegisterObserver(LazyObserver observer)
	{
		if (!_observers.Contains(observer))
		{
			_observers.Add(observer);
		}
		// Registering always posts a generic update, even when the observer was already in the
		// list.
		observer.PostUpdate(this);
	}

	public void DeregisterObserver(LazyObserver observer)
	{
		if (_observers.Contains(observer))
		{
			_observers.Remove(observer);
			// The observer also discards any updates still pending from this subject.
			observer.DropSubject(this);
		}
	}

	public void PostUpdate()
	{
		foreach (LazyObserver observer in _observers)
		{
			observer.PostUpdate(this);
		}
	}

	public void PostUpdate(string message)
	{
		foreach (LazyObserver observer in _observers)
		{
			observer.PostUpdate(this, message);
		}
	}

	public void PostUpdate<T>(T parameter)
	{
		foreach (LazyObserver observer in _observers)
		{
			// Because parameter is typed T here, overload resolution picks the observer's generic
			// PostUpdate, so PostUpdate<string> fills the object queue, not the string queue.
			observer.PostUpdate(this, parameter);
		}
	}
}
