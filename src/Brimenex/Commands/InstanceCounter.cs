using System;
using System.Collections.Generic;

namespace Brimenex.Commands
{
	/// <summary>
	/// Numbers the instances of a type as they are created, so log lines can tell them apart.
	/// </summary>
	public class InstanceCounter
	{
		private static Dictionary<Type, int> s_counts = new Dictionary<Type, int>();

		private Type m_type;
		private int m_number;

		public InstanceCounter(Type _type)
		{
			m_type = _type;
			lock (s_counts) {
				int count;
				s_counts.TryGetValue(_type, out count);
				m_number = count + 1;
				s_counts[_type] = m_number;
			}
		}

		public override string ToString()
		{
			return string.Format("{0}#{1}", m_type.Name, m_number);
		}
	}
}
