using ValleRia.Core;

namespace ValleRia.Offers {
	/// <summary>
	/// A basic offer priority provider that simply delegates to the standard offer provider.
	/// </summary>
	public class NaiveOfferPriorityProvider : IOfferPriorityProvider {

		private IOfferProvider m_provider;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_provider">The standard offer provider to delegate to.</param>
		public NaiveOfferPriorityProvider(IOfferProvider _provider) {
			m_provider = _provider;
		}

		/// <summary>
		/// Priority order is simply the provider's own order, so the first entry of ActiveOffers is
		/// treated as highest priority.
		/// </summary>
		public System.Collections.Generic.IList<Offer> ActiveOffersByPriority {
			get { return m_provider.ActiveOffers; }
		}

		/// <summary>
		/// Returns null rather than throwing when there are no active offers; the list order is
		/// whatever the offer provider gives, with no re-sorting here.
		/// </summary>
		public Offer FirstOffer {
			get {
				var offers = ActiveOffersByPriority;
				return offers.Count > 0 ? offers[0] : null;
			}
		}
	}
}
