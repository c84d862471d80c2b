/*
 * Countdown events: a base that carries the countdown that raised the event, and subclasses for
 * reaching zero, periodic updates and milestones, each identified by its EVENT_ID constant.
 */
using System;
using ValleRia.Events;

namespace ValleRia.Utils.Time
{
    public class CountDownEvent : Event
    {
        private ICountDown m_countdown;

        public CountDownEvent(ICountDown _countdown, string _type) : base(_type)
        {
            m_countdown = _countdown;
        }

        public ICountDown Countdown
        {
            get { return m_countdown; }
        }

        public TimeSpan RemainingTime
        {
            // Read from the countdown when accessed rather than stored at dispatch, so a listener
            // that reads it later sees the countdown's current value.
            get { return Countdown.TimeToZero; }
        }
    }

    public class CountDownReachedZero : CountDownEvent
    {
        public const string EVENT_ID = "CountDownReachedZero";

        public CountDownReachedZero(ICountDown _countdown) : base(_countdown, EVENT_ID){}
    }

    public class CountDownUpdate : CountDownEvent
    {
        public const string EVENT_ID = "CountDownUpdate";

        public CountDownUpdate(ICountDown _countdown) : base(_countdown, EVENT_ID){}
    }

    public class CountDownMilestoneReached : CountDownEvent
    {
        public const string EVENT_ID = "CountDownMilestoneReached";

        private TimeSpan m_remainingTime;

        private TimeSpan m_milestoneTime;
        private string m_milestoneID;

        /// <summary>
        /// MilestoneTime is the threshold that was crossed, not the remaining time at dispatch.
        /// MilestoneID is the label given when the milestone was added, and AddMilestone defaults
        /// it to empty.
        /// </summary>
        public CountDownMilestoneReached(ICountDown _countdown, TimeSpan _milestoneTime, string _milestoneID) : base(_countdown, EVENT_ID)
        {
            m_milestoneTime = _milestoneTime;
            m_milestoneID = _milestoneID;
        }

        public TimeSpan MilestoneTime
        {
            get { return m_milestoneTime; }
        }

        public string MilestoneID
        {
            get { return m_milestoneID; }
        }
    }
}
