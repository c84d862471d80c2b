namespace ValleRia.Network.Connectivity
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ValleRia.Collections;

	/// <summary>
	///   Add many detectors to one. Check whether all/ some of the added detectors indicate a network connection. 
	///   
	///   NOTE: Broadcasting detectors are NOT supported in this version.
	/// </summary>
	/// <since>Jan 3, 2015</since>
	public class CompositeDetector : IConnectivityDetector
	{
		/// <summary>
		/// Shortcut for using all added detectors for the detection decision
		/// </summary>
		public const int USE_ALL_DETECTORS = -1;

		#region Fields

		/// <summary>
		/// List of all added detectors
		/// </summary>
		private IList<IConnectivityDetector> m_detectors;

		/// <summary>
		/// The <see cref="MinimumDetectors"/> detectors
		/// </summary>
		private int m_minimumDetectors;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CompositeDetector"/> class.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">Invalid value for minimum connectors, must
		///   be a positive int or <see cref="CompositeDetector.USE_ALL_DETECTORS"/></exception>
		/// <param name="_minimumDetectors">The minimum amount of detectors that have to indicate a valid connection. 
		///   Use a positive number (not higher than the number of added detectors) or <see cref="CompositeDetector.USE_ALL_DETECTORS"/>.</param>
		/// <param name="_detectors">Pre-Set detectors to handle (Optional, default = no pre-set detectors)</param>
		public CompositeDetector(int _minimumDetectors, IEnumerable<IConnectivityDetector> _detectors = null)
		{
			// Only -1 and positive values pass. Zero and anything below -1 are rejected, so a
			// minimum of 0, which would make every check count as online, cannot be configured.
			if (_minimumDetectors < USE_ALL_DETECTORS || _minimumDetectors == 0)
			{
				throw new System.ArgumentOutOfRangeException("_minimumDetectors", "Invalid value for minimum connectors: " + _minimumDetectors + ". Use a positive int or USE_ALL_CONNECTORS(" + USE_ALL_DETECTORS + ") for including all connectors to the decision");
			}

			this.m_minimumDetectors = _minimumDetectors;
			if (null != _detectors)
			{
				// The given sequence is copied into a new list, so later changes to the caller's
				// collection do not reach this detector.
				this.m_detectors = _detectors.ToList();
			}
			else
			{
				this.m_detectors = new List<IConnectivityDetector>();
			}
		}

		/// <summary>
		/// Adds the given detector to this collection
		/// </summary>
		/// <param name="_detector"></param>
		public void AddDetector(IConnectivityDetector _detector)
		{
			m_detectors.Add(_detector);
		}

		/// <seealso cref="ValleRia.Network.Connectivity.IConnectivityDetector"></seealso>
		public bool IsConnectionActive()
		{
			// Counting stops as soon as the outcome is settled, so the detectors after that point
			// are never queried.
			int goodies = 0;
			int baddies = 0;
			int minimum = MinimumDetectors;

			foreach (var connectivityDetector in m_detectors)
			{
				if (connectivityDetector.IsConnectionActive())
				{
					goodies++;
				}
				else
				{
					baddies++;
				}

				// With 5 detectors and a minimum of 3, the third positive answer returns true at
				// once.
				if (goodies >= minimum)
				{
					return true;
				}

				// With 5 detectors and a minimum of 3, the third negative answer returns false,
				// because at most 2 detectors are left and 3 are still needed.
				if (baddies > m_detectors.Count - minimum)
				{
					return false;
				}
			}

			// This is reached only when the list is empty. The minimum is then 0, yet nothing was
			// counted, so the result is offline.
			return false;
		}

		/// <summary>
		/// Gets the current status of the connection to the network
		/// </summary>
		/// <seealso cref="ValleRia.Network.Connectivity.IConnectivityDetector"></seealso>
		public ConnectionStatus CurrentStatus
		{
			get
			{
				// This counts how many detectors report each status. Statuses with no detector
				// have no key, and the Get calls below read them as 0.
				var statusCounts = new Dictionary<ConnectionStatus, int>();
				foreach (var connectivityDetector in m_detectors)
				{
					ConnectionStatus status = connectivityDetector.CurrentStatus;
					int count;
					if (!statusCounts.TryGetValue(status, out count))
					{
						count = 0;
					}
					statusCounts[status] = count + 1;
				}

				// Online is tested before Offline. If the minimum is 0 because the list is empty,
				// this check returns Online straight away.
				int minimum = MinimumDetectors;
				// When there are enough online -> stabile Online
				if (statusCounts.Get(ConnectionStatus.Online, 0) >= minimum)
				{
					return ConnectionStatus.Online;
				}

				// When we don't have enough online -> stabile offline
				if (m_detectors.Count - statusCounts.Get(ConnectionStatus.Offline, 0) < minimum)
				{
					// If the detectors not known to be offline are fewer than the minimum, Online
					// can no longer be reached. With 4 detectors, 2 offline and a minimum of 3, 4
					// - 2 = 2 < 3, so the result is Offline.
					return ConnectionStatus.Offline;
				}

				// If all connectors never detected -> we haven't detected at all.
				if (statusCounts.Get(ConnectionStatus.NeverDetected, 0) == m_detectors.Count)
				{
					return ConnectionStatus.NeverDetected;
				}

				// Otherwise means that one connector has detected but not enough to knows one way or another -> we are still currently detecting.
				return ConnectionStatus.CurrentlyDetecting;
			}
		}

		/// <seealso cref="ValleRia.Network.Connectivity.IConnectivityDetector"></seealso>
		public void DetectNow()
		{
			foreach (var connectivityDetector in m_detectors)
			{
				connectivityDetector.DetectNow();
			}
		}

		/// <seealso cref="ValleRia.Network.Connectivity.IConnectivityDetector"></seealso>
		public void StopDetection()
		{
			foreach (var connectivityDetector in m_detectors)
			{
				connectivityDetector.StopDetection();
			}
		}

		/// <seealso cref="ValleRia.Network.Connectivity.IConnectivityDetector"></seealso>
		public System.TimeSpan LastDetectionTime
		{
			get
			{
				// Need a starting point so that we can compare other timestamps to it.
				var max = System.TimeSpan.MaxValue;
				// LastDetectionTime is an elapsed time, so the smallest value belongs to the most
				// recent check. A detector that never ran reports a negative value and therefore
				// wins the comparison.
				foreach (var connectivityDetector in m_detectors)
				{
					var lastTime = connectivityDetector.LastDetectionTime;

					// return time if its the shortest time
					if (lastTime < max)
					{
						max = lastTime;
					}
				}

				// The max time is technically the shortest time as we are comparing relative durations.
				return max;
			}
		}

		/// <seealso cref="ValleRia.Network.Connectivity.IConnectivityDetector"></seealso>
		public void HandleExternalDetectionFailure()
		{
			foreach (var connectivityDetector in m_detectors)
			{
				connectivityDetector.HandleExternalDetectionFailure();
			}
		}

		/// <summary>
		/// Actual minimum detector count used in comparisons (as <see cref="MinimumDetectors"/> can be -1)
		/// </summary>
		protected int MinimumDetectors
		{
			get
			{
				// if all detectors have to go through
				int totalDetectors = m_detectors.Count;
				int minimum = m_minimumDetectors;
				// A minimum larger than the number of detectors is capped to that number. For
				// example, a minimum of 5 with 3 detectors requires all 3. An empty list gives 0.
				if (minimum > totalDetectors || minimum == USE_ALL_DETECTORS)
				{
					// our minimum is the complete amount 
					minimum = totalDetectors;
				}
				return minimum;
			}
		}
	}
}
