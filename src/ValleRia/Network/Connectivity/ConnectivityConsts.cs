namespace ValleRia.Network.Connectivity {

/// <summary>
/// Defines string constants related to Connectivity.
/// </summary>
public static class ConnectivityConsts {

	// Connectivity URLs
	// NOTE: It is imperative to use URLs WITHOUT any SSL protection as in that
	// case they are returned immediately.
	public const string GOOGLE_204_URL							= "http://clients3.google.com/generate_204";
	/// <summary>
	/// Plain HTTP endpoints, used because SSL URLs would not return immediately.
	/// </summary>
	public const string MICROSOFT_NCSI_URL 						= "http://www.msftncsi.com/ncsi.txt";
	public const string APPLE_1_URL								= "http://www.apple.com/library/test/success.html";
	public const string APPLE_2_URL								= "http://captive.apple.com/hotspot-detect.html";

	// Expected response strings
	public const string MICROSOFT_NCSI_RESPONSE_STRING			= "Microsoft NCSI";
	/// <summary>
	/// The Microsoft response string goes with the NCSI URL, and this one goes with the Apple URLs.
	/// </summary>
	public const string APPLE_RESPONSE_STRING					= "Success";
}

} // ValleRia.Network.Connectivity
