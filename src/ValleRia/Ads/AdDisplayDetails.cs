/*
 * Carries the result of choosing where to show an ad: whether it will display, the chosen network
 * config, placement and reward IDs, and a message giving the refusal reason.
 */
namespace ValleRia.Ads
{
	public class AdDisplayDetails
	{
		public bool WillDisplay;
		public NetworkConfigForPlacement Config;
		public string PlacementID, RewardID, Message;

		public AdDisplayDetails(NetworkConfigForPlacement _config, string _placementID, string _reward, bool _willDisplay, string _message = "") 
		{
			Config = _config;
			PlacementID = _placementID;
			RewardID = _reward;
			WillDisplay = _willDisplay;
			Message = _message;
		}

		public string NetworkID
		{
			get
			{
				// Null when no network config was chosen.
				return Config != null ? Config.NetworkID : null;
			}
		}

		public override string ToString ()
		{
			return string.Format ("[AdDisplayDetails: WillDisplay={0}, Message={1}, PlacementID={2}, NetworkID={3}]", WillDisplay, Message, PlacementID, NetworkID);
		}
	}
}
