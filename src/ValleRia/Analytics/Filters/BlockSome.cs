using System;
using System.Collections.Generic;

namespace ValleRia.Analytics.Filters
{
	///<summary>
	/// This Session event filter implementation blocks a SPECIFIED selection of game session events from passing though.
	/// It simply applies filtering based on a list of blocked event IDs.
	///</summary>
	public class BlockSome : IEventFilter
	{
		// members
		private IList<string> m_blocked;

		// Constructor
		public BlockSome ( IList<string> _blocked )
		{
			m_blocked = _blocked;
		}

		public BlockSome() : this ( new List<string>() ) {}

		/// <summary>
		/// Adds the ID to the blocked list.
		/// </summary>
		public void AddBlockedEvent ( String _eventID )
		{ 
			m_blocked.Add ( _eventID );
		}

		/// <summary>
		/// Removes the ID from the blocked list, so it passes again.
		/// </summary>
		public bool RemoveBlockedEvent ( String _eventID )
		{
			return m_blocked.Remove ( _eventID );
		}

		// IEventFilter Implementation
		public bool AllowEvent ( string _eventID, object _params )
		{
			return !m_blocked.Contains ( _eventID );
		}
	}
}
