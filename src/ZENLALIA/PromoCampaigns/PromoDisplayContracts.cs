using ValleRia.Actions;
using ValleRia.Offers;
using ValleRia.PromoCampaigns;

namespace ZENLALIA.PromoCampaigns
{
	/// <summary>
	/// Gives the action that shows a promo event to the player.
	/// </summary>
	public interface IEventPromoDisplayFactory
	{
		IAction GetDisplayPromo(PromoEvent _event, bool _force, string _referrer = null);
	}

	/// <summary>
	/// Gives the action that shows an offer to the player.
	/// </summary>
	public interface IOfferPromoDisplayFactory
	{
		IAction GetDisplayPromo(Offer _offer, string _referrer = null);
	}
}
