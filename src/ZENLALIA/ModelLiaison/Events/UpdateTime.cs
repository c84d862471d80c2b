using System;

using ValleRia.Events;
using ValleRia.Utils.Time;

namespace ZENLALIA.ModelLiaison.Events
{
	/*! \brief An event to update the time display across the game *AR02 - Fluent Interface*.
	 * It provides a countdown object that the listener can query directly for absolute remaining time.
	 * Example:
	 * <code>
	 *	void update_time(UpdateTime _event)
	 *	{
	 *		TimeSpan time = _event.CountDown.TimeToZero;
	 *	}
	 * </code>
	 * 
	 * The sender will use a real time or a simulated one to update that object depending on play mode.
	 * See documentation on CountDown class for more details on that.
	 * 
	 * It also provides a mode argument that tells the listener how the time is being displayed.
	 * There is room at UI level for different representations of the same time, such as
	 * a list of hands on a clock, a timer, a progress bar, etc.
	 * I.e. the same time can be displayed in a variety of ways by different widgets.
	 * See RemainingTimeMode for known possibilities.
	 */
    public class UpdateTime : Event
    {
        public const string EVENT_ID = "UpdateTime";

        /// <summary>
        /// Holds a live countdown, so RemainingTime is read when the property is queried, not when
        /// the event is built.
        /// </summary>
        IReadOnlyCountDown m_countdown;
		RemainingTimeMode m_mode;

		/*! \brief The only constructor, just set up the private member. */
		public UpdateTime(IReadOnlyCountDown _countdown, RemainingTimeMode _mode)
            :base ("UpdateTime")
        {
			m_countdown = _countdown;
			m_mode = _mode;
        }

		/*! \brief Get the representation mode of the remaining time. */
		public RemainingTimeMode Mode { get { return m_mode; } }
		
		/*! \brief Get the remaining time, relative. */
		public IReadOnlyCountDown CountDown { get { return m_countdown; } }
		/*! \brief Get the remaining time, absolute. */
		public System.TimeSpan RemainingTime { get { return m_countdown.TimeToZero; } }
    }
}
