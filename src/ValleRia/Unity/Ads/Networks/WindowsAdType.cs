/*
 * Ad kinds accepted by IInterstitialAd.Request; Video is the only one defined.
 */
namespace ValleRia.Unity.Ads.Networks
{
    public enum WindowsAdType
    {
        Video = 0,
    }
}
