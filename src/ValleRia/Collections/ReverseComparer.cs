using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ValleRia.Collections {
	/// <summary>
	/// Reverse comparer. Inverts the result of a comparison between two elements, thus reversing the collection on
	/// which it is used for sorting. Equivalent to `select order by x descending` in SQL.
	/// </summary>
	public sealed class ReverseComparer<T> : IComparer<T> {
		private IComparer<T> m_comparer;

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Collections.ReverseComparer`1"/> class.
		/// </summary>
		public ReverseComparer() : this(Comparer<T>.Default) {
			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Collections.ReverseComparer`1"/> class.
		/// </summary>
		public ReverseComparer(IComparer<T> _comparer) {
			this.m_comparer = _comparer;
		}

		/// <summary>
		/// Compares the arguments and returns the reverse of the result of a comparison between the arguments
		/// with respect to the given comparer.
		/// </summary>
		public int Compare(T a, T b) {
			// Swapping the arguments reverses the order. This avoids negating the result, which
			// would overflow when a comparer returns int.MinValue.
			return m_comparer.Compare(b, a);
		}
	}
}
