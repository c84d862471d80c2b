using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Collections {
	/// <summary>
	/// IEnumerable extensions.
	/// </summary>
	public static class EnumerableExtensions {
		//------------------------------------------------------------------//
		// RANDOM ACCESSORS													//
		//------------------------------------------------------------------//
		/// <summary>
		/// Gets a random list of elements from a collection. Beware, this function will
		/// convert the input list into an array.
		/// FisherYates shuffle.
		/// </summary>
		/// <returns>A copy of the given collection with the given amount of elements, in a random order.</returns>
		/// <param name="_source">The collection to be shuffled.</param>
		/// <param name="_count">The amount of elements to return.</param>
		/// <typeparam name="T">The collection's type.</typeparam>
		public static IEnumerable<T> GetRandom<T>(this IEnumerable<T> _source, int _count) {
			// A new unseeded Random on every call. Calls made close together can get the same seed
			// and return the same picks.
			return _source.GetRandom<T>(_count, new System.Random());
		}
		
		/// <summary>
		/// Gets a random list of elements from a collection. Beware, this function will
		/// convert the input list into an array.
		/// FisherYates shuffle.
		/// </summary>
		/// <returns>A copy of the given collection with the given amount of elements, in a random order.</returns>
		/// <param name="_source">The collection to be shuffled.</param>
		/// <param name="_count">The amount of elements to return.</param>
		/// <param name="_seed">A seed to be used to initialize the random number generator..</param>
		/// <typeparam name="T">The collection's type.</typeparam>
		public static IEnumerable<T> GetRandom<T>(this IEnumerable<T> _source, int _count, int _seed) {
			// The same seed and the same source order always give the same selection, which makes
			// results reproducible.
			return _source.GetRandom<T>(_count, new System.Random(_seed));
		}
		
		/// <summary>
		/// Gets a random list of elements from a collection. Beware, this function will
		/// convert the input list into an array.
		/// FisherYates shuffle.
		/// </summary>
		/// <returns>A copy of the given collection with the given amount of elements, in a random order.</returns>
		/// <param name="_source">The collection to be shuffled.</param>
		/// <param name="_count">The amount of elements to return.</param>
		/// <param name="_rnd">Random number generator.</param>
		/// <typeparam name="T">The collection's type.</typeparam>
		public static IEnumerable<T> GetRandom<T>(this IEnumerable<T> _source, int _count, System.Random _rnd) {
			// The source is copied to an array, so the caller's collection is never reordered.
			T[] collection = _source.ToArray();
			// Only the first min(count, length) slots are shuffled, which is all Take needs. If
			// count is greater than the length, all elements are returned in random order. A
			// negative count makes Take return nothing.
			return collection.ShuffleInternal(Math.Min(_count, collection.Length), _rnd).Take(_count);
		}

		/// <summary>
		/// Gets a random element from a collection. Beware, this function will
		/// convert the input list into an array.
		/// FisherYates shuffle.
		/// </summary>
		/// <returns>An element from this collection.</returns>
		/// <param name="_source">The collection to get a random element from.</param>
		/// <param name="_rnd">Random number generator.</param>
		/// <typeparam name="T">The collection's type.</typeparam>
		public static T GetRandom<T>(this IEnumerable<T> _source, System.Random _rnd) {
			// First throws InvalidOperationException on an empty source.
			return _source.GetRandom(1, _rnd).First<T>();
		}

		//------------------------------------------------------------------//
		// RANDOM ORDER														//
		//------------------------------------------------------------------//
		/// <summary>
		/// Gets an enumerable of all the elements of a given collection in a random order.
		/// Beware, this function will convert the input list into an array.
		/// FisherYates shuffle.
		/// </summary>
		/// <returns>A copy of the given collection with the given amount of elements, in a random order.</returns>
		/// <param name="_source">The collection to be shuffled.</param>
		/// <param name="_rnd">Random number generator.</param>
		/// <typeparam name="T">The collection's type.</typeparam>
		public static IEnumerable<T> GetShuffled<T>(this IEnumerable<T> _source, System.Random _rnd) {
			T[] collection = _source.ToArray();
			// Shuffles every slot, so the result is a full random permutation of a copy of the
			// source.
			return collection.ShuffleInternal(collection.Length, _rnd).Take(collection.Length);
		}

		//------------------------------------------------------------------------//
		// INTERNAL METHODS														  //
		//------------------------------------------------------------------------//
		/// <summary>
		/// Fisher-Yates shuffle implementation for an array. Will leave the initial array ordered in an unknown order.
		/// </summary>
		/// <returns>The shuffled array.</returns>
		/// <param name="_array">Array to be shuffled. The array will be shuffled in place.</param>
		/// <param name="_count">Count.</param>
		/// <param name="_rnd">Random number generator.</param>
		/// <typeparam name="T">The array's type.</typeparam>
		private static IEnumerable<T> ShuffleInternal<T>(this T[] _array, int _count, System.Random _rnd) {
			// This is a partial Fisher-Yates shuffle: after k steps, the first k slots are a
			// uniform random sample of the array.
			for(int i = 0; i < _count; i++) {
				// The upper bound is exclusive and the range includes i itself, so an element can
				// stay where it is. Without that, the shuffle would be biased.
				int j = _rnd.Next(i, _array.Length);	// Pick a random element in the part of the array that has not been shuffled yet
				
				// Swap elements i and j
				T temp = _array[i];
				_array[i] = _array[j];
				_array[j] = temp;
			}
			return _array;
		}
	}
}
