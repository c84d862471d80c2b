/*
 * Event with no payload, dispatched from the token info panel when the player accepts a replay.
 */
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class ReplayRewardedAds : Event
	{
		public const string EVENT_ID = "ReplayRewardedAds";
		public ReplayRewardedAds() : base("ReplayRewardedAds")
		{
		}
	}
}
