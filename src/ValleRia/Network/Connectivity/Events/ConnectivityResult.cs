namespace ValleRia.Network.Connectivity.Events
{
	using ValleRia.Events;
	using System;

	/// <summary>
	/// Generic information about a connection check result.
	/// </summary>
	/// <since>Dec 17, 2014</since>
	public class ConnectivityResult : Event
	{
		/// <summary>
		/// Event ID/type for easy comparison
		/// </summary>
		public const string EVENT_ID = "ConnectivityResult";

		#region Fields

		/// <summary>
		/// The actual connection detector that triggered this event
		/// </summary>
		private IConnectivityDetector m_detector;

		/// <summary>
		/// Is the connection active?
		/// </summary>
		private bool m_isActive;

		/// <summary>
		/// The <see cref="Status"/>
		/// </summary>
		private ConnectionStatus m_status;

		/// <summary>
		/// The <see cref="PreviousStatus"/>
		/// </summary>
		private ConnectionStatus m_previousStatus;

		/// <summary>
		/// The <see cref="ConnectionResultType"/>
		/// </summary>
		private ConnectionResultType m_resultType;

		/// <summary>
		/// The <see cref="Exception"/>
		/// </summary>
		private Exception m_exception;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectivityResult" /> class. The previous status is assumed
		/// to be the same as the current status (which would be correct in this case as the event has not happened yet!).
		/// </summary>
		/// <param name="_detector">The connectivity detector that constructed this object.</param>
		/// <param name="_connectionActive">Whether a connection is currently active or not.</param>
		/// <param name="_status">Current state of the connection represented by a <see cref="ConnectionStatus"/>.</param>
		/// <param name="_resultType">Type of the result represented by a <see cref="ConnectionResultType"/> containing the reason of this event.</param>
		/// <param name="_exception">Optional exception that occurred during the connection check.</param>
		public ConnectivityResult(IConnectivityDetector _detector, bool _connectionActive, ConnectionStatus _status, ConnectionResultType _resultType, Exception _exception = null) : this(_detector, _connectionActive, _status, _status, _resultType, _exception)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectivityResult"/> class.
		/// </summary>
		/// <param name="_detector">The connectivity detector that constructed this object.</param>
		/// <param name="_connectionActive">Whether a connection is currently active or not.</param>
		/// <param name="_status">Current state of the connection represented by a <see cref="ConnectionStatus"/>.</param>
		/// <param name="_previousStatus">State of the connection before the event that triggered
		///   this <see cref="ConnectivityResult"/> represented by a <see cref="ConnectionStatus"/>.
		///   If this event causes no change from past to current state this should be the same as the current status.</param>
		/// <param name="_resultType">Type of the result represented by a <see cref="ConnectionResultType"/> containing the reason of this event.</param>
		/// <param name="_exception">Optional exception that occurred during the connection check.</param>
		public ConnectivityResult(IConnectivityDetector _detector, bool _connectionActive, ConnectionStatus _status, ConnectionStatus _previousStatus, ConnectionResultType _resultType, Exception _exception = null) : base(EVENT_ID)
		{
			// The detector is the only field with a setter. Wrapping detectors replace it when
			// they forward the event.
			this.m_detector = _detector;
			this.m_isActive = _connectionActive;
			this.m_status = _status;
			this.m_previousStatus = _previousStatus;
			this.m_resultType = _resultType;
			this.m_exception = _exception;
		}

		/// <summary>
		/// Gets or sets the detector. Used internally be detector groups to set
		/// the correct detector responsible for the event.
		/// </summary>
		/// <value>The detection.</value>
		/// <since>Dec 17, 2014</since>
		public IConnectivityDetector Detector
		{
			get { return m_detector; }
			set { m_detector = value; }
		}

		/// <summary>
		/// Gets a value indicating whether there is an active connection.
		/// </summary>
		/// <value>
		///   <c>true</c> for an active connection; otherwise, <c>false</c>.
		/// </value>
		/// <since>Dec 17, 2014</since>
		public bool ConnectionActive
		{
			get { return m_isActive; }
		}

		/// <summary>
		/// Gets the connection status.
		/// </summary>
		/// <value>The <see cref="ConnectionStatus"/> of this event.</value>
		/// <since>Dec 17, 2014</since>
		public ConnectionStatus Status
		{
			get { return m_status; }
		}

		/// <summary>
		/// What type of connection result does this event represent.
		/// </summary>
		/// <since>Jan 3, 2015</since>
		public ConnectionResultType ConnectionResultType
		{
			get { return m_resultType; }
		}

		/// <summary>
		/// Gets the exception.
		/// </summary>
		/// <value>The exception.</value>
		/// <since>Dec 17, 2014</since>
		public Exception Exception
		{
			get { return m_exception; }
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return string.Format("[ConnectivityResult: Active={0}, Status={1}, ConnectionResultType={2}, Exception={3}]", ConnectionActive, Status, ConnectionResultType, Exception);
		}
	}
}
