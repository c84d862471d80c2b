using System.Collections.Generic;
using ValleRia.Events;
using ValleRia.ExpiringAccess;
using ValleRia.Tick;

namespace ZENLALIA.Events.EventTypes
{
	/// <summary>
	/// Checks the decorated provider on every tick and dispatches "ExpiringAccessChange" when the
	/// set of active features changes. A feature counts as recently active while it is active, or
	/// if it was active at the last tick.
	/// </summary>
	public class BroadcastingExpiringAccessDecorator : EventDispatcher, IBroadcastingExpiringAccessProvider, ITickListener
	{
		public const string EVENT_ID = "ExpiringAccessChange";

		private IExpiringAccessProvider m_provider;
		private IList<string> m_activeIDs = new List<string>();

		public BroadcastingExpiringAccessDecorator(IExpiringAccessProvider _provider, ITickAgent _tickAgent)
		{
			m_provider = _provider;
			_tickAgent.AddListener(this);
		}

		public IList<ExpiringContent> ActiveFeatures
		{
			get { return m_provider.ActiveFeatures; }
		}

		public IList<string> ActiveFeatureIDs
		{
			get { return m_provider.ActiveFeatureIDs; }
		}

		public ExpiringContent GetFeatureInfo(string _featureID)
		{
			return m_provider.GetFeatureInfo(_featureID);
		}

		public bool IsFeatureActive(string _featureID)
		{
			return m_provider.IsFeatureActive(_featureID);
		}

		public bool WasFeatureRecentlyActive(string _featureID)
		{
			return IsFeatureActive(_featureID) || m_activeIDs.Contains(_featureID);
		}

		public void Tick(float _dt)
		{
			IList<string> activeIDs = new List<string>(m_provider.ActiveFeatureIDs);
			if (SameIDs(activeIDs, m_activeIDs))
			{
				return;
			}
			m_activeIDs = activeIDs;
			DispatchEvent(new Event(EVENT_ID));
		}

		private static bool SameIDs(IList<string> _a, IList<string> _b)
		{
			if (_a.Count != _b.Count)
			{
				return false;
			}
			foreach (string id in _a)
			{
				if (!_b.Contains(id))
				{
					return false;
				}
			}
			return true;
		}
	}
}
