/*
 * Event for a purchase that would have no effect. FullStoreActionProvider uses ReasonMsg directly
 * as a format string with the product name as {0}, so any other braces in it must be escaped.
 */
using Brimenex.State;
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class PointlessPurchase : Event
	{
		public const string EVENT_ID = "PointlessPurchase";

		private string m_resourceID;
		private string m_reasonMsg;

		public PointlessPurchase(string _resourceID, string _reason) : base("PointlessPurchase")
		{
			m_resourceID = _resourceID;
			m_reasonMsg = _reason;
		}

		public string ResourceID
		{
			get
			{
				return m_resourceID;
			}
		}

		public string ReasonMsg
		{
			get
			{
				return m_reasonMsg;
			}
		}
	}
}
