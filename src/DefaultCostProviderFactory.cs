/*
 * Chooses the cost provider for each resource: "VideoTokenReward" gets a text-based cost, and any
 * other ID gets a price from the product catalogue.
 */
using System.Collections.Generic;
using ValleRia.AppStores;

public class DefaultCostProviderFactory : ICostProviderFactory
{
	public DefaultCostProviderFactory()
	{}

	public ICostProvider Create(string _resourceID, IDictionary<string, Product> _products)
	{
		if (_resourceID == "VideoTokenReward")
		{
			return new TextCostProvider(_resourceID);
		}
		else
		{
			return new DefaultCostProvider(_resourceID, _products);
		}
	}
}
