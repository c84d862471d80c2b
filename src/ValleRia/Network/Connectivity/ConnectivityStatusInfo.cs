using ValleRia.Utils;
using System;

namespace ValleRia.Network.Connectivity
{
	/// <summary>
	/// Describes detailed connection status information for a connection check.
	/// </summary>
	/// <since>Jan 3, 2015</since>
	public class ConnectivityStatusInfo
	{
		/// <summary>
		/// All values are stored exactly as given. Nothing is checked for null.
		/// </summary>
		public ConnectivityStatusInfo(string _detectorID, Pair<ConnectionStatus, TimeSpan> _currentStatus, Pair<ConnectionStatus, TimeSpan> _lastStableStatus, Exception _exception, StatusHistory _history)
		{
			DetectorID = _detectorID;
			CurrentStatusDuration = _currentStatus;
			LastStableStatusDuration = _lastStableStatus;
			Exception = _exception;
			StatusHistory = _history;
		}

		/// <summary>
		/// Gets or sets the ID of the detector this info is about.
		/// </summary>
		/// <value>The detector identifier.</value>
		/// <since>Jan 3, 2015</since>
		public string DetectorID { get; set; }

		/// <summary>
		/// Status and durations of the connection in its current status, measures since the last connection result.
		/// </summary>
		/// <value>The current status duration as a pair of duration and the corresponding status.</value>
		/// <since>Jan 3, 2015</since>
		public Pair<ConnectionStatus, TimeSpan> CurrentStatusDuration { get; set; }

		/// <summary>
		/// Status and durations of the connection before the current (connection status has not changed
		/// since then) measured from the very first connection result. If no change in the status ever
		/// occured this will be the same as the <see cref="CurrentStatus"/>.
		/// </summary>
		/// <value>The last stable status duration measured from the very first connection result of this type.</value>
		/// <since>Jan 3, 2015</since>
		public Pair<ConnectionStatus, TimeSpan> LastStableStatusDuration { get; set; }

		/// <summary>
		/// Exception of the last connection result. Copied from last <see cref="ConnectivityResult"/>.
		/// </summary>
		/// <value>The link exception (not raised but ready for retrieval by the user).</value>
		/// <since>Jan 3, 2015</since>
		public Exception Exception { get; set; }

		/// <summary>
		/// Status change and duration history since the last request for a status info.
		/// </summary>
		/// <value>The list of <see cref="ConnectionStatus"/>.</value>
		/// <since>Jan 3, 2015</since>
		public StatusHistory StatusHistory { get; set; }
	}
}
