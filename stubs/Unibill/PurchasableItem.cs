// Stand-in for the Unibill billing plugin: a product the store knows; no price is known without the store, and its receipt is empty until it is bought.
namespace Unibill
{
	public class PurchasableItem
	{
		internal PurchasableItem(string id, PurchaseType purchaseType)
		{
			Id = id;
			PurchaseType = purchaseType;
			localizedPriceString = string.Empty;
			isoCurrencySymbol = string.Empty;
			receipt = string.Empty;
		}

		public string Id { get; private set; }
		public PurchaseType PurchaseType { get; private set; }
		public decimal priceInLocalCurrency { get; private set; }
		public string localizedPriceString { get; private set; }
		public string isoCurrencySymbol { get; private set; }
		public string receipt { get; internal set; }
	}
}
