// Stand-in for the Supersonic ads SDK: the scene object that delivers the SDK's answers to listeners, one frame after the request.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupersonicEvents : MonoBehaviour
{
	public static event Action onInterstitialInitSuccessEvent;
	public static event Action<SupersonicError> onInterstitialInitFailedEvent;
	public static event Action onInterstitialReadyEvent;
	public static event Action onInterstitialShowSuccessEvent;
	public static event Action<SupersonicError> onInterstitialShowFailedEvent;
	public static event Action onInterstitialClickEvent;
	public static event Action onInterstitialCloseEvent;

	public static event Action onRewardedVideoInitSuccessEvent;
	public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;

	internal const int InterstitialInitFailed = 0;
	internal const int RewardedVideoInitFailed = 1;
	internal const int InterstitialShowFailed = 2;
	internal const int RewardedVideoClosed = 3;

	private static readonly List<KeyValuePair<int, SupersonicError>> pending = new List<KeyValuePair<int, SupersonicError>>();

	internal static void Post(int _event, SupersonicError _error = null)
	{
		pending.Add(new KeyValuePair<int, SupersonicError>(_event, _error));
	}

	/// <summary>
	/// Answers from Post wait until an enabled instance in a scene runs Update; only the four cases
	/// below ever fire, whereas the SDK also reports ready ads, successes and rewards.
	/// </summary>
	private void Update()
	{
		var answers = pending.ToArray();
		pending.Clear();
		foreach(var answer in answers)
		{
			switch(answer.Key)
			{
				case InterstitialInitFailed:
					if(onInterstitialInitFailedEvent != null) { onInterstitialInitFailedEvent(answer.Value); }
					break;
				case RewardedVideoInitFailed:
					if(onRewardedVideoInitFailEvent != null) { onRewardedVideoInitFailEvent(answer.Value); }
					break;
				case InterstitialShowFailed:
					if(onInterstitialShowFailedEvent != null) { onInterstitialShowFailedEvent(answer.Value); }
					break;
				case RewardedVideoClosed:
					if(onRewardedVideoAdClosedEvent != null) { onRewardedVideoAdClosedEvent(); }
					break;
			}
		}
	}
}
