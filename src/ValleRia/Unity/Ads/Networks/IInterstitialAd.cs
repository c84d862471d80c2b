/*
 * Disposable interstitial ad contract: register or clear handlers per AdCallback kind, request and
 * then show (or do both with RequestAndShow), and read progress from State.
 */
using System;

namespace ValleRia.Unity.Ads.Networks
{
    public interface IInterstitialAd : IDisposable
    {
        void AddCallback(AdCallback type, Action<object> cb);

        void ClearCallback(AdCallback type);

        void RequestAndShow(string appId, string adUnitId);

        void Request(string appId, string adUnitId, WindowsAdType type);

        void Show();

        InterstitialAdState State { get; }
    }
}
