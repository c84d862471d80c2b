/*
 * Lifecycle states an interstitial ad reports: not ready, ready, showing and closed.
 */
namespace ValleRia.Unity.Ads.Networks
{
    public enum InterstitialAdState
    {
        NotReady = 0,
        Ready = 1,
        Showing = 2,
        Closed = 3,
    }
}
