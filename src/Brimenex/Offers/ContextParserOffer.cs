/*
 * Turns the context of an "offer" resource into an OfferContext. Both "item_id" and
 * "associated_item_id" are required; a missing one is logged as an error and yields null rather
 * than an exception. "discount_type" is optional and defaults to Relative with a warning.
 */
using TinyJSON;
using ValleRia.Logging;
using ValleRia.Offers;

using Brimenex.Servercomm.Json;
using Brimenex.Resources;
using Brimenex.ThirdParty.TinyJSON;

namespace Brimenex.Offers
{
  public class ContextParserOffer : IContextParser
  {

    public ContextParserOffer ()
    {
    }

    public string GetAssociatedTrait ()
    {
      return "offer";
    }

    public AbstractResourceContextInfo ParseContext (Variant _context, string _resourceID = null)
    {      
      ProxyObject context = _context as ProxyObject;
    
      if ( ! context.HasKey ("item_id"))
      {
	Logger.Error ("Offer context of resource " + _resourceID + " does not contain key 'item_id'");
	return null;
      }

      string purchasableItemID = context["item_id"];

    
      if ( ! context.HasKey ("associated_item_id"))
      {
	Logger.Error ("Offer context of resource " + _resourceID + " does not contain key 'associated_item_id'");
	return null;
      }

      string originalItemID = context["associated_item_id"];

  
      // The default is kept as the enum's string name, so both paths go through the same
      // GetDiscountType conversion.
      string disountType = DiscountType.Relative.ToString ();
      if ( ! context.HasKey ("discount_type"))
      {
	Logger.Warning ("Offer context of resource " + _resourceID + " does not contain key 'discount_type'. " + DiscountType.Relative + " is assumed.");
      }
      else
      {
	disountType = context["discount_type"];
      }
      
      // The "item_id" value goes into OfferContext's first argument, which OfferContext writes
      // back under "item_id".
      return new OfferContext (purchasableItemID, originalItemID, ValleRia.Offers.OfferUtils.GetDiscountType(disountType));
    }
  }
}
