/*
 * Helpers for the store UI. They map products to resources, build localized names and rendered
 * prices, pick the first item of a transaction, and format offer discount text. The discount text
 * is chosen first by discount type, relative or otherwise, and then by whether the offer's
 * original resource carries the IAP trait. Trait-bearing resources use store-currency figures, and
 * others use the virtual cost of the most significant resource.
 */
using System.Collections.Generic;
using Brimenex.Transactions;
using Brimenex.Core;
using Brimenex.Content;
using Brimenex.Content.Core;
using ValleRia.AppStores;
using ValleRia.Core;
using Brimenex.Resources;
using ValleRia.Offers;
using Brimenex.Events;
using ValleRia.Application;
using Brimenex.Offers;
using OfferUtils = Brimenex.Offers.OfferUtils;

namespace ZENLALIA.Store {
	public static class StoreUtils {
		/// <summary>
		/// A null product returns null rather than throwing.
		/// </summary>
		public static GameResource GetProductResource(Product _product) {
			if(_product == null) {
				return null;
			}
			return ZENLALIALumHelper.Instance.GetResourceByIapProductID(_product.ProductId);
		}

		/// <summary>
		/// The key is "name_" plus the ID, so "sword" looks up "name_sword".
		/// </summary>
		public static string GetProductName(string _resourceID) {
			return TextManager.Translate("name_" + _resourceID);
		}

		public static string GetProductName(GameResource _resource) {
			return GetProductName(_resource.Name);
		}

		/// <summary>
		/// The mapped resource is swapped for its original item before naming. An unmapped product
		/// gives an empty string.
		/// </summary>
		public static string GetProductName(Product _product) {
			GameResource resource = GetProductResource(_product);
			if(resource == null) {
				return string.Empty;
			}
			resource = GetOriginalResource(resource.Name);
			return GetProductName(resource);
		}

		public static GameResource GetPurchasableResource(string _resourceID) {
			return Luminus.Instance.GetResource(ShopUtils.GetPurchasableItemID(_resourceID));
		}

		public static GameResource GetOriginalResource(string _resourceID) {
			return Luminus.Instance.GetResource(ShopUtils.GetOriginalItemID(_resourceID));
		}

		/// <summary>
		/// A null product or null price gives an empty string. Otherwise every ":" becomes ".", so
		/// "1:99" renders as "1.99".
		/// </summary>
		public static string GetRenderedPrice(Product _product) {
			if(_product == null) {
				return string.Empty;
			}

			string renderedPrice = _product.LocalizedPrice;
			if(renderedPrice == null) {
				return string.Empty;
			}
			renderedPrice = renderedPrice.Replace(":", ".");

			return renderedPrice;
		}

		/// <summary>
		/// Relative offers give percentage text, and every other discount type falls through to
		/// absolute text.
		/// </summary>
		public static string GetRenderedOfferDiscount(Offer _offer) {
			if(_offer == null) {
				return string.Empty;
			}
			switch(_offer.DiscountType) {
				case DiscountType.Relative: return GetRelativeDiscountStr(_offer);
				default: return GetAbsoluteDiscountStr(_offer);
			}
		}

		/// <summary>
		/// The offer is fetched from the IOfferMgr service by purchasable resource ID. With no
		/// offer, this returns an empty string.
		/// </summary>
		public static string GetRenderedOfferDiscount(string _purchasableResourceID) {
			Offer offer = ServicesByType.GetService<IOfferMgr>().GetOffer(_purchasableResourceID);
			if(offer == null) {
				return string.Empty;
			}
			switch(offer.DiscountType) {
				case DiscountType.Relative: return GetRelativeDiscountStr(offer);
				default: return GetAbsoluteDiscountStr(offer);
			}
		}

		/// <summary>
		/// Uses the same rule as Store: the first resourceList entry, or an empty string when the
		/// list is null or empty.
		/// </summary>
		public static string GetItemPurchased(TransactionComplete _event) {
			List<string> resourceList = _event.Results.TransactionParams.resourceList;
			string itemID = resourceList != null && resourceList.Count > 0 ? resourceList[0] : string.Empty;
			return itemID;
		}

		/// <summary>
		/// An empty expected ID also matches a transaction that has no resources.
		/// </summary>
		public static bool ItemPurchasedInTransaction(TransactionComplete _event, string _itemID) {
			string itemID = GetItemPurchased(_event);
			return itemID == _itemID;
		}

		public static string GetAbsoluteDiscountStr(Offer _offer) {
			FriendlyGameResource resource = OfferUtils.GetOriginalResource(_offer);
			if(resource.HasTrait(ContextConsts.kTraitIAP)) {
				return GetAbsoluteDiscountIAPStr(_offer);
			}
			return GetAbsoluteDiscountVirtualStr(_offer);
		}

		public static string GetRelativeDiscountStr(Offer _offer) {
			FriendlyGameResource resource = OfferUtils.GetOriginalResource(_offer);
			if(resource.HasTrait(ContextConsts.kTraitIAP)) {
				return GetRelativeDiscountIAPStr(_offer);
			}
			return GetRelativeDiscountVirtualStr(_offer);
		}

		/// <summary>
		/// A zero discount shows the "unknown" text. Otherwise the currency code fills placeholder
		/// 0 and the discount, rounded to no decimals, fills placeholder 1, so 2.6 becomes "3".
		/// </summary>
		public static string GetAbsoluteDiscountIAPStr(Offer _offer) {
			float discount = OfferUtils.GetAbsoluteDiscountIAP(_offer);
			if(discount == 0) {
				return TextManager.Translate("offer_discount_unknown");
			}

			FriendlyGameResource resource = OfferUtils.GetOriginalResource(_offer);
			Product product = SW.AppStore.GetProductInfo(resource.IAPID);
			return string.Format(TextManager.Translate("offer_discount_absolute"), product.CurrencyCode, discount.ToString("0"));
		}

		public static string GetAbsoluteDiscountVirtualStr(Offer _offer) {
			FriendlyGameResource originalResource = OfferUtils.GetOriginalResource(_offer);
			FriendlyGameResource purchasableResource = OfferUtils.GetOfferPurchasableResource(_offer);
			VirtualDiscountInfo virtualDiscountInfo = OfferUtils.GetVirtualDiscountInfo(_offer);

			// Here the amount fills placeholder 0 and the upper-cased resource ID fills
			// placeholder 1, which is the reverse of the IAP variant's order.
			string resourceID = OfferUtils.GetMostSignificantResource(originalResource.VirtualCost, purchasableResource.VirtualCost);
			return string.Format(TextManager.Translate("offer_discount_absolute"), virtualDiscountInfo.GetAbsoluteDiscount(resourceID), resourceID.ToUpperInvariant());
		}

		public static string GetRelativeDiscountVirtualStr(Offer _offer) {
			FriendlyGameResource originalResource = OfferUtils.GetOriginalResource(_offer);
			FriendlyGameResource purchasableResource = OfferUtils.GetOfferPurchasableResource(_offer);
			VirtualDiscountInfo virtualDiscountInfo = OfferUtils.GetVirtualDiscountInfo(_offer);

			string resourceID = OfferUtils.GetMostSignificantResource(originalResource.VirtualCost, purchasableResource.VirtualCost);
			// The fractional discount is scaled to a percentage, so 0.25 renders as "25".
			return string.Format(TextManager.Translate("offer_discount_relative"), (virtualDiscountInfo.GetRelativeDiscount(resourceID) * 100.0f).ToString("0"));
		}

		public static string GetRelativeDiscountIAPStr(Offer _offer) {
			float discount = OfferUtils.GetRelativeDiscountIAP(_offer);
			// A zero discount shows the "unknown" text instead of "0".
			if(discount == 0) {
				return TextManager.Translate("offer_discount_unknown");
			}
			return string.Format(TextManager.Translate("offer_discount_relative"), (discount * 100.0f).ToString("0"));
		}
	}
}
