/*
 * Ad event tagged "AdShowAttemptStopped" for the config it concerns.
 */
namespace ValleRia.Ads.Events
{
	public class AdShowAttemptStopped : AbstractAdEvent
	{
		public AdShowAttemptStopped( NetworkConfigForPlacement _config ) : base( EVENT_ID, _config )
		{
		}

		public const string EVENT_ID = "AdShowAttemptStopped";
	}
}
