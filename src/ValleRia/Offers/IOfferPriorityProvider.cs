using System.Collections.Generic;

namespace ValleRia.Offers {

/// <summary>
/// Provides acess to offers, sorted by priority. i.e. the first active offer is the one
/// that is meant to be shown.
/// </summary>

public interface IOfferPriorityProvider {
	/// <summary>
	/// The first item in this list is the same offer as FirstOffer.
	/// </summary>
	IList<Offer> ActiveOffersByPriority { get; }
	Offer FirstOffer { get; }
}

}	// ValleRia.Offers
