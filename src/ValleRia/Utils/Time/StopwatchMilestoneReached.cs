/*
 * Event raised when a watched stopwatch passes a milestone, carrying the scheduled milestone
 * offset, the stopwatch's total elapsed time when noticed, and the milestone's zero-based index.
 */
namespace ValleRia.Utils.Time
{
    public class StopwatchMilestoneReached : ValleRia.Events.Event
    {
        public const string EVENT_ID = "StopwatchMilestoneReached";
        public readonly System.TimeSpan ScheduledTime;
        public readonly System.TimeSpan RealTime;
        public readonly int MilestoneIndex;
        public StopwatchMilestoneReached(System.TimeSpan _scheduledTime, System.TimeSpan _realTime, int _milestoneIndex)
            : base(EVENT_ID)
        {
            ScheduledTime = _scheduledTime;
            RealTime = _realTime;
            MilestoneIndex = _milestoneIndex;
        }
    }
}
