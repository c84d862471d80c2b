namespace ValleRia.Network.Connectivity
{
	using System;
	using ValleRia.Events;
	using ValleRia.Tick;
	using ValleRia.Network.Connectivity.Events;

	/// <summary>
	///   A <see cref="IConnectivityDetector"/> implementation that actively times the given detector out about
	///   after the given time. On time out the current response of the given detector is ignored and discarded.
	///   
	///   This detector always assumes that its offline.
	///   
	///   Note: This detector is available but not supported for use in internal composite detectors as this fails
	///         to take the offline notification paradigm into consideration and hence may cause interference.
	/// </summary>
	/// <since>Jan 4, 2015</since>
	public class HardTimeoutDetector : EventDispatcher, IBroadcastingDetector
	{
		/// <summary>
		/// The actual detector doing the job
		/// </summary>
		private IBroadcastingDetector m_detector;

		/// <summary>
		/// The duration until the actual detection times out and triggers a <see cref="ConnectivityResult"/> event with
		/// 	the consequences that this detector assumes an offline connection.<seealso cref="HardTimeoutDetector.HardTimeoutDetector(IBroadcastingDetector,TimeSpan)"/>
		/// </summary>
		private TimeSpan m_timeoutDur;

		/// <summary>
		/// The tick receiver taking care that this detector will get timed out.
		/// </summary>
		private TickReceiver m_timeout;

		/// <summary>
		/// Listener for the detection results of the actual detector to capture when a current 
		/// detection has succeeded before the timeout occurs.
		/// </summary>
		private EventReceiver<ConnectivityResult> m_receiver;

		/// <summary>
		/// Initializes a new instance of the <see cref="HardTimeoutDetector"/> class that
		/// will throw an error result after the given timeout if the given detector cannot
		/// produce a decisive result until then. It will force assume an offline connection in this case.
		/// </summary>
		/// <param name="_detector">Actual detector to use which result is enforcibly shortened to the given timeout at maximum.</param>
		/// <param name="_timeout">The timeout after which the actual detection is timed out and resulted offline.</param>
		/// <exception cref="System.ArgumentNullException">If the given network connector is null.</exception>
		public HardTimeoutDetector(IBroadcastingDetector _detector, TimeSpan _timeout)
		{
			// The wrapped detector is both the source of results and the target of forwarded
			// calls, so it is required.
			if (_detector == null)
			{
				throw new System.ArgumentNullException("The given network detector cannot be null.");
			}

			m_detector = _detector;
			this.m_timeoutDur = _timeout;

			// Registering this instance means every result from the wrapped detector is re-sent by
			// notify with this wrapper as the sender.
			m_detector.AddListener(this);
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
			// Clear old states and listeners
			TickHelper.RemoveReceiver(m_timeout);
			// The receiver from the previous run is removed first. Otherwise each call would stack
			// another listener onto the wrapped detector.
			if (null != m_receiver)
			{
				m_detector.RemoveListener(m_receiver);
			}

			// New timeout and detection result receiver
			m_timeout = TickHelper.SetTimeout(m_timeoutDur, OnTimeout);
			// Only a result that is both active and Online cancels the timer. An offline result
			// leaves it running, so OnTimeout still fires and reports Offline with a
			// TimeoutException.
			m_receiver = new EventReceiver<ConnectivityResult>(delegate(ConnectivityResult _event) 
			{
				// If started the timeout timer but the detection succeeds before
				// the timer hits -> remove timer.
				if (_event.ConnectionActive && _event.Detector.CurrentStatus == ConnectionStatus.Online)
				{
					TickHelper.RemoveReceiver(m_timeout);
				}
			});

			// Add new listener and make the detection
			m_detector.AddListener(m_receiver);
			// The timer and the listener are set up before detection starts, so a result that
			// arrives synchronously still finds the listener in place.
			m_detector.DetectNow();
		}

		/// <inheritdoc/>
		public void StopDetection()
		{
			TickHelper.RemoveReceiver(m_timeout);
			m_detector.StopDetection();
		}

		/// <inheritdoc/>
		public TimeSpan LastDetectionTime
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
		/// Fires when the set timeout timer is complete. Will reset the connectivity to false and
		/// trigger a <see cref="ConnectivityResult"/> event as the actual detection has failed.
		/// </summary>
		/// <param name="_dt">Time delta to <code>Time.time</code></param>
		private void OnTimeout(float _dt)
		{
			// Stopping clears the wrapped detector's in-progress state. Any response that arrives
			// after the timeout is then ignored instead of being reported.
			StopDetection();
			m_detector.HandleExternalDetectionFailure();
			DispatchEvent(new ConnectivityResult(this, false, ConnectionStatus.Offline, Events.ConnectionResultType.DetectionCompleted, new TimeoutException("The detection timed out (" + m_timeoutDur.TotalSeconds + " sec).")));
		}

		#region IEventReceiver implementation

		/// <inheritdoc/>
		public void notify(Event _event)
		{
			if (_event.type == Events.ConnectivityResult.EVENT_ID)
			{
				var actionEvent = _event as Events.ConnectivityResult;
				// The sender is rewritten to this wrapper, so listeners see the outermost detector
				// and not the inner one.
				actionEvent.Detector = this;
				DispatchEvent(actionEvent);
			}
		}
		#endregion

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return string.Format("[HardTimeoutDetector: CurrentStatus={0}, LastDetectionTime={1}]", CurrentStatus, LastDetectionTime);
		}
	}
}
