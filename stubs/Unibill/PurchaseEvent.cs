// Stand-in for the Unibill billing plugin: a completed purchase and its receipt.
namespace Unibill
{
	public class PurchaseEvent
	{
		internal PurchaseEvent(PurchasableItem purchasedItem, string receipt)
		{
			PurchasedItem = purchasedItem;
			Receipt = receipt;
		}

		public PurchasableItem PurchasedItem { get; private set; }
		public string Receipt { get; private set; }
	}
}
