/*
 * Base for the ad events: it hands the event ID to Event and keeps the network-placement config,
 * whose network and placement IDs it exposes for logging and printing.
 */
using ValleRia.Events;

namespace ValleRia.Ads.Events
{
	public class AbstractAdEvent : Event
	{
		// members
		private NetworkConfigForPlacement m_config;

		// Constructor
		public AbstractAdEvent( string _eventID, NetworkConfigForPlacement _config ) : base( _eventID )
		{
			m_config = _config;
		}

		// Accessors
		public NetworkConfigForPlacement Config
		{
			get { return m_config; }
		}

		public string Network 
		{
			// A null config gives an empty string here rather than throwing, so configless events
			// can still be printed.
			get { return ( m_config != null ) ? m_config.NetworkID : string.Empty; }
		}

		public string Placement 
		{
			get { return ( m_config != null ) ? m_config.Placement.PlacementID : string.Empty; }
		}

		public override string ToString()
		{
			return string.Format( "[{0}: Network={1}, Placement={2}]", type, Network, Placement );
		}
	}
}
