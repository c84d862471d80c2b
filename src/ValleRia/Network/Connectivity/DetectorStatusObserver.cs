/*
 * Lazily created single instance that follows whichever IBroadcastingDetector the service registry
 * holds and logs each switch between online and offline. It listens to the registry, so setting or
 * removing that service moves its subscription through Observe. Its ConnectivityResult events then
 * feed the history.
 */
using System;

using ValleRia.Application;
using ValleRia.Events;
using ValleRia.Logging;
using ValleRia.Network.Connectivity.Events;

namespace ValleRia.Network.Connectivity
{
	/// <summary>
	/// Watches the app's broadcasting detector (the IBroadcastingDetector service, also when it is
	/// set or replaced later) and keeps the history of its stable status, logging each change.
	/// </summary>
	public class DetectorStatusObserver : IEventReceiver
	{
		private static DetectorStatusObserver s_instance;

		private IBroadcastingDetector m_detector;
		private StatusHistory m_history;

		public static DetectorStatusObserver Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new DetectorStatusObserver();
				}
				return s_instance;
			}
		}

		private DetectorStatusObserver()
		{
			m_history = new StatusHistory();
			// Registering before the first Observe ensures that a detector set later is still
			// noticed. The one already present, possibly null, is picked up right away.
			ServicesByType.AddListener(this);
			Observe(ServicesByType.GetService<IBroadcastingDetector>());
		}

		public void notify(Event _event)
		{
			if (_event.type == ServiceWasSetEvent<Type>.EVENT_ID)
			{
				ServiceWasSetEvent<Type> set = (ServiceWasSetEvent<Type>)_event;
				if (set.Key == typeof(IBroadcastingDetector))
				{
					Observe(set.Service as IBroadcastingDetector);
				}
			}
			else if (_event.type == ServiceWasRemovedEvent<Type>.EVENT_ID)
			{
				ServiceWasRemovedEvent<Type> removed = (ServiceWasRemovedEvent<Type>)_event;
				if (removed.Key == typeof(IBroadcastingDetector))
				{
					Observe(null);
				}
			}
			else if (_event.type == ConnectivityResult.EVENT_ID)
			{
				ConnectivityResult result = (ConnectivityResult)_event;
				// Only results that AddEntry reports as a change get logged, so repeated results
				// with the same state stay silent.
				if (m_history.AddEntry(result.ConnectionActive))
				{
					Logger.Info("Connectivity is now " + (result.ConnectionActive ? "online" : "offline") + " (" + result.Status + "), change " + m_history.TotalChanges);
				}
			}
		}

		private void Observe(IBroadcastingDetector _detector)
		{
			// Returning early on the same detector keeps it from being removed and added again.
			if (m_detector == _detector)
			{
				return;
			}
			if (m_detector != null)
			{
				m_detector.RemoveListener(this);
			}
			m_detector = _detector;
			if (m_detector != null)
			{
				m_detector.AddListener(this);
			}
		}
	}
}
