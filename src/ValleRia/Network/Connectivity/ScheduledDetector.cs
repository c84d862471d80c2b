using ValleRia.Events;

namespace ValleRia.Network.Connectivity
{
	/// <summary>
	///   A <see cref="IConnectivityDetector"/> implementation that wraps an existing (maybe broadcasting) connector,
	///   and makes it run on a specific schedule to periodically do connection checks. This way all internal
	///   classes that rely on a connectivity detector usually doing so as a single shot can now listen
	///   to this detector and will get notified on a regular schedule by it.
	///   
	///   Can also be used to connect a non-broadcasting connectivity detector to notification based ones. 
	/// </summary>
	/// <since>Dec 18, 2014</since>
	public class ScheduledDetector : EventDispatcher, IBroadcastingDetector
	{
		/// <summary>
		/// Detector that is used to do the actual connection checks
		/// </summary>
		private IBroadcastingDetector m_detector;

		/// <summary>
		/// The scheduler that triggers the connection checks
		/// </summary>
		private AbstractDetectionScheduler m_scheduler;

		/// <summary>
		/// Initializes a new instance of the <see cref="ScheduledDetector"/> class.
		/// </summary>
		/// <param name="_detector">Detector to run on the schedule</param>
		/// <param name="_scheduler">Schedule for the given detector to use</param>
		/// <param name="_eventPriority">Event priority for the schedule triggers to the given detector</param>
		/// <exception cref="System.ArgumentNullException">If either the detector or the scheduler are passed null</exception>
		public ScheduledDetector(IBroadcastingDetector _detector, AbstractDetectionScheduler _scheduler, int _eventPriority = 0)
		{
			if (_detector == null)
			{
				throw new System.ArgumentNullException("The given network detector cannot be null.");
			}
			if (_scheduler == null)
			{
				throw new System.ArgumentNullException("The given detection scheduler cannot be null.");
			}

			this.m_detector = _detector;
			this.m_scheduler = _scheduler;

			// The scheduler's updates trigger DetectNow here. _eventPriority decides where this
			// listener runs among the scheduler's other listeners.
			this.m_scheduler.AddListener(this, _eventPriority);
			this.m_detector.AddListener(this);
		}

		/// <inheritdoc/>
		public bool IsConnectionActive()
		{
			return m_detector.IsConnectionActive();
		}

		/// <inheritdoc/>
		public ConnectionStatus CurrentStatus
		{
			get
			{
				return m_detector.CurrentStatus;
			}
		}

		/// <inheritdoc/>
		public void DetectNow()
		{
			// A manual detection also starts the schedule if it is not running yet, so later
			// checks keep coming on their own.
			if (!m_scheduler.IsRunning)
			{
				Start();
			}
			m_detector.DetectNow();
		}

		/// <inheritdoc/>
		public void StopDetection()
		{
			Stop();
			m_detector.StopDetection();
		}

		/// <inheritdoc/>
		public System.TimeSpan LastDetectionTime
		{
			get
			{
				return m_detector.LastDetectionTime;
			}
		}

		/// <inheritdoc/>
		public void HandleExternalDetectionFailure()
		{
			m_detector.HandleExternalDetectionFailure();
		}

		/// <summary>
		/// Tells the underlying scheduler to start
		/// </summary>
		public void Start()
		{
			m_scheduler.Start();
		}

		/// <summary>
		/// Tells the underlying scheduler to stop
		/// </summary>
		public void Stop()
		{
			m_scheduler.Stop();
		}

		/// <inheritdoc/>
		public void notify(Event _event)
		{
			if (_event.type == Events.SchedulerUpdate.EVENT_ID)
			{
				// Trigger next connection check
				DetectNow();
			}
			else if (_event.type == Events.ConnectivityResult.EVENT_ID)
			{
				var actionEvent = _event as Events.ConnectivityResult;
				// The event's sender is replaced with this detector before it is sent on, so
				// listeners can compare it with the instance they subscribed to.
				actionEvent.Detector = this;
				DispatchEvent(actionEvent);
			}
		}
	}
}
