using System;

using ValleRia.Events;
using ValleRia.Utils.Time;

namespace ValleRia.Utils.Timeout
{
    /// <summary>
    /// Timeouts counted on a stopwatch watcher, so that only the time the app is in focus counts.
    /// </summary>
    public static class TimeoutUtils
    {
        /// <summary>
        /// Calls _callback once when _watcher reaches _timeout. Removing the returned receiver
        /// from _watcher cancels the timeout.
        /// </summary>
        public static EventReceiver<StopwatchMilestoneReached> SetTimeoutInFocus(TimeSpan _timeout, EventReceiverCallback<StopwatchMilestoneReached> _callback, StopwatchWatcher _watcher)
        {
            _watcher.AddMilestone(_timeout);
            return EventReceiver<StopwatchMilestoneReached>.ListenOnce(_watcher, _callback, delegate(StopwatchMilestoneReached _ev) {
                return _ev.ScheduledTime == _timeout;
            });
        }
    }
}
