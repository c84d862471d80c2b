/*
 * Declares a yes-or-no check on whether a given PromoEvent should display.
 */
namespace ValleRia.PromoCampaigns
{
	public interface IEventPromoDisplayFilter
	{
		bool ShoulDisplayPromoEvent( PromoEvent _event );
	}
}
