/*
 * Holds two values of independent types: Pair fixes both in its constructor, while MutablePair
 * lets either be reassigned through its properties. Both print as "(first, second)".
 */
namespace ValleRia.Utils
{
	/// <summary>
	/// Read-only pair of two values.
	/// </summary>
	public class Pair<T1, T2> : IPair<T1, T2>
	{
		/// <summary>
		/// Readonly and set only in the constructor, so the held value or reference never changes
		/// afterwards.
		/// </summary>
		private readonly T1 m_first;
		private readonly T2 m_second;

		public Pair(T1 _first, T2 _second)
		{
			m_first = _first;
			m_second = _second;
		}

		public T1 First { get { return m_first; } }
		public T2 Second { get { return m_second; } }

		public override string ToString()
		{
			// string.Format writes a null argument as empty text, so a pair of two nulls prints
			// "(, )".
			return string.Format("({0}, {1})", m_first, m_second);
		}
	}

	/// <summary>
	/// Pair whose two values can be changed.
	/// </summary>
	public class MutablePair<T1, T2> : IMutablePair<T1, T2>
	{
		public MutablePair(T1 _first, T2 _second)
		{
			First = _first;
			Second = _second;
		}

		public T1 First { get; set; }
		public T2 Second { get; set; }

		public override string ToString()
		{
			return string.Format("({0}, {1})", First, Second);
		}
	}
}
