/*
 * Display filter for offers. It hides an offer with no original resource, which
 * GetOriginalResource returns only for a null offer. It shows an IAP offer only when its relative
 * discount is above 0, and shows every other offer.
 */
using ValleRia.Offers;
using Brimenex.Content.Core;
using ValleRia.Logging;

namespace Brimenex.Offers
{
  public class DiscountInfoAvailDisplayFilter : IOfferDisplayFilter
  {
    public DiscountInfoAvailDisplayFilter ()
    {
    }

    public bool ShoulDisplayOffer (Offer _offer)
    {
      FriendlyGameResource originalRes = OfferUtils.GetOriginalResource (_offer);
      if (originalRes == null) return false;

      if (originalRes.HasTrait (ContextConsts.kTraitIAP))
      {
        // Requests the relative form of the discount info, which is the value the check below
        // reads.
        IAPDiscountInfo discountInfo = OfferUtils.GetIAPDiscountInfo (_offer, true);
        Logger.Info ("Applying " + this + ". Product discount info: " + discountInfo + ". Will allow the offer to be displayed: " + (discountInfo.RelativeDiscount > 0));
        return discountInfo.RelativeDiscount > 0;
      }
      
      return true;
    }

    public override string ToString ()
    {
      return string.Format ("[DiscountInfoAvailDisplayFilter]");
    }

  }
}
