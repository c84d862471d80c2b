using System.Collections.Generic;

namespace ValleRia.Offers {

/// <summary>
/// Provides an interface for query of offers.
/// </summary>
public interface IOfferProvider {

	/// <summary>
	/// A list of active offers.
	/// </summary>
	IList<Offer> ActiveOffers { get; }

	/// <summary>
	/// A list of past (expired) offers.
	/// </summary>
	IList<Offer> PastOffers { get; }

	/// <summary>
	/// Concatenation of active and past offers.
	/// </summary>
	IList<Offer> ActiveAndPastOffers { get; }

	/// <summary>
	/// Gets the best offer for an item.
	/// </summary>
	Offer GetBestOfferForItem (string _originalItemID);

	/// <summary>
	/// Querying whether an item has an offer.
	/// </summary>
	/// <param name="_originalItemID"></param>
	/// <returns></returns>
	bool ItemHasActiveOffer (string _originalItemID);

	/// <summary>
	/// Querying an offer whether it is available.
	/// </summary>
	/// <param name="_offerItemID"></param>
	/// <returns></returns>
	bool IsOfferActive (string _offerItemID);


	/// <summary>
	/// Gets the offer information by offer item ID (i.e. also item ID).
	/// </summary>
	/// <param name="_offerItemID"></param>
	/// <returns></returns>
	Offer GetOfferInfo (string _offerItemID);

	/// <summary>
	/// Gets the offer information by offer ID.
	/// </summary>
	/// <param name="_offerItemID"></param>
	/// <returns></returns>
	Offer GetOffer (string _offerItemID);

	/// <summary>
	/// Translates an offer ID to an original item ID.
	/// </summary>
	/// <param name="_offerID"></param>
	/// <returns></returns>
	string GetOriginalItemID (string _offerID);
	
}
} // ValleRia.Offers
