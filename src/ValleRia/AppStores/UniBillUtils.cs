/*
 * Converts between framework Product objects and Unibill types in both directions. Product lists
 * become Unibill product definitions for initialisation, purchasable items become Products
 * carrying local price, currency and receipt, and Unibill error codes collapse into the smaller
 * StoreError set. All members are stateless static methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Unibill;

using ValleRia.Logging;

namespace ValleRia.AppStores
{
	/// <summary>
	/// Converter utility for object instances between the UniBill package and this framework.
	/// </summary>
	public static class UniBillUtils
	{
		//===================================
		// Conversions
		//===================================

		public static List<ProductDefinition> ToUnibillProductDefinitions(IList<Product> _swProducts)
		{
			// A null list yields null rather than an empty list; null entries inside the list are
			// not checked.
			if (_swProducts == null)
			{
				return null;
			}

			return _swProducts.ToList().ConvertAll((Product _swProduct) => { return ToUnibillProductDefinition(_swProduct); });
		}

		public static ProductDefinition ToUnibillProductDefinition(Product _swProduct)
		{
			string id = _swProduct.ProductId;
			PurchaseType purchaseType = GetPurchaseType( _swProduct );

			return new ProductDefinition( id, purchaseType );
		}

		public static PurchaseType GetPurchaseType (Product _swProduct)
		{
			if (_swProduct.IsConsumable)
			{
				return PurchaseType.Consumable;
			}
			else
			{
				return PurchaseType.NonConsumable;
			}
		}

		public static List<Product> ToSWProducts(PurchasableItem[] _items)
		{
			// Unlike the definitions converter, this does not check for a null array; null items
			// come back as null entries.
			return _items.ToList().ConvertAll((PurchasableItem _item) => { return ToSWProduct(_item); });
		}

		public static Product ToSWProduct(PurchasableItem _item)
		{
			if (_item == null)
				return null;

			// Only Consumable maps to true, so any other Unibill purchase type is treated as
			// non-consumable here and maps back to NonConsumable in GetPurchaseType.
			bool isConsumable = _item.PurchaseType == PurchaseType.Consumable;
			string id = _item.Id;
			float price = Convert.ToSingle( _item.priceInLocalCurrency );
			string priceString = _item.localizedPriceString;
			string currencyCode = _item.isoCurrencySymbol;
			string receipt = _item.receipt;

			// Construct product instance.
			return new Product( isConsumable, id, price, priceString, currencyCode, receipt );
		}

		public static IList<StoreError> ConvertUnibillErrors(UnibillError[] _errors)
		{
			IEnumerable<StoreError> enumerable = System.Linq.Enumerable.Select(_errors, ConvertUnibillError);
			return new List<StoreError> (enumerable);
		}

		public static StoreError ConvertUnibillError(UnibillError _error)
		{
			// Several Unibill codes share one StoreError: for example, ITEMS_UNAVAILABLE and
			// BILLING_UNAVAILABLE both become PurchasesNotAvailable. Any code not listed falls to
			// UnknownError.
			switch (_error)
			{
				case UnibillError.BILLING_UNAVAILABLE:
				case UnibillError.ITEMS_UNAVAILABLE:
					return StoreError.PurchasesNotAvailable;

				case UnibillError.UNIBILL_NO_PRODUCTS_DEFINED:
				case UnibillError.UNIBILL_PLATFORM_NO_PRODUCTS_DEFINED:
				case UnibillError.UNIBILL_PURCHASE_NO_AVAILABLE_PRODUCTS:
				case UnibillError.UNIBILL_SETUP_FAILED:
				case UnibillError.UNIBILL_BLANK_DEVELOPER_SECRET:
					return StoreError.NoProductsReturned;

				case UnibillError.UNIBILL_INVALID_PRODUCTID:
				case UnibillError.UNIBILL_PURCHASE_FAILED_WITH_INVALID_ITEMID:
				case UnibillError.UNIBILL_RESTORE_FAILED_WITH_INVALID_ITEMID:
				case UnibillError.UNIBILL_SETUP_NO_PRODUCTS_AVAILABLE:
					return StoreError.InvalidProductID;

				case UnibillError.UNIBILL_NON_CONSUMABLE_ALREADY_OWNED:
					return StoreError.NonConsumableCannotBePurchasedAgain;

				default:
					return StoreError.UnknownError;
			}
		}
	}
}
