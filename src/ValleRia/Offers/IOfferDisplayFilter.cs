namespace ValleRia.Offers {

/// <summary>
/// Describes specialized filter logic for filtering ad displays.
/// </summary>
// NOTE: This may be incrementally added in the future.
public interface IOfferDisplayFilter {

	/// <summary>
	/// Determines if the passed offer should be displayed in the current context.
	/// </summary>
	/// <param name="_offer">Offer.</param>
	bool ShoulDisplayOffer (Offer _offer);
}

}	// ValleRia.Offers
