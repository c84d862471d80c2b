using System.Collections.Generic;

namespace ValleRia.AppStores {

/// <summary>
/// Stores the purchases made by the user.
/// </summary>

public interface IPersistentPurchaseHistory {

	/// <summary>
	/// A product can be flagged as coming from a restore rather than a new purchase.
	/// </summary>
	void StorePurchase (Product _product, bool _restoredPurchase = false);

	IList<PurchaseInfo> AllPurchases { get; }
}

} // ValleRia.AppStores
