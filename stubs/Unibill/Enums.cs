// Stand-in for the Unibill billing plugin: its purchase types, biller states, errors and failure reasons.
namespace Unibill
{
	public enum PurchaseType
	{
		Consumable,
		NonConsumable
	}

	public enum UnibillState
	{
		SUCCESS,
		SUCCESS_WITH_ERRORS,
		CRITICAL_ERROR
	}

	public enum PurchaseFailureReason
	{
		BillingUnavailable,
		UserCancelled
	}

	public enum UnibillError
	{
		BILLING_UNAVAILABLE,
		ITEMS_UNAVAILABLE,
		UNIBILL_NO_PRODUCTS_DEFINED,
		UNIBILL_PLATFORM_NO_PRODUCTS_DEFINED,
		UNIBILL_PURCHASE_NO_AVAILABLE_PRODUCTS,
		UNIBILL_SETUP_FAILED,
		UNIBILL_BLANK_DEVELOPER_SECRET,
		UNIBILL_INVALID_PRODUCTID,
		UNIBILL_PURCHASE_FAILED_WITH_INVALID_ITEMID,
		UNIBILL_RESTORE_FAILED_WITH_INVALID_ITEMID,
		UNIBILL_SETUP_NO_PRODUCTS_AVAILABLE,
		UNIBILL_NON_CONSUMABLE_ALREADY_OWNED
	}
}
