using ValleRia.Events;

namespace ValleRia.Ads {
/// <summary>
/// The contract for the managers of ad networks. The role of the manager 
/// is to decide which ad network will be used and to relegate the ad requests
/// for displaying an ad to it.
/// </summary>
public interface IAdPublisher : IEventDispatcher {

	/// <summary>
	/// Shows the ad associated with the specified placement.
	/// </summary>
	/// <returns>The ad.</returns>
	/// <param name="_placementID">The ad placement.</param>
	/// <param name="_networkID">Preferred network or <code>null</code>if the ID of the selected network should be obtained from the placement structure</param>
	AdDisplayDetails DisplayAdAtPlacement (string _placementID, string _networkID = null);
	
	/// <summary>
	/// Like DisplayAdAtPlacement but for a rewarded video, and it also carries the ID of the reward
	/// to grant.
	/// </summary>
	AdDisplayDetails DisplayRewardedVideoAtPlacement (string _placementID, string _rewardID, string _networkID = null);

	/// <summary>
	/// Closes the ad shown at the specified placement.
	/// </summary>
	/// <param name="_placementID">The placement.</param>
	void StopDisplayingAdForPlacement (string _placementID);

	/// <summary>
	/// Returns the ad placement.
	/// </summary>
	/// <returns>The placement.</returns>
	/// <param name="_placementID">The placement ID.</param>
	AdPlacement GetAdPlacement (string _placementID);


	/// <summary>
	/// Caches the ad at the specified placement.
	/// </summary>
	/// <returns>true</c> if the ad was cached, <c>false</c> otherwise.</returns>
	/// <param name="_placementID">The placement ID.</param>
	/// <param name="_networkID">The network identifier.</param>
	bool CacheAdAtPlacement (string _placementID, string _networkID = null);
	
	
	/// <summary>
	/// Returns the total ads available from the current ad network.
	/// </summary>
	/// <param name="_placementID">Placement ID</param>
	int GetAvailableAdsAtPlacement(string _placementID, string _networkID = null);

	/// <summary>
	/// Caches ads for all placements at once, unlike CacheAdAtPlacement, which does one.
	/// </summary>
	void CacheAllAds();
}

} // ValleRia.Ads
