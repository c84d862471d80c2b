namespace ValleRia.Ads {


/// <summary>
/// The supported ad types.
/// </summary>
public enum AdType {
	/// <summary>
	/// Starts at 1, so a zero value matches no ad type.
	/// </summary>
	AdTypeInterstitial = 1,
	AdTypeBanner,
	AdTypeVideo,
	AdTypeRewardedVideo
}

}	// ValleRia.Ads
