/*
 * Sends analytics events to Flurry through the AbstractAnalyticsMgr hooks. The constructor gets an
 * IFlurry from FlurryFactory and starts the session at once, so the manager is live as soon as it
 * exists. NormalizeParams flattens event parameters into string-to-string dictionaries, the shape
 * the IFlurry LogEvent call takes, and any other parameter object is dropped with a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleRia.Logging;

namespace ValleRia.Analytics.Content
{
    public class FlurryAnalyticsMgr : AbstractAnalyticsMgr
    {
        public const string MANAGER_ID = "flurry";

        private IFlurry m_flurry;
        
        public FlurryAnalyticsMgr(string _appID, bool _logging, bool _crashReporting) 
            : base(MANAGER_ID)
        {
            m_flurry = new FlurryFactory().FlurryAnalytics;
            m_flurry.StartSession(_appID, _logging, _crashReporting);
        }

        public override string AppVersion
        {
            set { m_flurry.Version = value; }
        }

        public override string UserID
        {
            set { m_flurry.UserId = value; }
        }

        protected override void LogAnalyticsEvent(string _id)
        {
            m_flurry.LogEvent(_id);
        }

        protected override void LogAnalyticsEvent(string _id, object _params)
        {
            var dictionary = NormalizeParams(_params);
            if (dictionary != null)
                m_flurry.LogEvent(_id, dictionary);
            else
                Logger.Warning("Invalid type of event parameters for Flurry event: " + _id + " --> " + dictionary + " (initial object: "+_params+")");
        }

        /// <summary>
        /// Goes through the base class's LogEvent with a string dictionary rather than calling
        /// Flurry directly.
        /// </summary>
        protected override void LogAnalyticsEvent(string _id, string _key, string _value)
        {
            var paramsDict = new Dictionary<string, string>() { { _key, _value } };
            LogEvent(_id, paramsDict);
        }

        protected override void LogAnalyticsError(string _msg, Exception _exception)
        {
            // A missing exception means nothing is sent.
            if (_exception == null)
                return;

            var paramsDict = new Dictionary<string, string>()
            {
                {"message", _msg + "\n" + _exception.ToString()},
                {"exception", _exception.GetType().ToString()}
            };
            LogAnalyticsEvent(ErrorKey, paramsDict);
        }

        #region Helpers
        /// <summary>
        /// A Dictionary&lt;string, string&gt; is passed on unchanged. A Dictionary&lt;string,
        /// object&gt; is copied with each value turned into its ToString text and null turned into
        /// an empty string, so score 12 becomes "12" and a null tag becomes "". Any other object,
        /// null included, gives null.
        /// </summary>
        private Dictionary<string, string> NormalizeParams(object _params)
        {
            if (_params is Dictionary<string, string>)
                return _params as Dictionary<string, string>;

            // must use only 'Dictionary<string, object>' for flurry (before it was <string, string>)
            if (_params is Dictionary<string, object>) 
            {
                return (_params as Dictionary<string, object>)
                    .ToDictionary(item => item.Key, item => item.Value != null ? item.Value.ToString() : string.Empty);
            }

            return null;
        }
        #endregion
    }
}
