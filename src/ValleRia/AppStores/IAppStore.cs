using System.Collections.Generic;

using ValleRia.Events;

namespace ValleRia.AppStores {

/// <summary>
/// Provides an API for buying products, requesting product information and restoring purchases in an app store.
/// </summary>

public interface IAppStore : IEventDispatcher, IPurchaseHistoryStorage, IPurchaseHistoryProvider {

	/// <summary>
	/// The developer payload defaults to an empty string.
	/// </summary>
	void Buy (Product _product, string _developerPayload = "");

	/// <summary>
	/// Asks for product information for several products in one call.
	/// </summary>
	void RequestProductInformation (IList<Product> _products);
	void RequestProductInformation (Product _product);

	/// <summary>
	/// IsCurrentlyRestoringPurchases reports whether a restore is still running.
	/// </summary>
	void RestorePurchases ();

	Product GetProductInfo (string _productID);

	bool IsCurrentlyRestoringPurchases { get; }
}

} // ValleRia.AppStores
