/*
 * Links one ad network to a placement with a selection weight, an enabled flag and named string
 * parameters for that network; the ad type is read from the placement rather than stored here.
 */
using System;
using System.Collections.Generic;

namespace ValleRia.Ads
{
	public class NetworkConfigForPlacement
	{
		// Members
		AdPlacement m_placement;
		String m_networkID;
		bool m_enabled;
		float m_odds;
		Dictionary<String, String> m_parameters;


		// Constructor
		public NetworkConfigForPlacement( AdPlacement _placement, String _networkID, float _odds )
		{
			m_placement = _placement;
			m_networkID = _networkID;
			// New configs start enabled.
			m_enabled = true;
			m_odds = _odds;
			m_parameters = new Dictionary<string, string>();
		}

		/// <summary>
		/// Defaults the selection weight to 1.
		/// </summary>
		public NetworkConfigForPlacement( AdPlacement _placement, String _networkID ) : this( _placement, _networkID, 1f ) {}

		// Accessors
		public AdPlacement Placement
		{
			get { return m_placement; }
		}

		public string NetworkID 
		{
			get { return m_networkID; }
		}

		public AdType AdType
		{
			// Reads through the placement, so a config built with a null placement throws here.
			get { return m_placement.AdType; }
		}

		public bool Enabled 
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public void AddParam ( String _id, String _value )
		{
			// Indexer assignment overwrites an existing key instead of throwing, so the last value
			// added for an ID wins.
			m_parameters [ _id ] = _value;
		}

		public float Odds
		{
			get { return m_odds; }
		}

		public Dictionary<string, string> Parameters 
		{
			get { return m_parameters; }
		}

		public string GetParam ( String _id )
		{
			string result;
			// A missing ID returns null instead of throwing; a stored null value also returns
			// null, so the two cases look the same to callers.
			var success = m_parameters.TryGetValue ( _id, out result );

			if ( !success ) {
				return null;
			}

			return result;
		}

		public override string ToString()
		{
			// Prints only the number of parameters, not their keys or values.
			return string.Format( "[NetworkConfigForPlacement: Placement={0}, NetworkID={1}, AdType={2}, Enabled={3}, Odds={4}, Parameters={5}]", 
				Placement, NetworkID, AdType, Enabled, Odds, Parameters.Count );
		}
	}
}
