using System;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Logging;
using ValleRia.Network.Connectivity.Events;

namespace ValleRia.Network.Connectivity {

	/// <summary>
	/// Object that uses the TickAgent to throttle the connectivity checks.
	/// </summary>
    public class TickScheduler : AbstractDetectionScheduler, ITickListener {

		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------
		
		/// <summary>
		/// The agent that will tick the bool flag for sending network events.
		/// </summary>
		private ITickAgent m_tickAgent;

		/// <summary>
		/// The number of ticks between network checks.
		/// </summary>
		private int m_tickStep;

		/// <summary>
		/// The counter that keeps up with the number of ticks.
		/// </summary>
		private int m_counter;


		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Network.Connectivity.TickScheduler"/> class.
		/// </summary>
		/// <param name="_agent">Tick agent.</param>
		/// <param name="_tickStep">Tick step.</param>
		public TickScheduler(ITickAgent _agent, int _tickStep) {
			// This scheduler throttles by tick count, so its real period depends on the tick rate.
			m_tickAgent = _agent;
			m_tickStep = _tickStep;
			// m_counter is not reset on StartCustom, so a restart continues the count left from
			// before Stop.
			m_counter = 0;
		}

		/// <summary>
		/// For example, 30 ticks per second with a 2.5 s step gives 75 ticks. Fractions are
		/// truncated, and results of 0 or 1 fire on every tick.
		/// </summary>
		public TickScheduler(ITickAgent _agent, int _ticksPerSecond, TimeSpan _step) : this(_agent, (int) (_ticksPerSecond * _step.TotalSeconds)) {
		}
		
		/// <summary>
		/// Starts listening for the tick events.
		/// </summary>
		/// <returns>The start.</returns>
		public override void StartCustom() {
			m_tickAgent.AddListener(this);
		}
		
		/// <summary>
		/// Stops listening for the tick events for recalling the status.
		/// </summary>
		/// <returns>The dispose.</returns>
		public override void StopCustom() {
			m_tickAgent.RemoveListener(this);
		}
		
		/// <summary>
		/// Tick the specified _dt.
		/// </summary>
		/// <param name="_dt">The delta time in seconds since the last tick.</param>
		public void Tick(float _dt) {
			// The counter is incremented before the comparison, so the event fires on the
			// m_tickStep-th tick, not the one after.
			if (++m_counter >= m_tickStep) {
				m_counter = 0;
				SendDetectionEvent();
			}
		}
	}
}
