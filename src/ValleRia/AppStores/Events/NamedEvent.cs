using ValleRia.Events;

namespace ValleRia.AppStores.Events
{
	/// <summary>
	/// An event that carries nothing but its type name.
	/// </summary>
	public class NamedEvent : Event
	{
		public NamedEvent(string _name) : base(_name)
		{
		}
	}
}
