/*
 * A countdown that also dispatches events, with time milestones whose ID defaults to empty, and
 * update broadcasts switched on at a given frequency or off.
 */
using ValleRia.Events;
using System;
using System.Collections.Generic;

namespace ValleRia.Utils.Time
{
	public interface IBroadcastingCountDown : ICountDown, IEventDispatcher, IReadOnlyCountDown, IUpdatable
	{
		void AddMilestone(TimeSpan _time, string _id = "");
		void AddMilestones(IList<Pair<TimeSpan, string>> _milestones);
		void ActivateUpdates (TimeSpan _frequency);
		void DeactivateUpdates ();
	}
}
