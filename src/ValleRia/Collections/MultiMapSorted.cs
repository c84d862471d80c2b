using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Collections {
	/// <summary>
	/// MultiMap. Map that supports multiple values with is same key.
	/// </summary>
	public class MultiMapSorted<K, T> where K : System.IComparable<K> {
		//------------------------------------------------------------------//
		// PAIR METHODS														//
		//------------------------------------------------------------------//
		/// <summary>
		/// Class that holds a key->value pair. Purely internal.
		/// Do not instantiate it yourself!!!
		/// </summary>
		public class Pair {
			/// <summary>
			/// Setters are private, so a pair's key cannot change after insertion. A changing key
			/// could break the sort order of the list.
			/// </summary>
			public K Key { get; private set; }
			public T Value { get; private set; }
			
			public Pair(K _key, T _value) {
				Key = _key;
				Value = _value;
			}
			
			public override string ToString() {
				// A null key or value throws NullReferenceException here.
				return string.Format("({0}, {1})", Key.ToString(), Value.ToString());
			}
		}

		/// <summary>
		/// Private comparer class to compare pairs of key and value based on the specified key comparer.
		/// </summary>
		private class PairComparer : IComparer<Pair> {
			// Members
			private IComparer<K> m_keyComparer;

			// Constructor
			public PairComparer(IComparer<K> _keyComparer) {
				m_keyComparer = _keyComparer;
			}

			// Interface
			public int Compare(Pair a, Pair b) {
				// Only keys are compared, so pairs with equal keys count as equal for ordering,
				// whatever their values.
				return m_keyComparer.Compare(a.Key, b.Key);
			}
		}

		//------------------------------------------------------------------//
		// MEMBERS															//
		//------------------------------------------------------------------//
		// Underlying list
		private List<Pair> m_items;

		// Comparer
		private IComparer<Pair> m_comparer;
		
		//------------------------------------------------------------------//
		// OPERATIONS														//
		//------------------------------------------------------------------//
		/// <summary>
		/// Constructor.
		/// </summary>
		public MultiMapSorted() : this(Comparer<K>.Default) {

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public MultiMapSorted(IComparer<K> _comparer) {
			// Initialize underlying list
			m_items = new List<Pair>();

			// Create comparer
			m_comparer = new PairComparer(_comparer);
		}
		
		/// <summary>
		/// Add the given key->value pair to the map.
		/// </summary>
		/// <param name="_key">The key.</param>
		/// <param name="_item">The value.</param>
		public void Add(K _key, T _item) {
			// Pairs are kept sorted by key, and a new pair goes before existing pairs with an
			// equal key. The insert is O(n).
			m_items.InsertSorted(new Pair(_key, _item), m_comparer);
		}
		
		/// <summary>
		/// Removes the given key from the map.
		/// Note: Removes all the associated elements!!!
		/// </summary>
		/// <param name="_key">The key.</param>
		/// <returns>The amount of items that were removed from the map.</returns>
		public int RemoveKey(K _key) {
			// The index is only advanced when nothing is removed, because RemoveAt shifts the next
			// element into slot i.
			int i = 0;
			int removeCount = 0;
			while(i < m_items.Count) {
				Pair pair = m_items[i];
				// Lookups use Equals, not the comparer, so a comparer that disagrees with Equals
				// can sort by one rule and match by another. A null key in the list throws here.
				if(pair.Key.Equals(_key)) {
					m_items.RemoveAt(i);
					removeCount++;
				} else {
					i++;
				}
			}
			return removeCount;
		}
		
		/// <summary>
		/// Removes the given value associated to the given key from the map.
		/// </summary>
		/// <param name="_key">The key.</param>
		/// <param name="_item">The value.</param>
		public bool Remove(K _key, T _item) {
			for(int i = 0; i < m_items.Count; i++) {
				Pair pair = m_items[i];
				if(pair.Key.Equals(_key)) {
					// Only the first matching pair is removed. Removing one element cannot break
					// the sort order.
					if(pair.Value.Equals(_item)) {
						m_items.RemoveAt(i);
						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Removes the given value from the map, regardless of the key.
		/// </summary>
		/// <param name="_item">The value.</param>
		public bool Remove(T _item) {
			for(int i = 0; i < m_items.Count; i++) {
				Pair pair = m_items[i];
				// Values are matched with Equals, so a stored null value throws
				// NullReferenceException here.
				if(pair.Value.Equals(_item)) {
					m_items.RemoveAt(i);
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Clears the map.
		/// </summary>
		public void Clear() {
			m_items.Clear();
		}
		
		/// <summary>
		/// Check of the dictionary contains a given key.
		/// </summary>
		/// <returns>Whether the dictionary contains the given key.</returns>
		/// <param name="_key">The key.</param>
		public bool ContainsKey(K _key) {
			for(int i = 0; i < m_items.Count; i++) {
				if(m_items[i].Key.Equals(_key)) return true;
			}
			return false;
		}

		/// <summary>
		/// Check of the dictionary contains a given key and item pair associated.
		/// </summary>
		/// <returns>Whether the dictionary contains the given key.</returns>
		/// <param name="_key">The key.</param>
		public bool ContainsValue(K _key, T _item) {
			for(int i = 0; i < m_items.Count; i++) {
				var pair = m_items[i];
				if(pair.Key.Equals(_key)) {
					if(pair.Value.Equals(_item)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Check of the dictionary contains a given item, regardless of the key.
		/// </summary>
		/// <returns>Whether the dictionary contains the given item.</returns>
		/// <param name="_item">The value.</param>
		public bool ContainsValue(T _item) {
			for(int i = 0; i < m_items.Count; i++) {
				if(m_items[i].Value.Equals(_item)) return true;
			}
			return false;
		}
		
		//------------------------------------------------------------------//
		// INDEXER															//
		//------------------------------------------------------------------//
		/// <summary>
		/// Indexer.
		/// Access the values associated to a given key in the map.
		/// </summary>
		/// <param name="_key">The key.</param>
		public List<T> this[K _key] {
			get {
				return this.GetValues(_key);
			}
		}
		
		/// <summary>
		/// Gets the values associated to a given key in the map.
		/// </summary>
		/// <returns>A list with the values.</returns>
		/// <param name="_key">The key.</param>
		public List<T> GetValues(K _key) {
			// Return a list of associated values
			List<T> list = new List<T>();
			// Because of the insert order, values under the same key come out newest first.
			for(int i = 0; i < m_items.Count; i++) {
				Pair pair = m_items[i];
				if(pair.Key.Equals(_key)) {
					list.Add(pair.Value);
				}
			}

			return list;
		}

		/// <summary>
		/// Gets a list with all the sorted key->value pairs on the multimap.
		/// </summary>
		/// <returns>A list with the pairs of key->value.</returns>
		public List<Pair> GetValues() {
			// Return all pairs in the same order
			return new List<Pair>(m_items);
		}
		
		/// <summary>
		/// Gets the amount of elements in the map.
		/// </summary>
		/// <value>The amount of elements in the map.</value>
		public int Count {
			get {
				return m_items.Count;
			}
		}
		
		/// <summary>
		/// Gets the amount of keys in the map.
		/// </summary>
		/// <value>The amount of keys in the map.</value>
		public int KeyCount {
			get {
				// The cast succeeds because Keys always builds a List<K>. This count costs O(n²).
				return (this.Keys as List<K>).Count;
			}
		}
		
		/// <summary>
		/// Gets a collection with all the keys in the map.
		/// </summary>
		/// <value>A collection of keys in the map.</value>
		public IEnumerable<K> Keys {
			get {
				List<K> list = new List<K>();
				for(int i = 0; i < m_items.Count; i++) {
					K key = m_items[i].Key;
					// The Contains check makes key collection quadratic. The keys come out in
					// sorted order because the list is sorted by key.
					if(!list.Contains(key)) {
						list.Add(key);
					}
				}
				return list;
			}
		}
	}
}
