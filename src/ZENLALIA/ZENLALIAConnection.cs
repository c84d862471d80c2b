/*
 * Singleton connection policy that tracks two things: whether the game is online and whether a
 * minigame is in play. ShouldSwitchToOnline approves only from the Online states, and
 * OnSwitchToOffline moves the state to the matching Offline one. Starting a minigame, entering the
 * store or connecting to Facebook forces an Online state and then schedules a delayed check. If an
 * offline switch has happened by then, that check demotes the state again.
 */
using Brimenex.ConnectionMode;
using ValleRia.Events;
using ValleRia.Tick;

namespace ZENLALIA
{
	public class ZENLALIAConnection: IConnectionAvailability
	{
		private enum State
		{
			OnlinePlaying,
			OnlineNotPlaying,
			OfflinePlaying,
			OfflineNotPlaying
		}

		private static ZENLALIAConnection instance;

		private State m_state;
		/// <summary>
		/// Records the last switch direction: true after OnSwitchToOnline, false after
		/// OnSwitchToOffline, and true at start.
		/// </summary>
		private bool m_mode;

		private ZENLALIAConnection () 
		{
			m_state = State.OnlineNotPlaying;
			m_mode = true;
		}

		public static ZENLALIAConnection Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ZENLALIAConnection ();
				}
				return instance;
			}
		}


		#region IConnectionAvailability
		/// <summary>
		/// The event is ignored; only the current state decides the answer.
		/// </summary>
		public bool ShouldSwitchToOnline (Event _ev)
		{
			switch (m_state) {
			case State.OnlinePlaying:
			case State.OnlineNotPlaying:
				return true;
			default:
				return false;
			}
		}

		public void OnSwitchToOnline()
		{
			//Nothing special to do here.
			m_mode = true;
		}

		public void OnSwitchToOffline()
		{
			m_mode = false;
			switch (m_state) {
			case State.OnlinePlaying:
				m_state = State.OfflinePlaying;
				break;
			case State.OnlineNotPlaying:
				m_state = State.OfflineNotPlaying;
				break;
			}
		}
		#endregion

		#region Public methods
		public void StartingMinigame()
		{
			m_state = State.OnlinePlaying;
			CheckIfSwitchWasSuccessfull ();
		}
		public void StoppingMinigame()
		{
			// Drops the playing part of the state and keeps online or offline; the NotPlaying
			// states stay as they are.
			switch (m_state) {
			case State.OnlinePlaying:
				m_state = State.OnlineNotPlaying;
				break;
			case State.OfflinePlaying:
				m_state = State.OfflineNotPlaying;
				break;
			}
		}
		public void EnteringStore()
		{
			m_state = State.OnlineNotPlaying;
			CheckIfSwitchWasSuccessfull ();
		}
		public void ConnectingToFacebook()
		{
			m_state = State.OnlineNotPlaying;

			CheckIfSwitchWasSuccessfull ();
		}

		public void CheckIfSwitchWasSuccessfull()
		{
			// The callback reads m_state when it fires. For example, a StoppingMinigame call made
			// before the timeout turns OnlinePlaying into OnlineNotPlaying, so the check then
			// yields OfflineNotPlaying.
			TickHelper.SetTimeout (3, (_dt) => {
				if(!m_mode) { //m_mode == false -> ZENLALIA already invoked a switching to offline
					switch(m_state)
					{
					case State.OnlinePlaying:
						m_state = State.OfflinePlaying;
						break;
					case State.OnlineNotPlaying:
						m_state = State.OfflineNotPlaying;
						break;
					default:
						break;
					}
				}
			});
		}

		#endregion
	}
}
