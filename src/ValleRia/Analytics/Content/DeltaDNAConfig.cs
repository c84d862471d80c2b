/*
 * Holds the DeltaDNA settings as public fields with defaults, read by DeltaDNAAnalyticsMgr. Most
 * of them are copied into the SDK in that manager's constructor, so changing them afterwards has
 * no effect. AppKey, the two URLs and UserID are read again when Init starts the SDK.
 */
namespace ValleRia.Analytics.Content
{
    public class DeltaDNAConfig
    {
        public string AppKey;
        public string CollectURL;
        public string EngageURL;

        public string UserID = string.Empty;
        public string AppVersion = string.Empty;

        public bool DebugMode;

        public bool OnFirstRunSendNewPlayerEvent = true;
        public bool OnInitSendClientDeviceEvent = true;
        public bool OnInitSendGameStartedEvent = true;

        public float HttpRequestRetryDelaySeconds = 2.0f;
        public int HttpRequestMaxRetries = 5;
        public int BackgroundEventUploadStartDelaySeconds;
        public bool BackgroundEventUpload = true;
        public int BackgroundEventUploadRepeatRateSeconds = 60;

        public DeltaDNAConfig(string _appKey, string _collectURL, string _engageURL)
        {
            AppKey = _appKey;
            CollectURL = _collectURL;
            EngageURL = _engageURL;
        }
    }
}
