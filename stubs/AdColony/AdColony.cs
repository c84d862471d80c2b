// Stand-in for the AdColony ads SDK: configuring works, but no zone ever has a video, so no ad is ever available.
using System;

public static class AdColony
{
	public static event Action OnVideoStarted;
	public static event Action<bool> OnVideoFinished;
	public static event Action<bool, string> OnAdAvailabilityChange;
	public static event Action<bool, string, int> OnV4VCResult;

	private static string[] configuredZones = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		configuredZones = zoneIds;
	}

	public static string StatusForZone(string zoneId)
	{
		return Array.IndexOf(configuredZones, zoneId) >= 0 ? "active" : "invalid";
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return false;
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		return false;
	}

	/// <summary>Nothing is shown: the video finishes at once, unseen.</summary>
	public static bool ShowVideoAd(string zoneId)
	{
		if(OnVideoFinished != null) { OnVideoFinished(false); }
		return false;
	}

	/// <summary>Nothing is shown: the rewarded video ends at once without a reward.</summary>
	public static bool ShowV4VC(bool postPopup, string zoneId)
	{
		if(OnV4VCResult != null) { OnV4VCResult(false, string.Empty, 0); }
		return false;
	}

	public static void OfferV4VC(bool postPopup, string zoneId)
	{
		ShowV4VC(postPopup, zoneId);
	}
}
