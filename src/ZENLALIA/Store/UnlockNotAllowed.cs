/*
 * Event for a refused unlock; the default provider shows msgItemAlreadyUnlocked with the item's
 * product name.
 */
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class UnlockNotAllowed : Event
	{
		public const string EVENT_ID = "UnlockNotAllowed";

		private string m_resourceID;

		public UnlockNotAllowed(string _resourceID) : base("UnlockNotAllowed")
		{
			m_resourceID = _resourceID;
		}

		public string ResourceID
		{
			get
			{
				return m_resourceID;
			}
		}
	}
}
