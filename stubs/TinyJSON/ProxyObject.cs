// Stand-in for the TinyJSON library: a JSON object, its members in the order they were read.
using System.Collections;
using System.Collections.Generic;

namespace TinyJSON
{
	public sealed class ProxyObject : Variant, IEnumerable<KeyValuePair<string, Variant>>
	{
		private readonly Dictionary<string, Variant> dict = new Dictionary<string, Variant>();
		private readonly List<string> order = new List<string>();

		public Variant this[string key]
		{
			get { return dict[key]; }
			// This setter is internal, so outside code cannot add members; TinyJSON's is public.
			internal set
			{
				if(!dict.ContainsKey(key)) { order.Add(key); }
				dict[key] = value;
			}
		}

		public IEnumerator<KeyValuePair<string, Variant>> GetEnumerator()
		{
			foreach(string key in order)
			{
				yield return new KeyValuePair<string, Variant>(key, dict[key]);
			}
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
