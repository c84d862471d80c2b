namespace ValleRia.AppStores {

/// <summary>
/// Saves successful and delivered purchases.
/// </summary>

public interface IPurchaseHistoryStorage : IPurchaseHistoryProvider {
	/// <summary>
	/// A success is saved first and a delivery is saved afterwards, as separate steps.
	/// </summary>
	void SaveSuccessfulPurchase (Product _product, bool _restoredPurchase);
	void SaveDeliveredPurchase (Product _product);
}

} // ValleRia.AppStores
