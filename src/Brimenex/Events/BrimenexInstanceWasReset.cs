using Brimenex.Core;
using ValleRia.Events;

namespace Brimenex.Events
{
	/// <summary>
	/// Event raised after the Brimenex instance has been reset. It carries no data.
	/// </summary>
	public class BrimenexInstanceWasReset : Event
	{
		public const string EVENT_ID = "BrimenexInstanceWasReset";

		public BrimenexInstanceWasReset() : base(EVENT_ID)
		{
		}
		
		public override string ToString()
		{
			return string.Format("[BrimenexInstanceWasReset]");
		}
	}
}
