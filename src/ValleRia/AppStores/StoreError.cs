namespace ValleRia.AppStores {

/// <summary>
/// Specifies the errors reported by an app store.
/// </summary>

public enum StoreError {
	/// <summary>
	/// Errors that an app store can report; UnknownError is the last member.
	/// </summary>
	NoProductsReturned,
	InvalidProductID,
	PurchasesNotAvailable,
	NonConsumableCannotBePurchasedAgain,
	Timeout,
	ExistingPurchasePending,
	InvalidSignature,
	UnknownError
}

} // ValleRia.AppStores
