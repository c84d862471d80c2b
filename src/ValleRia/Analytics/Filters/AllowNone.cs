namespace ValleRia.Analytics.Filters
{
	///<summary>
	/// This event filter implementation does not allow ANY game session event to pass through.
	///</summary>
	public class AllowNone : IEventFilter
	{
		// Constructor
		public AllowNone ()
		{
		}

		// IEventFilter Implementation
		public bool AllowEvent ( string _eventID, object _params )
		{
			return false;
		}
	}
}
