/*
 * Countdown decorator that drives itself from a tick agent and broadcasts events about its
 * progress. Start and Stop register and unregister this object as a tick listener. Each Tick
 * updates the wrapped countdown, then checks, in order, the periodic update event, the milestones
 * crossed during that step and reaching zero. The events it raises carry this object as their
 * countdown and go to listeners added through its own dispatcher.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.Tick;

namespace ValleRia.Utils.Time
{
    public class BroadcastingCountDown : CountDownDecorator, IBroadcastingCountDown, ITickListener
    {
        private IList<Pair<TimeSpan, string>> m_milestones;
        private TimeSpan m_updateEventFrequency;
        private TimeSpan m_timeSinceLastUpdateDispatch;
        private EventDispatcher m_dispatcher;
        private ITickAgent m_tickAgent;

        public BroadcastingCountDown(ICountDown _decorated, ITickAgent _tickAgent, IList<Pair<TimeSpan,string>> _milestones) : base(_decorated)
        {
            // The given list is kept and grown by AddMilestone and AddMilestones, while the
            // convenience constructors pass a fresh list.
            m_milestones = _milestones;
            m_tickAgent = _tickAgent;
            // Periodic update events stay off until ActivateUpdates is called.
            DeactivateUpdates();
            m_dispatcher = new EventDispatcher();
        }

        public BroadcastingCountDown(ICountDown _countdown, ITickAgent _tickAgent, TimeSpan _milestoneTime, string _milestoneID) : this(_countdown, _tickAgent, new List<Pair<TimeSpan,string>>(){new Pair<TimeSpan, string>(_milestoneTime, _milestoneID)}){}
        public BroadcastingCountDown(ICountDown _countdown, ITickAgent _tickAgent) : this(_countdown, _tickAgent, new List<Pair<TimeSpan, string>>()){}

        public void AddMilestone(TimeSpan _time, string _id = "")
        {
            m_milestones.Add(new Pair<TimeSpan,string>(_time, _id));
        }

        public void AddMilestones(IList<Pair<TimeSpan,string>> _milestones)
        {
            foreach(Pair<TimeSpan,string> m in _milestones)
            {
                m_milestones.Add(m);
            }
        }

        public void ActivateUpdates(TimeSpan _frequency)
        {
            // A negative frequency becomes zero, which disables update events. The time
            // accumulated since the last dispatch is kept.
            if(_frequency.TotalMilliseconds >= 0)
            {
                m_updateEventFrequency = _frequency;
            }
            else
            {
                m_updateEventFrequency = TimeSpan.Zero;
            }
        }

        public void DeactivateUpdates()
        {
            m_updateEventFrequency = TimeSpan.Zero;
            m_timeSinceLastUpdateDispatch = TimeSpan.Zero;
        }

        /// <summary>
        /// Only registers for ticks; the wrapped countdown's own Start is not called here.
        /// </summary>
        public override void Start()
        {
            m_tickAgent.AddListener(this);
        }

        public override void Stop()
        {
            m_tickAgent.RemoveListener(this);
        }

        #region IEventDispatcher mth

        public void AddListener(IEventReceiver _listener, int _priority)
        {
            m_dispatcher.AddListener(_listener, _priority);
        }

        public void AddListener(IEventReceiver _listener)
        {
            m_dispatcher.AddListener(_listener);
        }

        public void RemoveListener(IEventReceiver _listener)
        {
            m_dispatcher.RemoveListener(_listener);
        }

        public bool HasListener(IEventReceiver _listener)
        {
            return m_dispatcher.HasListener(_listener);
        }

        public bool HasListener(IEventReceiver _listener, int _priority)
        {
            return m_dispatcher.HasListener(_listener, _priority);
        }

        public void DispatchEvent(Event _event)
        {
            m_dispatcher.DispatchEvent(_event);
        }

        #endregion

        #region update calc (private)

        public override void Update(TimeSpan _dt)
        {
            // Captured before the update, so the milestone and zero checks can tell which
            // thresholds this step crossed.
            TimeSpan previousTime = TimeToZero;

            //update
            base.Update(_dt);

            //events
            CheckDispatchUpdate(_dt);
            CheckMilestones(previousTime);
            CheckDispatchComplete(previousTime);
        }

        public void Tick(float _dt)
        {
            // Tick deltas arrive as float seconds.
            Update(TimeSpan.FromSeconds(_dt));
        }

        private void CheckDispatchUpdate(TimeSpan _dt)
        {
            if(m_updateEventFrequency > TimeSpan.Zero)
            {
                // Time accumulates until it exceeds the frequency, then resets to zero and drops
                // the excess. For example, a 1 s frequency with 0.4 s ticks fires on the third
                // tick, at 1.2 s.
                m_timeSinceLastUpdateDispatch += _dt;
                if(m_timeSinceLastUpdateDispatch > m_updateEventFrequency)
                {
                    DispatchEvent(new CountDownUpdate(this));
                    m_timeSinceLastUpdateDispatch = TimeSpan.Zero;
                }
            }
        }

        private void CheckMilestones(TimeSpan _previousTime)
        {
            foreach(Pair<TimeSpan,string> milestone in m_milestones)
            {
                //send event if between activated and triggered milestone times
                if(TimeToZero <= milestone.First && milestone.First < _previousTime)
                {
                    DispatchEvent(new CountDownMilestoneReached(this, milestone.First, milestone.Second));
                }
            }
        }

        private void CheckDispatchComplete(TimeSpan _previousTime)
        {
            // Fires only on the step that moves the remaining time from above zero to zero or
            // below, then stops ticking, so it is sent once per run.
            if((_previousTime > TimeSpan.Zero) && (TimeToZero <= TimeSpan.Zero))
            {
                DispatchEvent(new CountDownReachedZero(this));
                Stop();
            }
        }

        #endregion
    }
}
