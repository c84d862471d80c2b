/*
 * Sends analytics events to the DeltaDNA SDK through the AbstractAnalyticsMgr hooks. The
 * constructor copies the DeltaDNAConfig values onto the shared DDNA.Instance settings and builds
 * an event filter from DeltaDNAConsts.AllEvents. Init starts the SDK with the key, URLs and user
 * ID held in the config. ParseParam converts event parameters into nested dictionaries before they
 * are recorded, and anything that does not end up as a string-keyed object dictionary is dropped
 * with a warning rather than sent.
 */
using System;
using System.Collections.Generic;
using DeltaDNA;
using ValleRia.Actions;
using ValleRia.Core;
using ValleRia.Analytics.Filters;
using ValleRia.Logging;

namespace ValleRia.Analytics.Content
{
    public class DeltaDNAAnalyticsMgr : AbstractAnalyticsMgr
    {
        public const string MANAGER_ID = "deltaDNA";

        /// <summary>
        /// Kept after construction because Init reads AppKey, CollectURL, EngageURL and UserID from
        /// it when it starts the SDK.
        /// </summary>
        private DeltaDNAConfig m_config;

        public DeltaDNAAnalyticsMgr(DeltaDNAConfig _config)
            : base(MANAGER_ID)
        {
            m_config = _config;

            // Set config params
            DDNA.Instance.ClientVersion = _config.AppVersion;
            // These settings are written to the SDK singleton, so building a second manager
            // overwrites the values set by the first.
            DDNA.Instance.Settings.DebugMode = _config.DebugMode;
            DDNA.Instance.Settings.HttpRequestRetryDelaySeconds = _config.HttpRequestRetryDelaySeconds;
            DDNA.Instance.Settings.HttpRequestMaxRetries = _config.HttpRequestMaxRetries;
            DDNA.Instance.Settings.BackgroundEventUpload = _config.BackgroundEventUpload;
            DDNA.Instance.Settings.BackgroundEventUploadStartDelaySeconds = _config.BackgroundEventUploadStartDelaySeconds;
            DDNA.Instance.Settings.BackgroundEventUploadRepeatRateSeconds = _config.BackgroundEventUploadRepeatRateSeconds;
            DDNA.Instance.Settings.OnFirstRunSendNewPlayerEvent = _config.OnFirstRunSendNewPlayerEvent;
            DDNA.Instance.Settings.OnInitSendClientDeviceEvent = _config.OnInitSendClientDeviceEvent;
            DDNA.Instance.Settings.OnInitSendGameStartedEvent = _config.OnInitSendGameStartedEvent;

            EventFilter = new AllowSome(DeltaDNAConsts.AllEvents);
        }

        public override string AppVersion
        {
            set { DDNA.Instance.ClientVersion = value; }
        }

        public override string UserID
        {
            // The ID is only stored in the config and reaches the SDK when Init calls StartSDK, so
            // setting it after the SDK has started has no effect here.
            set { m_config.UserID = value; }
        }

        protected override void LogAnalyticsEvent(string _eventID)
        {
            DDNA.Instance.RecordEvent(_eventID);
        }

        protected override void LogAnalyticsEvent(string _eventID, object _params)
        {
            var dictionary = CreateParams(_eventID, _params);
            // Null means ParseParam's result was not a Dictionary<string, object>; a bare number
            // or a Dictionary<string, string>, for example, ends here and is only logged as a
            // warning.
            if (dictionary != null)
                DDNA.Instance.RecordEvent(_eventID, dictionary);
            else
                Logger.Warning("Invalid type of event parameters for DeltaDNA event: " + _eventID + " --> " + _params);
        }

        /// <summary>
        /// The key and value are wrapped in a Dictionary&lt;string, object&gt;, the only
        /// dictionary type that ParseParam accepts.
        /// </summary>
        protected override void LogAnalyticsEvent(string _eventID, string _key, string _value)
        {
            LogAnalyticsEvent(_eventID, new Dictionary<string, object>(){{_key, _value}});
        }

        protected override void LogAnalyticsError(string _msg, Exception _exception)
        {
            // Without an exception nothing is sent, even when a message is given.
            if (_exception == null)
                return;

            // The message field joins the caller's text and the exception's full ToString on two
            // lines, and the exception field holds only the type name, such as
            // System.NullReferenceException.
            var paramsDict = new Dictionary<string, object>()
            {
                {"message", _msg + "\n" + _exception.ToString()},
                {"exception", _exception.GetType().ToString()}
            };
            LogAnalyticsEvent(ErrorKey, paramsDict);
        }

        public string PushNotificationToken
        {
            set {DDNA.Instance.AndroidRegistrationID = value; }
        }

        #region CreateParams r3369
        private Dictionary<string, object> CreateParams(string _name, object _rootParams)
        {
            var paramsAsObject = ParseParam(_rootParams);
            return paramsAsObject as Dictionary<string, object>;
        }

        /// <summary>
        /// Converts one value recursively. GameEvent and Product become their AsDictionary form,
        /// the listed primitive types are returned unchanged, and a Dictionary&lt;string,
        /// object&gt; is rebuilt through DeltaDNA Params with each value parsed the same way. For
        /// example, level 3 and name "x" pass through as they are, while a nested dictionary value
        /// is itself converted. Any other type, null and lists included, yields null.
        /// </summary>
        private object ParseParam(object _param)
        {
            // GameEvent
            if (_param is GameEvent)
                return (_param as GameEvent).AsDictionary();

            // Product
            if (_param is Product)
                return (_param as Product).AsDictionary();


            // Raw param type
            if (_param is string ||
                _param is bool ||
                _param is float ||
                _param is int || _param is uint ||
                _param is long || _param is ulong ||
                _param is short || _param is ushort ||
                _param is sbyte || _param is byte ||
                _param is double ||
                _param is decimal)
            {
                return _param;
            }

            // Dictionary
            if (_param is Dictionary<string, object>) // must use only 'Dictionary<string, object>' for flurry (before it was <string, string>)
            {
                var dict = _param as Dictionary<string, object>;

                Params paramsDDNA = new Params();
                foreach (var pair in dict)
                    paramsDDNA.AddParam(pair.Key, ParseParam(pair.Value));
                return paramsDDNA.AsDictionary();
            }

            return null;
        }
        #endregion

        public void Init()
        {
            // The HasStarted guard means that calling Init again does not start the SDK a second
            // time.
            if (!DDNA.Instance.HasStarted)
                DDNA.Instance.StartSDK(m_config.AppKey, m_config.CollectURL, m_config.EngageURL, m_config.UserID);
        }
    }
}
