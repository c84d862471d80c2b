using UnityEngine;
using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Collections {
	/// <summary>
	/// Define useful extensions to all kind of C# standard collections.
	/// </summary>
	public static class CollectionUtils {
		//------------------------------------------------------------------//
		// AOT HACK															//
		//------------------------------------------------------------------//
		// Stand-alone method to initialize all the AOT hack necessary
		// for some methods to work on iOS.
		static CollectionUtils() { InitAOT(); }
		/// <summary>
		/// Calling each generic converter once with concrete string arguments makes those
		/// instantiations exist ahead of time, so an ahead-of-time build such as iOS can run them.
		/// Removing these calls can make the same conversions fail at runtime there.
		/// </summary>
		private static void InitAOT() {
			ToDictionary<string, string>(new Hashtable());
			HashTableToDictionary<string, string>(new Hashtable());	// HashTableToDictionary
		}
		

		//------------------------------------------------------------------------//
		// DICTIONARY CONVERTERS												  //
		//------------------------------------------------------------------------//
		/// <summary>
		/// Converts the given enumerable to a strict Dictionary. Supported
		/// enumerables are:
		/// - IDictionary
		/// - HashTable
		/// </summary>
		/// <returns>The typed dictionary, if the casting succeeded.</returns>
		/// <param name="_enumerable">Enumerable.</param>
		/// <typeparam name="K">The 1st type parameter.</typeparam>
		/// <typeparam name="V">The 2nd type parameter.</typeparam>
		public static IDictionary<K, V> ToDictionary<K, V>(IEnumerable _enumerable) {
			// Hashtable itself implements IDictionary, so a Hashtable always takes this first
			// branch and the Hashtable branch below is reached only by a type that passes the
			// Hashtable check but not this one.
			if (_enumerable is IDictionary) {
				return DictionaryToTypedDictionary<K, V>(_enumerable as IDictionary);	// IsDictionary
			} else if (_enumerable is Hashtable) {
				return HashTableToDictionary<K, V>(_enumerable as Hashtable);	// IsHashtable
			}
			// Any other enumerable, including a plain list of pairs, is rejected here rather than
			// converted.
			throw new ArgumentException(string.Format("Cannot convert the given enumerable {0} to a dictionary<{1}, {2}>: ", _enumerable, typeof(K), typeof(V)));
		}
		
		/// <summary>
		/// Converts a non-strict IDictionary to a strict Dictionary.
		/// </summary>
		/// <returns>The typed dictionary.</returns>
		/// <param name="_dic">The IDictionary to convert.</param>
		/// <typeparam name="K">The 1st type parameter.</typeparam>
		/// <typeparam name="V">The 2nd type parameter.</typeparam>
		public static IDictionary<K, V> DictionaryToTypedDictionary<K, V>(IDictionary _dic) {
			// Each key and value is cast directly, so a wrong K or V throws InvalidCastException
			// on the first mismatching entry. A null key makes the LINQ ToDictionary throw.
			return _dic.Cast<DictionaryEntry>().ToDictionary(kvp => (K)kvp.Key, kvp => (V)kvp.Value);
		}

		/// <summary>
		/// Converts a non-strict Hashtable to a strict Dictionary.
		/// </summary>
		/// <returns>The typed dictionary.</returns>
		/// <param name="_hashtable">The Hashtable to convert.</param>
		/// <typeparam name="K">The 1st type parameter.</typeparam>
		/// <typeparam name="V">The 2nd type parameter.</typeparam>
		public static IDictionary<K, V> HashTableToDictionary<K, V>(Hashtable _hashtable) {
			// Same casting rules as the IDictionary path: a mismatched type throws and nothing
			// partial is returned.
			return _hashtable.Cast<DictionaryEntry>().ToDictionary(kvp => (K)kvp.Key, kvp => (V)kvp.Value);
		}
	}
}
