using System;

namespace ValleRia.Ads
{
	/// <summary>
	/// Tunables for StandardAdPlacement.CanShowAd. Defaults allow every display with no limits.
	/// </summary>
	public class AdPlacementConfig
	{
		/// <summary>
		/// Indicates whether the placement is enabled.
		/// </summary>
		public bool enabled;

		/// <summary>
		/// The odds of showing the ad in any given case.
		/// </summary>
		public float displayOdds;

		/// <summary>
		/// Indicates how many ads of this type are allowed in any given session, defaults as -1, which means unlimited
		/// </summary>
		public int maxPerSession;

		/// <summary>
		/// Indicates how many ad skips are allowed between 2 consecutive displays of the ad.
		/// </summary>
		public int skipsBetweenDisplay;

		/// <summary>
		/// Indicates how many ad skips should take place BEFORE the first display of this placement in any session.
		/// </summary>
		public int initialSkips;

		/// <summary>
		/// Indicates the minimum amount of time that needs to pass between two displays, at the minimum.
		/// </summary>
		public TimeSpan minDelay;

		/// <summary>
		/// Indicates the amount of time required to pass in a session BEFORE a first display, at the minimum.
		/// </summary>
		public TimeSpan initialDelay;

		/// <summary>
		/// Indicates how many session need to pass from app start until this placement is displayed. This is useful if you don't want to bother new users.
		/// </summary>
		public int minSession;

		/// <summary>
		/// Indicates how many retries of unsuccesful ad displays are allowed for every ad display request.
		/// </summary>
		public int maxRetries;

		// Constructor
		public AdPlacementConfig ( bool _enabled )
		{
			enabled = _enabled;
			displayOdds = 1.0f;
			// -1 means unlimited. Any value of 0 or more is checked against showedSoFar, so 0
			// blocks the placement entirely.
			maxPerSession = -1;
			// Counted in calls to CanShowAd, not in time. For example, with 2 the two calls after
			// a show are refused and the third can pass.
			skipsBetweenDisplay = 0;
			initialSkips = 0;
			// Compared with the app's time in the current session, not the time since the last
			// show.
			initialDelay = TimeSpan.Zero;
			// Compared with DateTime.Now minus lastShowed. Since lastShowed starts at MinValue,
			// the first show is never delayed by this.
			minDelay = TimeSpan.Zero;
			minSession = 0;
			// Compared in CanShowAd against failedAttempts. A value of 0 or less turns the retry
			// cap off.
			maxRetries = 3;
		}

		public override string ToString()
		{
			return string.Format( "[AdPlacementConfig Enabled: {0}, DisplayOdds: {1}, MaxPerSession: {2}, SkipsBetweenDisplay: {3}, InitialSkips: {4}," +
				"InitialDelay: {5}, MinDelay: {6}, MinSession: {7}, MaxRetries: {8}]",
				enabled, displayOdds, maxPerSession, skipsBetweenDisplay, initialSkips, initialDelay, minDelay, minSession, maxRetries );
		}
	}
}
