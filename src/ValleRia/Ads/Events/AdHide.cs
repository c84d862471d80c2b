/*
 * Ad event tagged "AdHide" for a given network-placement config.
 */
namespace ValleRia.Ads.Events
{
	public class AdHide : AbstractAdEvent
	{
		// Constructor
		public AdHide( NetworkConfigForPlacement _config ) : base( EVENT_ID, _config )
		{
		}

		public const string EVENT_ID = "AdHide";
	}
}
