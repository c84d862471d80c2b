/*
 * Static helpers for offers and purchases. An offer's original and purchasable items are looked up
 * through Luminus.Instance and wrapped as FriendlyGameResource. Its discount comes from app store
 * prices when the original has the IAP trait, and from comparing virtual costs otherwise. That
 * relative discount ranks offers sharing an original item, which is how the best deal is chosen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Brimenex.Core;
using Brimenex.Content.Core;
using Brimenex.Events;
using Brimenex.Resources;

using ValleRia.Core;
using ValleRia.Offers;
using ValleRia.AppStores;
using ValleRia.Events;


namespace Brimenex.Offers
{

  public static class OfferUtils
  {

    /// <summary>
    /// Gets the item purchased in a transaction.
    /// </summary>
    /// <returns>The item purchased.</returns>
    /// <param name="_event">Event.</param>
    public static string GetItemPurchased (TransactionComplete _event)
    {
      var res = _event.Results.TransactionParams.resourceList;
      // The first entry of the transaction's resource list counts as the purchased item. A null or
      // empty list gives an empty string, so ItemPurchasedInTransaction with an empty ID matches
      // such a transaction.
      string itemPurchased = res != null && res.Count > 0 ? res[0] : string.Empty;
      return itemPurchased;
    }

    public static bool ItemPurchasedInTransaction (TransactionComplete _event, string _itemID)
    {
      return GetItemPurchased (_event) == _itemID;
    }

    public static bool IsBestDeal (Offer _currentOffer, IList<Offer> _offers)
    {
      // True only if GetBestDeal picks this offer. On a tie the earlier offer in the list stays
      // best, because replacement needs a strictly greater discount: with A and B both at 20, A is
      // the best deal and B is not.
      return GetBestDeal (_currentOffer.OriginalItemID, _offers) == _currentOffer;
    }
    
    /// <summary>
    /// Returns null when no offer has this original ID. The current best's discount is recomputed
    /// at every comparison.
    /// </summary>
    public static Offer GetBestDeal (string _originalItemID, IList<Offer> _offers)
    {
      Offer best = null;
      foreach (var offer in _offers) 
      {
	if (offer.OriginalItemID != _originalItemID)
	  continue;

	if (best == null)
	  best = offer;

	else 
	{
	  float curBestDisc = GetRelativeDiscount(best);
	  float offerDisc = GetRelativeDiscount(offer);
	  if (offerDisc > curBestDisc)
	    best = offer;
	}
      }

      return best;
    }

    #region Discount Info
    public static float GetAbsoluteDiscountIAP (Offer _offer)
    {
      return OfferUtils.GetIAPDiscountInfo(_offer, false).AbsoluteDiscount;
    }

    public static float GetRelativeDiscountIAP (Offer _offer)
    {
      return OfferUtils.GetIAPDiscountInfo(_offer, true).RelativeDiscount;
    }

    public static float GetAbsoluteDiscountVirtual (Offer _offer)
    {
      FriendlyGameResource original = GetOriginalResource (_offer);
      FriendlyGameResource offer = GetOfferPurchasableResource (_offer);

      VirtualDiscountInfo discountInfo = GetVirtualDiscountInfo (_offer);

      // The virtual discount is measured on the single resource whose cost dropped most, as chosen
      // by GetMostSignificantResource.
      var mostSignifResource = GetMostSignificantResource (original.VirtualCost, offer.VirtualCost);
      return discountInfo.GetAbsoluteDiscount(mostSignifResource);
    }

    public static float GetRelativeDiscountVirtual (Offer _offer)
    {
      FriendlyGameResource original = GetOriginalResource (_offer);
      FriendlyGameResource offer = GetOfferPurchasableResource (_offer);
      
      VirtualDiscountInfo discountInfo = GetVirtualDiscountInfo (_offer);
      
      var mostSignifResource = GetMostSignificantResource (original.VirtualCost, offer.VirtualCost);
      return discountInfo.GetRelativeDiscount(mostSignifResource);
    }

    public static float GetRelativeDiscount (Offer _offer)
    {
      FriendlyGameResource original = GetOriginalResource (_offer);
      
      // The IAP trait on the original item decides whether store prices or virtual costs are
      // compared.
      if (original.HasTrait (ContextConsts.kTraitIAP))
      {
        return GetRelativeDiscountIAP (_offer);
      } else {
        return GetRelativeDiscountVirtual (_offer);
      }
    }    

    public static IAPDiscountInfo GetIAPDiscountInfo (Offer _offer, bool _useRelativeDiscount)
    {
      var originalRes = GetOriginalResource (_offer);
      var offerRes = GetOfferPurchasableResource (_offer);

      Product originalProduct = SW.AppStore.GetProductInfo (originalRes.IAPID);
      Product offerProduct = SW.AppStore.GetProductInfo (offerRes.IAPID);
      
      // If the store has no product info for either IAP ID, a default IAPDiscountInfo is returned
      // instead of one built from prices.
      if (originalProduct == null || offerProduct == null)
      {
	return new IAPDiscountInfo();
      }

      // ExtractPrice receives the negation of _useRelativeDiscount as its second argument: true
      // for absolute discounts, false for relative ones.
      return new IAPDiscountInfo (AppStoreUtils.ExtractPrice(originalProduct, ! _useRelativeDiscount), 
			          AppStoreUtils.ExtractPrice(offerProduct, ! _useRelativeDiscount));
    }
    
    public static VirtualDiscountInfo GetVirtualDiscountInfo (Offer _offer)
    {
      FriendlyGameResource original = GetOriginalResource (_offer);
      FriendlyGameResource offer = GetOfferPurchasableResource (_offer);
      
      VirtualDiscountInfo discountInfo = new VirtualDiscountInfo ();
      
      // Only resources in the original cost are compared, each paired with the offer's count for
      // the same name. A resource found only in the offer's cost is ignored.
      foreach (ResourceSnip resource in original.VirtualCost.AllResources())
      {
	discountInfo.AddCost (resource.Name, resource.Count, offer.VirtualCost.GetResourceCount (resource.Name));
      }

      return discountInfo;
    }

    public static string GetMostSignificantResource (ResourceCollection _original, ResourceCollection _offer)
    {
      ResourceCollection differences = new ResourceCollection ();

      foreach (ResourceSnip curResource in _original.AllResources())
      {
	// A difference is negative when the offer costs more of that resource than the original does.
	differences.AddResourceCount (curResource.Name, curResource.Count - _offer.GetResourceCount (curResource.Name));
      }

      // This sorts in descending order, so element 0 holds the largest difference. For an original
      // of 100 gold and 10 gems against an offer of 80 gold and 10 gems, the differences are 20
      // and 0, and "gold" is returned. An empty original cost throws.
      var largest = differences.AllResources().OrderByDescending (item => item.Count).ToList();
      
      return largest[0].Name;
    }
    #endregion

    public static FriendlyGameResource GetOriginalResource (Offer _offer)
    {
      // A null offer gives null; otherwise a new wrapper is built around each lookup.
      if (_offer == null) return null;
      
      return new FriendlyGameResource (Luminus.Instance.GetResource (_offer.OriginalItemID));
    }
    
    public static FriendlyGameResource GetOfferPurchasableResource (Offer _offer)
    {
      if (_offer == null) return null;
      
      return new FriendlyGameResource (Luminus.Instance.GetResource (_offer.PurchasableItemID));
    }
  }
}
