/*
 * Event carrying the store product list; the list reference is stored as given and returned
 * unchanged by Products.
 */
using System.Collections.Generic;
using ValleRia.AppStores;
using ValleRia.Events;

namespace ZENLALIA.Store
{
	public class IAPInfoReady : Event
	{
		public const string EVENT_ID = "IAPInfoReady";

		private IList<Product> m_products;

		public IAPInfoReady(IList<Product> _products) : base("IAPInfoReady")
		{
			m_products = _products;
		}

		public IList<Product> Products
		{
			get
			{
				return m_products;
			}
		}
	}
}
