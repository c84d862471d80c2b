// Stand-in for the Unibill billing plugin: no app store is reachable, so billing is unavailable and every purchase fails unpaid, unless a test marks it paid.
using System;
using System.Collections.Generic;
using Unibill;

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseDeferred;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseRefunded;

	private static readonly List<PurchasableItem> items = new List<PurchasableItem>();
	private static readonly HashSet<string> paidByTests = new HashSet<string>();
	private static UnibillError[] errors = new UnibillError[0];

	/// <summary>
	/// For tests only: the next purchase of this product completes as paid. Nothing else in the
	/// stand-in ever completes a purchase.
	/// </summary>
	public static void SetNextPurchaseAsPaidForTests(string productId)
	{
		paidByTests.Add(productId);
	}

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return items.ToArray(); }
	}

	public static UnibillError[] Errors
	{
		get { return errors; }
	}

	/// <summary>Knows the products, but the store cannot be reached: the biller reports a critical error.</summary>
	public static void Initialise(List<ProductDefinition> definitions)
	{
		items.Clear();
		if(definitions != null)
		{
			foreach(ProductDefinition definition in definitions)
			{
				items.Add(new PurchasableItem(definition.Id, definition.Type));
			}
		}
		errors = new UnibillError[] { UnibillError.BILLING_UNAVAILABLE };
		if(onBillerReady != null) { onBillerReady(UnibillState.CRITICAL_ERROR); }
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return items.Find(item => item.Id == id);
	}

	public static void initiatePurchase(string id, string developerPayload = "")
	{
		PurchasableItem item = GetPurchasableItemById(id) ?? new PurchasableItem(id, PurchaseType.Consumable);
		if(paidByTests.Remove(id))
		{
			string receipt = "test-receipt:" + id;
			item.receipt = receipt;
			if(onPurchaseCompleteEvent != null) { onPurchaseCompleteEvent(new PurchaseEvent(item, receipt)); }
			return;
		}

		errors = new UnibillError[] { UnibillError.BILLING_UNAVAILABLE };
		if(onPurchaseFailed != null) { onPurchaseFailed(new PurchaseFailedEvent(item, PurchaseFailureReason.BillingUnavailable)); }
	}

	public static void clearTransactions()
	{
		foreach(PurchasableItem item in items)
		{
			item.receipt = string.Empty;
		}
	}

	/// <summary>There is no store to restore from.</summary>
	public static void restoreTransactions()
	{
		if(onTransactionsRestored != null) { onTransactionsRestored(false); }
	}
}
