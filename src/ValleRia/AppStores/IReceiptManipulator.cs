namespace ValleRia.AppStores {

/// <summary>
/// Transforms a purchase receipt into another string.
/// </summary>

public interface IReceiptManipulator {
	/// <summary>
	/// Returns the transformed receipt string.
	/// </summary>
	string ManipulateReceipt (string _receipt);
}

} // ValleRia.AppStores
