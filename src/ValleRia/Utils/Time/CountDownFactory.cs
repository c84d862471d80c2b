/*
 * Builds the standard countdown stack: a RawCountDown wrapped by an AutoStopCountDown with a zero
 * floor, wrapped by a BroadcastingCountDown that ticks and sends events. The raw and broadcasting
 * layers share one tick agent. The returned countdown is not started, and the milestone overloads
 * add their milestones after construction.
 */
using System;
using System.Collections.Generic;
using ValleRia.Core;
using ValleRia.Tick;

namespace ValleRia.Utils.Time
{
    public static class CountDownFactory
    {
        public static IBroadcastingCountDown CreateStandardCountdown(TimeSpan _duration, ITickAgent _tickAgent)
        {
            return new BroadcastingCountDown(new AutoStopCountDown(new RawCountDown(_duration, _tickAgent)), _tickAgent);
        }

        public static IBroadcastingCountDown CreateStandardCountdown(TimeSpan _duration)
        {
            // Takes the tick agent from SW.TickAgent at the time of the call.
            return CreateStandardCountdown(_duration, SW.TickAgent);
        }

        public static IBroadcastingCountDown CreateStandardCountdown(TimeSpan _duration, ITickAgent _tickAgent, TimeSpan _warning, string _warningID)
        {
            IBroadcastingCountDown countdown = CreateStandardCountdown(_duration, _tickAgent);
            countdown.AddMilestone(_warning, _warningID);
            return countdown;
        }

        public static IBroadcastingCountDown CreateStandardCountdown(TimeSpan _duration, ITickAgent _tickAgent, IList<Pair<TimeSpan,string>> _milestones)
        {
            IBroadcastingCountDown countdown = CreateStandardCountdown(_duration, _tickAgent);
            countdown.AddMilestones(_milestones);
            return countdown;
        }
    }
}
