using ValleRia.Events;

namespace ValleRia.AppStores {

/// <summary>
/// Helps tracking the restoration of purchased products.
/// </summary>

public interface IIAPRestoreHelper : IEventDispatcher {

	/// <summary>
	/// Restore tracking runs between the start call and the stop call.
	/// </summary>
	void StartRestorationHandling ();
	void StopRestorationHandling ();

	/// <summary>
	/// Each purchased product is then reported as either delivered or not delivered.
	/// </summary>
	void HandleProductPurchased (Product _product);
	void HandleProductDelivered (Product _product);
	void HandleProductNotDelivered (Product _product);

	bool IsRestoring { get; }
	int TotalProductsToRestore { get; }
}

} // ValleRia.AppStores
