using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Collections {
	/// <summary>
	/// MultiMap. Map that supports multiple values with is same key.
	/// </summary>
	public class MultiMap<K, T> {
		//------------------------------------------------------------------//
		// MEMBERS															//
		//------------------------------------------------------------------//
		// Underlying dictionary
		// The stored value is a list to deal with multiple elements with the same ID
		private Dictionary<K, List<T>> m_dictionary;
		
		//------------------------------------------------------------------//
		// OPERATIONS														//
		//------------------------------------------------------------------//
		/// <summary>
		/// Constructor.
		/// </summary>
		public MultiMap() {
			// Invariant: every list stored in the dictionary is non-empty. Remove(key, item) drops
			// a key when its last value goes.
			m_dictionary = new Dictionary<K, List<T>>();
		}
		
		/// <summary>
		/// Add the given key->value pair to the map.
		/// </summary>
		/// <param name="_key">The key.</param>
		/// <param name="_item">The value.</param>
		public void Add(K _key, T _item) {
			List<T> list;
			if(!m_dictionary.TryGetValue(_key, out list)) {
				list = new List<T>();
				// A key entry is created lazily on its first value. Duplicate values under one key
				// are kept.
				m_dictionary.Add(_key, list);
			}
			
			list.Add(_item);
		}
		
		/// <summary>
		/// Removes the given key from the map.
		/// Note: Removes all the associated elements!!!
		/// </summary>
		/// <param name="_key">The key.</param>
		public bool Remove(K _key) {
			return m_dictionary.Remove(_key);
		}
		
		/// <summary>
		/// Removes the given value associated to the given key from the map.
		/// </summary>
		/// <param name="_key">The key.</param>
		/// <param name="_item">The value.</param>
		public bool Remove(K _key, T _item) {
			List<T> list;
			if(m_dictionary.TryGetValue(_key, out list)) {
				// Removes only the first matching occurrence. Other duplicates stay under the key.
				if(list.Remove(_item)) {
					if(list.Count == 0) {
						// Dropping the emptied key keeps ContainsKey and KeyCount in step with the
						// values actually stored.
						Remove(_key);
					}
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Clears the map.
		/// </summary>
		public void Clear() {
			m_dictionary.Clear();
		}
		
		/// <summary>
		/// Check of the dictionary contains a given key.
		/// </summary>
		/// <returns>Whether the dictionary contains the given key.</returns>
		/// <param name="_key">The key.</param>
		public bool ContainsKey(K _key) {
			return m_dictionary.ContainsKey(_key);
		}
		
		/// <summary>
		/// Check if the map contains a given key->value pair.
		/// </summary>
		/// <returns>Whether the given key->value pair is stored in the map.</returns>
		/// <param name="_key">The key.</param>
		/// <param name="_item">The value.</param>
		public bool ContainsValue(K _key, T _item) {
			List<T> list;
			if(!m_dictionary.TryGetValue(_key, out list)) {
				return false;
			}
			
			return list.Contains(_item);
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
			// For a missing key, a new unattached empty list is returned, and adding to it does
			// not change the map. For a present key, the stored list itself is returned, so adding
			// to or removing from it changes the map. Emptying it breaks the non-empty invariant.
			List<T> list = null;
			if(!m_dictionary.TryGetValue(_key, out list)) {
				list = new List<T>();
			}
			return list;
		}
		
		/// <summary>
		/// Gets the amount of elements in the map.
		/// </summary>
		/// <value>The amount of elements in the map.</value>
		public int Count {
			get {
				// This counts the values, not the keys. For example, 2 values under "a" plus 1
				// under "b" gives 3. It is O(number of keys) on every read.
				int count = 0;
				foreach(K key in m_dictionary.Keys) {
					count += m_dictionary[key].Count;
				}
				return count;
			}
		}
		
		/// <summary>
		/// Gets the amount of keys in the map.
		/// </summary>
		/// <value>The amount of keys in the map.</value>
		public int KeyCount {
			get {
				return this.m_dictionary.Keys.Count;
			}
		}
		
		/// <summary>
		/// Gets a collection with all the keys in the map.
		/// </summary>
		/// <value>A collection of keys in the map.</value>
		public IEnumerable<K> Keys {
			get {
				return this.m_dictionary.Keys;
			}
		}
	}
}
