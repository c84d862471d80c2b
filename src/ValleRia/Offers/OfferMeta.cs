using ValleRia.PromoCampaigns;
using System.Collections.Generic;

namespace ValleRia.Offers {
	
	/// <summary>
	/// Meta parameter container for offers.
	/// </summary>
	public sealed class OfferMeta : AbstractPromoMeta {

		/// <summary>
		/// Constructor from passed key-value pairs.
		/// </summary>
		/// <param name="_params">The key-value pairs of meta parameters.</param>
		public OfferMeta(IDictionary<string, string> _params) : base(PromoType.Offer, _params) {}
	}
}
