/*
 * Ad event tagged "AdSkip" for a network-placement config.
 */
namespace ValleRia.Ads.Events
{
	public class AdSkip : AbstractAdEvent
	{
		// Constructor
		public AdSkip( NetworkConfigForPlacement _config ) : base( EVENT_ID, _config )
		{
		}

		public const string EVENT_ID = "AdSkip";
	}
}
