using ValleRia.Events;
using ValleRia.Network.Connectivity.Events;

namespace ValleRia.Network.Connectivity {
	/// <summary>
	/// Regulates the frequency the detector executes checks for connectivity
	/// </summary>
    public abstract class AbstractDetectionScheduler : EventDispatcher{

		//-----------------------------------------------------------------------------
		// PRIVATE MEMBERS
		//-----------------------------------------------------------------------------

		/// <summary>
		/// Flag utils if the device will send new connection checks. Not to be confused with the "boolean
		/// status" of the connection, which involves checking connection status.
		/// </summary>
		private bool m_running;


		//-----------------------------------------------------------------------------
		// PUBLINC MEMBERS
		//-----------------------------------------------------------------------------

		/// <summary>
		/// Starts dispatching <see cref="SchedulerUpdateEvent"/> until you call <see cref="Dispose"/>.
		/// </summary>
		/// <returns>The start.</returns>
		public abstract void StartCustom();

		/// <summary>
		/// Stops dispatching <see cref="SchedulerUpdateEvent"/> and allows the Dispose method to destroy
		/// all connection with other objects.
		/// </summary>
		/// <returns>The dispose.</returns>
		public abstract void StopCustom();


		//-----------------------------------------------------------------------------
		// PROTECTED METHODS
		//-----------------------------------------------------------------------------

		/// <summary>
		/// Initializes a new instance of the <see cref="ValleRia.Network.Connectivity.AbstractDetectionScheduler"/> class.
		/// </summary>
		protected AbstractDetectionScheduler () {
		}

		/// <summary>
		/// Starts the detection scheduler.
		/// </summary>
		public void Start() {
			// The flag is set before StartCustom, so a subclass that dispatches synchronously
			// while starting already sees IsRunning as true.
			m_running = true;
			StartCustom ();
		}

		/// <summary>
		/// Stops the detection scheduler.
		/// </summary>
		public void Stop() {
			// The flag is cleared before StopCustom, so IsRunning reads false during teardown.
			m_running = false;
			StopCustom ();
		}

		/// <summary>
		/// Gets a value indicating whether this instance is running.
		/// </summary>
		/// <value><c>true</c> if this instance is running; otherwise, <c>false</c>.</value>
		public bool IsRunning {
			get { return m_running; }
		}

		/// <summary>
		/// Protected method to easily trigger detection events.
		/// </summary>
		protected void SendDetectionEvent() {
			// Every subclass tick path funnels through here. Listeners receive a SchedulerUpdate
			// event.
			DispatchEvent(new SchedulerUpdate());
		}
	}
}
