/*
 * Shows an offer only when the user may buy the resource it was built from; the resource's name is
 * checked for eligibility, and the result is logged and returned.
 */
using Brimenex.Offers;
using ValleRia.Logging;
using ValleRia.Offers;
using OfferUtils = Brimenex.Offers.OfferUtils;

namespace ZENLALIA.Offers
{
	public class PurchaseAllowedDisplayFilter : IOfferDisplayFilter
	{
		public bool ShoulDisplayOffer(Offer _offer)
		{
			Brimenex.Content.Core.FriendlyGameResource originalResource = OfferUtils.GetOriginalResource(_offer);
			if (originalResource == null)
			{
				// Offers with no original resource are hidden, and nothing is logged.
				return false;
			}
			bool allow = ShopUtils.UserEligibleForPurchase(originalResource.Name);
			Logger.Info("Applying "+this 
				+". User is eligible for purchase: "+allow
				+". Will allow the offer to be displayed: "+allow);
			return allow;
		}

		public override string ToString()
		{
			return string.Format("[PurchaseAllowedDisplayFilter]");
		}

	}
}
