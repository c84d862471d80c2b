/*
 * Event that the number rollers dispatch when a roll reaches its target.
 */
using ValleRia.Events;

namespace ValleRia.Games {
	public class NumberRollingComplete : Event {
        public const string EVENT_ID = "NumberRollingComplete";

		public NumberRollingComplete() : base(EVENT_ID) {
		}
	}
}
