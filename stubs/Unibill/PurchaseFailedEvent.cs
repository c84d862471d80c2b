// Stand-in for the Unibill billing plugin: a purchase that did not go through, and why.
namespace Unibill
{
	public class PurchaseFailedEvent
	{
		internal PurchaseFailedEvent(PurchasableItem purchasedItem, PurchaseFailureReason reason)
		{
			PurchasedItem = purchasedItem;
			Reason = reason;
		}

		public PurchasableItem PurchasedItem { get; private set; }
		public PurchaseFailureReason Reason { get; private set; }
	}
}
