// Stand-in for the DeltaDNA analytics SDK: holds the settings that the code sets.
namespace DeltaDNA
{
	public class Settings
	{
		public bool DebugMode { get; set; }
		public float HttpRequestRetryDelaySeconds { get; set; }
		public int HttpRequestMaxRetries { get; set; }
		public bool BackgroundEventUpload { get; set; }
		public int BackgroundEventUploadStartDelaySeconds { get; set; }
		public int BackgroundEventUploadRepeatRateSeconds { get; set; }
		public bool OnFirstRunSendNewPlayerEvent { get; set; }
		public bool OnInitSendClientDeviceEvent { get; set; }
		public bool OnInitSendGameStartedEvent { get; set; }
	}
}
