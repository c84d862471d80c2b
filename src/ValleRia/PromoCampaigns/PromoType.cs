/*
 * Distinguishes two promo kinds; Offer is 0 and Event is 1.
 */
namespace ValleRia.PromoCampaigns
{
	public enum PromoType
	{
		Offer,
		Event
	}
}
