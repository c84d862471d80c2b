namespace ValleRia.Ads {


/// <summary>
/// Provides support information for ad types.
/// </summary>
public interface IAdTypeSupportProvider {
	/// <summary>
	/// Reports whether the given network can serve the given ad type.
	/// </summary>
	bool NetworkSupportsAdType (string _networkID, AdType _adType);
}

} // ValleRia.Ads
