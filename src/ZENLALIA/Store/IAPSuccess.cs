/*
 * Event for a completed purchase, holding the resource ID that FullStoreActionProvider maps to the
 * original item and the store Product that SilentIAPStoreActionProvider hands to analytics.
 */
using ValleRia.AppStores;
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class IAPSuccess : Event
	{
		public const string EVENT_ID = "IAPSuccess";

		private string m_resourceID;
		private Product m_product;

		public IAPSuccess(string _resourceID, Product _product) : base("IAPSuccess")
		{
			m_resourceID = _resourceID;
			m_product = _product;
		}

		public string ResourceID
		{
			get
			{
				return m_resourceID;
			}
		}

		public Product ProductInfo
		{
			get
			{
				return m_product;
			}
		}
	}
}
