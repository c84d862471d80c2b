/*
 * Caches product details by ProductId so they can be looked up after the store returns them.
 * Storing a product with an id already present replaces the earlier entry.
 */
using System.Collections.Generic;
using ValleRia.AppStores;
using ValleRia.AppStores.Events;

namespace ValleRia.AppStores
{
	public class ProductInfoStorage
	{
		private IDictionary<string, Product> m_retrievedProductsByID;

		public ProductInfoStorage()
		{
			m_retrievedProductsByID = new Dictionary<string, Product>();
		}

		public Product GetProductInfo(string _productID)
		{
			// A null id returns null here, since the dictionary rejects null keys.
			if (_productID == null)
			{
				return null;
			}
			Product retrievedProduct;
			if (!m_retrievedProductsByID.TryGetValue(_productID, out retrievedProduct))
			{
				return null;
			}
			return retrievedProduct;
		}
		
		public void StoreProductInfo(IList<Product> _products)
		{
			foreach (Product product in _products)
			{
				m_retrievedProductsByID[product.ProductId] = product;
			}
		}
	}
}
