using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Collections {
	/// <summary>
	/// ExtraUtils extension for List<T>.
	/// </summary>
	public static class ListExtensions {
		//------------------------------------------------------------------//
		// INSERT															//
		//------------------------------------------------------------------//
		/// <summary>
		/// Insert the given element in the list (keeping it sorted) using a default comparer.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <param name="_list">The list to add the element to.</param>
		/// <param name="_val">The element to be inserted.</param>
		public static void InsertSorted<T>(this IList<T> _list, T _val) {
			// Equal elements are inserted before the existing equal ones.
			InsertSorted(_list, _val, Comparer<T>.Default);	// Default = static instance of Comparer<T>
		}
		
		/// <summary>
		/// Insert the given element in the list (keeping it sorted) using the given comparer.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <param name="_list">The list to add the element to.</param>
		/// <param name="_val">The element to be inserted.</param>
		/// <param name="_cmp">The compares to be used.</param>
		public static void InsertSorted<T>(this IList<T> _list, T _val, IComparer<T> _cmp) {
			// Basic algorithm: loop all the elements until we find one that is bigger than the given value
			for(int i = 0; i < _list.Count; i++) {
				// Using <= places the new value in front of its equals, so among equal items the
				// newest comes first. This is a linear scan, O(n) per insert.
				if(_cmp.Compare(_val, _list[i]) <= 0) {	// a.CompareTo(b) <= 0 <=> a <= b
					// This keeps the list sorted only if the list was already sorted by the same
					// comparer.
					_list.Insert(i, _val);
					return;
				}
			}
			
			// If we've got here, the element must be at the end
			_list.Add(_val);
		}
		
		/// <summary>
		/// Append the given element in the list (keeping it sorted) using a default comparer.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <param name="_list">The list to add the element to.</param>
		/// <param name="_val">The element to be inserted.</param>
		public static void AppendSorted<T>(this IList<T> _list, T _val) {
			// Unlike InsertSorted, equal elements land after the existing equal ones.
			AppendSorted(_list, _val, Comparer<T>.Default);
		}
		
		/// <summary>
		/// Append the given element in the list (keeping it sorted) using the given comparer.
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <param name="_list">The list to add the element to.</param>
		/// <param name="_val">The element to be inserted.</param>
		/// <param name="_cmp">The comparer to be used.</param>
		public static void AppendSorted<T>(this IList<T> _list, T _val, IComparer<T> _cmp) {
			// Basic algorithm: start from the end and loop all the elements until we find one that is smaller than the given value
			for(int i = _list.Count - 1; i >= 0; i--) {
				// The scan runs backwards and uses a strict >, so the new value goes after all of
				// its equals and insertion order among equal keys is kept. Appending values in
				// near-sorted order is cheap this way.
				if(_cmp.Compare(_val, _list[i]) > 0) {	// a.CompareTo(b) > 0 <=> a > b
					_list.Insert(i + 1, _val);
					return;
				}
			}
			
			// If we've got here, the element must be at the beginning
			_list.Insert(0, _val);
		}

		//------------------------------------------------------------------//
		// STRING CONVERSION												//
		//------------------------------------------------------------------//
		/// <summary>
		/// Return a printable version of the list, for debug purposes.
		/// Be careful, not very optimized! Returns the content of the collection itself, not of the underlying list.
		/// </summary>
		/// <returns>The string version of the data.</returns>
		/// <param name="_list">List to be printed.</param>
		/// <param name="_orderBy">Function to sort collection.</param>
		/// <typeparam name="T">The list's type.</typeparam>
		public static string Dump<T>(this IList<T> _list, Func<T, T> _orderBy = null) {
			List<string> elements = new List<string>();
			// The ordering function's result is used as the sort key, so T must be comparable by
			// the default comparer.
			IEnumerable<T> iterator = (_orderBy != null) ? (IEnumerable<T>)_list.OrderBy<T, T>(_orderBy) : _list;
			foreach(T element in iterator) {
				// A null element is printed as "null".
				elements.Add(element == null ? "null" : element.ToString());
			}
			return "[List:" + elements.Count + "] {" + string.Join(", ", elements.ToArray()) + "}";
		}
		
		/// <summary>
		/// Converts all the elements in a list to another type of element.
		/// This method is similar to <see cref="List{T}.ConvertAll{TOutput}"/> but can convert
		/// between incompatible primitive types, ie: string to int.
		/// </summary>
		/// <returns>A new list with all the elements converted.</returns>
		/// <param name="_list">The input list.</param>
		/// <param name="_converter">Converter method to convert between the source and the target element types.</param>
		/// <typeparam name="TInput">The input type.</typeparam>
		/// <typeparam name="TOutput">The target output type.</typeparam>
		public static List<TOutput> ConvertAll<TInput, TOutput>(this List<TInput> _list, Converter<TInput, TOutput> _converter) {
			// Unlike List.ConvertAll, the result has no preset capacity. The output keeps the
			// input's order.
			List<TOutput> list = new List<TOutput>();
			foreach(TInput item in _list) {
				list.Add(_converter(item));
			}
			return list;
		}
	}
}
