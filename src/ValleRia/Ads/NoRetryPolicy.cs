/*
 * Retry policy that never allows a retry and keeps no state, so failures and resets change
 * nothing.
 */
namespace ValleRia.Ads
{
	public class NoRetryPolicy : IRetryPolicy
	{
		// Constructor
		public NoRetryPolicy ()
		{
		}
			
		public bool ShouldRetry ( NetworkConfigForPlacement _config )
		{
			return false;
		}

		public void HandleFailedAdDisplay( NetworkConfigForPlacement _config )
		{
		}

		public void ResetForNewDisplayAttempt( NetworkConfigForPlacement _config )
		{
		}
	}
}
