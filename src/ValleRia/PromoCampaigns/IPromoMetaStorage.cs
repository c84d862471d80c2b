/*
 * Extends the meta provider with adding meta by ID and marking promos complete.
 */
namespace ValleRia.PromoCampaigns
{
	public interface IPromoMetaStorage
		: IPromoMetaProvider
	{
		void AddMeta( string _id, AbstractPromoMeta _meta );
		void MarkPromoComplete( string _id );
	}
}
