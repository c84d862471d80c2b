using System;
using System.Collections.Generic;

namespace ValleRia.Analytics.Filters
{
	///<summary>
	/// This Session event filter implementation allows a SPECIFIED selection of game session events to pass though.
	/// It simply applies filtering based on a list of allowed event IDs.
	///</summary>
	public class AllowSome : IEventFilter
	{
		// members
		private IList<string> m_allowed;

		// Constructor
		public AllowSome ( IList<string> _allowed )
		{
			// Keeps the list it is given, not a copy, so the caller's later changes also change
			// the filter.
			m_allowed = _allowed;
		}

		public AllowSome() : this ( new List<string>() ) {}

		public void AddAllowedEvent ( String _eventID )
		{ 
			m_allowed.Add ( _eventID );
		}

		public bool RemoveAllowedEvent ( String _eventID )
		{
			return m_allowed.Remove ( _eventID );
		}

		// IEventFilter Implementation
		public bool AllowEvent ( string _eventID, object _params )
		{
			// Matches IDs exactly, so the same ID in a different case does not pass.
			return m_allowed.Contains ( _eventID );
		}
	}
}
