using System;

namespace ValleRia.Ads
{
	/// <summary>
	/// Mutable counters for one placement, changed by CanShowAd, GetNetworkConfig and HandleAdShow.
	/// </summary>
	public class AdPlacementState
	{
		// Members
		public NetworkConfigForPlacement lastReturned;

		public int failedAttempts;

		/// <summary>
		/// The time the last ad was shown, initially DateTime.MinValue
		/// </summary>
		public DateTime lastShowed;

		/// <summary>
		/// Shared by the initial and the intermediate skip checks. It is reset once all skips are
		/// done.
		/// </summary>
		public int skipsPerformed;

		public int showedSoFar;

		// Constructor
		public AdPlacementState ()
		{
			lastReturned = null;
			failedAttempts = 0;
			lastShowed = DateTime.MinValue;
			skipsPerformed = 0;
			showedSoFar = 0;
		}
	}
}
