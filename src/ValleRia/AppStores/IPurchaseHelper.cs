using ValleRia.Events;

namespace ValleRia.AppStores {

/// <summary>
/// Handles successful purchases.
/// </summary>

public interface IPurchaseHelper : IEventDispatcher {
	/// <summary>
	/// Receives the Unibill purchase event of a successful purchase.
	/// </summary>
	void HandlePurchaseSuccess (Unibill.PurchaseEvent _event);
}

} // ValleRia.AppStores
