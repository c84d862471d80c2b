/*
 * Reads active events, completed event IDs, and promo meta by ID, either untyped or as a chosen
 * subtype.
 */
using System.Collections.Generic;

namespace ValleRia.PromoCampaigns
{
	public interface IPromoMetaProvider
	{
		IList<PromoEvent> ActiveEvents { get; }
		IList<string> CompletedEventIDs { get; }
		AbstractPromoMeta GetMeta( string _id );
		T GetMeta<T>( string _id ) where T : AbstractPromoMeta;
	}
}
