using System;
using ValleRia.Core;
using ValleRia.Application;
using ValleRia.Ads.Events;

namespace ValleRia.Ads
{
	/// <summary>
	/// Decides when a placement may show and which enabled network serves it, picked by weight.
	/// </summary>
	public class StandardAdPlacement : AdPlacement
	{
		// Members
		protected AdPlacementConfig m_config;
		protected AdPlacementState m_state;
		protected ISessionIDProvider m_sessionProvider;

		/// <summary>
		/// Static, so every instance shares one generator. Each constructor replaces it with a new
		/// one.
		/// </summary>
		private static Random m_random;

		// Constructor
		public StandardAdPlacement( string _placementID, AdType _adTypes ) : base( _placementID, _adTypes )
		{
			m_config = new AdPlacementConfig( true );
			m_state = new AdPlacementState();
			
			m_random = new Random();

			// default behaviour
			m_sessionProvider = SW.AppHelper; 
		}

		public void SetSessionProvider( ISessionIDProvider _sessionProvider )
		{
			// Passing null turns off the minSession check.
			m_sessionProvider = _sessionProvider;
		}

		// IAdPlacement
		// NOTE: Our behaviour is that we don't give this placement another chance to display until we get the OK from the client, though this might not be desirable in
		// some cases.
		public override void HandleAdShow( AdShowResult _adShow )
		{
			// Only failures from the network last handed out count. A failure from any other
			// network falls through and clears the count.
			if ( !_adShow.Success && m_state.lastReturned != null && m_state.lastReturned.NetworkID == _adShow.Network ) {
				// ad did not show after request, and we know that that success was requested from us -> failure
				m_state.failedAttempts++;
				return; 
			}
				 
			// Any other result resets the failure count, including a failure from a different
			// network.
			m_state.failedAttempts = 0;

			if ( _adShow.Success ) {
				// reset the state if it was a success
				m_state.failedAttempts = 0;
				m_state.lastReturned = null;
				// Stores the event's time, not the time it was handled, as the base for minDelay.
				m_state.lastShowed = _adShow.Time;
				m_state.showedSoFar++;
			}
		}

		/// <summary>
		/// Checks run in a fixed order, and some of them change state. Skips are counted only when
		/// a call reaches the skip check, and the retry cap clears the failure count when it
		/// triggers.
		/// </summary>
		public override AdAvailability CanShowAd()
		{
			int currFails = m_state.failedAttempts;

			// Hitting the cap refuses this call but clears the failures, so the next call starts
			// fresh.
			if ( m_config.maxRetries > 0 && currFails >= m_config.maxRetries ) {
				m_state.failedAttempts = 0;
				m_state.lastReturned = null;
				return new AdAvailability ( false, "Maximum retries reached: " + currFails );
			}
		
			if( !m_config.enabled ) {
				return new AdAvailability( false, "Ad placement not enabled" );
			}

			// initial skips
			if ( m_state.showedSoFar == 0 && m_state.skipsPerformed < m_config.initialSkips ) {
				m_state.skipsPerformed++;
				return new AdAvailability ( false, "Required initial skips not performed yet. Need " + ( m_config.initialSkips - m_state.skipsPerformed ) + " more" );
			}
			// intermediate skips
			else if ( m_state.showedSoFar > 0 && m_state.skipsPerformed < m_config.skipsBetweenDisplay ) {
				m_state.skipsPerformed++;
				return new AdAvailability ( false, "Required intermediate skips not performed yet. Need " + ( m_config.skipsBetweenDisplay - m_state.skipsPerformed ) + " more" );
			}

			// sice we're not skipping any more, reset skips.
			m_state.skipsPerformed = 0;

			// already showed enough of us in this session?
			if ( m_config.maxPerSession >= 0 && m_state.showedSoFar >= m_config.maxPerSession ) {
				return new AdAvailability ( false, "Too many ads shown for this session: " + m_state.showedSoFar );
			}

			if ( m_sessionProvider != null ) {
				int currSession = m_sessionProvider.GetSessionID();

				if ( currSession < m_config.minSession ) {
					return new AdAvailability ( false, "Session ID not high enough need " + ( m_config.minSession - m_sessionProvider.GetSessionID() ) + " more sessions." );
				}
			}

			// Reads the app helper directly, even when a different session provider has been set.
			TimeSpan currAppDuration = SW.AppHelper.GetAppDurationInSession();

			// did the app reach the minimum initial duration in the session, at least for the first time?
			if ( currAppDuration < m_config.initialDelay ) {
				return new AdAvailability( false, "Not enough initial time passed in the session yet, need " + ( m_config.initialDelay - currAppDuration ) + " more."/*we need to wait more*/ );
			}

			TimeSpan currShowDuration = DateTime.Now - m_state.lastShowed;

			// did we not wait enough since last show of this placement?
			if ( currShowDuration < m_config.minDelay ) {
				return new AdAvailability( false, "Not enough time passed yet, need " + ( m_config.minDelay - currShowDuration ) + " more."/*we need to wait more*/ );
			}

			// Draws 0.00 to 0.99. For example, with displayOdds 0.3 the draws 0.00 to 0.30 pass,
			// about 31%. With displayOdds 1 every draw passes.
			float odds = m_random.Next ( 0, 100 ) / 100f; // truncating here, does not matter

			// did we play the odds and lose?
			if ( odds > m_config.displayOdds ) {
				return new AdAvailability( false, "The odds are against showing the ad. odds were: " + m_config.displayOdds ); /*can't win all the time*/
			}

			// everything passed. return true
			return new AdAvailability( true, string.Empty );
		}

		/// <summary>
		/// With a network ID, returns that network if it supports the ad type. Without one, picks
		/// an enabled network by weight. May return null.
		/// </summary>
		public override NetworkConfigForPlacement GetNetworkConfig( IAdTypeSupportProvider _provider, string _networkID = null )
		{
			// The lookup ignores Enabled, so a disabled network can still be returned when asked
			// for by ID.
			if ( _networkID != null ) {
				// return network configuration with the specified network ID
				foreach( NetworkConfigForPlacement config in AllNetConfigs ) {
					if ( config.NetworkID != _networkID ) {
						m_state.lastReturned = null;
						continue;
					}

					if ( _provider.NetworkSupportsAdType ( config.NetworkID, this.AdType ) ) {
						SW.Logger.Debug ( "StandardAdPlacement network " + config.NetworkID + " supports adType:" + AdType );
						m_state.lastReturned = config;
						return config;
					}
					else {
						SW.Logger.Debug ( "StandardAdPlacement network " + config.NetworkID + " does NOT support adType:" + AdType );
						m_state.lastReturned = null;
						return null;
					}
				}

				return null; // we couldn't find the network requested
			}

			// return one of the networks, randomly
			float sum = 0;

			foreach( NetworkConfigForPlacement config in AllNetConfigs ) {
				if ( config.Enabled ) {
					sum += config.Odds;
				}
			}

			// Null means no enabled network has a weight above zero.
			if ( sum == 0 ) {
				// no useable network found this time
				return null; 
			}

			// The sum is scaled by 100 and truncated. For example, weights 1 and 3 give a draw
			// from 0.00 to 3.99, and the first network wins below 1.00.
			float shot = m_random.Next ( 0, (int)( sum * 100 ) ) / 100f; // delibaretely typcasting here -> imprecise to the point of unimportance.
			
			SW.Logger.Debug ( "StandardAdPlacement all networks: " + AllNetConfigs.Count );

			sum = 0;
			
			foreach( NetworkConfigForPlacement config in AllNetConfigs ) {
				if ( config.Enabled ) {
					sum += config.Odds;
				
					// Once the draw is passed, every later enabled network is also past it, so an
					// unsupported pick falls through to the next one in the list.
					if ( sum > shot ) {
						SW.Logger.Debug ( "StandardAdPlacement barrier passed (" + sum + " > " + shot + ") for network: " + config.NetworkID + ". Does it support adType " + AdType + "?" );

						if ( _provider.NetworkSupportsAdType ( config.NetworkID, this.AdType ) ) {
							SW.Logger.Debug ( "StandardAdPlacement network " + config.NetworkID + " supports adType:" + AdType );
							m_state.lastReturned = config;
							return config;
						}
						else {
							SW.Logger.Debug ( "StandardAdPlacement network " + config.NetworkID + " does NOT support adType:" + AdType );
							m_state.lastReturned = null;
						}
					}
				}
			}

			// if the above didn't happen ( shouldn't be able to happen, due to all math), return the last returned
			// note that if lastReturned is null, this will then result in a new display attempt.
			return m_state.lastReturned;
		}

		// Accessors
		public bool Enabled
		{
			set { m_config.enabled = value; }
		}

		public float DisplayOdds
		{
			set { m_config.displayOdds = value; }
		}

		public int MaxPerSession
		{
			set { m_config.maxPerSession = value; }
		}

		public int SkipsBetweenDisplay
		{	
			set { m_config.skipsBetweenDisplay = value; }
		}

		public int InitialSkips
		{
			set { m_config.initialSkips = value; }
		}

		public int MinSession
		{
			set { m_config.minSession = value; }
		}

		public int MaxRetries
		{
			set { m_config.maxRetries = value; }
		}

		public TimeSpan InitialDelay
		{
			set { m_config.initialDelay = value; }
		}

		public TimeSpan MinDelay
		{
			set { m_config.minDelay = value; }
		}
	}
}
