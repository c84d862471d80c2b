/*
 * Implements IFlurry on top of the Prime31 FlurryAnalytics plugin. The crash-reporting flag and
 * the Version value are accepted but not passed on. Event parameters arrive as any IDictionary and
 * are copied into a new Dictionary before the plugin call.
 */
using System.Collections.Generic;
using Prime31;

namespace ValleRia.Analytics.Content
{
    public class FlurryAndroidAdapter : IFlurry
    {
        #region IFlurry implementation

        public void StartSession(string _apiKey, bool _logging, bool _crashReporting)
        {
            // Prime31 version doesn't support Flurry crash reports
            FlurryAnalytics.startSession(_apiKey, _logging);
        }

        public string UserId
        {
            set { FlurryAnalytics.setUserID(value); }
        }

        public string Version
        {
            set
            {
                // iOS only
            }
        }

        public void LogEvent(string _event)
        {
            FlurryAnalytics.logEvent(_event);
        }

        public void LogEvent(string _event, IDictionary<string, string> _params)
        {
            var dictionary = new Dictionary<string, string>(_params);
            FlurryAnalytics.logEvent(_event, dictionary);
        }

        #endregion
    }
}
