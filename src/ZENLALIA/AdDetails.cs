using ValleRia.Ads;

namespace ZENLALIA
{
    /// <summary>
    /// Extends <see cref=" ValleRia.Ads.AdDisplayDetails"/>, including additional information useful for determining metrics 
    /// relating to our rules for displaying certain ads.
    /// </summary>
    public class AdDetails
    {
        public readonly string NetworkID;
        public readonly string PlacementID;
        public readonly string RewardID;        
        public int TotalAdsForReward;
        public int CurrentAdIndex;
        public int MaxRetryCycles;

        /// <summary>
        /// NetworkID is set to an empty string rather than null, so reports built from this
        /// overload still carry a network value; RewardID stays null.
        /// </summary>
        public AdDetails( string _placementID ) : this( string.Empty, _placementID, null ) { }
        public AdDetails( string _networkID, string _placementID ) : this( _networkID, _placementID, null ) { }

        /// <summary>
        /// TotalAdsForReward, CurrentAdIndex and MaxRetryCycles are left at zero here and must be
        /// set by the caller before they mean anything.
        /// </summary>
        public AdDetails( string _networkID, string _placementID, string _rewardID )
        {
            NetworkID = _networkID;
            PlacementID = _placementID;
            RewardID = _rewardID;            
        }

        /// <summary> Returns a new instance based on the given info.</summary>
        public static AdDetails FromDisplayDetails( AdDisplayDetails _info )
        {
            // Copies only the network, placement and reward IDs; the count and index fields start
            // at zero.
            return new AdDetails( _info.NetworkID, _info.PlacementID, _info.RewardID );
        }

    }
}
