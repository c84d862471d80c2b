namespace ValleRia.Ads.Events
{
	// This event indicates a video has just started playing
	public class VideoAdStarted : AbstractAdEvent 
	{
		/// <summary>
		/// Raised with the config of the ad that just began playing.
		/// </summary>
		public VideoAdStarted( NetworkConfigForPlacement _config ) : base( EVENT_ID, _config )
		{
		}

		public const string EVENT_ID = "VideoAdStarted";
	}
}
