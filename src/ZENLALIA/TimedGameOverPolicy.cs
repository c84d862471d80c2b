/*
 * Ends a game on a countdown. It listens to the countdown, turns on its updates at a one-second
 * interval, and turns each update into an UpdateTime event with a Normal, Warning or Critical
 * mode. Reaching zero or a milestone becomes a GameOverPolicy event. Model events pause, resume or
 * reset the countdown, and requests add time or cut it short.
 */
using System;
using ValleRia.Utils.Time;
using ValleRia.Events;
using ZENLALIA.ModelLiaison.Events;
using ZENLALIA.Events;

namespace ZENLALIA
{
	public class TimedGameOverPolicy : EventDispatcher, IGameOverPolicy
	{
		private IBroadcastingCountDown m_countdown;
		private TimeSpan m_criticalWarning;
		private TimeSpan m_softWarning;

		public TimedGameOverPolicy (IBroadcastingCountDown _countdown, TimeSpan _criticalWarning, TimeSpan _softWarning)
		{
			m_countdown = _countdown;
			m_criticalWarning = _criticalWarning;
			m_softWarning = _softWarning;

			m_countdown.AddListener (this);
		
			m_countdown.ActivateUpdates (TimeSpan.FromSeconds(1));
		}

		public void Destroy ()
		{
			// Because of the null check, a second call does nothing.
			if (m_countdown != null) {
				m_countdown.DeactivateUpdates ();
				m_countdown.Stop ();
                m_countdown.RemoveListener(this);
				m_countdown = null;
			}
		}

		public bool HandleRequest (IPolicyRelatedRequest _request)
		{

			if (_request is FinishTimeRequest) {
				// Leaves one second on the countdown rather than zero, then publishes the new
				// time.
				m_countdown.SetRemainingTime(TimeSpan.FromSeconds(1));
				DispatchTimeUpdate();
				return true;
			}
			else if (_request is AddTimeRequest) {
				AddTimeRequest request = _request as AddTimeRequest;
				m_countdown.AddTime(request.ExrtaTime);
				DispatchTimeUpdate();
				return true;
			}

			return false;
		}

		public void HandleModelEvent (ModelEvent _event)
		{
			// Other model event IDs leave the countdown alone, and pausing publishes no time
			// update.
			switch (_event.EventID)
			{
			case ModelEvent.Type.Restart : m_countdown.Reset();DispatchTimeUpdate(); break;
			case ModelEvent.Type.ResumeGame : m_countdown.Start ();DispatchTimeUpdate (); break;
			case ModelEvent.Type.PauseGame : m_countdown.Stop (); break;
			} 
		}

		private void DispatchTimeUpdate ()
		{
			DispatchEvent(new ZENLALIA.ModelLiaison.Events.UpdateTime(m_countdown, GetTimeModeByTime(m_countdown.TimeToZero, m_criticalWarning, m_softWarning)));
		}

		private RemainingTimeMode GetTimeModeByTime (TimeSpan _remainingTime, TimeSpan _criticalWarning, TimeSpan _softWarning)
		{
			// Critical is tested first and both bounds are inclusive. With 5 s critical and 15 s
			// soft, 5 s gives Critical, 10 s gives Warning and 20 s gives Normal.
			RemainingTimeMode mode = RemainingTimeMode.Normal;
			
			if (_remainingTime <= _criticalWarning)
			{
				mode = RemainingTimeMode.Critical;
			}
			else if (_remainingTime <= _softWarning)
			{
				mode = RemainingTimeMode.Warning;
			}
			
			return mode;
		}

		public void notify (Event _event)
		{
			if (_event.type == "CountDownUpdate") {
				DispatchTimeUpdate();
			} else if (_event.type == "CountDownReachedZero") {
				DispatchEvent (new GameOverPolicyEvent (GameOverPolicyEvent.Type.CountdownReachedZero));
			} else if (_event.type == "CountDownMilestoneReached") {
				DispatchEvent (new GameOverPolicyEvent (GameOverPolicyEvent.Type.CountdownMilestoneReached));
			}
		}
	}
}
