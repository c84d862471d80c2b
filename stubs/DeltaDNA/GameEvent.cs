// Stand-in for the DeltaDNA analytics SDK: a named event with its parameters.
using System.Collections.Generic;

namespace DeltaDNA
{
	public class GameEvent
	{
		private readonly string name;
		private readonly Params parameters = new Params();

		public GameEvent(string name)
		{
			this.name = name;
		}

		public Dictionary<string, object> AsDictionary()
		{
			return new Dictionary<string, object>
			{
				{ "eventName", name },
				{ "eventParams", parameters.AsDictionary() }
			};
		}
	}
}
