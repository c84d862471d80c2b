namespace ValleRia.Offers {

/// <summary>
/// Specifies the types of discounts used by the marketing department. Vary depending on the platform.
/// </summary>

public enum DiscountType {
	/// <summary>
	/// Relative has the explicit value 0, and Absolute follows as 1.
	/// </summary>
	Relative = 0 /* percentage presumably */,
	Absolute /* amount presumably */
}

}	// namespace ValleRia.Offers
