/*
 * Defines four parameterless event types, each passing its own EVENT_ID to the base Event
 * constructor. Each EVENT_ID is the same as its class name.
 */
using ValleRia.Events;

namespace ZENLALIA.Model.Events
{
	public class SimulateCorrectAnswer : Event
	{
		public const string EVENT_ID = "SimulateCorrectAnswer";

		public SimulateCorrectAnswer() : base( EVENT_ID )
		{
		}
	}

	public class SimulateWrongAnswer : Event
	{
		public const string EVENT_ID = "SimulateWrongAnswer";

		public SimulateWrongAnswer() : base( EVENT_ID )
		{
		}
	}

	public class SimulatePartialCorrectAnswer : Event
	{
		public const string EVENT_ID = "SimulatePartialCorrectAnswer";

		public SimulatePartialCorrectAnswer() : base( EVENT_ID )
		{
		}
	}

	public class SimulateTimeComplete : Event
	{
		public const string EVENT_ID = "SimulateTimeComplete";

		public SimulateTimeComplete() : base( EVENT_ID )
		{
		}
	}
}
