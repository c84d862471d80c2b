/*
 * Supplies a resource's price label from the product catalogue passed in, keyed by resource ID;
 * the rendered price is upper-cased and the label is never a token label.
 */
using System.Collections.Generic;
using ValleRia.AppStores;
using ZENLALIA.Store;

public class DefaultCostProvider : ICostProvider
{
	private string m_resourceID;
	private IDictionary<string, Product> m_products;

	public DefaultCostProvider(string _resourceID, IDictionary<string, Product> _products)
	{
		m_resourceID = _resourceID;
		m_products = _products;
	}

	public ShopLabelData Cost
	{
		get
		{
			return GetCost();
		}
	}

	private ShopLabelData GetCost()
	{
		Product product;
		if (m_products.TryGetValue(m_resourceID, out product))
		{
			ShopLabelData labelData = new ShopLabelData();
			labelData.IsTokenLabel = false;
			labelData.Text = StoreUtils.GetRenderedPrice(product).ToUpperInvariant();
			
			return labelData;
		}
		
		// A resource with no matching product still gets a label object with empty text, so this
		// never returns null.
		ShopLabelData emptyLabelData = new ShopLabelData();
		emptyLabelData.IsTokenLabel = false;
		emptyLabelData.Text = string.Empty;
		
		return emptyLabelData;
	}
}
