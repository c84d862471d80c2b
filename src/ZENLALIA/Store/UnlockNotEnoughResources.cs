/*
 * Event for an unlock the user cannot afford, carrying the missing resources.
 * FullStoreActionProvider reads only the tokens count from that collection to fill the shortfall
 * message and offer the tokens shop.
 */
using Brimenex.State;
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class UnlockNotEnoughResources : Event
	{
		public const string EVENT_ID = "UnlockNotEnoughResources";

		private string m_resourceID;
		private IResourceCollection m_missingResources;

		public UnlockNotEnoughResources(string _resourceID, IResourceCollection _missingResources) : base("UnlockNotEnoughResources")
		{
			m_resourceID = _resourceID;
			m_missingResources = _missingResources;
		}

		public string ResourceID
		{
			get
			{
				return m_resourceID;
			}
		}

		public IResourceCollection MissingResources
		{
			get
			{
				return m_missingResources;
			}
		}
	}
}
