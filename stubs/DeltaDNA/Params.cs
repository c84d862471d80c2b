// Stand-in for the DeltaDNA analytics SDK: named event parameters.
using System.Collections.Generic;

namespace DeltaDNA
{
	public class Params
	{
		private readonly Dictionary<string, object> entries = new Dictionary<string, object>();

		public void AddParam(string key, object value)
		{
			entries[key] = value;
		}

		public Dictionary<string, object> AsDictionary()
		{
			return new Dictionary<string, object>(entries);
		}
	}
}
