/*
 * Event for a successful unlock; the default provider refreshes all elements and runs the optional
 * follow-up without a panel.
 */
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class UnlockSuccess : Event
	{
		public const string EVENT_ID = "UnlockSuccess";

		private string m_resourceID;

		public UnlockSuccess(string _resourceID) : base("UnlockSuccess")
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
