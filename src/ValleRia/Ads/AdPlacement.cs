using ValleRia.Ads.Events;
using ValleRia.Core;
using ValleRia.Events;
using ValleRia.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleRia.Ads
{
	/// <summary>
	/// Holds the ordered network configs for one placement; subclasses decide availability and
	/// which network to use.
	/// </summary>
	public abstract class AdPlacement: IEventReceiver
	{
		private string m_placementID;
		private List<NetworkConfigForPlacement> m_netConfigs;
		private AdType m_adType;

		public AdPlacement(string _placeID, AdType _adType)
		{
			m_placementID = _placeID;
			m_adType = _adType;
			m_netConfigs = new List<NetworkConfigForPlacement>();
		}

		public void AddNetworkConfig(NetworkConfigForPlacement _config)
		{
			// Duplicates are not checked; SelectNetworkConfig returns the first match.
			m_netConfigs.Add(_config);
		}

		public void AddNetworkConfig(string _networkID)
		{
			m_netConfigs.Add(new NetworkConfigForPlacement(this, _networkID));
		}

		public NetworkConfigForPlacement SelectNetworkConfig(string _netId)
		{
			foreach(NetworkConfigForPlacement config in m_netConfigs)
				if(config.NetworkID.Equals(_netId))
					return config;
			return null;
		}

		public abstract AdAvailability CanShowAd();

		/// Given a provider that can supply the type of ad this ad placement wants, returns an appropriate config object
		public abstract NetworkConfigForPlacement GetNetworkConfig(IAdTypeSupportProvider _provider, string _networkID = null);

		/// Returns all the ad configs
		public List<NetworkConfigForPlacement> AllNetConfigs
		{
			get
			{
				return m_netConfigs;
			}
		}

		/// Returns the type of Ad this placement is geared to show
		public AdType AdType
		{
			get
			{
				return m_adType;
			}
		}

		public virtual void HandleAdShow(AdShowResult _adShow)
		{
		}

		public virtual void HandleAdHide(AdHide _adHide)
		{
		}

		public string PlacementID
		{
			get
			{
				return m_placementID;
			}
		}

		#region IEventReceiver functions

		public void notify(Event _event)
		{
			if (_event.type == AdShowResult.EVENT_ID)
			{
				AdShowResult r = (AdShowResult)_event;
				// Results for other placements are ignored.
				if(r.Placement != m_placementID)
					return;
				HandleAdShow(r);
			}
			else if (_event.type == AdHide.EVENT_ID)
			{
				AdHide h = (AdHide)_event;
				// not all ads send theplacement ID in the AdHide event, so can't check that here
				HandleAdHide(h);
			}
		}

		#endregion

		public override string ToString()
		{
			return string.Format("[AdPlacement ID={0}, AdType={1}, Networks={2}]", PlacementID, m_adType, AllNetConfigs.Count );
		}
	}
}
