/*
 * A payload-free event that makes a ScheduledDetector run a detection.
 */
using ValleRia.Events;

namespace ValleRia.Network.Connectivity.Events
{
	public class SchedulerUpdate : Event
	{
		/// <summary>
		/// Listeners match on this ID string, not the class name.
		/// </summary>
		public const string EVENT_ID = "DetectionDirective";

		public SchedulerUpdate() : base(EVENT_ID)
		{
		}
	}
}
