namespace ValleRia.AppStores {

/// <summary>
/// Queries whether the user owns a product.
/// </summary>

public interface IProductOwnershipProvider {
	/// <summary>
	/// Queries ownership by product ID.
	/// </summary>
	bool UserHasProduct (string _productID);
}

} // ValleRia.AppStores
