/*
 * Returns a new FlurryAndroidAdapter on every read of FlurryAnalytics, with no platform check.
 */
namespace ValleRia.Analytics.Content
{
    public class FlurryFactory : ValleRia.Analytics.Content.IFlurryFactory
    {
        public IFlurry FlurryAnalytics
        {
            get
            {
                return new FlurryAndroidAdapter();
            }
        }
    }
}
