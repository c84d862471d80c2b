// Stand-in for the Supersonic ads SDK: the agent starts, but neither ad type ever initializes, so no ad is ever available.
public class Supersonic
{
	private static readonly Supersonic agent = new Supersonic();

	private Supersonic()
	{
	}

	public static Supersonic Agent
	{
		get { return agent; }
	}

	public void start()
	{
	}

	public void initInterstitial(string appKey, string userId)
	{
		SupersonicEvents.Post(SupersonicEvents.InterstitialInitFailed, new SupersonicError(SupersonicError.NoAdsToShow, "no interstitials on this device"));
	}

	public void initRewardedVideo(string appKey, string userId)
	{
		SupersonicEvents.Post(SupersonicEvents.RewardedVideoInitFailed, new SupersonicError(SupersonicError.NoAdsToShow, "no rewarded videos on this device"));
	}

	public void showInterstitial(string placementName)
	{
		SupersonicEvents.Post(SupersonicEvents.InterstitialShowFailed, new SupersonicError(SupersonicError.NoAdsToShow, "no interstitial to show at " + placementName));
	}

	/// <summary>Nothing plays: the video closes at once, and no reward is given.</summary>
	public void showRewardedVideo(string placementName)
	{
		SupersonicEvents.Post(SupersonicEvents.RewardedVideoClosed);
	}
}
