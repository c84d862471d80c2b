/*
 * Hands the online/offline decision to a finite-state machine whose states carry a connection
 * mode. Each event is run through the machine, and the answer is whether the resulting state is
 * Online. The switch callbacks feed the machine events named by the two constants, so its
 * transitions can key on them.
 */
using ValleRia.Events;
using ValleRia.FSM;

namespace Brimenex.ConnectionMode
{
	public class FSMConnectionAvailability : IConnectionAvailability
	{
		public const string SwitchToOffline = "switch_to_offline";
		public const string SwitchToOnline = "switch_to_online";

		/// <summary>
		/// Pairs a mode with an id, so several distinct states can share one mode. Equality and
		/// hashing use both.
		/// </summary>
		public class State
		{
			private AbstractConnectionMode.Mode m_mode;
			private int m_stateId;

			public State(AbstractConnectionMode.Mode _mode) : this(_mode, 0)
			{
			}

			public State(AbstractConnectionMode.Mode _mode, int _stateId)
			{
				m_mode = _mode;
				m_stateId = _stateId;
			}

			public static State Online() { return Online(0); }
			public static State Online(int _stateId) { return new State(AbstractConnectionMode.Mode.Online, _stateId); }
			public static State Offline() { return Offline(0); }
			public static State Offline(int _stateId) { return new State(AbstractConnectionMode.Mode.Offline, _stateId); }

			public AbstractConnectionMode.Mode ConnectionMode { get { return m_mode; } }
			public int StateId { get { return m_stateId; } }

			public override int GetHashCode()
			{
				switch(m_mode)
				{
					case AbstractConnectionMode.Mode.Online:
						// Packs the id above a one-bit mode flag: Online with id 2 hashes to 5,
						// and Offline with id 2 hashes to 4.
						return m_stateId << 1 | 1;
					case AbstractConnectionMode.Mode.Offline:
					default:
						return m_stateId << 1;
				}
			}

			public override bool Equals(object _other)
			{
				State state = _other as State;
				if(state == null) { return false; }
				return state.ConnectionMode == this.ConnectionMode && state.StateId == this.StateId;
			}
		}

		protected FSM<State> m_fsm;

		public FSMConnectionAvailability() : this(new FSM<State>())
		{
		}

		public FSMConnectionAvailability(FSM<State> _fsm)
		{
			m_fsm = _fsm;
		}

		public bool ShouldSwitchToOnline(Event _ev)
		{
			m_fsm.Run(_ev);
			return m_fsm.CurrentState.ConnectionMode == AbstractConnectionMode.Mode.Online;
		}

		public void OnSwitchToOffline() { m_fsm.Run(new Event(SwitchToOffline)); }
		public void OnSwitchToOnline() { m_fsm.Run(new Event(SwitchToOnline)); }
	}
}
