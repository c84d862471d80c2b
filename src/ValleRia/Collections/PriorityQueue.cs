/*
 * Keeps values in a SortedDictionary whose keys pair each priority with an insertion counter, so
 * the smallest priority under the comparer comes out first and equal priorities come out in the
 * order they were added. Add creates a new key on each call, while Peek and Remove both read the
 * first entry of the sorted dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Collections {
	
	public class PriorityQueue<TValue, TKey> where TKey : System.IComparable<TKey> {

		protected class DictionaryKey : System.IComparable<DictionaryKey> {
			TKey key;
			int autoIncrement;
			IComparer<TKey> comparer;

			public DictionaryKey(TKey _key, int _autoIncrement, IComparer<TKey> _comparer) {
				key = _key;
				autoIncrement = _autoIncrement;
				comparer = _comparer;
			}

			/// <summary>
			/// Priorities decide first; on a tie the counters decide, e.g. two entries of priority
			/// 5 added with counters 3 and 7 give 3 - 7 = -4, so the earlier one sorts first. Keys
			/// from one queue never compare equal, so the indexer set in Add never overwrites an
			/// entry.
			/// </summary>
			int System.IComparable<DictionaryKey>.CompareTo(DictionaryKey _otherKey) {
				if(_otherKey == null) {
					throw new System.ArgumentException("Key cannot be null");
				}
				int cmp = comparer.Compare(key, _otherKey.key);
				if(cmp != 0) {
					return cmp;
				}
				return autoIncrement - _otherKey.autoIncrement;
			}

			public override string ToString() {
				return key.ToString();
			}
		}

		//------------------------------------------------------------------//
		// DATA																//
		//------------------------------------------------------------------//
		private SortedDictionary<DictionaryKey, TValue> m_dictionary;
		private IComparer<TKey> m_comparer;
		/// <summary>
		/// Grows by one on each Add; Clear does not reset it.
		/// </summary>
		private int m_autoIncrement;

		//------------------------------------------------------------------//
		// OPERATIONS														//
		//------------------------------------------------------------------//
		public PriorityQueue() : this(Comparer<TKey>.Default) {

		}
		
		public PriorityQueue(IComparer<TKey> _comparer) {
			m_dictionary = new SortedDictionary<DictionaryKey, TValue>();
			m_autoIncrement = 0;
			m_comparer = _comparer;
		}
		
		public void Add(TValue _val, TKey _priority) {
			DictionaryKey key = new DictionaryKey(_priority, m_autoIncrement++, m_comparer);
			m_dictionary[key] = _val;
		}
		
		/// <summary>
		/// First() throws InvalidOperationException when the queue is empty, here and in Remove, so
		/// check IsEmpty beforehand.
		/// </summary>
		public TValue Peek() {
			return m_dictionary.First().Value;
		}
		
		public TValue Remove() {
			KeyValuePair<DictionaryKey, TValue> first = m_dictionary.First();
			m_dictionary.Remove(first.Key);
			return first.Value;
		}
		
		public bool IsEmpty() {
			return m_dictionary.Count() == 0;
		}
		
		public int Count() {
			return m_dictionary.Count();
		}
		
		public void Clear() {
			m_dictionary.Clear();
		}

		protected Dictionary<DictionaryKey, TValue> ToDictionary() {
			return m_dictionary.ToDictionary(item => item.Key, item => item.Value);
		}

		public string Dump() {
			List<string> elements = new List<string>();
			string keyValueFormat = "\"{0}\": \"{1}\"";
			foreach(KeyValuePair<DictionaryKey, TValue> kvp in ToDictionary()) {
				elements.Add(string.Format(keyValueFormat, kvp.Key.ToString(), kvp.Value.ToString()));
			}
			return "{" + string.Join(", ", elements.ToArray()) + "}";
		}
	}
	
	/// <summary>
	/// Uses int priorities with the default or a given comparer.
	/// </summary>
	public class PriorityQueue<TValue> : PriorityQueue<TValue, int> {
		
		public PriorityQueue() : base() {
			
		}
		
		public PriorityQueue(IComparer<int> _comparer) : base(_comparer) {
			
		}
	}
}
