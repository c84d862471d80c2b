namespace Brimenex.Events
{
	/// <summary>
	/// Type names of the events that command runners react to.
	/// </summary>
	public static class EventType
	{
		public const string Sync = Brimenex.Events.Sync.EVENT_ID;
	}
}
