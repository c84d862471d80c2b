/*
 * Creates interstitial ads, either bare or with handlers already attached for the ready,
 * completed, cancelled and error callbacks.
 */
using System;

namespace ValleRia.Unity.Ads.Networks
{
    public interface IInterstitialAdFactory
    {
        IInterstitialAd CreateAd();

        IInterstitialAd CreateAd(Action<object> readyCallback, Action<object> completedCallback, Action<object> cancelledCallback, Action<object> errorCallback);
    }
}
