using ValleRia.Events;

namespace ValleRia.AppStores.Events
{
	/// <summary>
	/// The game's store: in-app purchases, item unlocks and rewarded ads, with the results sent to
	/// its listeners as events.
	/// </summary>
	public interface IStore : IEventDispatcher, IEventReceiver
	{
		void EnableIAPs();
		void ListenForIAPs();
		void RestoreIAPs();
		void UnlockItem(string _itemID);
		void BuyIAP(Product _product);
		bool ShowRewardedAd(int _totalAds, string _placementID, string _reward, int _maxRetryCycles = 2);
		bool ReplayRewardedAd();
		string RewardID { get; }
		int TotalAds { get; }
		string PlacementID { get; }
		int MaxRetryCycles { get; }
		bool IsCurrentlyRestoringPurchases { get; }
	}
}
