namespace ValleRia.Analytics.Filters
{
	///<summary>
	/// This event filter implementation allows letting all game session events pass through unfiltered.
	///</summary>
	public class AllowAll : IEventFilter
	{
		// Constructor
		public AllowAll ()
		{
		}

		// IEventFilter Implementation
		public bool AllowEvent ( string _eventID, object _params )
		{
			return true;
		}
	}
}
