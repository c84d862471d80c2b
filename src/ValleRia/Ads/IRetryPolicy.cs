namespace ValleRia.Ads {

/// <summary>
/// Describes an abstract policy for how the act of displaying an ad should be repeated 
/// in case of failures.
/// </summary>
/// 

public interface IRetryPolicy {

	/// <summary>
	/// Returns true if the ad display should be retried and false otherwise.
	/// It is responsibility of the retry policy implementation to properly resolve the logic for retying
	/// depending on the ad type, ad network, remaining amount of ads, etc.
	/// </summary>
	/// <param name="_config">the network where the previous tries to display ad have failed</param>
	/// <returns>true if another ad display should be attempted, false if no ad display attempts should be anymore</returns>
	bool ShouldRetry (NetworkConfigForPlacement _config);
	
	
	/// <summary>
	/// Called after an ad display operation has fail. Is is responsibility of the
	/// implementation to appropriately alter the state of $__config so that subsequent calls
	/// to <see cref="ShouldRetry" /> would work resolve right.
	/// </summary>
	/// <param name="_config">ad display network configuration</param>
	void HandleFailedAdDisplay (NetworkConfigForPlacement _config);
	
	/// <summary>
	/// Resets the retry policy to reflect a new ad display request (for a new slot, for a different ad network, etc).
	/// </summary>
	/// <param name="_config">ad display network configuration</param>
	void ResetForNewDisplayAttempt (NetworkConfigForPlacement _config);
}

} // ValleRia.Ads
