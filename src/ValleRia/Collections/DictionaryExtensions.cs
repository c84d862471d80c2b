using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Collections {
	/// <summary>
	/// ExtraUtils extension for Dictionary<TKey, TVal>.
	/// </summary>
	public static class DictionaryExtensions {
		//------------------------------------------------------------------//
		// STRING CONVERSION												//
		//------------------------------------------------------------------//
		/// <summary>
		/// Return a printable version of the list, for debug purposes.
		/// Be careful, not very optimized! Returns the content of the collection itself, not of the underlying Dictionary.
		/// </summary>
		/// <returns>The string version of the data.</returns>
		/// <param name="_orderBy">Function to sort a collection of key-value pairs.</param>
		/// <typeparam name="TKey">The dictionary key's type.</typeparam>
		/// <typeparam name="TVal">The dictionary's value type.</typeparam>
		public static string Dump<TKey, TVal>(this IDictionary<TKey, TVal> _dic, Func<KeyValuePair<TKey, TVal>, TKey> _orderBy = null) {
			// A null dictionary prints as a marker instead of throwing, so the method is safe to
			// call on missing data while debugging.
			if (_dic == null) return "{null}";
			
			// Get all the printable representation of the elements
			List<string> elements = new List<string>();
			string keyValueFormat = "\"{0}\": {1}";
			// With no ordering function the output follows the dictionary's own enumeration order,
			// which is not guaranteed to be stable.
			IEnumerable<KeyValuePair<TKey, TVal>> iterator = (_orderBy != null) ? (IEnumerable<KeyValuePair<TKey, TVal>>)_dic.OrderBy(_orderBy) : _dic;
			foreach(KeyValuePair<TKey, TVal> kvp in iterator) {
				// Strings are quoted. A nested value is dumped recursively only when it has
				// exactly the same IDictionary<TKey, TVal> type. Any other collection prints with
				// its ToString, and null prints as an empty slot.
				string valueAsString = (kvp.Value is string) ?
					"\"" + kvp.Value + "\"" :
					(kvp.Value is IDictionary<TKey, TVal>) ? (kvp.Value as IDictionary<TKey, TVal>).Dump() : (kvp.Value != null) ? kvp.Value.ToString() : null;
				elements.Add(string.Format(keyValueFormat, kvp.Key, valueAsString));
			}
			
			// Build final string
			return "[Dict:" + elements.Count + "] {" + string.Join(", ", elements.ToArray()) + "}";
		}
		

		//------------------------------------------------------------------//
		// ACCESSORS														//
		//------------------------------------------------------------------//
		/// <summary>
		/// Gets the value associated to a key, with a fallback value.
		/// </summary>
		/// <returns>The element.</returns>
		/// <param name="_dic">Dictionary to be checked.</param>
		/// <param name="_key">Key to be searched.</param>
		/// <param name="_fallback">Fallback value, returned if the key doesn't exist.</param>
		/// <typeparam name="TKey">The 1st type parameter.</typeparam>
		/// <typeparam name="TVal">The 2nd type parameter.</typeparam>
		public static TVal Get<TKey, TVal>(this IDictionary<TKey, TVal> _dic, TKey _key, TVal _fallback) {
			TVal val;	// "out" params can be used as locals without having to initialize them
			// The fallback is returned only when the key is absent. A key that is stored with a
			// null or default value returns that stored value.
			if (!_dic.TryGetValue(_key, out val)) return _fallback;
			return val;
		}
	}
}
