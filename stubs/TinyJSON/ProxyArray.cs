// Stand-in for the TinyJSON library: a JSON array.
using System.Collections;
using System.Collections.Generic;

namespace TinyJSON
{
	/// <summary>
	/// Unlike TinyJSON's, this has no indexer or Count.
	/// </summary>
	public sealed class ProxyArray : Variant, IEnumerable<Variant>
	{
		private readonly List<Variant> list = new List<Variant>();

		internal void Add(Variant item)
		{
			list.Add(item);
		}

		public IEnumerator<Variant> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return JSON.Dump(this);
		}
	}
}
