/*
 * Event naming the resource whose unlock is in progress; the default provider answers it with
 * NullAction.
 */
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class UnlockInProgress : Event
	{
		public const string EVENT_ID = "UnlockInProgress";

		private string m_resourceID;

		public UnlockInProgress(string _resourceID) : base("UnlockInProgress")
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
