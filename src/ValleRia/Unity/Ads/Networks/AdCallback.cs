/*
 * Callback kinds that interstitial ads register handlers for: ready, completed, error and
 * cancelled.
 */
namespace ValleRia.Unity.Ads.Networks
{
    public enum AdCallback
    {
        Ready = 0,
        Completed = 1,
        Error = 2,
        Cancelled = 3,
    }
}
