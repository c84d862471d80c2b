namespace ValleRia.AppStores {

/// <summary>
/// Handles the stages of a purchase.
/// </summary>

public interface IPurchaseEventHandler {
	/// <summary>
	/// Covers the three stages of a purchase: initiated, success and failure.
	/// </summary>
	void HandlePurchaseInitiated (string _productID);
	void HandlePurchaseSuccess (Unibill.PurchaseEvent _event);
	void HandlePurchaseFailure (string _productID);
}

} // ValleRia.AppStores
