using System.Collections.Generic;
using ValleRia.AppStores;

public interface ICostProviderFactory
{
    ICostProvider Create(string _resourceID, IDictionary<string, Product> _products);
}
