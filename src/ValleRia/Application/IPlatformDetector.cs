namespace ValleRia.Application {

/// <summary>
/// Detects the platform and the market the app runs on.
/// </summary>

public interface IPlatformDetector {
	/// <summary>
	/// Returns the platform and market both as enum values and as names.
	/// </summary>
	PlatformConsts.Platform GetCurrentPlatform ();
	PlatformConsts.PlatformMarket GetCurrentPlatformMarket ();
	string GetCurrentPlatformName ();
	string GetCurrentPlatformMarketName ();
}

} // ValleRia.Application
