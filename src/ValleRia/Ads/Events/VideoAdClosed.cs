namespace ValleRia.Ads.Events
{
	// This event indicates the video has completed playing, and that either has been completed succesfully, or has been skipped early
	public class VideoAdClosed : AbstractAdEvent 
	{
		/// <summary>
		/// Sent whether the video finished or was skipped early, so it does not imply a reward.
		/// </summary>
		public VideoAdClosed( NetworkConfigForPlacement _config ) : base( EVENT_ID, _config )
		{
		}

		public const string EVENT_ID = "VideoAdClosed";
	}
}
