using System;

using ValleRia.Events;
using ValleRia.Network.Connectivity.Events;

namespace ValleRia.Network.Connectivity
{
    /// <summary>
    /// Wraps any detector and distributes its results globally.
    /// </summary> 
    public class BroadcastingDetector : EventDispatcher, IBroadcastingDetector, ICachingDetector
    {
        //=========================================================================
        // Constructors
        //=========================================================================

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_detector">The connectivity detector that is beeing broadcasted.</param>
        /// <param name="_scheduler">The scheduler responsible for the detecting intervals of the broadcaster.</param>
        /// <param name="_eventPriority">The dispatch priority of <code>BroadcastingDetector</code> in case that the detector shoots earlier.</param>
        public BroadcastingDetector(IConnectivityDetector _detector, AbstractDetectionScheduler _scheduler, int _eventPriority = 0)
        {
            if (_detector == null)
            {
                // This overload uses the message as the parameter name.
                throw new ArgumentNullException("The given network detector cannot be null.");
            }

            if (_scheduler == null)
            {
                throw new ArgumentNullException("The given detection scheduler cannot be null.");
            }

            m_detector = _detector;
            m_scheduler = _scheduler;
            m_hasConnection = false;
            // The cache starts from the inner detector's status, while the connection flag starts
            // as false.
            m_cachedStatus = _detector.CurrentStatus;

            //Read events from scheduler
            m_scheduler.AddListener(this, _eventPriority);

            //Read events from nested broadcaster
            IBroadcastingDetector detector = m_detector as IBroadcastingDetector;
            if (detector != null)
            {
                // A nested broadcaster forwards its results here, and they take the
                // ConnectivityResult branch in notify.
                detector.AddListener(this);
            }

            // Scheduling starts as soon as the object is constructed.
            Start();
        }

        //=========================================================================
        // IConnectivityDetector Interface
        //=========================================================================

        /// <summary>
        /// <para>Indicates if the device has a connection.</para>
        /// <para>
        /// Return from this function will always return results in the same
        /// time frame so code will be able to call this freely.
        /// </para>
        /// <para>
        /// Be careful that this method can return false even when CurrentStatus
        /// returns Online. This is because some networks only block external IPs
        /// for example, in which case network would be reachable, but the backend wouldn't.
        /// You can rely on a positive result from this method when CurrentStatus
        /// is Online.
        /// </para>
        /// </summary>
        /// <returns><code>true</code> if the network is reachable.</returns>
        public bool IsConnectionActive()
        {
            return m_detector.IsConnectionActive();
        }

        /// <summary>
        /// <para>Returns a <code>ConnectionStatus</code> that represents state of the connection.</para>
        /// <para>
        /// Return from this function will always return results in the time frame
        /// specified in this class so code will be able to call this freely.
        /// </para>
        /// </summary>
        public ConnectionStatus CurrentStatus
        {
            get
            {
                return m_detector.CurrentStatus;
            }
        }

        /// <summary>
        /// Detects the actual status immediately (if time is not within the limit
        /// it will actually query URL immediately, otherwise does nothing).
        /// </summary>
        public void DetectNow()
        {
            m_detector.DetectNow();
        }

        /// <summary>
        /// Stops detecting the status.
        /// </summary>
        public void StopDetection()
        {
            m_detector.StopDetection();
        }

        /// <summary>
        /// Time elapsed since last check.
        /// </summary>
        public TimeSpan LastDetectionTime
        {
            get
            {
                return m_detector.LastDetectionTime;
            }
        }

        //=========================================================================
        // IBroadcastingDetector Interface
        //=========================================================================

        /// <summary>
        /// <para>Informs the detector that the detection has failed.</para>
        /// <para>
        /// This method is supposed to be called if an external connectivity detection was triggered
        /// by the game rather than by this detector.
        /// </para>
        /// <para>
        /// Has no effect when the status hasn't actually been <code>Offline</code>.
        /// </para>
        /// </summary>	
        public void HandleExternalDetectionFailure()
        {
            // The cached flag is cleared at once, but no event is sent until the next status is
            // applied.
            m_hasConnection = false;
            m_detector.HandleExternalDetectionFailure();
        }

        /// <summary>
        /// <para>Starts the detection.</para>
        /// </summary>
        public void Start()
        {
            m_scheduler.Start();
        }

        /// <summary>
        /// <para>Stops the detection.</para>
        /// </summary>
        public void Stop()
        {
            m_scheduler.Stop();
        }
        
        //=========================================================================
        // Event Handlers
        //=========================================================================
  
        /// <summary>
		/// <para>Checks for current status.</para>
        /// </summary>
        private void CheckNow()
        {
            // Reads the inner detector's current status, so no new query is started here.
            ApplyNewStatus(m_detector.CurrentStatus);
        }

        /// <summary>
        /// <para>Changes the current status and dispatches the connectivity changed messages if neccessary.</para>
		/// </summary>
        /// <param name="_status">
		/// <para>The given status.</para>
        /// </param>
        private void ApplyNewStatus(ConnectionStatus _status)
        {
            bool status = m_hasConnection;
            ConnectionStatus oldStatus = m_cachedStatus;

            // An unstable status keeps the previous connection flag and changes only the cached
            // status.
            if (_status == ConnectionStatus.Online || _status == ConnectionStatus.Offline)
            {
                status = (_status == ConnectionStatus.Online);
            }

            ConnectionStatus newStatus = _status;

            ConnectionResultType resultType;

            // A stable flip outranks a plain status change, which outranks a completed query with
            // no change.
            if (status != m_hasConnection)
            {
                resultType = ConnectionResultType.StableStatusChanged;
            }
            else if (newStatus != oldStatus)
            {
                resultType = ConnectionResultType.StatusChanged;
            }
            else
            {
                resultType = ConnectionResultType.QueryCompleted;
            }
                       

            // Sent before the fields are updated, so listeners reading this detector still see the
            // old state.
            DispatchEvent(new ConnectivityResult(this, status, newStatus, oldStatus, resultType));
            m_hasConnection = status;
            m_cachedStatus = newStatus;
        }

        //=========================================================================
        // Callbacks
        //=========================================================================
        /// <summary>
        /// Processes one connectivity event result.
        /// </summary>
        /// <param name="_event">
        /// The <code>Event</code> that is supposed to be dispatched.
        /// </param>
        public void notify(Event _event)
        {
            if (_event.type == "DetectionDirective")
            {
                CheckNow();
            }
            else if (_event.type == "ConnectivityResult")
            {
                ConnectivityResult result = _event as ConnectivityResult;
                // Re-stamped so listeners see this broadcaster as the source.
                result.Detector = this;

                ApplyNewStatus(result.Status);
                // A nested result leads to two dispatches: the one from ApplyNewStatus, then the
                // forwarded original.
                DispatchEvent(result);
            }
        }


        //=========================================================================
        // Members
        //=========================================================================

        /// <summary>
        /// <para>The detector that is supposed to be broadcasted.</para>
        /// </summary>	
        private IConnectivityDetector m_detector;

        /// <summary>
        /// <para>The scheduler which is responsible for automatically trigger detection intervals.</para>
        /// </summary>	
        private AbstractDetectionScheduler m_scheduler;

        /// <summary>
        /// <para>Indicates if the device is currently having a connection.</para>
        /// </summary>	
        private bool m_hasConnection;

        /// <summary>
        /// <para>The currently internally stored connection status value.</para>
        /// </summary>	
        private ConnectionStatus m_cachedStatus;


        /// <summary>
        /// <para>Returns the string representation of the detector.</para>
        /// </summary>	
        public override string ToString()
        {
            // Shows the connection flag, not the full status.
            return string.Format("[BroadcastingDetector LastStatus: {0}]", m_hasConnection);
        }
    }
}
