namespace ValleRia.Offers {

/// <summary>
/// Defines the interface of a clas that provides live marketing offers.
/// </summary>

public interface IOfferMgr : IOfferProvider {

	/// <summary>
	/// Activates a marketing offer.
	/// </summary>
	/// <param name="_offerID"></param>
	/// <returns>True if the offer was activated.</returns>
	bool ActivateOffer (string _offerID);
}

}	// ValleRia.Offers
