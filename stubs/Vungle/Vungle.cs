// Stand-in for the Vungle ads SDK: no advert is ever available; playing one ends at once, unwatched.
using System;

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action<bool> adPlayableEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string androidAppId, string iosAppId, string winAppId)
	{
	}

	public static bool isAdvertAvailable()
	{
		return false;
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if(onAdFinishedEvent != null) { onAdFinishedEvent(new AdFinishedEventArgs()); }
	}
}
