// Stand-in for the NGUI widget library: its list type with a public size.
using System.Collections.Generic;

public class BetterList<T>
{
	List<T> mItems = new List<T>();

	public int size { get { return mItems.Count; } }

	public T this[int i] { get { return mItems[i]; } }

	public void Add(T item) { mItems.Add(item); }

	public bool Remove(T item) { return mItems.Remove(item); }
}
