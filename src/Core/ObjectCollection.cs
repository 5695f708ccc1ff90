using System;
using System.Collections;
using System.Collections.Generic;

namespace GalveDex.Core
{
	/// <summary>
	/// List of objects that reports its changes: ObjectAdded for each added object, and
	/// CollectionModified after every add, remove or clear.
	/// </summary>
	public class ObjectCollection<T> : IEnumerable<T>, IDisposable
	{
		private List<T> items = new List<T>();

		public event ObjectAddedHandler ObjectAdded;
		public event EventHandler CollectionModified;

		public int Count
		{
			get { return items.Count; }
		}

		public T this[int index]
		{
			get { return items[index]; }
		}

		public void Add(T obj)
		{
			items.Add(obj);
			if (ObjectAdded != null)
				ObjectAdded(this, obj);
			OnCollectionModified();
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
			OnCollectionModified();
		}

		public void Clear()
		{
			items.Clear();
			OnCollectionModified();
		}

		public T[] ToArray()
		{
			return items.ToArray();
		}

		/// <summary>
		/// Empties the collection and drops all event handlers without raising any event.
		/// </summary>
		public void Dispose()
		{
			ObjectAdded = null;
			CollectionModified = null;
			items.Clear();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		private void OnCollectionModified()
		{
			if (CollectionModified != null)
				CollectionModified(this, EventArgs.Empty);
		}
	}
}
