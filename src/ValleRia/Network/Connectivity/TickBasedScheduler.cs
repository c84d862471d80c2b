using System;
using ValleRia.Events;
using ValleRia.Tick;
using ValleRia.Logging;
using ValleRia.Network.Connectivity.Events;

namespace ValleRia.Network.Connectivity {

	/// <summary>
	/// Object that uses the TickAgent to throttle the connectivity checks.
	/// </summary>
    public class TickBasedScheduler : AbstractDetectionScheduler, ITickListener {

		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------
		
		/// <summary>
		/// The agent that will tick the bool flag for sending network events.
		/// </summary>
		private ITickAgent m_tickAgent;

		/// <summary>
		/// The step between network checks, in seconds.
		/// </summary>
		private TimeSpan m_step;

		/// <summary>
		/// The last time we check the status
		/// </summary>
		private DateTime m_lastTime;

		//-----------------------------------------------------------------------------
		// PUBLIC METHODS
		//-----------------------------------------------------------------------------
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Network.Connectivity.TickBasedScheduler"/> class.
		/// </summary>
		/// <param name="_agent">Tick agent.</param>
		/// <param name="_step">Each time in the future you want to receive a status update event.</param>
		public TickBasedScheduler(ITickAgent _agent, TimeSpan _step) {
			// This scheduler throttles by wall-clock time, not by tick count, so it stays
			// independent of frame rate.
			m_tickAgent = _agent;
			m_step = _step;
		}
		
		/// <summary>
		/// Starts listening for the tick events.
		/// </summary>
		/// <returns>The start.</returns>
		public override void StartCustom() {
			m_tickAgent.AddListener(this);
		}
		
		/// <summary>
		/// Stops listening for the tick events.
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
			// An unset m_lastTime fires on the first tick. After that, an event fires only once
			// strictly more than m_step has passed. With m_step at 5s and ticks arriving at 60Hz,
			// events land about every 5.0 to 5.02 s.
			if (m_lastTime == default(DateTime) || DateTime.Now - m_lastTime > m_step)
			{
				// The timestamp is the time of this tick, not m_lastTime + m_step, so any lateness
				// accumulates rather than being caught up.
				m_lastTime = DateTime.Now;
				SendDetectionEvent();
			}
		}
	}
}
