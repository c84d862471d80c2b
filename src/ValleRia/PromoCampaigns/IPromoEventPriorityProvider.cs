/*
 * Exposes active promo events as a priority-ordered list, plus a single first event.
 */
using System.Collections.Generic;

namespace ValleRia.PromoCampaigns
{
	public interface IPromoEventPriorityProvider
	{
		IList<PromoEvent> ActiveEventsByPriority { get; }
		PromoEvent FirstEvent { get; }
	}
}
