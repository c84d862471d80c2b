using System.Collections.Generic;

namespace ValleRia.AppStores {

/// <summary>
/// Provides access to the completed, delivered and undelivered purchases.
/// </summary>

public interface IPurchaseHistoryProvider {

	/// <summary>
	/// Completed and undelivered purchases are returned as PurchaseInfo, while delivered ones are
	/// returned as Product.
	/// </summary>
	IList<PurchaseInfo> CompletedPurchases { get; }

	IList<Product> DeliveredPurchases { get; }

	IList<PurchaseInfo> UndeliveredPurchases { get; }
}

} // ValleRia.AppStores
